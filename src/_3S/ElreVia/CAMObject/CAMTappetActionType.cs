/*
 * The four actions a tappet pass can take; CAMTappetPass stores them as int.
 */
namespace _3S.ElreVia.CAMObject
{
	public enum CAMTappetActionType
	{
		NO_ACTION,
		SETON,
		SETOFF,
		PULSE
	}
}

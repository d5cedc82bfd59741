/*
 * What a tappet does on one pass, as an action type.
 */
namespace _3S.ElreVia.CAMObject
{
	public interface ICAMTappetPass
	{
		CAMTappetActionType ActionType { get; }
	}
}

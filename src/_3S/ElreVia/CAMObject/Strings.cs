/*
 * An empty internal class whose only member is a parameterless constructor.
 */
namespace _3S.ElreVia.CAMObject
{
	internal class Strings
	{
		public Strings()
		{
		}
	}
}

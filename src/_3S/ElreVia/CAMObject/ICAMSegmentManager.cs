/*
 * Empty contract that CAMSegmentManager implements and ICAMObject exposes.
 */
namespace _3S.ElreVia.CAMObject
{
	public interface ICAMSegmentManager
	{
	}
}

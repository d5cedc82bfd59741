/*
 * Names the two curve kinds that a segment reports through ICAMSegment.Type.
 */
namespace _3S.ElreVia.CAMObject
{
	public enum CAMSegmentType
	{
		LINE,
		Poly5
	}
}

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Adds the segment's extremes and which values of its end points it fixes.
	/// </summary>
	public interface ICAMSegment2 : ICAMSegment
	{
		double MinV { get; }
		double MaxV { get; }
		double MinA { get; }
		double MaxA { get; }
		double MinJ { get; }
		double MaxJ { get; }
		bool DeterminesY { get; }
		bool DeterminesV { get; }
		bool DeterminesA { get; }
		bool DeterminesJ { get; }
	}
}

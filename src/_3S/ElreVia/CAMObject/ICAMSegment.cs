using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// The curve between two points; the values are read at master position x.
	/// </summary>
	public interface ICAMSegment : ICloneable
	{
		CAMSegmentType Type { get; }
		ICAMPoint StartPoint { get; }
		ICAMPoint EndPoint { get; }
		bool SetPoints(ICAMPoint start, ICAMPoint end);
		bool IsInside(double x);
		double GetY(double x);
		double GetV(double x);
		double GetA(double x);
		double GetJ(double x);
	}
}

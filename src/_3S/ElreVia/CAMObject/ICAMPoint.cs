/*
 * A cam point: master X, slave Y, then V, A and J, as InsertPoint takes them.
 */
using System;

namespace _3S.ElreVia.CAMObject
{
	public interface ICAMPoint : ICloneable
	{
		double X { get; set; }
		double Y { get; set; }
		double V { get; set; }
		double A { get; set; }
		double J { get; set; }
	}
}

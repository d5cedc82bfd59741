namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Adds which values of the point an editor may change.
	/// </summary>
	public interface ICAMPoint2 : ICAMPoint
	{
		bool IsYEditable { get; set; }
		bool IsVEditable { get; set; }
		bool IsAEditable { get; set; }
		bool IsJEditable { get; set; }
	}
}

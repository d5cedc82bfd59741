namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// The segment manager that all cams share.
	/// </summary>
	public class CAMSegmentManager : ICAMSegmentManager
	{
	}
}

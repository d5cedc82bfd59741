namespace _3S.ElreVia.CAMObject
{
	public enum CAMCompileType
	{
		LINEAR_INTERPOLATION,
		POINTS_YV,
		POINTS_A,
		/// <summary>
		/// The default compile type under another name.
		/// </summary>
		Normal = LINEAR_INTERPOLATION
	}
}

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// How the cam is compiled, and into how many table points.
	/// </summary>
	public interface ICAMProperty2
	{
		CAMCompileType CompileType { get; set; }
		int Points { get; set; }
	}
}

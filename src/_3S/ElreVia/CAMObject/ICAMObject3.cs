namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A cam that checks its continuity when it is compiled; it adds no public member.
	/// </summary>
	public interface ICAMObject3 : ICAMObject2
	{
	}
}

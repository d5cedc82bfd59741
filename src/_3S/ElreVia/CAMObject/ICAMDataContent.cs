namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// The whole content of a cam, as GetCAMDataContent hands it out and SetCAMDataContent takes it.
	/// </summary>
	public interface ICAMDataContent
	{
	}
}

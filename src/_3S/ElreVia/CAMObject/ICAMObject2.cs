namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// Adds which build properties the object's dialog offers.
	/// </summary>
	public interface ICAMObject2 : ICAMObject
	{
		bool ShowPropertiesDialog { get; }
		bool ExcludeFromBuildEnabled { get; }
		bool ExternalEnabled { get; }
		bool EnableSystemCallEnabled { get; }
		bool LinkAlwaysEnabled { get; }
		bool CompilerDefinesEnabled { get; }
	}
}

using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A rule that may allow a cam below a parent; null stands for the top level.
	/// </summary>
	public interface ICAMObjectPermission
	{
		bool AllowCreationBelow(IObject parentObj);
	}
}

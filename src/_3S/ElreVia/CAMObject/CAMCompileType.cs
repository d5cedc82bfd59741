/*
 * Lists the three ways a cam can be compiled, chosen through ICAMProperty2.CompileType.
 */
namespace _3S.ElreVia.CAMObject
{
	public enum CAMCompileType
	{
		LINEAR_INTERPOLATION,
		POINTS_YV,
		POINTS_A
	}
}

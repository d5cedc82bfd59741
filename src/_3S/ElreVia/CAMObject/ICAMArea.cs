/*
 * A cam's master and slave ranges, as ICAMObject.Dimension gets and sets them.
 */
namespace _3S.ElreVia.CAMObject
{
	public interface ICAMArea
	{
		double dMasterStart { get; set; }
		double dMasterEnd { get; set; }
		double dSlaveStart { get; set; }
		double dSlaveEnd { get; set; }
	}
}

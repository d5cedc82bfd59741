namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A tappet at master position X, with what it does when the master passes it in the positive
	/// and in the negative direction.
	/// </summary>
	public interface ICAMTappet
	{
		double X { get; }
		ICAMTappetPass PositivePass { get; }
		ICAMTappetPass NegativePass { get; }
	}
}

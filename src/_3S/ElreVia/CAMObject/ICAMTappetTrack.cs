using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A numbered track of tappets, each switching an output when the master passes its X.
	/// </summary>
	public interface ICAMTappetTrack : ICloneable
	{
		int ID { get; }
		int NumberOfTappets { get; }
		ICAMTappet GetTappet(int n);
		int GetIndexOfTappet(ICAMTappet tp);
		/// <summary>
		/// Creates a tappet at X with the actions of the positive and the negative pass, and adds it
		/// to the track.
		/// </summary>
		ICAMTappet AppendTappet(double X, CAMTappetActionType positivePass, CAMTappetActionType negativePass);
		bool DeleteTappet(int n);
		bool DeleteTappet(ICAMTappet tp);
	}
}

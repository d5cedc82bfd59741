/*
 * Groups the data of one cam in public fields: name, area, periodic flag and period, the point,
 * segment and tappet-track lists, the continuity value and the properties. The constructor stores
 * each reference as given, so the lists stay shared with the caller rather than copied.
 */
using System.Collections;

namespace _3S.ElreVia.CAMObject
{
	internal class CAMDataContent : ICAMDataContent
	{
		public string _Name;
		public CAMArea _Dimension;
		public bool _Periodic;
		public double _Period;
		public ArrayList _Points;
		public ArrayList _Segments;
		public uint _ContinuityRequirements;
		public ArrayList _TappetTracks;
		public CAMProperty _Properties;

		#region Constructors

		public CAMDataContent(string Name, CAMArea Dimension, bool Periodic,
			double Period, ArrayList Points, ArrayList Segments,
			uint ContinuityRequirements, ArrayList TappetTracks, CAMProperty Properties)
		{
			_Name = Name;
			_Dimension = Dimension;
			_Periodic = Periodic;
			_Period = Period;
			_Points = Points;
			_Segments = Segments;
			_ContinuityRequirements = ContinuityRequirements;
			_TappetTracks = TappetTracks;
			_Properties = Properties;
		}

		#endregion Constructors

	}

}

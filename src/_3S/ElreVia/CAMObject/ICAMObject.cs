/*
 * Declares the cam contract: points and the segments between them, values at a master position,
 * velocity, acceleration and jerk extremes, continuity requirements by order, and tappet tracks.
 * The whole content can be taken out and put back through GetCAMDataContent and SetCAMDataContent.
 * Tappet tracks are reached by index and by ID.
 */
using System;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// A cam profile: master/slave points joined by segments, tappet tracks and continuity
	/// requirements.
	/// </summary>
	public interface ICAMObject
	{
		ICAMDataContent GetCAMDataContent();
		void SetCAMDataContent(ICAMDataContent cdc);
		String Name { get; set; }
		ICAMArea Dimension { get; set; }
		Boolean Periodic { get; set; }
		double Period { get; set; }
		ICAMProperty2 Properties { get; }
		double CalcSlaveValue(double x);
		double CalcVelValue(double x);
		double CalcAccValue(double x);
		double CalcJerkValue(double x);
		/// <summary>
		/// Takes one point's master position, slave position, velocity, acceleration and jerk in
		/// that order.
		/// </summary>
		Boolean InsertPoint(double X, double Y, double V, double A, double J);
		Boolean CheckDimension();
		Boolean CheckPeriod();
		int GetIndexOfPoint(ICAMPoint cp);
		int NumberOfPoints { get; }
		int GetIndexOfSegment(ICAMSegment cs);
		int NumberOfSegments { get; }
		ICAMSegment GetSegmentWithPoint(double x);
		ICAMSegment GetSegment(int n);
		ICAMPoint GetPoint(int n);
		ICAMPoint GetClosestPoint(double x);
		Boolean ModifyPoint(int n, ICAMPoint point);
		/// <summary>
		/// Second overload that picks the point to replace by reference instead of by index.
		/// </summary>
		bool ModifyPoint(ICAMPoint pOrig, ICAMPoint pNew);
		Boolean ModifySegment(int n, ICAMSegment segment);
		ICAMSegmentManager CAMSegmentManager { get; }
		bool GetContinuityRequirement(int iOrder);
		void SetContinuityRequirement(int iOrder, bool value);
		bool DeleteObject(object o);
		double MinVelocity { get; }
		double MaxVelocity { get; }
		double MinAcceleration { get; }
		double MaxAcceleration { get; }
		double MinJerk { get; }
		double MaxJerk { get; }
		int NumberOfTappetTracks { get; }
		/// <summary>
		/// n is a position among the tracks, whereas GetTappetTrackByID, DeleteTappetTrack and
		/// AppendTappetTrack take the track's ID.
		/// </summary>
		ICAMTappetTrack GetTappetTrack(int n);
		ICAMTappetTrack GetTappetTrackByID(int iID);
		bool DeleteTappetTrack(int iID);
		bool AppendTappetTrack(int iID);
	}
}

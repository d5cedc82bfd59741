/*
 * Exercises point, segment and dimension edits on a default cam and checks that the curve follows
 * each edit. The default cam has points at X 0, 120, 240 and 360 and a slave range of 0..360. Each
 * edit is observed through point and segment counts, indices and CalcSlaveValue, so a change in
 * how segments are rebuilt around an edited point shows up here. No Host is built, because these
 * cams never enter the object manager.
 */
using System;
using _3S.ElreVia.CAMObject;
using Xunit;

namespace CamTests
{
	public class EditingTests
	{
		[Fact]
		public void InsertPointSplitsTheSegmentInsideTheMasterRange()
		{
			CAMObject cam = new CAMObject();

			// X 60 falls in the first segment. That segment now ends at 60, and the new point
			// becomes index 1.
			Assert.True(cam.InsertPoint(60, 40, 1, 0, 0));
			Assert.Equal(5, cam.NumberOfPoints);
			Assert.Equal(4, cam.NumberOfSegments);
			Assert.Equal(1, cam.GetIndexOfPoint(cam.GetPoint(1)));
			Assert.Equal(60, cam.GetSegment(0).EndPoint.X);
			Assert.Equal(40, cam.CalcSlaveValue(60), 9);

			// X 360 is the master end and X 400 lies past it. Both are refused, and the count
			// stays at 5.
			Assert.False(cam.InsertPoint(360, 300, 0, 0, 0));
			Assert.False(cam.InsertPoint(400, 300, 0, 0, 0));
			Assert.Equal(5, cam.NumberOfPoints);
		}

		[Fact]
		public void ModifyPointClampsIntoTheCam()
		{
			CAMObject cam = new CAMObject();

			// X 300 is clamped to just under the next point's X of 240, giving 240 - 1e-6. Y 500
			// is clamped to the slave end, 360.
			cam.ModifyPoint(1, new CAMPoint(300, 500, 1, 0, 0));
			Assert.Equal(240 - 1e-6, cam.GetPoint(1).X, 9);
			Assert.Equal(360, cam.GetPoint(1).Y);
			Assert.Equal(360, cam.CalcSlaveValue(240 - 1e-6), 6);

			// The first point stays at X 0, the master start; only its Y moves.
			cam.ModifyPoint(0, new CAMPoint(50, 500, 0, 0, 0));
			Assert.Equal(0, cam.GetPoint(0).X);
			Assert.Equal(360, cam.GetPoint(0).Y);

			// Found by value: X, Y, V, A, J and the editable flags.
			Assert.True(cam.ModifyPoint(new CAMPoint(240, 240, 1, 0, 0, true, true, true, true, false), new CAMPoint(250, 100, 1, 0, 0)));
			Assert.Equal(250, cam.GetPoint(2).X);
			Assert.Equal(100, cam.CalcSlaveValue(250), 9);
		}

		[Fact]
		public void ModifyPointCarriesTheFirstYOverThePeriodicSeam()
		{
			CAMObject cam = new CAMObject();
			cam.Dimension.dSlaveEnd = 720;

			// The cam is periodic with slave end 720, so the last Y becomes 10 plus the rise of
			// 360, which is 370.
			cam.ModifyPoint(0, new CAMPoint(0, 10, 0, 0, 0));
			Assert.Equal(370, cam.GetPoint(3).Y);
			Assert.Equal(370, cam.CalcSlaveValue(360), 9);

			// 10 + 360 lies outside 0..360: the last point takes the same Y.
			cam = new CAMObject();
			cam.ModifyPoint(0, new CAMPoint(0, 10, 0, 0, 0));
			Assert.Equal(10, cam.GetPoint(3).Y);

			cam = new CAMObject();
			// Without periodicity, the last point keeps its Y of 360.
			cam.Periodic = false;
			cam.ModifyPoint(0, new CAMPoint(0, 10, 0, 0, 0));
			Assert.Equal(360, cam.GetPoint(3).Y);
		}

		[Fact]
		public void DeleteObjectJoinsTheNeighboursOfAnInteriorPoint()
		{
			CAMObject cam = new CAMObject();

			// The first and last points cannot be deleted. GetClosestPoint picks the nearest X,
			// and a master past the end yields the last point.
			Assert.False(cam.DeleteObject(cam.GetPoint(0)));
			Assert.False(cam.DeleteObject(cam.GetPoint(3)));
			Assert.Same(cam.GetPoint(1), cam.GetClosestPoint(100));
			Assert.Same(cam.GetPoint(0), cam.GetClosestPoint(50));
			Assert.Same(cam.GetPoint(3), cam.GetClosestPoint(500));

			// Deleting point 1 leaves a single segment from 0 to 240 in its place.
			Assert.True(cam.DeleteObject(cam.GetPoint(1)));
			Assert.Equal(3, cam.NumberOfPoints);
			Assert.Equal(2, cam.NumberOfSegments);
			Assert.Equal(0, cam.GetSegment(0).StartPoint.X);
			Assert.Equal(240, cam.GetSegment(0).EndPoint.X);
		}

		[Fact]
		public void ModifySegmentSetsTheEditabilityOfItsEndPoints()
		{
			CAMObject cam = new CAMObject();
			ICAMPoint2 start = (ICAMPoint2)cam.GetPoint(1);
			ICAMPoint2 end = (ICAMPoint2)cam.GetPoint(2);
			start.IsYEditable = false;
			start.IsJEditable = true;
			end.IsAEditable = false;
			end.IsJEditable = true;
			CAMSegPoly5 segment = new CAMSegPoly5(start, end);

			// A quintic segment between points 1 and 2 makes Y, V and A editable and J not
			// editable on both end points, whatever those flags were before.
			Assert.True(cam.ModifySegment(1, segment));

			foreach (ICAMPoint2 cp in new[] { start, end })
			{
				Assert.True(cp.IsYEditable && cp.IsVEditable && cp.IsAEditable);
				Assert.False(cp.IsJEditable);
			}
			Assert.Equal(1, cam.GetIndexOfSegment(segment));
			Assert.Same(segment, cam.GetSegmentWithPoint(180));
			// Index 3 lies past the three segments, which are numbered 0..2.
			Assert.False(cam.ModifySegment(3, segment));
		}

		[Fact]
		public void CheckDimensionFitsThePointsToTheMasterRange()
		{
			CAMObject cam = new CAMObject();
			// Master end 200 drops the points at 240 and 360 and adds an end point at 200 that
			// carries the slave end, 360.
			cam.Dimension.dMasterEnd = 200;

			Assert.True(cam.CheckDimension());
			Assert.Equal(3, cam.NumberOfPoints);
			Assert.Equal(2, cam.NumberOfSegments);
			Assert.Equal(120, cam.GetPoint(1).X);
			Assert.Equal(200, cam.GetPoint(2).X);
			Assert.Equal(360, cam.CalcSlaveValue(200), 9);

			cam = new CAMObject();
			// The new master range 400..800 lies wholly past the old points, so only a point at
			// each end remains.
			cam.Dimension = new CAMArea(400, 0, 800, 360);
			Assert.True(cam.CheckDimension());
			Assert.Equal(2, cam.NumberOfPoints);
			Assert.Equal(1, cam.NumberOfSegments);
			Assert.Equal(400, cam.GetPoint(0).X);
			Assert.Equal(800, cam.GetPoint(1).X);
		}

		[Fact]
		public void CheckPeriodKeepsTheRiseAWholeNumberOfPeriods()
		{
			CAMObject cam = new CAMObject();

			// The default rise of 360 needs no change, so CheckPeriod reports false.
			Assert.False(cam.CheckPeriod());

			// A rise of 350 is not a whole period, so CheckPeriod raises it to 360 and reports
			// true.
			cam.GetPoint(3).Y = 350;
			Assert.True(cam.CheckPeriod());
			Assert.Equal(360, cam.GetPoint(3).Y);
			Assert.Equal(360, cam.CalcSlaveValue(360), 9);
		}
	}
}

/*
 * Checks how tappet tracks compile into the cam's language model, and how a track vanishes once
 * its last tappet goes, whether by deletion or by CheckDimension. Track ids are unique, so a
 * second track with the same id is refused.
 */
using _3S.ElreVia.CAMObject;
using Xunit;

namespace CamTests
{
	public class TappetTests
	{
		[Fact]
		public void TappetsCompileIntoTheCamAndGoWithTheirTrack()
		{
			CAMObject cam = new Host().AddCam();
			Assert.True(cam.AppendTappetTrack(5));
			Assert.False(cam.AppendTappetTrack(5));
			ICAMTappetTrack track = cam.GetTappetTrack(0);
			// A tappet with equal actions gives one table entry. The one at 270, with two
			// different actions, gives two entries at that X, making three in all (ARRAY[0..2]).
			ICAMTappet on = track.AppendTappet(90, CAMTappetActionType.SETON, CAMTappetActionType.SETON);
			ICAMTappet split = track.AppendTappet(270, CAMTappetActionType.SETOFF, CAMTappetActionType.PULSE);

			string stModel = Host.Compile(cam);

			Assert.Contains("Cam_1_T: ARRAY[0..2] OF SMC_CAMTappet := [\n"
				+ "\t(x := 90.0, ctt := 1, iGroupID := 5, cta := 0),\n"
				+ "\t(x := 270.0, ctt := 2, iGroupID := 5, cta := 2),\n"
				+ "\t(x := 270.0, ctt := 0, iGroupID := 5, cta := 1)];", stModel);
			Assert.Contains("nTappets := 3", stModel);
			Assert.Contains("pt := ADR(Cam_1_T)", stModel);

			// The track survives the deletion of its first tappet and is removed with its last.
			Assert.True(cam.DeleteObject(on));
			Assert.Same(track, cam.GetTappetTrackByID(5));
			Assert.True(cam.DeleteObject(split));
			Assert.Null(cam.GetTappetTrackByID(5));
			Assert.Contains("nTappets := 0", Host.Compile(cam));
		}

		[Fact]
		public void CheckDimensionRemovesEveryTappetOutsideTheMasterRange()
		{
			CAMObject cam = new CAMObject();
			cam.AppendTappetTrack(1);
			cam.GetTappetTrackByID(1).AppendTappet(300, CAMTappetActionType.SETON, CAMTappetActionType.SETON);
			cam.GetTappetTrackByID(1).AppendTappet(330, CAMTappetActionType.SETOFF, CAMTappetActionType.SETOFF);
			cam.AppendTappetTrack(2);
			cam.GetTappetTrackByID(2).AppendTappet(350, CAMTappetActionType.PULSE, CAMTappetActionType.PULSE);
			cam.AppendTappetTrack(3);
			cam.GetTappetTrackByID(3).AppendTappet(100, CAMTappetActionType.PULSE, CAMTappetActionType.PULSE);

			// The tappets at 300, 330 and 350 fall past the new master end of 200. This empties
			// tracks 1 and 2, which are dropped, while track 3 keeps its tappet at 100.
			cam.Dimension.dMasterEnd = 200;
			Assert.True(cam.CheckDimension());

			Assert.Equal(1, cam.NumberOfTappetTracks);
			Assert.Equal(1, cam.GetTappetTrack(0).NumberOfTappets);
			Assert.Equal(100, cam.GetTappetTrack(0).GetTappet(0).X);
		}
	}
}

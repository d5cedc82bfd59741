/*
 * Checks a cam's evaluation, its extreme values, its compiled language model, its jerk warnings
 * and copying its content, against hand-computed numbers. Most tests take their cam from
 * Host.AddCam, so the cam sits under the Host's application and APEnvironment holds that Host's
 * fresh services. The language-model test swaps the compiler version partway through; that setting
 * stays in force until the next Host is built.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Messages;
using Xunit;

namespace CamTests
{
	public class CamTests
	{
		[Fact]
		public void DefaultCamIsEvaluatedInsideItsMasterRangeOnly()
		{
			// By these asserts and the editing tests, the default cam has points at X 0, 120, 240
			// and 360, and its slave range is 0..360.
			CAMObject cam = new Host().AddCam();

			Assert.Equal(4, cam.NumberOfPoints);
			Assert.Equal(3, cam.NumberOfSegments);
			Assert.True(cam.Periodic);
			Assert.Equal(360, cam.Dimension.dSlaveEnd);
			// First segment, t = 0.6: y = 720t^3 - 960t^4 + 360t^5, v = y'/120.
			Assert.Equal(59.0976, cam.CalcSlaveValue(72), 9);
			Assert.Equal(1.512, cam.CalcVelValue(72), 9);
			// The third derivative is 4320 at t = 0, and 4320 / 120^3 = 0.0025.
			Assert.Equal(0.0025, cam.CalcJerkValue(0), 12);
			// The middle segment is the line y = x.
			Assert.Equal(180, cam.CalcSlaveValue(180), 9);
			Assert.Equal(0, cam.CalcAccValue(180), 12);
			// A master outside 0..360 gives 0 rather than wrapping round the period.
			Assert.Equal(0, cam.CalcSlaveValue(400));
			Assert.Equal(0, cam.CalcVelValue(-1));
		}

		[Fact]
		public void ExtremesComeFromTheRootsOfTheDerivatives()
		{
			CAMObject cam = new CAMObject();

			// y'' = t(4320 - 11520t + 7200t^2) is zero at t = 0, 0.6 and 1. The peak velocity is
			// therefore the 1.512 at t = 0.6, and the lowest is 0 at the start.
			Assert.Equal(1.512, cam.MaxVelocity, 9);
			Assert.Equal(0, cam.MinVelocity, 9);
			Assert.Equal(0.0025, cam.MaxJerk, 12);
		}

		[Fact]
		public void LanguageModelFollowsCompileTypeAndCompilerVersion()
		{
			Host host = new Host();
			CAMObject cam = host.AddCam();

			XElement lm = XElement.Parse(Host.Compile(cam));
			string stInterface = lm.Element("global-interface").Element("interface").Value;
			Assert.Equal(host.Application.MetaObject.ObjectGuid.ToString(), lm.Attribute("application-id").Value);
			Assert.Equal("GVL_for_Cam_1", lm.Element("global-interface").Attribute("name").Value);
			Assert.Contains("Cam_1_A: ARRAY[0..3] OF SMC_CAMXYVA", stInterface);
			// This is the first interior point: X 120, Y 120, velocity 1, acceleration 0.
			Assert.Contains("(dX := 120.0, dY := 120.0, dV := 1.0, dA := 0.0)", stInterface);
			Assert.Contains("nElements := 4, byType := 3", stInterface);
			Assert.Contains("xPartofLM := TRUE", stInterface);
			Assert.Null(lm.Element("pou"));

			cam.Properties.CompileType = CAMCompileType.POINTS_YV;
			stInterface = Host.Compile(cam);
			Assert.Contains("Cam_1_A: SMC_CAMTable_LREAL_256_1", stInterface);
			Assert.Contains("nElements := 256, byType := 1", stInterface);

			cam.Properties.CompileType = CAMCompileType.POINTS_A;
			stInterface = Host.Compile(cam);
			Assert.Contains("Cam_1_A: SMC_CAMTable_LREAL_256_2", stInterface);
			Assert.Contains("byType := 2", stInterface);

			// The table bounds are IEC literals whatever the machine's culture.
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// Under de-DE, 0.5 would print as "0,5". Restoring the culture in finally keeps later
			// tests on the original culture even if Compile throws.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				cam.Dimension.dMasterStart = 0.5;
				stInterface = Host.Compile(cam);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
			Assert.Contains("fEditorMasterMin := 0.5, fEditorMasterMax := 360,", stInterface);
			cam.Dimension.dMasterStart = 0;

			// The older compiler version switches to REAL tables, a global interface named after
			// the cam and a POU that registers the cam. APEnvironment is static, so this version
			// holds until the next Host is built.
			APEnvironment.CompilerVersionMgr = new _3S.ElreVia.Core.CompilerVersionManager(new Version(3, 4, 2, 0));
			lm = XElement.Parse(Host.Compile(cam));
			Assert.Equal("Cam_1", lm.Element("global-interface").Attribute("name").Value);
			Assert.Contains("Cam_1_A: SMC_CAMTable_REAL_256_2", lm.Value);
			Assert.DoesNotContain("xPartofLM", lm.Value);
			Assert.Equal("Cam_1", lm.Element("pou").Attribute("name").Value);
			Assert.Contains("PROGRAM Cam_1_POU", lm.Element("pou").Element("interface").Value);
			Assert.Contains("g_CAMManager.Register(ADR(Cam_1));", lm.Element("pou").Element("body").Value);
		}

		[Fact]
		public void CompilingWarnsOncePerJerkBreak()
		{
			CAMObject cam = new Host().AddCam();

			Host.Compile(cam);
			Assert.Empty(APEnvironment.MessageStorage.GetMessages(CAMMessageCategory.Instance));

			// Requiring jerk continuity (index 3) flags the two interior joins at X 120 and 240.
			// There the quintic ends with jerk 2880/120^3 while the line has jerk 0.
			cam.SetContinuityRequirement(3, true);
			Assert.True(cam.GetContinuityRequirement(3));
			Host.Compile(cam);
			// After two compiles there are still only two warnings, so a second compile does not
			// add another copy of the same warnings.
			Host.Compile(cam);
			IMessage[] warnings = APEnvironment.MessageStorage.GetMessages(CAMMessageCategory.Instance);
			Assert.Equal("Cam", CAMMessageCategory.Instance.Text);
			Assert.Equal(2, warnings.Length);
			Assert.All(warnings, m => Assert.Equal(Severity.Warning, m.Severity));
			Assert.Contains("X = 120, Y = 120: the jerk", warnings[0].Text);
			Assert.Contains("X = 240, Y = 240: the jerk", warnings[1].Text);
		}

		[Fact]
		public void DataContentCopiesACamIntoAnother()
		{
			CAMObject source = new CAMObject();
			source.InsertPoint(60, 40, 1, 0, 0);
			source.Periodic = false;
			source.Properties.CompileType = CAMCompileType.POINTS_A;
			source.AppendTappetTrack(7);
			CAMObject copy = new CAMObject();

			// The data content carries points, periodicity, compile type and tappet tracks.
			copy.SetCAMDataContent(source.GetCAMDataContent());

			Assert.Equal(5, copy.NumberOfPoints);
			Assert.False(copy.Periodic);
			Assert.Equal(CAMCompileType.POINTS_A, copy.Properties.CompileType);
			Assert.NotNull(copy.GetTappetTrackByID(7));
			foreach (double x in new[] { 30.0, 60.0, 90.0, 300.0 })
				Assert.Equal(source.CalcSlaveValue(x), copy.CalcSlaveValue(x));
			// The copy holds its own properties.
			source.Properties.CompileType = CAMCompileType.POINTS_YV;
			Assert.Equal(CAMCompileType.POINTS_A, copy.Properties.CompileType);
		}
	}
}

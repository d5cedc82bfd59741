/*
 * Checks where a cam may be placed and how its parent shows in the language model. Candidate
 * parents are an application, a device, a PlcLogic, or top level. Each check reads the device's
 * SoftMotion setting or the project path from the Host's environment.
 */
using System.Xml.Linq;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.PlcLogicObject;
using Xunit;

namespace CamTests
{
	public class PlacementTests
	{
		[Fact]
		public void CamGoesUnderAnApplicationOfAMotionDevice()
		{
			Host host = new Host();
			PlcLogic plcLogic = new PlcLogic();
			APEnvironment.ObjectMgr.AddObject(host.Project.Handle, host.Device.MetaObject.ObjectGuid, plcLogic, "Plc Logic");
			CAMObject cam = new CAMObject();

			// Only the application qualifies; the device itself and a PlcLogic under it are
			// refused.
			Assert.True(cam.AcceptsParentObject(host.Application));
			Assert.False(cam.AcceptsParentObject(host.Device));
			Assert.False(cam.AcceptsParentObject(plcLogic));

			// Turning SoftMotion off on the device makes its application refuse the cam as well.
			APEnvironment.SoftMotionPLCSettings.DisableSoftMotion(host.Device);
			Assert.False(cam.AcceptsParentObject(host.Application));
		}

		[Fact]
		public void CamGoesAtTopLevelOfALibraryOnly()
		{
			CAMObject cam = new CAMObject();

			Host host = new Host("/projects/Machine.project");
			Assert.False(cam.AcceptsParentObject(null));
			Assert.False(cam.AcceptsTopLevel(host.Project.Handle));

			// A path ending in .LIBRARY lets the cam sit at top level, where the parent is null.
			host = new Host("/libraries/Motion.LIBRARY");
			Assert.True(cam.AcceptsParentObject(null));
			Assert.True(cam.AcceptsTopLevel(host.Project.Handle));
			// Handle 99 names no loaded project.
			Assert.False(cam.AcceptsTopLevel(99));
		}

		[Fact]
		public void CheckRelationshipsRefusesChildrenThenTheParent()
		{
			Host host = new Host();
			CAMObject cam = new CAMObject();

			// A Device child is refused (1) even though the parent is fine. A bad parent alone
			// gives -1, and an accepted pair gives 0.
			Assert.Equal(1, cam.CheckRelationships(host.Application, new IObject[] { new Device() }));
			Assert.Equal(-1, cam.CheckRelationships(host.Device, new IObject[0]));
			Assert.Equal(0, cam.CheckRelationships(host.Application, new IObject[0]));
		}

		[Fact]
		public void CheckNameTakesAsciiIdentifiers()
		{
			// The Host is built only to set up APEnvironment before CheckName is called.
			new Host();
			CAMObject cam = new CAMObject();

			// Accepted names use ASCII letters, digits and underscore and do not start with a
			// digit; empty and non-ASCII names fail.
			Assert.True(cam.CheckName("Cam_1"));
			Assert.True(cam.CheckName("_cam"));
			Assert.False(cam.CheckName("1Cam"));
			Assert.False(cam.CheckName(""));
			Assert.False(cam.CheckName("Cäm"));
		}

		[Fact]
		public void LanguageModelNamesAPlcLogicParent()
		{
			Host host = new Host();
			PlcLogic plcLogic = new PlcLogic();
			APEnvironment.ObjectMgr.AddObject(host.Project.Handle, host.Device.MetaObject.ObjectGuid, plcLogic, "Plc Logic");

			XElement lm = XElement.Parse(Host.Compile(host.AddCam("Cam_1", plcLogic)));

			// Under a PlcLogic, the model carries plclogic-id and has no application-id.
			Assert.Equal(plcLogic.MetaObject.ObjectGuid.ToString(), lm.Attribute("plclogic-id").Value);
			Assert.Null(lm.Attribute("application-id"));
		}
	}
}

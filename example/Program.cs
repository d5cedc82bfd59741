// Does the IDE host's part: loads the plug-in's services, places a cam, edits and compiles it.
using System;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.SoftMotion;

/// <summary>
/// Main runs in a fixed order: every APEnvironment service is set first, then a project with a
/// device and an application under it is built, and only then is the cam placed, edited and asked
/// for its language model and warnings.
/// </summary>
internal static class Program
{
	private static void Main()
	{
		APEnvironment.Engine = new Engine();
		APEnvironment.ObjectMgr = new ObjectManager();
		APEnvironment.MessageStorage = new MessageStorage();
		APEnvironment.LanguageModelMgr = new LanguageModelManager();
		APEnvironment.CompilerVersionMgr = new CompilerVersionManager(new Version(3, 5, 16, 0));
		APEnvironment.SoftMotionPLCSettings = new SoftMotionPLCSettings();

		Project project = new Project(1, "/projects/Machine.project");
		APEnvironment.Engine.Projects.Add(project);
		APEnvironment.Engine.Projects.PrimaryProject = project;
		// Guid.Empty puts the device at top level; its returned guid is the application's parent,
		// and the application's guid is in turn the cam's parent.
		Guid device = APEnvironment.ObjectMgr.AddObject(project.Handle, Guid.Empty, new Device(), "Device");
		Application application = new Application();
		Guid app = APEnvironment.ObjectMgr.AddObject(project.Handle, device, application, "Application");

		CAMObject cam = new CAMObject();
		// Asked before AddObject, so the object manager has not yet handed the cam a meta object.
		Console.WriteLine("Cam accepted under the application: " + cam.AcceptsParentObject(application));
		Console.WriteLine("\"Cam_Main\" is a valid name: " + cam.CheckName("Cam_Main"));
		APEnvironment.ObjectMgr.AddObject(project.Handle, app, cam, "Cam_Main");

		// Arguments are X, Y, V, A and J in the order ICAMObject declares them: master 60, slave
		// 40, velocity 1.
		cam.InsertPoint(60, 40, 1, 0, 0);
		cam.SetContinuityRequirement(3, true);
		cam.AppendTappetTrack(1);
		// Looked up by the ID 1 passed to AppendTappetTrack, not by its index.
		ICAMTappetTrack track = cam.GetTappetTrackByID(1);
		track.AppendTappet(90, CAMTappetActionType.SETON, CAMTappetActionType.SETON);
		// At master 270 the positive pass switches off, while the negative pass gives a pulse.
		track.AppendTappet(270, CAMTappetActionType.SETOFF, CAMTappetActionType.PULSE);

		Console.WriteLine("Language model:");
		Console.WriteLine(((ILanguageModelProvider)cam).GetLanguageModel());
		Console.WriteLine("Warnings under \"" + CAMMessageCategory.Instance.Text + "\":");
		// A category with no messages yields an empty array, so the loop then prints nothing.
		foreach (IMessage message in APEnvironment.MessageStorage.GetMessages(CAMMessageCategory.Instance))
			Console.WriteLine(message.Severity + ": " + message.Text);
	}
}

/*
 * Builds a fresh APEnvironment: a new engine, object manager, message storage, language-model
 * manager, compiler-version manager and SoftMotion settings. It then adds a project as handle 1,
 * holding a device with an application under it. Every service is replaced, so a Host built at the
 * start of a test discards whatever earlier tests left in the environment.
 */
using System;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.CAMObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.SoftMotion;
using Xunit;

// APEnvironment is static: the tests take their turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CamTests
{
	/// <summary>
	/// Loads the plug-in as the example does: a project holding a device with an application.
	/// </summary>
	internal class Host
	{
		public readonly Project Project;
		public readonly Device Device = new Device();
		public readonly Application Application = new Application();

		/// <summary>
		/// The project path decides whether the project counts as a library in the placement tests;
		/// the compiler version shapes the language model.
		/// </summary>
		public Host(string stProjectPath = "/projects/Machine.project", string stCompilerVersion = "3.5.16.0")
		{
			APEnvironment.Engine = new Engine();
			APEnvironment.ObjectMgr = new ObjectManager();
			APEnvironment.MessageStorage = new MessageStorage();
			APEnvironment.LanguageModelMgr = new LanguageModelManager();
			APEnvironment.CompilerVersionMgr = new CompilerVersionManager(new Version(stCompilerVersion));
			APEnvironment.SoftMotionPLCSettings = new SoftMotionPLCSettings();
			Project = new Project(1, stProjectPath);
			APEnvironment.Engine.Projects.Add(Project);
			APEnvironment.Engine.Projects.PrimaryProject = Project;
			// The device goes at top level (parent Guid.Empty), and its returned Guid becomes the
			// application's parent.
			Guid device = APEnvironment.ObjectMgr.AddObject(Project.Handle, Guid.Empty, Device, "Device");
			APEnvironment.ObjectMgr.AddObject(Project.Handle, device, Application, "Application");
		}

		public CAMObject AddCam(string stName = "Cam_1", IObject parent = null)
		{
			CAMObject cam = new CAMObject();
			// Without a parent, the cam goes under the Host's application.
			APEnvironment.ObjectMgr.AddObject(Project.Handle, (parent ?? Application).MetaObject.ObjectGuid, cam, stName);
			return cam;
		}

		public static string Compile(CAMObject cam)
		{
			return ((ILanguageModelProvider)cam).GetLanguageModel();
		}
	}
}

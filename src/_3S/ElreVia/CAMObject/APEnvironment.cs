using System;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.SoftMotion;

namespace _3S.ElreVia.CAMObject
{
	/// <summary>
	/// The host's services, which the host sets when it loads the plug-in.
	/// </summary>
	public static class APEnvironment
	{
		public static Engine Engine { get; set; }
		public static ObjectManager ObjectMgr { get; set; }
		public static MessageStorage MessageStorage { get; set; }
		public static LanguageModelManager LanguageModelMgr { get; set; }
		public static CompilerVersionManager CompilerVersionMgr { get; set; }
		public static SoftMotionPLCSettings SoftMotionPLCSettings { get; set; }

		/// <summary>
		/// One instance of each class of the plug-in that is registered as an ICAMObjectPermission.
		/// </summary>
		public static ICAMObjectPermission[] CreateCAMObjectPermissions()
		{
			string stInterface = typeof(ICAMObjectPermission).FullName;
			return typeof(APEnvironment).Assembly.GetTypes()
				.Where(t => t.GetCustomAttributes(typeof(SystemInterfaceAttribute), false)
					.Any(a => ((SystemInterfaceAttribute)a).InterfaceName == stInterface))
				.Select(t => (ICAMObjectPermission)Activator.CreateInstance(t))
				.ToArray();
		}
	}
}

/*
 * Decides whether a cam object may be created under a given parent. With no parent, it allows
 * creation only when there is a primary project whose path ends in "library", ignoring case.
 */
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;
using System;

namespace _3S.ElreVia.CAMObject
{
	[TypeGuid("{8E1732EB-19E7-4EDC-86BC-027A33D94AE4}")]
	[SystemInterfaceAttribute("_3S.ElreVia.CAMObject.ICAMObjectPermission")]
	public class CAMObjectPermissionSM : ICAMObjectPermission
	{
		#region ICAMObjectPermission Members

		public bool AllowCreationBelow(IObject parentObj)
		{
			if (parentObj == null) {
				var prj = APEnvironment.Engine.Projects.PrimaryProject;
				return (prj != null && prj.Path.EndsWith("library", StringComparison.InvariantCultureIgnoreCase));
			}
			// The device is searched from the parent itself upward. The parent must also implement
			// the application interface, and motion must not be disabled for that device.
			var deviceObj = (IDeviceObject5)Common.FindDeviceObject(parentObj);
			string app = typeof(IApplicationObject).FullName;
			return (deviceObj != null && ReflectionHelper.CheckImplementsInterface(parentObj, app) && ! Common.IsMotionDisabled(deviceObj));
		}

		#endregion
	}
}

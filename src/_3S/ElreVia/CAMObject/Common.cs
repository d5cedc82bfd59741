/*
 * Static helpers for placing cam objects. AcceptsParentObject asks each permission provider,
 * succeeds as soon as one allows the parent, and returns false when there are none.
 * AcceptsTopLevel requires a project, found by handle, whose path ends in "library".
 * FindDeviceObject walks from an object up through its parents to the first one implementing
 * IDeviceObject.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.Utilities;
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace _3S.ElreVia.CAMObject
{
	internal static class Common
	{
		public static bool AcceptsChildObject(Type childObjectType)
		{
			return true;
		}

		public static bool AcceptsParentObject(IObject parentObj)
		{
			return APEnvironment.CreateCAMObjectPermissions().Any(p => p.AllowCreationBelow(parentObj));
		}


		internal static bool IsMotionDisabled(IDeviceObject5 devObj)
        {
			return APEnvironment.SoftMotionPLCSettings.IsSoftMotionDisabled(devObj);
        }

		public static bool AcceptsTopLevel(int nProjectHandle)
		{
			IProject prj = APEnvironment.Engine.Projects.GetProjectByHandle(nProjectHandle);
			if (prj == null) {
				return false;
			}
			return prj.Path.EndsWith("library", StringComparison.OrdinalIgnoreCase);
		}

		public static IDeviceObject FindDeviceObject(IObject obj)
		{
			if (obj == null) {
				return null;
			}
			IMetaObject meta = obj.MetaObject;
			return (IDeviceObject)FindParentObjectOfType(typeof(IDeviceObject), meta.ProjectHandle, meta.ObjectGuid);
		}

		public static IObject FindParentObjectOfType(Type t, int nProjHandle, Guid gdObj)
		{
			// An empty guid ends the walk at the top of the tree and returns null; the object
			// itself is tested before its parent.
			if (gdObj == Guid.Empty) {
				return null;
			}
			IMetaObjectStub stub = APEnvironment.ObjectMgr.GetMetaObjectStub(nProjHandle, gdObj);
			if (ReflectionHelper.CheckImplementsInterface(stub.ObjectType, t.FullName)) {
				return APEnvironment.ObjectMgr.GetObjectToRead(nProjHandle, gdObj).Object;
			}
			return FindParentObjectOfType(t, nProjHandle, stub.ParentObjectGuid);
		}

		public static bool CheckIdentifier(string stName)
		{
			IScanner sc = APEnvironment.LanguageModelMgr.CreateScanner(stName, true, true, true, true);
			Debug.Assert(sc != null);
			IToken tok;
			return (sc.Match(TokenType.Identifier, true, out tok) > 0);
		}

		public static bool IsASCII(string st)
		{
			 // UTF-8 needs one byte per ASCII character and more for any other. So "cam1" gives 4
			 // bytes for length 4, while "é" gives 2 bytes for length 1.
			 return (Encoding.UTF8.GetByteCount(st) == st.Length);
		}
	}
}

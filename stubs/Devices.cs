// Stands in for the IDE host: its devices, applications, PLC logic objects and SoftMotion settings.
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace _3S.ElreVia.DeviceObject
{
	public interface IDeviceObject : IObject
	{
	}

	public interface IDeviceObject5 : IDeviceObject
	{
	}

	public class Device : IDeviceObject5
	{
		public IMetaObject MetaObject { get; set; }
	}
}

namespace _3S.ElreVia.ApplicationObject
{
	public interface IApplicationObject : IObject
	{
	}

	public class Application : IApplicationObject
	{
		public IMetaObject MetaObject { get; set; }
	}
}

namespace _3S.ElreVia.PlcLogicObject
{
	public interface IPlcLogicObject : IObject
	{
	}

	public class PlcLogic : IPlcLogicObject
	{
		public IMetaObject MetaObject { get; set; }
	}
}

namespace _3S.ElreVia.SoftMotion
{
	public interface ISoftMotionObject
	{
	}

	/// <summary>
	/// Says per device whether SoftMotion is disabled on it; enabled until disabled.
	/// </summary>
	public class SoftMotionPLCSettings
	{
		private readonly HashSet<IDeviceObject5> _disabled = new HashSet<IDeviceObject5>();

		public void DisableSoftMotion(IDeviceObject5 device)
		{
			_disabled.Add(device);
		}

		public bool IsSoftMotionDisabled(IDeviceObject5 device)
		{
			return _disabled.Contains(device);
		}
	}
}

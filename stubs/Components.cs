// Stands in for the IDE host: the attributes by which it registers and stores plug-in types.
using System;

namespace _3S.ElreVia.Core.Components
{
	public class TypeGuidAttribute : Attribute
	{
		public TypeGuidAttribute(string stGuid)
		{
			Guid = new Guid(stGuid);
		}

		public Guid Guid { get; }
	}

	/// <summary>
	/// Marks a class as an implementation of the interface with the given full name.
	/// </summary>
	public class SystemInterfaceAttribute : Attribute
	{
		public SystemInterfaceAttribute(string stInterfaceName)
		{
			InterfaceName = stInterfaceName;
		}

		public string InterfaceName { get; }
	}

	public class StorageVersionAttribute : Attribute
	{
		public StorageVersionAttribute(string stVersion)
		{
			Version = new Version(stVersion);
		}

		public Version Version { get; }
	}

	public class DefaultSerializationAttribute : Attribute
	{
		public DefaultSerializationAttribute(string stName)
		{
			Name = stName;
		}

		public string Name { get; }
	}

	public enum DuplicationMethod
	{
		Default,
		Copy,
		Clone,
		Deep
	}

	public class DefaultDuplicationAttribute : Attribute
	{
		public DefaultDuplicationAttribute(DuplicationMethod method)
		{
			Method = method;
		}

		public DuplicationMethod Method { get; }
	}
}

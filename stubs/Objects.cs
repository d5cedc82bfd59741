// Stands in for the IDE host: its object model and object manager.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Objects
{
	public interface IObject
	{
		IMetaObject MetaObject { get; set; }
	}

	public interface IObject2 : IObject
	{
	}

	public interface IEmbeddedObject
	{
	}

	public interface IMetaObject
	{
		int ProjectHandle { get; }
		Guid ObjectGuid { get; }
		Guid ParentObjectGuid { get; }
		string Name { get; }
		IObject Object { get; }
	}

	public interface IMetaObjectStub
	{
		Guid ParentObjectGuid { get; }
		Type ObjectType { get; }
	}

	public class MetaObject : IMetaObject, IMetaObjectStub
	{
		public MetaObject(int nProjectHandle, Guid objectGuid, Guid parentObjectGuid, string stName, IObject obj)
		{
			ProjectHandle = nProjectHandle;
			ObjectGuid = objectGuid;
			ParentObjectGuid = parentObjectGuid;
			Name = stName;
			Object = obj;
		}

		public int ProjectHandle { get; }
		public Guid ObjectGuid { get; }
		public Guid ParentObjectGuid { get; }
		public string Name { get; }
		public IObject Object { get; }
		public Type ObjectType => Object.GetType();
	}

	/// <summary>
	/// Holds the objects of each project by guid, with their names and parents.
	/// </summary>
	public class ObjectManager
	{
		private readonly Dictionary<Tuple<int, Guid>, MetaObject> _objects = new Dictionary<Tuple<int, Guid>, MetaObject>();

		/// <summary>
		/// Adds obj under the parent (Guid.Empty: at top level) and hands it its meta object.
		/// </summary>
		public Guid AddObject(int nProjectHandle, Guid parentObjectGuid, IObject obj, string stName)
		{
			MetaObject meta = new MetaObject(nProjectHandle, Guid.NewGuid(), parentObjectGuid, stName, obj);
			_objects[Tuple.Create(nProjectHandle, meta.ObjectGuid)] = meta;
			obj.MetaObject = meta;
			return meta.ObjectGuid;
		}

		public bool ExistsObject(int nProjectHandle, Guid objectGuid)
		{
			return _objects.ContainsKey(Tuple.Create(nProjectHandle, objectGuid));
		}

		public IMetaObject GetObjectToRead(int nProjectHandle, Guid objectGuid)
		{
			return Find(nProjectHandle, objectGuid);
		}

		public IMetaObjectStub GetMetaObjectStub(int nProjectHandle, Guid objectGuid)
		{
			return Find(nProjectHandle, objectGuid);
		}

		private MetaObject Find(int nProjectHandle, Guid objectGuid)
		{
			MetaObject meta;
			_objects.TryGetValue(Tuple.Create(nProjectHandle, objectGuid), out meta);
			return meta;
		}
	}

	/// <summary>
	/// Base of the stored objects: Clone gives a member-wise copy, then runs AfterClone.
	/// </summary>
	public abstract class GenericObject2 : ICloneable
	{
		public virtual object Clone()
		{
			GenericObject2 copy = (GenericObject2)MemberwiseClone();
			copy.AfterClone();
			return copy;
		}

		/// <summary>
		/// The step after a copy; this stand-in keeps no state that needs it.
		/// </summary>
		public virtual void AfterClone()
		{
		}
	}

	public interface IUniqueIdGenerator
	{
		void Reset();
		long GetNext(bool bMarkAsUsed);
		void Use(long nId);
		bool IsUsed(long nId);
		void RestoreFromString(string st);
		string StoreToString();
	}

	/// <summary>
	/// Hands out the lowest id not used yet; the used ids are stored as a comma-separated list.
	/// </summary>
	public class DefaultUniqueIdGenerator
	{
		private readonly SortedSet<long> _used = new SortedSet<long>();

		public void Reset()
		{
			_used.Clear();
		}

		public long GetNext(bool bMarkAsUsed)
		{
			long nId = 0;
			while (_used.Contains(nId))
				nId++;
			if (bMarkAsUsed)
				_used.Add(nId);
			return nId;
		}

		public void Use(long nId)
		{
			_used.Add(nId);
		}

		public bool IsUsed(long nId)
		{
			return _used.Contains(nId);
		}

		public void RestoreFromString(string st)
		{
			Reset();
			foreach (string stId in st.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				_used.Add(long.Parse(stId, System.Globalization.CultureInfo.InvariantCulture));
		}

		public string StoreToString()
		{
			return string.Join(",", _used);
		}
	}
}

// Stands in for the IDE host: its utility helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace _3S.ElreVia.Utilities
{
	public static class ReflectionHelper
	{
		public static bool CheckImplementsInterface(Type type, string stInterfaceName)
		{
			return type.GetInterfaces().Any(i => i.FullName == stInterfaceName);
		}

		public static bool CheckImplementsInterface(object obj, string stInterfaceName)
		{
			return CheckImplementsInterface(obj.GetType(), stInterfaceName);
		}
	}

	public static class PositionHelper
	{
		/// <summary>
		/// A position holds the line above its low 16 bits and the offset in them.
		/// </summary>
		public static void SplitPosition(long nPosition, out long lLine, out short shOffset)
		{
			lLine = nPosition >> 16;
			shOffset = (short)(nPosition & 0xFFFF);
		}
	}

	/// <summary>
	/// A typed view of an untyped list; every change goes to the list.
	/// </summary>
	public class ListAdaptor<T> : IList<T>
	{
		private readonly IList _list;

		public ListAdaptor(IList list)
		{
			_list = list;
		}

		public T this[int index]
		{
			get { return (T)_list[index]; }
			set { _list[index] = value; }
		}

		public int Count => _list.Count;
		public bool IsReadOnly => _list.IsReadOnly;
		public void Add(T item) => _list.Add(item);
		public void Clear() => _list.Clear();
		public bool Contains(T item) => _list.Contains(item);
		public void CopyTo(T[] array, int arrayIndex) => _list.CopyTo(array, arrayIndex);
		public int IndexOf(T item) => _list.IndexOf(item);
		public void Insert(int index, T item) => _list.Insert(index, item);
		public void RemoveAt(int index) => _list.RemoveAt(index);
		public IEnumerator<T> GetEnumerator() => _list.Cast<T>().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();

		public bool Remove(T item)
		{
			int index = _list.IndexOf(item);
			if (index < 0)
				return false;
			_list.RemoveAt(index);
			return true;
		}
	}
}

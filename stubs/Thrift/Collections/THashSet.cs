// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Collections.THashSet): the set type of generated code, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Thrift.Collections
{
	/// <summary>
	/// The collection generated code uses for Thrift sets: a hash set of distinct items.
	/// </summary>
	public class THashSet<T> : ICollection<T>
	{
		private readonly HashSet<T> items = new HashSet<T>();

		public THashSet()
		{
		}

		public int Count
		{
			get { return items.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Adds the item unless it is already there.
		/// </summary>
		public void Add(T item)
		{
			items.Add(item);
		}

		public void Clear()
		{
			items.Clear();
		}

		public bool Contains(T item)
		{
			return items.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			items.CopyTo(array, arrayIndex);
		}

		public bool Remove(T item)
		{
			return items.Remove(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}

// Stand-in for the collection objects of the PowerPoint type library: 1-based Count / Item.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.PowerPoint
{
    public abstract partial class ItemCollection<T> : IEnumerable where T : class
    {
        internal List<T> items = new List<T>();

        public int Count { get { lock (items) return items.Count; } }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public virtual T this[object index] { get { return Item(index); } }

        public T Item(object index)
        {
            lock (items) return ItemOf(index);
        }

        /// <summary>
        /// Unknown names and indexes outside 1 to Count raise ArgumentException in this stub, where
        /// PowerPoint raises a COMException.
        /// </summary>
        T ItemOf(object index)
        {
            if (index is string)
            {
                T byName = items.Find(x => string.Equals(NameOf(x), (string)index, StringComparison.OrdinalIgnoreCase));
                if (byName == null) throw new ArgumentException("Item " + index + " not found.");
                return byName;
            }
            int i = Convert.ToInt32(index);
            if (i < 1 || i > items.Count) throw new ArgumentException("Index out of bounds: " + i);
            return items[i - 1];
        }

        internal virtual string NameOf(T item) { return null; }

        public IEnumerator GetEnumerator() { lock (items) return items.ToList().GetEnumerator(); }
    }

    static class ListExtensions
    {
        public static List<T> ToList<T>(this List<T> list) { return new List<T>(list); }
    }
}

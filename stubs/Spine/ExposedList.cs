// Stand-in for the Spine runtime's ExposedList<T>: a growable list whose backing array (Items) and
// Count are open to the caller.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items;
        public int Count;

        public ExposedList() : this(4) { }

        public ExposedList(int capacity)
        {
            Items = new T[Math.Max(0, capacity)];
        }

        public void Add(T item)
        {
            if (Count == Items.Length) Array.Resize(ref Items, Math.Max(4, Items.Length * 2));
            Items[Count++] = item;
        }

        public void Clear()
        {
            Array.Clear(Items, 0, Count);
            Count = 0;
        }

        public int IndexOf(T item)
        {
            return Array.IndexOf(Items, item, 0, Count);
        }

        public T[] ToArray()
        {
            T[] copy = new T[Count];
            Array.Copy(Items, copy, Count);
            return copy;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates with no version check, so a change during a loop goes unnoticed, whereas
            // Spine's enumerator throws on it.
            for (int i = 0; i < Count; i++) yield return Items[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

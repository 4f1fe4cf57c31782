using System.Collections.Generic;

namespace Game.Logic
{
    /// <summary>
    /// A set that keeps its items in insertion order (a linked list plus a lookup by item).
    /// Adding an item that is already present leaves it where it is.
    /// </summary>
    public class FifoSet<T>
    {
        private readonly LinkedList<T> list = new LinkedList<T>();
        private readonly Dictionary<T, LinkedListNode<T>> dict = new Dictionary<T, LinkedListNode<T>>();

        public int Count
        {
            get { return list.Count; }
        }

        public LinkedList<T> Items()
        {
            return list;
        }

        public bool Add(T item)
        {
            return PushBack(item);
        }

        public bool PushBack(T item)
        {
            if (dict.ContainsKey(item)) return false;
            dict[item] = list.AddLast(item);
            return true;
        }

        public bool PushHead(T item)
        {
            if (dict.ContainsKey(item)) return false;
            dict[item] = list.AddFirst(item);
            return true;
        }

        /// <summary>
        /// Removes the oldest item and returns it; default when empty.
        /// </summary>
        public T PopHead()
        {
            if (list.First == null) return default(T);
            T item = list.First.Value;
            list.RemoveFirst();
            dict.Remove(item);
            return item;
        }

        public bool Contains(T item)
        {
            return dict.ContainsKey(item);
        }

        public bool Remove(T item)
        {
            LinkedListNode<T> node;
            if (!dict.TryGetValue(item, out node)) return false;
            dict.Remove(item);
            list.Remove(node);
            return true;
        }

        public void Clear()
        {
            list.Clear();
            dict.Clear();
        }
    }
}

using System.Collections.Generic;

namespace Game.Logic
{
    /// <summary>
    /// A dictionary that keeps its entries in insertion order (a linked list of nodes plus a
    /// lookup by key). Putting a key that is already present replaces its value in place.
    /// </summary>
    public class FifoMap<K, V>
    {
        public class Node
        {
            public K Key;
            public V Value;
        }

        /// <summary>The ordered entries, oldest first, as Items() hands them out.</summary>
        public class MyNodeCollection : LinkedList<Node> { }

        protected readonly MyNodeCollection list = new MyNodeCollection();
        private readonly Dictionary<K, LinkedListNode<Node>> dict = new Dictionary<K, LinkedListNode<Node>>();

        public int Count
        {
            get { return list.Count; }
        }

        public MyNodeCollection Items()
        {
            return list;
        }

        public LinkedListNode<Node> First()
        {
            return list.First;
        }

        public void Add(K key, V value)
        {
            PushBack(key, value);
        }

        public void PushBack(K key, V value)
        {
            LinkedListNode<Node> node;
            if (dict.TryGetValue(key, out node))
            {
                node.Value.Value = value;
                return;
            }
            dict[key] = list.AddLast(new Node { Key = key, Value = value });
        }

        public void PushHead(K key, V value)
        {
            LinkedListNode<Node> node;
            if (dict.TryGetValue(key, out node))
            {
                node.Value.Value = value;
                return;
            }
            dict[key] = list.AddFirst(new Node { Key = key, Value = value });
        }

        /// <summary>
        /// Removes the oldest entry and returns its value; default when empty.
        /// </summary>
        public V PopHead()
        {
            if (list.First == null) return default(V);
            Node node = list.First.Value;
            list.RemoveFirst();
            dict.Remove(node.Key);
            return node.Value;
        }

        /// <summary>
        /// Removes the newest entry and returns its value; default when empty.
        /// </summary>
        public V PopBack()
        {
            if (list.Last == null) return default(V);
            Node node = list.Last.Value;
            list.RemoveLast();
            dict.Remove(node.Key);
            return node.Value;
        }

        /// <summary>The oldest entry, left in place; null when empty.</summary>
        public Node Head()
        {
            return list.First == null ? null : list.First.Value;
        }

        public V HeadValue()
        {
            return list.First == null ? default(V) : list.First.Value.Value;
        }

        public V Get(K key)
        {
            LinkedListNode<Node> node;
            return dict.TryGetValue(key, out node) ? node.Value.Value : default(V);
        }

        public bool TryGetValue(K key, out V value)
        {
            LinkedListNode<Node> node;
            if (dict.TryGetValue(key, out node))
            {
                value = node.Value.Value;
                return true;
            }
            value = default(V);
            return false;
        }

        public bool Contains(K key)
        {
            return dict.ContainsKey(key);
        }

        public bool ContainsKey(K key)
        {
            return dict.ContainsKey(key);
        }

        public bool Remove(K key)
        {
            LinkedListNode<Node> node;
            if (!dict.TryGetValue(key, out node)) return false;
            dict.Remove(key);
            list.Remove(node);
            return true;
        }

        /// <summary>Gives key this value in place when present, else adds it as the newest entry.</summary>
        public void Update(K key, V value)
        {
            PushBack(key, value);
        }

        public void Clear()
        {
            list.Clear();
            dict.Clear();
        }
    }
}

using System.Collections.Generic;

namespace Game.Logic
{
    /// <summary>
    /// FifoMap for primitive keys and values: an insertion-ordered dictionary whose head can be
    /// popped as a key/value node. Putting a key that is already present replaces its value in place.
    /// </summary>
    public class PrimitiveFifoMap<K, V>
    {
        public class Node
        {
            public K Key;
            public V Value;
        }

        private readonly LinkedList<Node> list = new LinkedList<Node>();
        private readonly Dictionary<K, LinkedListNode<Node>> dict = new Dictionary<K, LinkedListNode<Node>>();

        public int Count
        {
            get { return list.Count; }
        }

        public LinkedList<Node> Items()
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

        /// <summary>Gives key this value, in place when present, else as the newest entry.</summary>
        public void Set(K key, V value)
        {
            PushBack(key, value);
        }

        /// <summary>
        /// Removes the oldest entry and returns it; null when empty.
        /// </summary>
        public Node PopHead()
        {
            if (list.First == null) return null;
            Node node = list.First.Value;
            list.RemoveFirst();
            dict.Remove(node.Key);
            return node;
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

        /// <summary>The values, newest first.</summary>
        public List<V> ToReverseArray()
        {
            List<V> result = new List<V>(list.Count);
            for (LinkedListNode<Node> node = list.Last; node != null; node = node.Previous)
            {
                result.Add(node.Value.Value);
            }
            return result;
        }

        /// <summary>Calls action on each value, newest first.</summary>
        public void ReverseForeach(System.Action<V> action)
        {
            for (LinkedListNode<Node> node = list.Last; node != null; node = node.Previous)
            {
                action(node.Value.Value);
            }
        }

        public void Clear()
        {
            list.Clear();
            dict.Clear();
        }
    }
}

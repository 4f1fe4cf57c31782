using System.Collections.Generic;

namespace Game.Logic
{
    /// <summary>
    /// FifoMap for primitive keys and values: an insertion-ordered dictionary whose head can be
    /// popped as a key/value node. Putting a key that is already present replaces its value in place.
    /// </summary>
    public class PrimitiveFifoMap<K, V> : FifoMap<K, V>
    {
        /// <summary>Gives key this value, in place when present, else as the newest entry.</summary>
        public void Set(K key, V value)
        {
            PushBack(key, value);
        }

        /// <summary>
        /// Removes the oldest entry and returns it; null when empty.
        /// </summary>
        public new Node PopHead()
        {
            Node node = Head();
            base.PopHead();
            return node;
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
    }
}

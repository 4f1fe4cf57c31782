// Stand-in for Unity's Unity.Collections.NativeArray<T>: a fixed-length array of values.
namespace Unity.Collections
{
    public struct NativeArray<T> where T : struct
    {
        private T[] m_Items;

        public NativeArray(T[] items) { m_Items = (T[])items.Clone(); }

        // Pinned, so NativeArrayUnsafeUtility.GetUnsafePtr can hand out a stable address.
        public NativeArray(int length, Allocator allocator) { m_Items = System.GC.AllocateArray<T>(length, pinned: true); }

        /// <summary>A view on an existing pinned array (mesh data streams hand these out).</summary>
        internal NativeArray(T[] pinnedItems, bool shareStorage) { m_Items = pinnedItems; }

        internal T[] Items { get { return m_Items; } }

        public void Dispose() { m_Items = null; }

        public bool IsCreated { get { return m_Items != null; } }

        public int Length { get { return m_Items == null ? 0 : m_Items.Length; } }

        public T this[int index]
        {
            get { return m_Items[index]; }
            set { m_Items[index] = value; }
        }

        public T[] ToArray() { return m_Items == null ? new T[0] : (T[])m_Items.Clone(); }
    }
}

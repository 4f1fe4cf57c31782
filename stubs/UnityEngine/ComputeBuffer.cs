// Stand-in for Unity's UnityEngine.ComputeBuffer: a buffer of count elements of stride bytes; SetData and
// GetData copy elements in and out of it.
namespace UnityEngine
{
    public sealed class ComputeBuffer : System.IDisposable
    {
        private System.Array m_Data;
        private uint m_Counter;

        public ComputeBuffer(int count, int stride) : this(count, stride, ComputeBufferType.Default) { }

        public ComputeBuffer(int count, int stride, ComputeBufferType type) : this(count, stride, type, default(ComputeBufferMode)) { }

        public ComputeBuffer(int count, int stride, ComputeBufferType type, ComputeBufferMode usage)
        {
            this.count = count;
            this.stride = stride;
        }

        public int count { get; private set; }
        public int stride { get; private set; }
        public string name { get; set; }

        /// <summary>
        /// IsValid only checks count &gt; 0, so it turns false after Release; Unity checks whether
        /// the native buffer exists.
        /// </summary>
        public bool IsValid() { return count > 0; }

        public void Release() { m_Data = null; count = 0; }

        public void Dispose() { Release(); }

        public void SetData(System.Array data) { SetData(data, 0, 0, data.Length); }

        public void SetData(System.Array data, int managedBufferStartIndex, int computeBufferStartIndex, int count)
        {
            if (m_Data == null) m_Data = System.Array.CreateInstance(data.GetType().GetElementType(), this.count);
            System.Array.Copy(data, managedBufferStartIndex, m_Data, computeBufferStartIndex, count);
        }

        public void GetData(System.Array data) { GetData(data, 0, 0, data.Length); }

        public void GetData(System.Array data, int managedBufferStartIndex, int computeBufferStartIndex, int count)
        {
            if (m_Data != null) System.Array.Copy(m_Data, computeBufferStartIndex, data, managedBufferStartIndex, count);
        }

        public void SetCounterValue(uint counterValue) { m_Counter = counterValue; }

        public static void CopyCount(ComputeBuffer src, ComputeBuffer dst, int dstOffsetBytes)
        {
            if (dst.m_Data == null) dst.m_Data = new uint[dst.count];
            dst.m_Data.SetValue(src.m_Counter, dstOffsetBytes / 4);
        }

        /// <summary>
        /// Always gives IntPtr.Zero here; Unity returns the buffer's native graphics-API pointer.
        /// </summary>
        public System.IntPtr GetNativeBufferPtr() { return System.IntPtr.Zero; }
    }
}

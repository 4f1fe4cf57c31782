// Stand-in for Unity's Unity.Collections.NativeSlice<T>: a view of part of a NativeArray.
namespace Unity.Collections
{
    public struct NativeSlice<T> where T : struct
    {
        private NativeArray<T> m_Array;
        private int m_Start;
        private int m_Length;

        public NativeSlice(NativeArray<T> array, int start, int length) { m_Array = array; m_Start = start; m_Length = length; }

        public int Length { get { return m_Length; } }

        /// <summary>
        /// Unlike Unity with safety checks on, there is no bounds check against the slice.
        /// </summary>
        public T this[int index]
        {
            get { return m_Array[m_Start + index]; }
            set { m_Array[m_Start + index] = value; }
        }
    }
}

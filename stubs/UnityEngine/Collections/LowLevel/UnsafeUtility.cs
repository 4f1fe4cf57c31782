// Stand-in for Unity's Unity.Collections.LowLevel.Unsafe.UnsafeUtility: raw memory helpers.
namespace Unity.Collections.LowLevel.Unsafe
{
    public static unsafe class UnsafeUtility
    {
        /// <summary>The address of a variable; the caller keeps it from moving (an array element it has pinned, or a stack value).</summary>
        public static void* AddressOf<T>(ref T output) where T : struct
        {
            return System.Runtime.CompilerServices.Unsafe.AsPointer(ref output);
        }

        public static void MemCpy(void* destination, void* source, long size)
        {
            System.Buffer.MemoryCopy(source, destination, size, size);
        }
    }
}

// Stand-in for Unity's Unity.Collections.LowLevel.Unsafe.NativeArrayUnsafeUtility: the address of a
// native array's first element (its storage is pinned).
namespace Unity.Collections.LowLevel.Unsafe
{
    public static unsafe class NativeArrayUnsafeUtility
    {
        public static void* GetUnsafePtr<T>(NativeArray<T> nativeArray) where T : struct
        {
            return (void*)System.Runtime.InteropServices.Marshal.UnsafeAddrOfPinnedArrayElement(nativeArray.Items, 0);
        }
    }
}

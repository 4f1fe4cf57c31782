using System.Runtime.InteropServices;

namespace Game.BussinessData
{
    /// <summary>
    /// Scalar storage of a DynamicValueInfo: the three members share one slot, and only the one
    /// its type names is meaningful.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct ValueTypeData
    {
        [FieldOffset(0)] public int intValue;
        [FieldOffset(0)] public float floatValue;
        [FieldOffset(0)] public bool boolValue;
    }
}

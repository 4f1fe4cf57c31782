// Stand-in for Unity's UnityEngine.DrivenTransformProperties: the named values the Lua wraps register.
namespace UnityEngine
{
    [System.Flags]
    public enum DrivenTransformProperties
    {
        None = 0,
        All = 8388607,
        AnchoredPositionX = 1,
        AnchoredPositionY = 2,
        AnchoredPositionZ = 4,
        Rotation = 8,
        ScaleX = 16,
        ScaleY = 32,
        ScaleZ = 64,
        AnchorMinX = 128,
        AnchorMinY = 256,
        AnchorMaxX = 512,
        AnchorMaxY = 1024,
        SizeDeltaX = 2048,
        SizeDeltaY = 4096,
        PivotX = 8192,
        PivotY = 16384,
        AnchoredPosition = 32768,
        AnchoredPosition3D = 65536,
        Scale = 131072,
        AnchorMin = 262144,
        AnchorMax = 524288,
        Anchors = 1048576,
        SizeDelta = 2097152,
        Pivot = 4194304,
    }
}

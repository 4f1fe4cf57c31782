using UnityEngine;

public static class Packer
{
    /// <summary>x, y, z, w を各6bitで Float にパック化
    /// x, y, z, w: 0～1 の値。範囲外は 0～1 に押しこまれ、0～63 に変換して小数点以下を切り捨て
    /// </summary>
    public static float ToFloat(float x, float y, float z, float w)
    {
        x = x < 0 ? 0 : 1 < x ? 1 : x;
        y = y < 0 ? 0 : 1 < y ? 1 : y;
        z = z < 0 ? 0 : 1 < z ? 1 : z;
        w = w < 0 ? 0 : 1 < w ? 1 : w;

        // x in bits 0-5, y 6-11, z 12-17, w 18-23; the maximum 2^24-1 is held exactly by a float.
        // 0.5 maps to 31.
        return (Mathf.FloorToInt(w * 63) << 18)
             + (Mathf.FloorToInt(z * 63) << 12)
             + (Mathf.FloorToInt(y * 63) << 6)
             + (Mathf.FloorToInt(x * 63) << 0)
             ;
    }
    public static float ToFloat(Vector4 factor)
    {
        return ToFloat(
            Mathf.Clamp01(factor.x), Mathf.Clamp01(factor.y), Mathf.Clamp01(factor.z), Mathf.Clamp01(factor.w)
            );
    }

    /// <summary>x, y, z を各8bitで Float にパック化
    /// x, y, z: 0～1 の値。範囲外は 0～1 に押しこまれ、0～255 に変換して小数点以下を切り捨て
    /// </summary>
    public static float ToFloat(float x, float y, float z)
    {
        x = x < 0 ? 0 : 1 < x ? 1 : x;
        y = y < 0 ? 0 : 1 < y ? 1 : y;
        z = z < 0 ? 0 : 1 < z ? 1 : z;

        // 8 bits each, z highest; (1,1,1) gives 16777215, still exact in float.
        return (Mathf.FloorToInt(z * 255) << 16)
             + (Mathf.FloorToInt(y * 255) << 8)
             + (Mathf.FloorToInt(x * 255) << 0)
             ;
    }

    /// <summary>x, y を各12bitで Float にパック化
    /// x, y: 0～1 の値。範囲外は 0～1 に押しこまれ、0～4095 に変換して小数点以下を切り捨て
    /// </summary>
    public static float ToFloat(float x, float y)
    {
        x = x < 0 ? 0 : 1 < x ? 1 : x;
        y = y < 0 ? 0 : 1 < y ? 1 : y;

        // 12 bits each, y high; (1,0) gives 4095.
        return (Mathf.FloorToInt(y * 4095) << 12)
             + (Mathf.FloorToInt(x * 4095) << 0)
             ;
    }
}

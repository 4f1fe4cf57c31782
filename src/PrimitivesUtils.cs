/*
 * Unpacks a position packed into one long: bits 0–15 hold the z magnitude, bits 16–31 y, and the
 * bits from 32 up x. Bits 49, 50 and 51 give the signs of x, y and z, with 1 for positive and 0
 * for negative. Both overloads decode the same way. The Vector3 one, marked NoToLua, also scales
 * millimetres by 0.001, while the other returns raw signed ints.
 */
using LuaInterface;
using Spine;
using UnityEngine;

[CustomLuaClass]
public class PrimitivesUtils
{

    /// <summary>
    /// 包含符号，精度到毫米
    ///  符号和数字一起，占用64位。
    ///  数字49位表示x的符号位（0: 负数  1: 正数）
    ///  数字50位表示y的符号位（0: 负数  1: 正数）
    ///  数字51位表示z的符号位（0: 负数  1: 正数）
    /// </summary>
    [NoToLua]
    public static void ConverVector3(long position, ref Vector3 vector)
    {
        int sdx = GetBit(position, 49);
        int sdy = GetBit(position, 50);
        int sdz = GetBit(position, 51);
        // The sign bits are cleared first so they do not land in x's magnitude after the shift by
        // 32.
        position = position & (~(1L << 49));
        position = position & (~(1L << 50));
        position = position & (~(1L << 51));

        // E.g. bit 49 set, 1500 at bit 32 and 200 at bit 16, with bits 50 and 51 clear, gives x
        // 1.5, y −0.2, z 0.
        int ox = (int)(position >> 32);
        int oy = (int)((position >> 16) & 0xffffL);
        int oz = (int)(position & 0xffffL);

        if (sdx == 0)
            ox = -1 * ox;
        if (sdy == 0)
            oy = -1 * oy;
        if (sdz == 0)
            oz = -1 * oz;

        //0.001表示精度
        vector.x = ox * 0.001f;
        vector.y = oy * 0.001f;
        vector.z = oz * 0.001f;
    }

    public static void ConverVector3(long position, out int ox, out int oy, out int oz)
    {
        int sdx = GetBit(position, 49);
        int sdy = GetBit(position, 50);
        int sdz = GetBit(position, 51);
        position = position & (~(1L << 49));
        position = position & (~(1L << 50));
        position = position & (~(1L << 51));

        ox = (int)(position >> 32);
        oy = (int)((position >> 16) & 0xffffL);
        oz = (int)(position & 0xffffL);

        if (sdx == 0)
            ox = -1 * ox;
        if (sdy == 0)
            oy = -1 * oy;
        if (sdz == 0)
            oz = -1 * oz;
    }

    [NoToLua]
    private static int GetBit(long value, int mask)
    {
        return (int)((value >> mask) & 1);
    }
}

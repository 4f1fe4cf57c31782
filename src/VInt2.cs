using System;
using UnityEngine;

/// <summary>
/// Integer 2D vector for lockstep battle logic (x and the scene's z as y), in thousandths of a
/// scene unit. It is a class taken from VInt2Pool by Pop and given back by Push.
/// </summary>
public class VInt2
{
    public int x;
    public int y;

    public VInt2()
    {
    }

    public VInt2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static VInt2 Pop()
    {
        return VInt2Pool.Instance.Pop();
    }

    public static VInt2 Pop(int x, int y)
    {
        return VInt2Pool.Instance.Pop(x, y);
    }

    public static void Push(VInt2 v)
    {
        if (v != null)
        {
            VInt2Pool.Instance.Push(v);
        }
    }

    public VInt2 Set(int x, int y)
    {
        this.x = x;
        this.y = y;
        return this;
    }

    public long sqrMagnitudeLong
    {
        get { return (long)x * x + (long)y * y; }
    }

    public int magnitude
    {
        get { return IntMath.Sqrt(sqrMagnitudeLong); }
    }

    /// <summary>Negative when this vector is shorter than other, 0 when as long, positive when longer.</summary>
    public int CompareMagnitude(VInt2 other)
    {
        return sqrMagnitudeLong.CompareTo(other.sqrMagnitudeLong);
    }

    public Vector2 ToVector2()
    {
        return new Vector2(x * 0.001f, y * 0.001f);
    }

    /// <summary>Scales this vector in place to the given length and returns it; zero stays zero.</summary>
    public VInt2 NormalizeTo(int newMagn)
    {
        long magn = magnitude;
        if (magn == 0) return this;
        x = (int)IntMath.Divide((long)x * newMagn, magn);
        y = (int)IntMath.Divide((long)y * newMagn, magn);
        return this;
    }

    public VInt2 Normalize()
    {
        return NormalizeTo(1000);
    }

    public static int Dot(VInt2 a, VInt2 b)
    {
        return a.x * b.x + a.y * b.y;
    }

    /// <summary>The z of the 3D cross product: positive when b lies counter-clockwise of a.</summary>
    public static int Cross(VInt2 a, VInt2 b)
    {
        return a.x * b.y - a.y * b.x;
    }

    public static VInt2 Sub(VInt2 a, VInt2 b, VInt2 result)
    {
        result.x = a.x - b.x;
        result.y = a.y - b.y;
        return result;
    }

    public static VInt2 Add(VInt2 a, VInt2 b, VInt2 result)
    {
        result.x = a.x + b.x;
        result.y = a.y + b.y;
        return result;
    }

    public static VInt2 operator +(VInt2 a, VInt2 b)
    {
        return Pop(a.x + b.x, a.y + b.y);
    }

    public static VInt2 operator -(VInt2 a, VInt2 b)
    {
        return Pop(a.x - b.x, a.y - b.y);
    }

    public static VInt2 operator *(VInt2 a, int k)
    {
        return Pop(a.x * k, a.y * k);
    }

    public override string ToString()
    {
        return string.Format("({0}, {1})", x, y);
    }
}

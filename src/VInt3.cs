using System;
using UnityEngine;

/// <summary>
/// Integer vector for lockstep battle logic, in thousandths of a scene unit (1000 = 1.0f). It is
/// a class taken from VInt3Pool by Pop and given back by Push; many helpers write their result
/// into a vector the caller passes in. Directions are normalized to a length of 1000.
/// </summary>
public class VInt3
{
    public const int Precision = 1000;
    public const float PrecisionFactor = 0.001f;

    public int x;
    public int y;
    public int z;

    public static readonly VInt3 zero = new VInt3(0, 0, 0);
    public static readonly VInt3 one = new VInt3(Precision, Precision, Precision);
    public static readonly VInt3 forward = new VInt3(0, 0, Precision);
    public static readonly VInt3 up = new VInt3(0, Precision, 0);
    public static readonly VInt3 right = new VInt3(Precision, 0, 0);

    public VInt3()
    {
    }

    public VInt3(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public VInt3(VInt3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    public VInt3(Vector3 v)
    {
        x = (int)Math.Round(v.x * Precision);
        y = (int)Math.Round(v.y * Precision);
        z = (int)Math.Round(v.z * Precision);
    }

    public static VInt3 Pop()
    {
        return VInt3Pool.Instance.Pop();
    }

    public static VInt3 Pop(int x, int y, int z)
    {
        return VInt3Pool.Instance.Pop(x, y, z);
    }

    public static VInt3 PopByVInt3(VInt3 v)
    {
        return VInt3Pool.Instance.Pop(v.x, v.y, v.z);
    }

    public static void Push(VInt3 v)
    {
        if (v != null)
        {
            VInt3Pool.Instance.Push(v);
        }
    }

    public static VInt3 FromVector3(Vector3 v)
    {
        return new VInt3(v);
    }

    public VInt3 Set(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        return this;
    }

    public VInt3 Set(VInt3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
        return this;
    }

    /// <summary>The scene position: each component divided by 1000.</summary>
    public Vector3 vec3
    {
        get { return new Vector3(x * PrecisionFactor, y * PrecisionFactor, z * PrecisionFactor); }
    }

    public Vector3 ToVector3()
    {
        return vec3;
    }

    public long sqrMagnitudeLong
    {
        get { return (long)x * x + (long)y * y + (long)z * z; }
    }

    public long sqrMagnitudeLong2D
    {
        get { return (long)x * x + (long)z * z; }
    }

    public int magnitude
    {
        get { return IntMath.Sqrt(sqrMagnitudeLong); }
    }

    public int magnitude2D
    {
        get { return IntMath.Sqrt(sqrMagnitudeLong2D); }
    }

    /// <summary>True when this vector is longer than distance.</summary>
    public bool FasterMagnitude(int distance)
    {
        return sqrMagnitudeLong > (long)distance * distance;
    }

    /// <summary>
    /// Scales this vector in place to the given length (rounded) and returns it; a zero vector
    /// stays zero.
    /// </summary>
    public VInt3 NormalizeTo(int newMagn)
    {
        long magn = magnitude;
        if (magn == 0) return this;
        x = (int)IntMath.Divide((long)x * newMagn, magn);
        y = (int)IntMath.Divide((long)y * newMagn, magn);
        z = (int)IntMath.Divide((long)z * newMagn, magn);
        return this;
    }

    /// <summary>Scales this vector in place to the unit length 1000.</summary>
    public VInt3 Normalize()
    {
        return NormalizeTo(Precision);
    }

    public static long Dot(VInt3 a, VInt3 b)
    {
        return (long)a.x * b.x + (long)a.y * b.y + (long)a.z * b.z;
    }

    public static VInt3 Cross(VInt3 a, VInt3 b)
    {
        return Pop(
            (int)((long)a.y * b.z - (long)a.z * b.y),
            (int)((long)a.z * b.x - (long)a.x * b.z),
            (int)((long)a.x * b.y - (long)a.y * b.x));
    }

    /// <summary>Unsigned angle between a and b in radians (0..pi); both must be non-zero.</summary>
    public static VFactor AngleInt(VInt3 a, VInt3 b)
    {
        double len = Math.Sqrt(a.sqrMagnitudeLong) * Math.Sqrt(b.sqrMagnitudeLong);
        double cos = Dot(a, b) / len;
        if (cos > 1d) cos = 1d;
        if (cos < -1d) cos = -1d;
        return new VFactor((long)Math.Round(Math.Acos(cos) * 10000d), 10000L);
    }

    /// <summary>
    /// Turns v about the Y axis by angle (radians, clockwise seen from above, so forward (0,0,1)
    /// turns toward +x) and writes the result into result, which it returns.
    /// </summary>
    public static VInt3 RotateYVFactor(VInt3 v, VFactor angle, VInt3 result)
    {
        if (result == null) result = Pop();
        double a = (double)angle.nom / angle.den;
        double c = Math.Cos(a);
        double s = Math.Sin(a);
        int nx = (int)Math.Round(v.x * c + v.z * s);
        int nz = (int)Math.Round(-v.x * s + v.z * c);
        result.x = nx;
        result.y = v.y;
        result.z = nz;
        return result;
    }

    /// <summary>
    /// Takes this vector as an offset in a local frame (x right, y up, z forward) that looks along
    /// forward and stands at origin, and returns the world position as a new vector.
    /// </summary>
    public VInt3 Transform(VInt3 forward, VInt3 origin)
    {
        VInt3 f = new VInt3(forward).Normalize();
        VInt3 r = Cross(up, f).Normalize();
        VInt3 u = Cross(f, r).Normalize();
        VInt3 result = new VInt3(
            origin.x + (int)IntMath.Divide((long)r.x * x + (long)u.x * y + (long)f.x * z, Precision),
            origin.y + (int)IntMath.Divide((long)r.y * x + (long)u.y * y + (long)f.y * z, Precision),
            origin.z + (int)IntMath.Divide((long)r.z * x + (long)u.z * y + (long)f.z * z, Precision));
        Push(r);
        Push(u);
        return result;
    }

    public static VInt3 Add(VInt3 a, VInt3 b, VInt3 result)
    {
        result.x = a.x + b.x;
        result.y = a.y + b.y;
        result.z = a.z + b.z;
        return result;
    }

    public static VInt3 Sub(VInt3 a, VInt3 b, VInt3 result)
    {
        result.x = a.x - b.x;
        result.y = a.y - b.y;
        result.z = a.z - b.z;
        return result;
    }

    /// <summary>a - b as a new vector, leaving both inputs untouched.</summary>
    public static VInt3 SafeSub(VInt3 a, VInt3 b)
    {
        return Pop(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>
    /// a - b as a new vector; when a and b coincide it is a copy of fallback instead, so the
    /// direction is never zero.
    /// </summary>
    public static VInt3 SafeSubDir(VInt3 a, VInt3 b, VInt3 fallback)
    {
        if (a.x == b.x && a.y == b.y && a.z == b.z)
        {
            return PopByVInt3(fallback);
        }
        return SafeSub(a, b);
    }

    /// <summary>dir mirrored about the plane with the given normal, as a new vector.</summary>
    public static VInt3 Reflect(VInt3 dir, VInt3 normal)
    {
        long nn = normal.sqrMagnitudeLong;
        if (nn == 0) return PopByVInt3(dir);
        long d = Dot(dir, normal);
        return Pop(
            (int)(dir.x - IntMath.Divide(2 * d * normal.x, nn)),
            (int)(dir.y - IntMath.Divide(2 * d * normal.y, nn)),
            (int)(dir.z - IntMath.Divide(2 * d * normal.z, nn)));
    }

    /// <summary>Writes a + (b - a) * t into result (t = 1 gives b) and returns it.</summary>
    public static VInt3 Lerp(VInt3 a, VInt3 b, float t, VInt3 result)
    {
        result.x = a.x + (int)Math.Round((b.x - a.x) * (double)t);
        result.y = a.y + (int)Math.Round((b.y - a.y) * (double)t);
        result.z = a.z + (int)Math.Round((b.z - a.z) * (double)t);
        return result;
    }

    public static VInt3 LerpNumber(VInt3 a, VInt3 b, float t, VInt3 result)
    {
        return Lerp(a, b, t, result);
    }

    public static VInt3 operator +(VInt3 a, VInt3 b)
    {
        return Pop(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static VInt3 operator -(VInt3 a, VInt3 b)
    {
        return Pop(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static VInt3 operator -(VInt3 a)
    {
        return Pop(-a.x, -a.y, -a.z);
    }

    public static VInt3 operator *(VInt3 a, int k)
    {
        return Pop(a.x * k, a.y * k, a.z * k);
    }

    public static VInt3 operator /(VInt3 a, int k)
    {
        return Pop(IntMath.Divide(a.x, k), IntMath.Divide(a.y, k), IntMath.Divide(a.z, k));
    }

    public override string ToString()
    {
        return string.Format("({0}, {1}, {2})", x, y, z);
    }
}

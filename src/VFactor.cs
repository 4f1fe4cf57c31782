using System;

/// <summary>
/// A fixed-point fraction nom/den for lockstep maths (angles in radians, percentages). It is a
/// class: the static helpers write their result into a factor the caller passes in.
/// </summary>
public class VFactor
{
    public long nom;
    public long den;

    /// <summary>2 * pi, as used for full headings (0..2pi).</summary>
    public static readonly VFactor twoPi = new VFactor(62832L, 10000L);
    public static readonly VFactor pi = new VFactor(31416L, 10000L);
    /// <summary>
    /// Radians to thousandths of a degree: an angle multiplied by this has a roundInt of degrees * 1000
    /// (a quarter turn gives about 90000).
    /// </summary>
    public static readonly VFactor rad2Deg = new VFactor(572957795L, 10000L);

    public VFactor()
    {
        den = 1;
    }

    public VFactor(long nom, long den)
    {
        this.nom = nom;
        this.den = den;
    }

    public void Set(long nom, long den)
    {
        this.nom = nom;
        this.den = den;
    }

    /// <summary>nom/den rounded half away from zero.</summary>
    public int roundInt
    {
        get { return (int)RoundDiv(nom, den); }
    }

    public long roundLong
    {
        get { return RoundDiv(nom, den); }
    }

    public float single
    {
        get { return (float)((double)nom / den); }
    }

    private static long RoundDiv(long a, long b)
    {
        if (b < 0)
        {
            a = -a;
            b = -b;
        }
        return a >= 0 ? (a + b / 2) / b : -((-a + b / 2) / b);
    }

    /// <summary>
    /// Keeps nom and den small enough to multiply again without overflow, at a small cost in
    /// precision.
    /// </summary>
    private void Reduce()
    {
        while (Math.Abs(nom) > 0x3FFFFFFFL || Math.Abs(den) > 0x3FFFFFFFL)
        {
            nom /= 2;
            den /= 2;
        }
        if (den == 0) den = 1;
    }

    public static VFactor Sub(VFactor a, VFactor b, VFactor result)
    {
        return Add(a, -b.nom, b.den, result);
    }

    public static VFactor Add(VFactor a, VFactor b, VFactor result)
    {
        return Add(a, b.nom, b.den, result);
    }

    /// <summary>a + bNom/bDen into result (Sub passes the negated nom).</summary>
    private static VFactor Add(VFactor a, long bNom, long bDen, VFactor result)
    {
        long n, d;
        if (a.den == bDen)
        {
            n = a.nom + bNom;
            d = a.den;
        }
        else
        {
            n = a.nom * bDen + bNom * a.den;
            d = a.den * bDen;
        }
        result.nom = n;
        result.den = d;
        result.Reduce();
        return result;
    }

    public static VFactor MulNumber(VFactor a, VFactor b, VFactor result)
    {
        long n = a.nom * b.nom;
        long d = a.den * b.den;
        result.nom = n;
        result.den = d;
        result.Reduce();
        return result;
    }

    /// <summary>value * nom / den, rounded.</summary>
    public static int MulSingleNumber(VFactor f, int value)
    {
        return (int)MulSingleNumber(f, (long)value);
    }

    public static long MulSingleNumber(VFactor f, long value)
    {
        return RoundDiv(value * f.nom, f.den);
    }

    public static int MulSingleNumber(VFactor f, float value)
    {
        return (int)Math.Round(value * (double)f.nom / f.den, MidpointRounding.AwayFromZero);
    }

    public static VFactor operator -(VFactor a, VFactor b)
    {
        return Sub(a, b, new VFactor());
    }

    public static VFactor operator +(VFactor a, VFactor b)
    {
        return Add(a, b, new VFactor());
    }

    public static VFactor operator *(VFactor a, VFactor b)
    {
        return MulNumber(a, b, new VFactor());
    }

    public static long operator *(long value, VFactor f)
    {
        return MulSingleNumber(f, value);
    }

    public static int operator *(int value, VFactor f)
    {
        return MulSingleNumber(f, value);
    }

    public static VFactor operator /(VFactor f, int value)
    {
        return new VFactor(f.nom, f.den * value);
    }

    public override string ToString()
    {
        return string.Format("{0}/{1}", nom, den);
    }
}

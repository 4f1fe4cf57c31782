using System;

/// <summary>
/// Fixed-point scalar of the lockstep battle, in thousandths like VInt3 (1000 = 1.0f).
/// </summary>
public struct VInt
{
    /// <summary>A float in fixed-point thousandths, e.g. a frame of 0.016 s gives 16.</summary>
    public static int FloatToInt(float value)
    {
        return (int)Math.Round(value * VInt3.Precision);
    }
}

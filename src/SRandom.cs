/// <summary>
/// Seeded random numbers for lockstep battles: the same seed gives the same draws on every
/// client. randSeed is the current state; a new SRandom built from it goes on with the same
/// sequence from that point.
/// </summary>
public class SRandom
{
    public ulong randSeed;

    public SRandom(ulong seed)
    {
        randSeed = seed;
    }

    /// <summary>Steps the state (a 64-bit linear congruential generator) and returns 31 random bits.</summary>
    public int Next()
    {
        randSeed = randSeed * 6364136223846793005UL + 1442695040888963407UL;
        return (int)(randSeed >> 33);
    }

    /// <summary>An int from min (inclusive) to max (exclusive); min when max is not above min.</summary>
    public int Range(int min, int max)
    {
        if (max <= min)
        {
            return min;
        }
        long span = (long)max - min;
        return (int)(min + (long)(((ulong)(uint)Next() << 31 | (uint)Next()) % (ulong)span));
    }
}

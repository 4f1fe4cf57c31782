// Stand-in for Unity's UnityEngine.BoneWeight: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's BoneWeight, this struct does not declare IEquatable&lt;BoneWeight&gt;, though
    /// it has the same Equals(BoneWeight).
    /// </summary>
    public struct BoneWeight
    {
        public float weight0 { get; set; }
        public float weight1 { get; set; }
        public float weight2 { get; set; }
        public float weight3 { get; set; }
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }

        public bool Equals(BoneWeight other)
        {
            return boneIndex0 == other.boneIndex0 && boneIndex1 == other.boneIndex1 && boneIndex2 == other.boneIndex2 && boneIndex3 == other.boneIndex3 &&
                weight0 == other.weight0 && weight1 == other.weight1 && weight2 == other.weight2 && weight3 == other.weight3;
        }

        public override bool Equals(object other) { return other is BoneWeight && Equals((BoneWeight)other); }

        public override int GetHashCode() { return boneIndex0.GetHashCode() ^ (boneIndex1.GetHashCode() << 2) ^ weight0.GetHashCode() ^ (weight1.GetHashCode() << 4); }

        public static bool operator ==(BoneWeight lhs, BoneWeight rhs) { return lhs.Equals(rhs); }

        public static bool operator !=(BoneWeight lhs, BoneWeight rhs) { return !lhs.Equals(rhs); }
    }
}

// Stand-in for Unity's UnityEngine.QualitySettings: rendering quality values, only held.
namespace UnityEngine
{
    public sealed class QualitySettings
    {
        public static SkinWeights skinWeights { get; set; } = SkinWeights.FourBones;
        public static int antiAliasing { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
    }
}

// Stand-in for Unity's UnityEngine.AudioSpatialExperience: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum AudioSpatialExperience
    {
    }
}

// Stand-in for Unity's UnityEngine.Rendering.Universal.PostProcessData: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    public class PostProcessData : ScriptableObject
    {
    }
}

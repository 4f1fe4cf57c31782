// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a loaded scene. Only the type is used (the delegate
// factory's scene callback kinds).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }
}

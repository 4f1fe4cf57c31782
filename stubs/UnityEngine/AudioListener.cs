// Stand-in for Unity's UnityEngine.AudioListener: the component that hears audio in the scene; there is
// no audio output here, so it does nothing but mark the object that would hear.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}

// Stand-in for Unity's UnityEngine.Rendering.Universal.ScriptableRendererFeature: an extra pass of a
// renderer that can be switched on and off.
namespace UnityEngine.Rendering.Universal
{
    public abstract class ScriptableRendererFeature : ScriptableObject
    {
        public bool isActive { get; private set; } = true;

        public void SetActive(bool active)
        {
            isActive = active;
        }
    }
}

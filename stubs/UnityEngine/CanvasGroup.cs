// Stand-in for Unity's UnityEngine.CanvasGroup: the alpha and interaction flags a UI subtree shares; holds its values.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }
}

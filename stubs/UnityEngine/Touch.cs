// Stand-in for Unity's UnityEngine.Touch: one finger on the screen in the current frame.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
}

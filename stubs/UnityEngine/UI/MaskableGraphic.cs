// Stand-in for Unity's UnityEngine.UI.MaskableGraphic: a Graphic that a mask may clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
        // The game's own UI graphics (Image, Text) can be shown greyed out; the flag is held.
        public bool grey { get; set; }
    }
}

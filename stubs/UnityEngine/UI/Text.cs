// Stand-in for Unity's UnityEngine.UI.Text: a UI graphic showing a string; holds its values.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }
}

// Stand-in for Unity's UnityEngine.UI.DefaultControls.Resources: the sprites and font new controls use.
namespace UnityEngine.UI
{
    public static partial class DefaultControls
    {
        public struct Resources
        {
        }
    }
}

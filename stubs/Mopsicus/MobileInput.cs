// Stand-in for the Mopsicus mobile-input plugin's MobileInput: only the keyboard show/hide callback type
// the delegate factory builds from Lua (whether the keyboard is shown and its height in pixels).
namespace Mopsicus.Plugins
{
    public class MobileInput
    {
        public delegate void ShowDelegate(bool isShow, int height);
    }
}

// Stand-in for the GeTui push SDK: no push service runs on this machine, so the device has no client id.
namespace GeTui
{
    public static class GeTuiPush
    {
        /// <summary>The id the push service gave this device; empty while it is not registered.</summary>
        public static string GetClientId()
        {
            return "";
        }
    }
}

// Stand-in for the advertising identifier of the device (iOS AdSupport's IDFA): this machine gives none.
namespace AdSupport
{
    public static class AdvertisingIdentifier
    {
        public static string Get()
        {
            return "";
        }
    }
}

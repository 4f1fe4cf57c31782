// Stand-in for the channel SDK's store check: no store or in-app purchase is available here, so the
// charge window and the purchase SDK stay off.
namespace Thirdparty
{
    public static class MobileVerify
    {
        public static bool CheckShowCharge { get { return false; } }
        public static bool CheckShowSDK { get { return false; } }
    }
}

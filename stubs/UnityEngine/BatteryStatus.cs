// Stand-in for Unity's UnityEngine.BatteryStatus: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum BatteryStatus
    {
        Unknown = 0,
        Charging = 1,
        Discharging = 2,
        NotCharging = 3,
        Full = 4,
    }
}

/*
 * Exposes the UnityEngine.BatteryStatus enum to Lua. Register opens an enum table on the LuaState
 * and binds each member name to a read-only getter that pushes that constant. It also adds
 * IntToEnum for converting numbers, and installs this class's CheckType and Push as the generic
 * type-check and push handlers for BatteryStatus. Those two handler assignments only take effect
 * once Register has run.
 */
using LuaInterface;

public class UnityEngine_BatteryStatusWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.BatteryStatus));
		// Passing null as the setter leaves each member read-only from Lua.
		L.RegVar("Unknown", get_Unknown, null);
		L.RegVar("Charging", get_Charging, null);
		L.RegVar("Discharging", get_Discharging, null);
		L.RegVar("NotCharging", get_NotCharging, null);
		L.RegVar("Full", get_Full, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		LuaInterface.TypeTraits<UnityEngine.BatteryStatus>.Check = CheckType;
		LuaInterface.StackTraits<UnityEngine.BatteryStatus>.Push = Push;
	}

	static void Push(System.IntPtr L, UnityEngine.BatteryStatus arg)
	{
		LuaInterface.ToLua.Push(L, arg);
	}

	static bool CheckType(System.IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.BatteryStatus), L, pos);
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Unknown(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.BatteryStatus.Unknown);
		// The return value is the number of results left on the Lua stack.
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Charging(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.BatteryStatus.Charging);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Discharging(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.BatteryStatus.Discharging);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NotCharging(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.BatteryStatus.NotCharging);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Full(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.BatteryStatus.Full);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber yields a double and the int cast truncates toward zero, so 2.9 becomes 2
		// and -1.5 becomes -1 before the enum cast.
		UnityEngine.BatteryStatus arg0 = (UnityEngine.BatteryStatus)(int)LuaDLL.lua_tonumber(L, 1);
		LuaInterface.ToLua.Push(L, arg0);
		return 1;
	}
}

/// <summary>
/// Exposes Unity's CameraType enum to Lua: Register opens an enum table, binds each named value as
/// a getter-only variable whose callback pushes that value, adds an IntToEnum converter, then
/// closes the table. It also stores CheckType and Push in the TypeTraits and StackTraits hooks for
/// this enum. Register must run on a LuaState before Lua code reads these members.
/// </summary>
public class UnityEngine_CameraTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.CameraType));
		// The null setter leaves these members with no setter.
		L.RegVar("Game", get_Game, null);
		L.RegVar("SceneView", get_SceneView, null);
		L.RegVar("Preview", get_Preview, null);
		L.RegVar("VR", get_VR, null);
		L.RegVar("Reflection", get_Reflection, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		LuaInterface.TypeTraits<UnityEngine.CameraType>.Check = CheckType;
		LuaInterface.StackTraits<UnityEngine.CameraType>.Push = Push;
	}

	static void Push(System.IntPtr L, UnityEngine.CameraType arg)
	{
		LuaInterface.ToLua.Push(L, arg);
	}

	static bool CheckType(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckEnumType(typeof(UnityEngine.CameraType), L, pos);
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Game(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.CameraType.Game);
		// Each getter returns 1, the count of results it left on the Lua stack.
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SceneView(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.CameraType.SceneView);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Preview(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.CameraType.Preview);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VR(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.CameraType.VR);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Reflection(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.CameraType.Reflection);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// Reads argument 1 as a Lua number and truncates it, so 2.7 becomes 2.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// The enum cast does not check range, so an integer with no named member still converts.
		UnityEngine.CameraType o = (UnityEngine.CameraType)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}

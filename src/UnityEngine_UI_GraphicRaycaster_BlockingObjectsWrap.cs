/// <summary>
/// Exposes the BlockingObjects enum to Lua. Register opens an enum table and adds a read-only entry
/// for each member plus an IntToEnum converter. It then closes the table and plugs CheckType and
/// Push into the generic trait slots for the enum. Each getter pushes one enum value onto the Lua
/// stack.
/// </summary>
public class UnityEngine_UI_GraphicRaycaster_BlockingObjectsWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
        L.BeginEnum(typeof(UnityEngine.UI.GraphicRaycaster.BlockingObjects));
        L.RegVar("None", get_None, null);
        L.RegVar("TwoD", get_TwoD, null);
        L.RegVar("ThreeD", get_ThreeD, null);
        L.RegVar("All", get_All, null);
        L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These delegates let typed marshalling code elsewhere validate and push this enum without
		// referring to this wrapper.
		LuaInterface.TypeTraits<UnityEngine.UI.GraphicRaycaster.BlockingObjects>.Check = CheckType;
        LuaInterface.StackTraits<UnityEngine.UI.GraphicRaycaster.BlockingObjects>.Push = Push;
	}

	static void Push(System.IntPtr L, UnityEngine.UI.GraphicRaycaster.BlockingObjects arg)
	{
		LuaInterface.ToLua.Push(L, arg);
	}

    static bool CheckType(System.IntPtr L, int pos)
	{
        return LuaInterface.TypeChecker.CheckEnumType(typeof(UnityEngine.UI.GraphicRaycaster.BlockingObjects), L, pos);
	}

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_None(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.UI.GraphicRaycaster.BlockingObjects.None);
        // Returns 1 because exactly one value, the enum member, was pushed for Lua.
        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_TwoD(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.UI.GraphicRaycaster.BlockingObjects.TwoD);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ThreeD(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.UI.GraphicRaycaster.BlockingObjects.ThreeD);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_All(System.IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.UI.GraphicRaycaster.BlockingObjects.All);
        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int IntToEnum(System.IntPtr L)
    {
        // lua_tonumber yields a double and the int cast truncates toward zero, so 2.9 becomes 2
        // and -1.5 becomes -1.
        int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        // The enum cast does no range check, so an integer matching no named member still produces
        // a value of this type.
        UnityEngine.UI.GraphicRaycaster.BlockingObjects o = (UnityEngine.UI.GraphicRaycaster.BlockingObjects)arg0;
        LuaInterface.ToLua.Push(L, o);
        return 1;
    }
}

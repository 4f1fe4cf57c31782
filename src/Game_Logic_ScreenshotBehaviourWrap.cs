/// <summary>
/// Binds Game.Logic.ScreenshotBehaviour, registered with MonoBehaviour as its base, to Lua with a
/// CaptureScreenshot call, an equality metamethod and string conversion. Each callback reads its
/// instance from slot 1, forwards the call to C#, and reports exceptions through toluaL_exception.
/// </summary>
public class Game_Logic_ScreenshotBehaviourWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(Game.Logic.ScreenshotBehaviour), typeof(UnityEngine.MonoBehaviour));
        L.RegFunction("CaptureScreenshot", CaptureScreenshot);
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        L.EndClass();
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int CaptureScreenshot(System.IntPtr L)
    {
        try
        {
            // Three values are required: the instance plus two strings, which are passed on
            // unchanged and in order.
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            Game.Logic.ScreenshotBehaviour obj = (Game.Logic.ScreenshotBehaviour)LuaInterface.ToLua.CheckObject<Game.Logic.ScreenshotBehaviour>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            string arg1 = LuaInterface.ToLua.CheckString(L, 3);
            obj.CaptureScreenshot(arg0, arg1);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            // Uses UnityEngine.Object's == operator, so Unity's overloaded equality applies rather
            // than plain reference comparison, and a destroyed object compares equal to null.
            bool o = arg0 == arg1;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
}

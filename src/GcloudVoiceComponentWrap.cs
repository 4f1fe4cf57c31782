/*
 * Exposes GcloudVoiceComponent to Lua scripts through ToLua. Register builds a Lua class table
 * whose entries point at the static functions below. Each function reads its arguments from the
 * Lua stack, calls the matching component member and pushes any result back. Every function takes
 * the component from stack slot 1, so Lua callers use colon syntax such as voice:StopRecording().
 * Methods with optional parameters pick a call by counting stack slots and fill omitted values
 * with fixed defaults, while the property accessors let Lua read and assign flags, an int and
 * delegate-typed members.
 */
using System;
using LuaInterface;

public class GcloudVoiceComponentWrap {
    /// <summary>
    /// Must run against a LuaState before any script touches GcloudVoiceComponent. BeginClass and
    /// EndClass bracket the registrations. Passing MonoBehaviour as the base lets lookups that miss
    /// here fall through to the base class's registered members.
    /// </summary>
    public static void Register(LuaState L) {
        L.BeginClass(typeof(GcloudVoiceComponent), typeof(UnityEngine.MonoBehaviour), null);
        // Each string is the name Lua code sees and the delegate is the static wrapper that does
        // the stack work, so renaming a C# wrapper does not change the Lua-side name.
        L.RegFunction("InitEngines", new LuaCSFunction(InitEngines));
        L.RegFunction("ApplyMessageKey", new LuaCSFunction(ApplyMessageKey));
        L.RegFunction("SetMaxMessageLength", new LuaCSFunction(SetMaxMessageLength));
        L.RegFunction("SetMode2Message", new LuaCSFunction(SetMode2Message));
        L.RegFunction("SetMode2RealTime", new LuaCSFunction(SetMode2RealTime));
        L.RegFunction("SetMode2Translation", new LuaCSFunction(SetMode2Translation));
        L.RegFunction("StartRecording", new LuaCSFunction(StartRecording));
        L.RegFunction("StopRecording", new LuaCSFunction(StopRecording));
        L.RegFunction("UploadRecordedFile", new LuaCSFunction(UploadRecordedFile));
        L.RegFunction("DownloadRecordedFile", new LuaCSFunction(DownloadRecordedFile));
        L.RegFunction("PlayRecordedFile", new LuaCSFunction(PlayRecordedFile));
        L.RegFunction("StopPlayFile", new LuaCSFunction(StopPlayFile));
        L.RegFunction("SpeechToText", new LuaCSFunction(SpeechToText));
        L.RegFunction("GetMicLevel", new LuaCSFunction(GetMicLevel));
        L.RegFunction("GetSpeakerLevel", new LuaCSFunction(GetSpeakerLevel));
        L.RegFunction("SetSpeakerVolume", new LuaCSFunction(SetSpeakerVolume));
        L.RegFunction("TestMic", new LuaCSFunction(TestMic));
        L.RegFunction("GetFileParam", new LuaCSFunction(GetFileParam));
        L.RegFunction("GetFileSecond", new LuaCSFunction(GetFileSecond));
        L.RegFunction("EnableLog", new LuaCSFunction(EnableLog));
        L.RegFunction("CreateRoom", new LuaCSFunction(CreateRoom));
        // Wiring __eq to op_Equality makes Lua's == compare through UnityEngine.Object equality
        // rather than raw userdata identity; __tostring uses ToLua's shared formatter.
        L.RegFunction("__eq", new LuaCSFunction(op_Equality));
        L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
        // Each RegVar pairs a getter with a setter so the member reads and writes like a plain
        // field from Lua; every entry here supplies both, so all of them are writable.
        L.RegVar("DefaultMsTimeout", new LuaCSFunction(get_DefaultMsTimeout), new LuaCSFunction(set_DefaultMsTimeout));
        L.RegVar("SpeechToTextCall", new LuaCSFunction(get_SpeechToTextCall), new LuaCSFunction(set_SpeechToTextCall));
        L.RegVar("ApplyMessageKeyCall", new LuaCSFunction(get_ApplyMessageKeyCall), new LuaCSFunction(set_ApplyMessageKeyCall));
        L.RegVar("UploadCall", new LuaCSFunction(get_UploadCall), new LuaCSFunction(set_UploadCall));
        L.RegVar("DownloadCall", new LuaCSFunction(get_DownloadCall), new LuaCSFunction(set_DownloadCall));
        L.RegVar("PlayCompleteCall", new LuaCSFunction(get_PlayCompleteCall), new LuaCSFunction(set_PlayCompleteCall));
        L.RegVar("PauseCall", new LuaCSFunction(get_PauseCall), new LuaCSFunction(set_PauseCall));
        L.RegVar("IsAutoUpload", new LuaCSFunction(get_IsAutoUpload), new LuaCSFunction(set_IsAutoUpload));
        L.RegVar("IsAutoPlay", new LuaCSFunction(get_IsAutoPlay), new LuaCSFunction(set_IsAutoPlay));
        L.RegVar("IsAutoTranslate", new LuaCSFunction(get_IsAutoTranslate), new LuaCSFunction(set_IsAutoTranslate));
        L.EndClass();
    }
    /// <summary>
    /// Under AOT builds this attribute lets native Lua code call the static method through a
    /// function pointer; every wrapper below carries it for the same reason.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int InitEngines(IntPtr L) {
        try {
            // The count includes the component in slot 1, so this demands exactly self plus three
            // strings and raises a Lua error on any other count.
            ToLua.CheckArgsCount(L, 4);
            // CheckObject verifies that slot 1 holds a GcloudVoiceComponent, which also catches
            // calls written with a dot instead of a colon, where slot 1 would be the first real
            // argument.
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            string arg1 = ToLua.CheckString(L, 3);
            string arg2 = ToLua.CheckString(L, 4);
            int o = obj.InitEngines(arg0, arg1, arg2);
            // A LuaCSFunction returns the number of values it pushed, so 1 here matches the single
            // integer the Lua caller receives.
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int ApplyMessageKey(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 2);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            // luaL_checknumber yields a double and the cast truncates toward zero, so a Lua value
            // of 3.7 arrives as 3; the other integer arguments below are read the same way.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            int o = obj.ApplyMessageKey(arg0);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SetMaxMessageLength(IntPtr L) {
        try {
            // Same fixed shape as ApplyMessageKey: self plus one number, with the int result
            // pushed back.
            ToLua.CheckArgsCount(L, 2);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            int o = obj.SetMaxMessageLength(arg0);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SetMode2Message(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            // Nothing is pushed, so the return count is 0 and the Lua call yields no values; the
            // other two mode setters follow the same shape.
            obj.SetMode2Message();
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SetMode2RealTime(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            obj.SetMode2RealTime();
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SetMode2Translation(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            obj.SetMode2Translation();
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int StartRecording(IntPtr L) {
        try {
            // lua_gettop gives the number of slots including self, so obj:StartRecording(path)
            // sees 2 and obj:StartRecording(path, true) sees 3.
            int count = LuaDLL.lua_gettop(L);
            if (count == 2) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                // With the boolean omitted, the component receives false.
                int o = obj.StartRecording(arg0, false);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 3) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
                int o = obj.StartRecording(arg0, arg1);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            // Any other count, including a bare obj:StartRecording(), ends up at this Lua error;
            // the same fallback closes each count-based wrapper below.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: GcloudVoiceComponent.StartRecording");
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int StopRecording(IntPtr L) {
        try {
            // One slot means only self was passed.
            int count = LuaDLL.lua_gettop(L);
            if (count == 1) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                // Unlike StartRecording, the omitted boolean here defaults to true, so
                // obj:StopRecording() behaves like obj:StopRecording(true).
                int o = obj.StopRecording(true);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 2) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
                int o = obj.StopRecording(arg0);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to method: GcloudVoiceComponent.StopRecording");
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int UploadRecordedFile(IntPtr L) {
        try {
            // The number is optional: count 2 uses a fixed 6000, count 3 takes it from Lua.
            int count = LuaDLL.lua_gettop(L);
            if (count == 2) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                // For example obj:UploadRecordedFile(path) calls UploadRecordedFile(path, 6000),
                // while obj:UploadRecordedFile(path, 10000) passes 10000.
                int o = obj.UploadRecordedFile(arg0, 6000);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 3) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
                int o = obj.UploadRecordedFile(arg0, arg1);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to method: GcloudVoiceComponent.UploadRecordedFile");
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int DownloadRecordedFile(IntPtr L) {
        try {
            // Three tiers, selected purely by count: two strings only (count 3) get 6000 and
            // false, adding a number (count 4) still gets false, and count 5 passes all values
            // through. The boolean cannot be supplied without the number, because a count of 4
            // always reads slot 4 as a number.
            int count = LuaDLL.lua_gettop(L);
            if (count == 3) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                string arg1 = ToLua.CheckString(L, 3);
                int o = obj.DownloadRecordedFile(arg0, arg1, 6000, false);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 4) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                string arg1 = ToLua.CheckString(L, 3);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
                int o = obj.DownloadRecordedFile(arg0, arg1, arg2, false);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 5) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                string arg1 = ToLua.CheckString(L, 3);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
                int o = obj.DownloadRecordedFile(arg0, arg1, arg2, arg3);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to method: GcloudVoiceComponent.DownloadRecordedFile");
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int PlayRecordedFile(IntPtr L) {
        try {
            // Exactly self plus one string; an extra or missing argument is a Lua error rather
            // than a defaulted value.
            ToLua.CheckArgsCount(L, 2);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            int o = obj.PlayRecordedFile(arg0);
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int StopPlayFile(IntPtr L) {
        try {
            // Takes only self and pushes the component's int result.
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            int o = obj.StopPlayFile();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SpeechToText(IntPtr L) {
        try {
            // Count 2 passes 0 and 6000 for both ints, count 3 keeps 6000 for the last one, and
            // count 4 takes both from Lua. For example obj:SpeechToText(s, 1) becomes
            // SpeechToText(s, 1, 6000).
            int count = LuaDLL.lua_gettop(L);
            if (count == 2) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                int o = obj.SpeechToText(arg0, 0, 6000);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 3) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
                int o = obj.SpeechToText(arg0, arg1, 6000);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 4) {
                GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
                string arg0 = ToLua.CheckString(L, 2);
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
                int o = obj.SpeechToText(arg0, arg1, arg2);
                LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            return LuaDLL.luaL_throw(L, "invalid arguments to method: GcloudVoiceComponent.SpeechToText");
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetMicLevel(IntPtr L) {
        try {
            // The level getters take only self and push the int straight through, so they can be
            // polled from Lua without arguments.
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            int o = obj.GetMicLevel();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetSpeakerLevel(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            int o = obj.GetSpeakerLevel();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int SetSpeakerVolume(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 2);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            // Nothing is pushed back, so Lua receives no value from this call.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.SetSpeakerVolume(arg0);
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int TestMic(IntPtr L) {
        try {
            // Same self-only shape as the level getters.
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            int o = obj.TestMic();
            LuaDLL.lua_pushinteger(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetFileParam(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 2);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            // Nothing is pushed, so the Lua call returns no value.
            obj.GetFileParam(arg0);
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int GetFileSecond(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 2);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            string arg0 = ToLua.CheckString(L, 2);
            // Unlike the int wrappers, the result here is a C# string pushed with lua_pushstring,
            // so Lua receives a Lua string.
            string o = obj.GetFileSecond(arg0);
            LuaDLL.lua_pushstring(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int EnableLog(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 2);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            // luaL_checkboolean reads slot 2 as a boolean, as in the other boolean arguments of
            // this file.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.EnableLog(arg0);
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CreateRoom(IntPtr L) {
        try {
            // Exactly self; any argument given from Lua makes CheckArgsCount raise an error.
            ToLua.CheckArgsCount(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)ToLua.CheckObject<GcloudVoiceComponent>(L, 1);
            obj.CreateRoom();
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L) {
        try {
            ToLua.CheckArgsCount(L, 2);
            // ToObject does no type check, so an operand that is not a UnityEngine.Object makes
            // the cast throw, and the catch turns that into a Lua error.
            UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // This uses UnityEngine.Object's overloaded ==, which treats a destroyed object as
            // equal to null, so a destroyed component can compare equal to a nil-backed operand
            // even though the C# reference still exists.
            bool o = arg0 == arg1;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_DefaultMsTimeout(IntPtr L) {
        // o is declared outside the try so the catch can hand it to toluaL_exception along with a
        // message naming the member; when slot 1 was nil, the cast yields null, reading the member
        // throws, and that message describes the failure.
        object o = null;
        try {
            // ToObject is used instead of CheckObject, so the cast is the only type check here; a
            // wrong type throws InvalidCastException into the catch.
            o = ToLua.ToObject(L, 1);
            int ret = ((GcloudVoiceComponent)o).DefaultMsTimeout;
            // Pushed as a Lua integer, so scripts read it as a number.
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index DefaultMsTimeout on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_SpeechToTextCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            Action<int, string, string> ret = ((GcloudVoiceComponent)o).SpeechToTextCall;
            // ToLua.Push converts the Action into a Lua value that the script can hold, compare or
            // call; the other delegate getters work the same way.
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpeechToTextCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_ApplyMessageKeyCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            Action<int> ret = ((GcloudVoiceComponent)o).ApplyMessageKeyCall;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index ApplyMessageKeyCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_UploadCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            // UploadCall and DownloadCall share the same four-argument shape (int, string, string,
            // bool).
            Action<int, string, string, bool> ret = ((GcloudVoiceComponent)o).UploadCall;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index UploadCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_DownloadCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            Action<int, string, string, bool> ret = ((GcloudVoiceComponent)o).DownloadCall;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index DownloadCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PlayCompleteCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            Action<int, string> ret = ((GcloudVoiceComponent)o).PlayCompleteCall;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlayCompleteCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_PauseCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            // The delegate with the smallest shape, a single bool.
            Action<bool> ret = ((GcloudVoiceComponent)o).PauseCall;
            ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index PauseCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_IsAutoUpload(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            bool ret = ((GcloudVoiceComponent)o).IsAutoUpload;
            // Flags are pushed with lua_pushboolean, so Lua sees true or false rather than 0 or 1.
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAutoUpload on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_IsAutoPlay(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            bool ret = ((GcloudVoiceComponent)o).IsAutoPlay;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAutoPlay on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_IsAutoTranslate(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            bool ret = ((GcloudVoiceComponent)o).IsAutoTranslate;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAutoTranslate on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_DefaultMsTimeout(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            // The setters cast without checking; a nil or wrong-typed slot 1 fails at the cast or
            // on assignment and reaches the catch.
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            // Truncated like the other numbers, so assigning 2500.9 from Lua stores 2500.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.DefaultMsTimeout = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index DefaultMsTimeout on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_SpeechToTextCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            // CheckDelegate converts the value in slot 2 into an Action with exactly this
            // signature, and a value it cannot convert raises an error. The member is set with
            // plain =, not +=, so the new delegate replaces whatever was stored before.
            Action<int, string, string> arg0 = (Action<int, string, string>)ToLua.CheckDelegate<Action<int, string, string>>(L, 2);
            obj.SpeechToTextCall = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpeechToTextCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_ApplyMessageKeyCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            // A single-int Action; the same replace-on-assign behaviour as the other delegate
            // setters applies.
            Action<int> arg0 = (Action<int>)ToLua.CheckDelegate<Action<int>>(L, 2);
            obj.ApplyMessageKeyCall = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index ApplyMessageKeyCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_UploadCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            // Because the shape matches DownloadCall's, one Lua function can be assigned to both
            // members.
            Action<int, string, string, bool> arg0 = (Action<int, string, string, bool>)ToLua.CheckDelegate<Action<int, string, string, bool>>(L, 2);
            obj.UploadCall = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index UploadCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_DownloadCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            Action<int, string, string, bool> arg0 = (Action<int, string, string, bool>)ToLua.CheckDelegate<Action<int, string, string, bool>>(L, 2);
            obj.DownloadCall = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index DownloadCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_PlayCompleteCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            // A two-argument Action taking int and string.
            Action<int, string> arg0 = (Action<int, string>)ToLua.CheckDelegate<Action<int, string>>(L, 2);
            obj.PlayCompleteCall = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlayCompleteCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_PauseCall(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            // Takes a one-bool Action; assigning again overwrites the previous one.
            Action<bool> arg0 = (Action<bool>)ToLua.CheckDelegate<Action<bool>>(L, 2);
            obj.PauseCall = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index PauseCall on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_IsAutoUpload(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            // The flag setters all read slot 2 with luaL_checkboolean and store the result
            // directly.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.IsAutoUpload = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAutoUpload on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_IsAutoPlay(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            obj.IsAutoPlay = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAutoPlay on a nil value");
        }
    }
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_IsAutoTranslate(IntPtr L) {
        object o = null;
        try {
            o = ToLua.ToObject(L, 1);
            GcloudVoiceComponent obj = (GcloudVoiceComponent)o;
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            // As with every setter here, the return count is 0 because an assignment gives nothing
            // back to Lua.
            obj.IsAutoTranslate = arg0;
            return 0;
        }
        catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAutoTranslate on a nil value");
        }
    }
}

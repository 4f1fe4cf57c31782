/*
 * Exposes the gcloud_voice.GCloudVoideManager class to Lua through ToLua, so Lua scripts can reach
 * its singleton, recording, upload, download and playback calls and four properties. Register runs
 * once per LuaState and maps each Lua-visible name to a static callback here. Each callback reads
 * its arguments from the Lua stack, calls the matching C# member and pushes any result back. Any
 * exception is turned into a Lua error instead of crossing back into native code. All method
 * callbacks except GetInstance expect the manager itself at stack index 1, so Lua calls them with
 * colon syntax.
 */
using System;
using LuaInterface;

public class gcloud_voice_GCloudVoideManagerWrap {
	/// <summary>
	/// Every registration must sit between BeginClass and EndClass so it lands in the
	/// GCloudVoideManager metatable; the second type given to BeginClass is System.Object, which
	/// serves as its base.
	/// </summary>
	public static void Register(LuaState L) {
		L.BeginClass(typeof(gcloud_voice.GCloudVoideManager), typeof(System.Object));
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("ReInitialize", ReInitialize);
		L.RegFunction("SetOfflineMode", SetOfflineMode);
		L.RegFunction("GetVoiceErrorDescription", GetVoiceErrorDescription);
		L.RegFunction("Update", Update);
		L.RegFunction("RequestAuthKey", RequestAuthKey);
		L.RegFunction("StartRecord", StartRecord);
		L.RegFunction("StopRecord", StopRecord);
		L.RegFunction("StopRecordAndUpload", StopRecordAndUpload);
		L.RegFunction("UploadRecordedFile", UploadRecordedFile);
		L.RegFunction("DownloadRecordedFile", DownloadRecordedFile);
		L.RegFunction("PlayRecordedFile", PlayRecordedFile);
		L.RegFunction("StopPlayRecordFile", StopPlayRecordFile);
		L.RegFunction("GetRecordFileParam", GetRecordFileParam);
		L.RegFunction("OnResume", OnResume);
		L.RegFunction("OnPause", OnPause);
		// Maps Lua's tostring on a manager to ToLua's generic object-to-string helper.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter, so Lua can read and assign these members as
		// plain fields on the object.
		L.RegVar("TimeOut", get_TimeOut, set_TimeOut);
		L.RegVar("IsAuthSuccess", get_IsAuthSuccess, set_IsAuthSuccess);
		L.RegVar("RecordBaseDirectory", get_RecordBaseDirectory, set_RecordBaseDirectory);
		L.RegVar("completeCallback", get_completeCallback, set_completeCallback);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets these static methods be handed to native Lua as function pointers under
	/// ahead-of-time compilation, where Mono must know the delegate type in advance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetInstance(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 0);
			gcloud_voice.GCloudVoideManager obj = gcloud_voice.GCloudVoideManager.GetInstance();
			ToLua.PushObject(L, obj);
			// The returned int tells Lua how many values were pushed; here one, the manager object
			// or nil.
			return 1;
		}
		catch(Exception e) {
			// Converts the C# exception into a Lua error, so a failure inside the manager never
			// unwinds through the native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L) {
		try {
			// Three slots: the manager at index 1, a string at 2 and a function at 3; any other
			// count raises a Lua error before the call.
			ToLua.CheckArgsCount(L, 3);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// CheckDelegate turns the Lua function at index 3 into an Action<VoiceAction>, so the
			// manager can later call back into Lua with a VoiceAction.
			Action<gcloud_voice.VoiceAction> arg1 = (Action<gcloud_voice.VoiceAction>)ToLua.CheckDelegate<Action<gcloud_voice.VoiceAction>>(L, 3);
			obj.Initialize(arg0, arg1);
			// Returns 0 because nothing is pushed back.
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReInitialize(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			obj.ReInitialize();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetOfflineMode(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			obj.SetOfflineMode();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetVoiceErrorDescription(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			// The error code is read as a boxed GCloudVoiceErr enum value through the type-checked
			// overload, so a value of another type fails here instead of inside the manager.
			gcloud_voice.GCloudVoiceErr arg0 = (gcloud_voice.GCloudVoiceErr)ToLua.CheckObject(L, 2, typeof(gcloud_voice.GCloudVoiceErr));
			string o = obj.GetVoiceErrorDescription(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			obj.Update();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RequestAuthKey(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			obj.RequestAuthKey();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StartRecord(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			// The int status from the manager is passed through unchanged; the binding does not
			// interpret it.
			int o = obj.StartRecord(arg0);
			// Pushed as a Lua integer, so Lua sees the same number the manager returned.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopRecord(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			int o = obj.StopRecord();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopRecordAndUpload(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			int o = obj.StopRecordAndUpload(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UploadRecordedFile(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			int o = obj.UploadRecordedFile(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DownloadRecordedFile(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 3);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			System.String arg1 = ToLua.CheckString(L, 3);
			// Both strings are passed in stack order: index 2 becomes the first argument, index 3
			// the second.
			int o = obj.DownloadRecordedFile(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayRecordedFile(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			int o = obj.PlayRecordedFile(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopPlayRecordFile(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			obj.StopPlayRecordFile();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRecordFileParam(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 2);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			System.String arg0 = ToLua.CheckString(L, 2);
			string o = obj.GetRecordFileParam(arg0);
			// The string result goes back as a Lua string; the binding does not check it.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResume(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			obj.OnResume();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPause(IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)ToLua.CheckObject<gcloud_voice.GCloudVoideManager>(L, 1);
			obj.OnPause();
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TimeOut(IntPtr L) {
		// o is declared outside the try so the catch can pass it on; if the read failed first it
		// is still null there.
		object o = null;
		try {
			// ToObject does no type check, unlike CheckObject in the methods above; a nil self
			// casts to null, and reading the property then throws inside the try.
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			int ret = obj.TimeOut;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e) {
			// Hands the exception, the object read and an indexing message to the converter, so it
			// can raise a Lua error that names TimeOut.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TimeOut on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsAuthSuccess(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			System.Boolean ret = obj.IsAuthSuccess;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAuthSuccess on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RecordBaseDirectory(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			string ret = obj.RecordBaseDirectory;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RecordBaseDirectory on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_completeCallback(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			Action<gcloud_voice.VoiceAction> ret = obj.completeCallback;
			// ToLua.Push sends the stored Action<VoiceAction> back to Lua.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index completeCallback on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_TimeOut(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			// luaL_checknumber returns a double and the cast truncates toward zero: 2.9 becomes 2
			// and -2.9 becomes -2, so fractional timeouts lose their fraction.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.TimeOut = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index TimeOut on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsAuthSuccess(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			// luaL_checkboolean expects a boolean at index 2; other values are rejected with a Lua
			// error rather than coerced.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsAuthSuccess = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsAuthSuccess on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_RecordBaseDirectory(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.RecordBaseDirectory = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RecordBaseDirectory on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_completeCallback(IntPtr L) {
		object o = null;
		try {
			o = ToLua.ToObject(L, 1);
			gcloud_voice.GCloudVoideManager obj = (gcloud_voice.GCloudVoideManager)o;
			// Assigning replaces any earlier callback, including one passed to Initialize, if
			// Initialize stores its callback in this field.
			Action<gcloud_voice.VoiceAction> arg0 = (Action<gcloud_voice.VoiceAction>)ToLua.CheckDelegate<Action<gcloud_voice.VoiceAction>>(L, 2);
			obj.completeCallback = arg0;
			return 0;
		}
		catch(Exception e) {
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index completeCallback on a nil value");
		}
	}
}

/// <summary>
/// Exposes the OnlineHotUpdateManager class to Lua through tolua. Register builds a Lua class table
/// that maps each Lua name to one of the static callbacks below. Each callback checks the arguments
/// on the Lua stack, forwards the call to the managed object or static member, and pushes any
/// result back. Method wrappers and field accessors take the instance from stack slot 1, while the
/// static Instance accessors never read it. Every callback catches C# exceptions and turns them
/// into Lua errors, so none escapes into native code.
/// </summary>
public class Game_Logic_OnlineHotUpdateManagerWrap {
	/// <summary>
	/// BeginClass opens the class table with object as its base type and EndClass closes it, so
	/// every RegFunction and RegVar call must stay between the two. Register must run on the Lua
	/// state before any script uses these names.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		L.BeginClass(typeof(Game.Logic.OnlineHotUpdateManager), typeof(object));
		L.RegFunction("SaveSdkParams", SaveSdkParams);
		L.RegFunction("ShowHotUpdateView", ShowHotUpdateView);
		L.RegFunction("CloseHotUpdateView", CloseHotUpdateView);
		L.RegFunction("SetHotUpdateProgress", SetHotUpdateProgress);
		L.RegFunction("StartHotUpdate", StartHotUpdate);
		// Lua scripts create instances through the name New, which maps to the constructor wrapper
		// below.
		L.RegFunction("New", _CreateGame_Logic_OnlineHotUpdateManager);
		// Binding __tostring lets tostring() on an instance in Lua go through op_ToString.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter under one Lua field name. Instance maps to a
		// static member, and every later field is read and written per instance.
		L.RegVar("Instance", get_Instance, set_Instance);
		L.RegVar("uid", get_uid, set_uid);
		L.RegVar("guid", get_guid, set_guid);
		L.RegVar("token", get_token, set_token);
		L.RegVar("timestamp", get_timestamp, set_timestamp);
		L.RegVar("env", get_env, set_env);
		L.RegVar("extension", get_extension, set_extension);
		L.RegVar("isForceZeroReferenced", get_isForceZeroReferenced, set_isForceZeroReferenced);
		L.RegVar("isForceCleanZeroReferenced", get_isForceCleanZeroReferenced, set_isForceCleanZeroReferenced);
		L.RegVar("isUnloadUnusedAssets", get_isUnloadUnusedAssets, set_isUnloadUnusedAssets);
		L.RegVar("isForceCleanTween", get_isForceCleanTween, set_isForceCleanTween);
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the static method as a callback that native Lua code can call, which
	/// ahead-of-time compiled platforms require for delegates passed to native code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Logic_OnlineHotUpdateManager(System.IntPtr L) {
		try {
			// lua_gettop returns the number of values on the stack, which here is the number of
			// arguments. New() gives 0 and builds an object, while New(x) gives 1 and falls to the
			// error branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0) {
				Game.Logic.OnlineHotUpdateManager obj = new Game.Logic.OnlineHotUpdateManager();
				LuaInterface.ToLua.PushObject(L, obj);
				// A Lua C function returns the number of values it pushed, so 1 hands the new
				// object back to the script.
				return 1;
			} else {
				// Only the parameterless constructor is exposed, so any argument count other than
				// zero is rejected with this message.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.OnlineHotUpdateManager.New");
			}
		}
		catch(System.Exception e) {
			// Exceptions thrown by the constructor come back to the script as Lua errors.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SaveSdkParams(System.IntPtr L) {
		try {
			// Seven slots means self plus six strings, which is what obj:SaveSdkParams(a, b, c, d,
			// e, f) supplies. A dot call without self is one slot short and fails this check
			// before anything is read.
			LuaInterface.ToLua.CheckArgsCount(L, 7);
			// CheckObject rejects slot 1 unless it holds an object of this type, so a wrong
			// receiver fails here.
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)LuaInterface.ToLua.CheckObject<Game.Logic.OnlineHotUpdateManager>(L, 1);
			// Stack slots 2 through 7 map in order to arg0 through arg5. Any change to the managed
			// parameter list must keep this slot order in step.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			string arg3 = LuaInterface.ToLua.CheckString(L, 5);
			string arg4 = LuaInterface.ToLua.CheckString(L, 6);
			string arg5 = LuaInterface.ToLua.CheckString(L, 7);
			obj.SaveSdkParams(arg0, arg1, arg2, arg3, arg4, arg5);
			// Returning 0 means no values are pushed, so the call yields nothing in Lua.
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ShowHotUpdateView(System.IntPtr L) {
		try {
			// The method takes no parameters, so the only slot is the receiver.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)LuaInterface.ToLua.CheckObject<Game.Logic.OnlineHotUpdateManager>(L, 1);
			obj.ShowHotUpdateView();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CloseHotUpdateView(System.IntPtr L) {
		try {
			// A wrong argument count or a non-matching receiver raises a Lua error before
			// CloseHotUpdateView is called.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)LuaInterface.ToLua.CheckObject<Game.Logic.OnlineHotUpdateManager>(L, 1);
			obj.CloseHotUpdateView();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetHotUpdateProgress(System.IntPtr L) {
		try {
			// Three slots are required: the receiver, a string and a number.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)LuaInterface.ToLua.CheckObject<Game.Logic.OnlineHotUpdateManager>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// luaL_checknumber returns a double, which is narrowed to float here, so values lose
			// precision beyond float range. For example, 0.1 becomes the nearest float, about
			// 0.100000001.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetHotUpdateProgress(arg0, arg1);
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartHotUpdate(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)LuaInterface.ToLua.CheckObject<Game.Logic.OnlineHotUpdateManager>(L, 1);
			// As with the other void wrappers, StartHotUpdate's effects happen on the managed side
			// and nothing is returned to Lua.
			obj.StartHotUpdate();
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Instance(System.IntPtr L) {
		try {
			// No stack slots are read because Instance is static. Whatever the property holds is
			// pushed, including whatever earlier calls to set_Instance left there.
			LuaInterface.ToLua.PushObject(L, Game.Logic.OnlineHotUpdateManager.Instance);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_uid(System.IntPtr L) {
		object o = null;
		try {
			// ToObject does no type check. On the next line, a null stays null and makes the field
			// read throw NullReferenceException, while any other type throws InvalidCastException.
			// Both exceptions land in the catch block.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string ret = obj.uid;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			// o is passed on so the error handler can tell whether the receiver was nil. If so,
			// the message names the field that was being indexed.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_guid(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string ret = obj.guid;
			// As in get_uid, the field value goes back to Lua as a string through lua_pushstring.
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index guid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_token(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// The token field is read from the instance and returned unchanged, and the getter
			// changes no state.
			string ret = obj.token;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index token on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_timestamp(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// timestamp is held as a string on the managed side, so Lua receives a string here
			// rather than a number.
			string ret = obj.timestamp;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index timestamp on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_env(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// As with the other getters, a wrong-typed receiver is reported with the same
			// nil-index message text.
			string ret = obj.env;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index env on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_extension(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string ret = obj.extension;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index extension on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isForceZeroReferenced(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			bool ret = obj.isForceZeroReferenced;
			// Boolean fields are pushed with lua_pushboolean, so Lua sees true or false rather
			// than a number.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isForceZeroReferenced on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isForceCleanZeroReferenced(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// Same receiver handling as the string getters, with only the push call differing.
			bool ret = obj.isForceCleanZeroReferenced;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isForceCleanZeroReferenced on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isUnloadUnusedAssets(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// The flag is read fresh on each access, so Lua always sees the current managed value.
			bool ret = obj.isUnloadUnusedAssets;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isUnloadUnusedAssets on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_isForceCleanTween(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// This getter returns the flag's current value to Lua and never changes it.
			bool ret = obj.isForceCleanTween;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isForceCleanTween on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Instance(System.IntPtr L) {
		try {
			// The new value is read from slot 2 and slot 1 is ignored. CheckObject rejects values
			// of other types, so only an OnlineHotUpdateManager can be stored.
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)LuaInterface.ToLua.CheckObject<Game.Logic.OnlineHotUpdateManager>(L, 2);
			// Assigning the static member changes what every later get_Instance call returns.
			Game.Logic.OnlineHotUpdateManager.Instance = obj;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_uid(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// The receiver is resolved first, then slot 2 is checked as a string. If that check
			// throws, the field keeps its previous value.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.uid = arg0;
			// Setters return 0 because an assignment in Lua produces no values.
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_guid(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Like set_uid, this writes straight to the instance field without any further
			// validation of the string.
			obj.guid = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index guid on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_token(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The string is stored as given, and later calls to get_token return it.
			obj.token = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index token on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_timestamp(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Lua must pass a string here; a plain Lua number is not converted by this wrapper's
			// own code.
			obj.timestamp = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index timestamp on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_env(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The new env value takes effect for any managed code that reads the field afterwards.
			obj.env = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index env on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_extension(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The extension field is replaced wholesale; no merging with the previous value
			// happens here.
			obj.extension = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index extension on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isForceZeroReferenced(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// luaL_checkboolean reads slot 2 as a boolean before the assignment below.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.isForceZeroReferenced = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isForceZeroReferenced on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isForceCleanZeroReferenced(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			// The receiver cast happens before the value is read, so a nil receiver fails before
			// slot 2 is examined.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.isForceCleanZeroReferenced = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isForceCleanZeroReferenced on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isUnloadUnusedAssets(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// The isUnloadUnusedAssets flag is stored on the instance and can be read back through
			// get_isUnloadUnusedAssets.
			obj.isUnloadUnusedAssets = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isUnloadUnusedAssets on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_isForceCleanTween(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.OnlineHotUpdateManager obj = (Game.Logic.OnlineHotUpdateManager)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			// This is the last wrapper registered in Register. Any new field needs its own getter
			// and setter pair plus a matching RegVar line there.
			obj.isForceCleanTween = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isForceCleanTween on a nil value");
		}
	}
}

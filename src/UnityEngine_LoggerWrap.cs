/*
 * Binds UnityEngine.Logger for Lua scripts. Register publishes the class with System.Object as its
 * base, along with the logging methods, a New constructor, a __tostring hook and three properties
 * whose accessors read the receiver from stack position 1. Overloaded methods count the Lua
 * arguments with lua_gettop and test argument types in a fixed order to pick one C# overload,
 * raising a Lua error when none fits. Every callback catches managed exceptions and turns them
 * into Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class UnityEngine_LoggerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Logger), typeof(System.Object));
		L.RegFunction("IsLogTypeAllowed", IsLogTypeAllowed);
		L.RegFunction("Log", Log);
		L.RegFunction("LogWarning", LogWarning);
		L.RegFunction("LogError", LogError);
		L.RegFunction("LogException", LogException);
		L.RegFunction("LogFormat", LogFormat);
		L.RegFunction("New", _CreateUnityEngine_Logger);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("logHandler", get_logHandler, set_logHandler);
		L.RegVar("logEnabled", get_logEnabled, set_logEnabled);
		L.RegVar("filterLogType", get_filterLogType, set_filterLogType);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_Logger(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the one-argument form, an ILogHandler, is bound; any other argument count falls
			// to the luaL_throw branch.
			if (count == 1)
			{
				UnityEngine.ILogHandler arg0 = (UnityEngine.ILogHandler)ToLua.CheckObject<UnityEngine.ILogHandler>(L, 1);
				UnityEngine.Logger obj = new UnityEngine.Logger(arg0);
				// Returning 1 reports the single pushed Logger as the call's result.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.Logger.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsLogTypeAllowed(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required: the logger and a LogType, which the typed
			// CheckObject overload validates instead of reading it unchecked.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
			UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.CheckObject(L, 2, typeof(UnityEngine.LogType));
			bool o = obj.IsLogTypeAllowed(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Log(IntPtr L)
	{
		try
		{
			// Dispatch is by argument count first, then by CheckTypes from position 2, so the
			// branch order decides which overload wins when several type lists fit.
			int count = LuaDLL.lua_gettop(L);

			// With two arguments the message is read as any value, with no type test.
			if (count == 2)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				System.Object arg0 = ToLua.ToVarObject(L, 2);
				obj.Log(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.LogType,System.Object>(L, 2))
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.ToObject(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				obj.Log(arg0,arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String,System.Object>(L, 2))
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				obj.Log(arg0,arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.LogType,System.String,System.Object>(L, 2))
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.ToObject(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				System.Object arg2 = ToLua.ToVarObject(L, 4);
				obj.Log(arg0,arg1,arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.LogType,System.Object,UnityEngine.Object>(L, 2))
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.ToObject(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				UnityEngine.Object arg2 = (UnityEngine.Object)ToLua.ToObject(L, 4);
				obj.Log(arg0,arg1,arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String,System.Object,UnityEngine.Object>(L, 2))
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				UnityEngine.Object arg2 = (UnityEngine.Object)ToLua.ToObject(L, 4);
				obj.Log(arg0,arg1,arg2);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.CheckObject(L, 2, typeof(UnityEngine.LogType));
				string arg1 = ToLua.CheckString(L, 3);
				System.Object arg2 = ToLua.ToVarObject(L, 4);
				UnityEngine.Object arg3 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 5);
				obj.Log(arg0,arg1,arg2,arg3);
				return 0;
			}
			else
			{
				// Counts outside two to five, or types that no branch accepted, reach this error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Logger.Log");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogWarning(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Three arguments map to LogWarning(string, object), and four add a UnityEngine.Object
			// context; no types are pre-tested, so a non-string in position 2 fails in
			// CheckString.
			if (count == 3)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				obj.LogWarning(arg0,arg1);
				return 0;
			}
			else if (count == 4)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				UnityEngine.Object arg2 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 4);
				obj.LogWarning(arg0,arg1,arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Logger.LogWarning");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogError(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same shape as LogWarning: the count alone picks the overload, and the Check calls
			// validate each position.
			if (count == 3)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				obj.LogError(arg0,arg1);
				return 0;
			}
			else if (count == 4)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				UnityEngine.Object arg2 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 4);
				obj.LogError(arg0,arg1,arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Logger.LogError");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogException(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both forms require an Exception in position 2; the three-argument form adds a
			// UnityEngine.Object context.
			if (count == 2)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				System.Exception arg0 = (System.Exception)ToLua.CheckObject<System.Exception>(L, 2);
				obj.LogException(arg0);
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.CheckObject<UnityEngine.Logger>(L, 1);
				System.Exception arg0 = (System.Exception)ToLua.CheckObject<System.Exception>(L, 2);
				UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 3);
				obj.LogException(arg0,arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Logger.LogException");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LogFormat(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The context form is tested first. For logger, LogType.Warning, go, "{0} of {1}", 3,
			// 7, count is 6, so CheckParamsType checks 6 - 4 = 2 values from position 5 and
			// ToParamsObject packs them into the array.
			if (TypeChecker.CheckTypes<UnityEngine.Logger,UnityEngine.LogType,UnityEngine.Object,System.String>(L, 1) && TypeChecker.CheckParamsType<System.Object>(L, 5, count - 4))
			{
				// The unchecked ToObject is enough here because CheckTypes has already matched
				// positions 1 to 4.
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.ToObject(L, 1);
				UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.ToObject(L, 2);
				UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 3);
				string arg2 = ToLua.ToString(L, 4);
				System.Object[] arg3 = ToLua.ToParamsObject(L, 5, count - 4);
				obj.LogFormat(arg0,arg1,arg2,arg3);
				return 0;
			}
			else if (TypeChecker.CheckTypes<UnityEngine.Logger,UnityEngine.LogType,System.String>(L, 1) && TypeChecker.CheckParamsType<System.Object>(L, 4, count - 3))
			{
				UnityEngine.Logger obj = (UnityEngine.Logger)ToLua.ToObject(L, 1);
				UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.ToObject(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				System.Object[] arg2 = ToLua.ToParamsObject(L, 4, count - 3);
				obj.LogFormat(arg0,arg1,arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Logger.LogFormat");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_logHandler(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from position 1 to
		// toluaL_exception with the nil-index message; a nil receiver makes the property access
		// throw.
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ILogHandler ret = ((UnityEngine.Logger)o).logHandler;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index logHandler on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_logEnabled(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((UnityEngine.Logger)o).logEnabled;
			// The value is pushed as a native Lua boolean.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index logEnabled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_filterLogType(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.LogType ret = ((UnityEngine.Logger)o).filterLogType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index filterLogType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_logHandler(IntPtr L)
	{
		object o = null;
		
		try
		{
			// Setters read the receiver with the unchecked ToObject, so a nil or wrong receiver
			// surfaces as an exception from the cast or assignment, which the catch reports with
			// the nil-index message.
			o = ToLua.ToObject(L, 1);
			UnityEngine.Logger obj = (UnityEngine.Logger)o;
			// Only the new value is type-checked; it must implement ILogHandler.
			UnityEngine.ILogHandler arg0 = (UnityEngine.ILogHandler)ToLua.CheckObject<UnityEngine.ILogHandler>(L, 2);
			obj.logHandler = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index logHandler on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_logEnabled(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Logger obj = (UnityEngine.Logger)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.logEnabled = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index logEnabled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_filterLogType(IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Logger obj = (UnityEngine.Logger)o;
			// The new filter level goes through the typed CheckObject overload, the same way
			// IsLogTypeAllowed reads its LogType.
			UnityEngine.LogType arg0 = (UnityEngine.LogType)ToLua.CheckObject(L, 2, typeof(UnityEngine.LogType));
			obj.filterLogType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index filterLogType on a nil value");
		}
	}
}

/*
 * Exposes Game.Logic.LoadTask to Lua. Register builds a class table whose "New" and
 * "CreateTaskCalRoot" entries pick a C# overload from the Lua argument count, and for
 * three-argument New also from the argument types. Its six fields are read and written through
 * getter/setter pairs. Each callback reads arguments from the Lua stack, pushes any result and
 * returns how many values it pushed, so constructors and getters return 1 and setters 0. C#
 * exceptions are caught inside each callback and turned into Lua errors instead of escaping the
 * call.
 */
using System;
using LuaInterface;

public class Game_Logic_LoadTaskWrap
{
	/// <summary>
	/// RegFunction and RegVar calls attach to the table opened by BeginClass, so they must sit
	/// between BeginClass and EndClass. Each RegVar pairs a getter with a setter, which makes every
	/// field both readable and writable from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.LoadTask), typeof(System.Object));
		L.RegFunction("CreateTaskCalRoot", CreateTaskCalRoot);
		L.RegFunction("New", _CreateGame_Logic_LoadTask);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("root", get_root, set_root);
		L.RegVar("path", get_path, set_path);
		L.RegVar("www", get_www, set_www);
		L.RegVar("CompletedCallback", get_CompletedCallback, set_CompletedCallback);
		L.RegVar("FailureCallback", get_FailureCallback, set_FailureCallback);
		L.RegVar("useRandom", get_useRandom, set_useRandom);
		L.EndClass();
	}

	/// <summary>
	/// Dispatcher behind New. Two arguments build a task with a null failure callback, and three
	/// are resolved by type. Four or five take two leading strings and use the five-parameter
	/// constructor. Any other count raises the "invalid arguments to ctor method" error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Logic_LoadTask(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Action<Game.Logic.LoadTask> arg1 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 2);
				Game.Logic.LoadTask obj = new Game.Logic.LoadTask(arg0, arg1, null);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Action<Game.Logic.LoadTask>, System.Action<System.String>>(L, 2))
			{
				// The delegate-pair check runs before the string/delegate check. So New(s, onDone,
				// onFail) lands here and gets both callbacks.
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Action<Game.Logic.LoadTask> arg1 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 2);
				System.Action<System.String> arg2 = (System.Action<System.String>)ToLua.CheckDelegate<System.Action<System.String>>(L, 3);
				Game.Logic.LoadTask obj = new Game.Logic.LoadTask(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, System.Action<Game.Logic.LoadTask>>(L, 2))
			{
				// Slot 2 is a string and slot 3 a completion delegate. For example, New("a", "b",
				// onDone) builds a TEXT task with a null failure callback.
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.ToString(L, 2);
				System.Action<Game.Logic.LoadTask> arg2 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 3);
				Game.Logic.LoadTask obj = new Game.Logic.LoadTask(arg0, arg1, arg2, null, Game.Logic.LoadTask.TaskType.TEXT);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 4)
			{
				// Four arguments: two strings plus completion and failure delegates. The task type
				// is fixed to TEXT, as in the three-argument string form.
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.Action<Game.Logic.LoadTask> arg2 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 3);
				System.Action<System.String> arg3 = (System.Action<System.String>)ToLua.CheckDelegate<System.Action<System.String>>(L, 4);
				Game.Logic.LoadTask obj = new Game.Logic.LoadTask(arg0, arg1, arg2, arg3, Game.Logic.LoadTask.TaskType.TEXT);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 5)
			{
				// Slot 5 must hold a LoadTask.TaskType value, which the cast unboxes, so Lua picks
				// the type explicitly.
				System.String arg0 = ToLua.CheckString(L, 1);
				System.String arg1 = ToLua.CheckString(L, 2);
				System.Action<Game.Logic.LoadTask> arg2 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 3);
				System.Action<System.String> arg3 = (System.Action<System.String>)ToLua.CheckDelegate<System.Action<System.String>>(L, 4);
				Game.Logic.LoadTask.TaskType arg4 = (Game.Logic.LoadTask.TaskType)ToLua.CheckObject(L, 5, typeof(Game.Logic.LoadTask.TaskType));
				Game.Logic.LoadTask obj = new Game.Logic.LoadTask(arg0, arg1, arg2, arg3, arg4);
				ToLua.PushObject(L, obj);
				return 1;
			}
			// Reached for counts outside 2 to 5, or for a three-argument call that matches neither
			// type pattern.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.LoadTask.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Lua entry for the static factory, dispatched by count alone with no type checks. Two
	/// arguments pass a null failure callback, three add one, and four also take a TaskType. When
	/// the type is omitted it defaults to BIN, unlike New, which defaults to TEXT. For example,
	/// CreateTaskCalRoot(s, onDone) calls the factory with (s, onDone, null, BIN).
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateTaskCalRoot(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Action<Game.Logic.LoadTask> arg1 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 2);
				Game.Logic.LoadTask o = Game.Logic.LoadTask.CreateTaskCalRoot(arg0, arg1, null, Game.Logic.LoadTask.TaskType.BIN);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Action<Game.Logic.LoadTask> arg1 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 2);
				System.Action<System.String> arg2 = (System.Action<System.String>)ToLua.CheckDelegate<System.Action<System.String>>(L, 3);
				Game.Logic.LoadTask o = Game.Logic.LoadTask.CreateTaskCalRoot(arg0, arg1, arg2, Game.Logic.LoadTask.TaskType.BIN);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				System.String arg0 = ToLua.CheckString(L, 1);
				System.Action<Game.Logic.LoadTask> arg1 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 2);
				System.Action<System.String> arg2 = (System.Action<System.String>)ToLua.CheckDelegate<System.Action<System.String>>(L, 3);
				Game.Logic.LoadTask.TaskType arg3 = (Game.Logic.LoadTask.TaskType)ToLua.CheckObject(L, 4, typeof(Game.Logic.LoadTask.TaskType));
				Game.Logic.LoadTask o = Game.Logic.LoadTask.CreateTaskCalRoot(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			// Raised for any count other than 2, 3 or 4.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Logic.LoadTask.CreateTaskCalRoot");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Slot 1 holds the receiver. o is declared outside the try so the catch block can pass it to
	/// the error reporter. If slot 1 is nil, o stays null and the field read throws, which is then
	/// reported with the nil-index message.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_root(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.String ret = obj.root;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index root on a nil value");
		}
	}

	/// <summary>
	/// Same receiver handling as get_root. The path string is pushed as a Lua string.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_path(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.String ret = obj.path;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index path on a nil value");
		}
	}

	/// <summary>
	/// Pushes the UnityWebRequest as an object through PushObject, not as a string.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_www(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			UnityEngine.Networking.UnityWebRequest ret = obj.www;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index www on a nil value");
		}
	}

	/// <summary>
	/// Uses the Push overload for delegates, so Lua receives the Action&lt;LoadTask&gt; itself.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CompletedCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.Action<Game.Logic.LoadTask> ret = obj.CompletedCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CompletedCallback on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_FailureCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.Action<System.String> ret = obj.FailureCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FailureCallback on a nil value");
		}
	}

	/// <summary>
	/// Pushes the flag as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_useRandom(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.Boolean ret = obj.useRandom;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useRandom on a nil value");
		}
	}

	/// <summary>
	/// Slot 1 is the receiver and slot 2 the new value, which must be a string. Nothing is returned
	/// to Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_root(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.root = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index root on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_path(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.path = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index path on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 must convert to UnityWebRequest. The task then holds a reference to that same request
	/// object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_www(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			UnityEngine.Networking.UnityWebRequest arg0 = (UnityEngine.Networking.UnityWebRequest)ToLua.CheckObject<UnityEngine.Networking.UnityWebRequest>(L, 2);
			obj.www = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index www on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 is converted by CheckDelegate to Action&lt;LoadTask&gt; and replaces the completion
	/// callback.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CompletedCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.Action<Game.Logic.LoadTask> arg0 = (System.Action<Game.Logic.LoadTask>)ToLua.CheckDelegate<System.Action<Game.Logic.LoadTask>>(L, 2);
			obj.CompletedCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CompletedCallback on a nil value");
		}
	}

	/// <summary>
	/// Replaces the failure callback, an Action&lt;string&gt;.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_FailureCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.Action<System.String> arg0 = (System.Action<System.String>)ToLua.CheckDelegate<System.Action<System.String>>(L, 2);
			obj.FailureCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index FailureCallback on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 must be a Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_useRandom(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Logic.LoadTask obj = (Game.Logic.LoadTask)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.useRandom = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useRandom on a nil value");
		}
	}
}

/*
 * Binds VerticesAnimation to Lua through tolua. Register declares the class, its methods, a New
 * constructor and four read-write fields. Each static callback reads its arguments from the Lua
 * stack, calls the matching member and pushes any result back. All callbacks share one shape: the
 * receiver sits at index 1 and parameters follow it, and the return value is the count of values
 * left for Lua. Exceptions are caught inside each callback and passed to toluaL_exception.
 */
using System;
using LuaInterface;

public class VerticesAnimationWrap
{
	/// <summary>
	/// Opens the class with System.Object as its Lua base, maps each Lua name to its callback and
	/// then closes it, so every RegFunction and RegVar call has to sit between BeginClass and
	/// EndClass.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(VerticesAnimation), typeof(System.Object));
		L.RegFunction("Clear", Clear);
		L.RegFunction("Update", Update);
		L.RegFunction("Play", Play);
		L.RegFunction("InitAnimation", InitAnimation);
		L.RegFunction("SetAnimationNameIndex", SetAnimationNameIndex);
		L.RegFunction("AddAnimationClip", AddAnimationClip);
		L.RegFunction("Stop", Stop);
		L.RegFunction("IsStop", IsStop);
		L.RegFunction("GetAnimationLength", GetAnimationLength);
		L.RegFunction("GetCurrentAnimationName", GetCurrentAnimationName);
		L.RegFunction("GetCurrentAnimationFrame", GetCurrentAnimationFrame);
		L.RegFunction("SetSpeed", SetSpeed);
		// Lua builds instances through VerticesAnimation.New, which is routed to
		// _CreateVerticesAnimation.
		L.RegFunction("New", _CreateVerticesAnimation);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so all four fields can be both read and
		// written from Lua.
		L.RegVar("ModelId", get_ModelId, set_ModelId);
		L.RegVar("meshFilter", get_meshFilter, set_meshFilter);
		L.RegVar("defTimeDelta", get_defTimeDelta, set_defTimeDelta);
		L.RegVar("isLoaded", get_isLoaded, set_isLoaded);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateVerticesAnimation(IntPtr L)
	{
		try
		{
			// The constructor has no receiver, so a count of two means exactly a MeshFilter
			// followed by a number.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.MeshFilter arg0 = (UnityEngine.MeshFilter)ToLua.CheckObject<UnityEngine.MeshFilter>(L, 1);
				// luaL_checknumber yields a double and the cast truncates toward zero, so a Lua
				// 3.7 becomes 3.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				VerticesAnimation obj = new VerticesAnimation(arg0, arg1);
				// The new instance goes to Lua as one value, and returning 1 reports that single
				// result.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any count other than two ends here instead of trying another overload.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VerticesAnimation.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			// The receiver counts as an argument, so Clear takes only self.
			ToLua.CheckArgsCount(L, 1);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			// The time value arrives as a double and is truncated to long, which drops any
			// fractional part.
			long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
			obj.Update(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Play(IntPtr L)
	{
		try
		{
			// Play is overloaded, and the argument count, receiver included, picks the overload:
			// two calls Play(long), three calls Play(string, bool), and four calls Play(string,
			// int, bool).
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
				long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
				obj.Play(arg0);
				return 0;
			}
			else if (count == 3)
			{
				VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.Play(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				// This int is truncated from the Lua double, like the other numeric arguments.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				obj.Play(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Counts below two or above four reach this branch.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: VerticesAnimation.Play");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitAnimation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.InitAnimation(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnimationNameIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			// The Lua value at index 2 is converted into a C# string array before it is passed on.
			string[] arg0 = ToLua.CheckStringArray(L, 2);
			obj.SetAnimationNameIndex(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddAnimationClip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// The clip's frames come in as a Mesh array converted from the Lua value at index 3.
			UnityEngine.Mesh[] arg1 = ToLua.CheckObjectArray<UnityEngine.Mesh>(L, 3);
			obj.AddAnimationClip(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			obj.Stop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsStop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			bool o = obj.IsStop();
			LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that the pushed boolean is the call's only result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAnimationLength(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			float o = obj.GetAnimationLength(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCurrentAnimationName(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			string o = obj.GetCurrentAnimationName();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCurrentAnimationFrame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			int o = obj.GetCurrentAnimationFrame();
			// lua_pushinteger is used, so Lua receives the frame as an integer rather than a
			// float.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			VerticesAnimation obj = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			// The speed is narrowed from double to float, so very precise values can lose digits.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetSpeed(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ModelId(IntPtr L)
	{
		// o lives outside the try so the catch can pass the receiver, possibly null, to
		// toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			// Accessors read the receiver with ToObject rather than CheckObject. A nil receiver
			// gives null, the cast keeps it null, and reading ModelId then throws into the catch
			// below.
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			int ret = obj.ModelId;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ModelId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_meshFilter(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			UnityEngine.MeshFilter ret = obj.meshFilter;
			// The MeshFilter goes back through ToLua.Push as the single result.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index meshFilter on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_defTimeDelta(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			float ret = obj.defTimeDelta;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defTimeDelta on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			bool ret = obj.isLoaded;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLoaded on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ModelId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			// Setters read the new value from index 2 and return 0 because they push nothing.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ModelId = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ModelId on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_meshFilter(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			// The new value has to pass the MeshFilter type check before it is assigned.
			UnityEngine.MeshFilter arg0 = (UnityEngine.MeshFilter)ToLua.CheckObject<UnityEngine.MeshFilter>(L, 2);
			obj.meshFilter = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index meshFilter on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_defTimeDelta(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			// As in SetSpeed, the double is narrowed to float before it is stored.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.defTimeDelta = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defTimeDelta on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			VerticesAnimation obj = (VerticesAnimation)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isLoaded = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Each setter reports the same nil-receiver message as its getter, naming the field.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isLoaded on a nil value");
		}
	}
}

/*
 * Exposes Spine's AtlasAssetBase to Lua scripts through the tolua runtime. Register builds a Lua
 * class table whose functions and read-only properties map to static callbacks in this class. Each
 * callback reads its arguments from the Lua stack, calls the matching member on the C# object,
 * pushes any result back and returns how many values it pushed. A C# exception thrown inside a
 * callback is caught and returned to Lua as a Lua error instead of crossing the native boundary.
 */
using System;
using LuaInterface;

public class Spine_Unity_AtlasAssetBaseWrap
{
	public static void Register(LuaState L)
	{
		// Registering ScriptableObject as the base type lets Lua look up inherited members through
		// the base class. Every RegFunction and RegVar call must come between BeginClass and
		// EndClass.
		L.BeginClass(typeof(Spine.Unity.AtlasAssetBase), typeof(UnityEngine.ScriptableObject), null);
		L.RegFunction("Clear", new LuaCSFunction(Clear));
		L.RegFunction("GetAtlas", new LuaCSFunction(GetAtlas));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Passing null as the setter makes these four properties read-only from Lua.
		L.RegVar("PrimaryMaterial", new LuaCSFunction(get_PrimaryMaterial), null);
		L.RegVar("Materials", new LuaCSFunction(get_Materials), null);
		L.RegVar("MaterialCount", new LuaCSFunction(get_MaterialCount), null);
		L.RegVar("IsLoaded", new LuaCSFunction(get_IsLoaded), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		try
		{
			// Exactly one stack value, the self object, is accepted, and a colon call such as
			// atlas:Clear() supplies it. The callback pushes nothing, so it returns 0.
			ToLua.CheckArgsCount(L, 1);
			Spine.Unity.AtlasAssetBase obj = (Spine.Unity.AtlasAssetBase)ToLua.CheckObject<Spine.Unity.AtlasAssetBase>(L, 1);
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAtlas(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is chosen by stack size, which includes self. atlas:GetAtlas() gives 1
			// and calls the no-argument form, and atlas:GetAtlas(true) gives 2 and passes the
			// boolean. Any other count falls through to the throw below.
			if (count == 1)
			{
				Spine.Unity.AtlasAssetBase obj = (Spine.Unity.AtlasAssetBase)ToLua.CheckObject<Spine.Unity.AtlasAssetBase>(L, 1);
				Spine.Atlas o = obj.GetAtlas();
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2)
			{
				Spine.Unity.AtlasAssetBase obj = (Spine.Unity.AtlasAssetBase)ToLua.CheckObject<Spine.Unity.AtlasAssetBase>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				Spine.Atlas o = obj.GetAtlas(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.AtlasAssetBase.GetAtlas");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			// Both operands are read with ToObject rather than CheckObject, so nil is accepted.
			// They are compared with UnityEngine.Object's overloaded ==, which also treats a
			// destroyed object as equal to null.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = obj == arg0;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PrimaryMaterial(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject skips the type check, so a nil self becomes null and throws when the
			// property is read. The catch passes o and the message to toluaL_exception so the Lua
			// error can report the nil index.
			o = ToLua.ToObject(L, 1);
			Spine.Unity.AtlasAssetBase obj = (Spine.Unity.AtlasAssetBase)o;
			UnityEngine.Material ret = obj.PrimaryMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PrimaryMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Materials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.AtlasAssetBase obj = (Spine.Unity.AtlasAssetBase)o;
			System.Collections.Generic.IEnumerable<UnityEngine.Material> ret = obj.Materials;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Materials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MaterialCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.AtlasAssetBase obj = (Spine.Unity.AtlasAssetBase)o;
			int ret = obj.MaterialCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MaterialCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.AtlasAssetBase obj = (Spine.Unity.AtlasAssetBase)o;
			bool ret = obj.IsLoaded;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsLoaded on a nil value");
		}
	}
}

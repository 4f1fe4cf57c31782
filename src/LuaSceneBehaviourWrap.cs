/*
 * Exposes LuaSceneBehaviour to Lua through tolua. Register builds a class table with MonoBehaviour
 * as its base and binds each Lua name to one static callback here. Every callback reads its
 * arguments from the Lua stack, with the behaviour itself at index 1. It then calls the matching
 * member, pushes any result and returns how many values it pushed. Any exception thrown inside is
 * caught and passed to toluaL_exception, so it reaches Lua as a Lua error.
 */
using System;
using LuaInterface;

public class LuaSceneBehaviourWrap
{
	public static void Register(LuaState L)
	{
		// The second type sets MonoBehaviour as the base of this class in Lua, so the class takes
		// on the members registered for MonoBehaviour.
		L.BeginClass(typeof(LuaSceneBehaviour), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnPointerDown", OnPointerDown);
		L.RegFunction("OnPointerUp", OnPointerUp);
		L.RegFunction("OnPointerClick", OnPointerClick);
		L.RegFunction("SetClass", SetClass);
		L.RegFunction("SetClick", SetClick);
		// __eq and __tostring are Lua metamethods: == between two of these objects in Lua runs
		// op_Equality, and tostring runs ToLua.op_ToString.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so reading the member in Lua runs the first
		// callback and assigning it runs the second.
		L.RegVar("isPointerDown", get_isPointerDown, set_isPointerDown);
		L.RegVar("isPointerUp", get_isPointerUp, set_isPointerUp);
		L.RegVar("isPointerClick", get_isPointerClick, set_isPointerClick);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPointerDown(IntPtr L)
	{
		try
		{
			// Exactly two values are needed, the behaviour (a colon call passes it first) and the
			// event data. Any other count raises a Lua error before anything is called, and
			// CheckObject rejects a value of the wrong type.
			ToLua.CheckArgsCount(L, 2);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)ToLua.CheckObject<LuaSceneBehaviour>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerDown(arg0);
			// Returning 0 tells Lua the call has no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPointerUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)ToLua.CheckObject<LuaSceneBehaviour>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPointerClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)ToLua.CheckObject<LuaSceneBehaviour>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerClick(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetClass(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)ToLua.CheckObject<LuaSceneBehaviour>(L, 1);
			// CheckLuaTable requires a Lua table at index 2; what SetClass does with it is up to
			// LuaSceneBehaviour.
			LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
			obj.SetClass(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetClick(IntPtr L)
	{
		try
		{
			// Three values are needed: the behaviour and two callbacks. CheckDelegate turns each
			// Lua function into an Action<PointerEventData>, and they reach SetClick in the same
			// order.
			ToLua.CheckArgsCount(L, 3);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)ToLua.CheckObject<LuaSceneBehaviour>(L, 1);
			System.Action<UnityEngine.EventSystems.PointerEventData> arg0 = (System.Action<UnityEngine.EventSystems.PointerEventData>)ToLua.CheckDelegate<System.Action<UnityEngine.EventSystems.PointerEventData>>(L, 2);
			System.Action<UnityEngine.EventSystems.PointerEventData> arg1 = (System.Action<UnityEngine.EventSystems.PointerEventData>)ToLua.CheckDelegate<System.Action<UnityEngine.EventSystems.PointerEventData>>(L, 3);
			obj.SetClick(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject, unlike CheckObject, accepts nil. Comparing as UnityEngine.Object uses
			// Unity's overloaded ==, so a destroyed behaviour compares equal to nil.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// Pushes one boolean and reports one result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isPointerDown(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception together with
		// the nil-index message.
		object o = null;

		try
		{
			// There is no type check here: a nil at index 1 gives null and the member read throws,
			// and a value of another type makes the cast throw. Both cases end in the catch.
			o = ToLua.ToObject(L, 1);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)o;
			bool ret = obj.isPointerDown;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerDown on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isPointerUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)o;
			bool ret = obj.isPointerUp;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerUp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isPointerClick(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)o;
			bool ret = obj.isPointerClick;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerClick on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isPointerDown(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)o;
			// luaL_checkboolean raises a Lua error unless argument 2 is a boolean, so the member
			// is left unchanged in that case.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isPointerDown = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerDown on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isPointerUp(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isPointerUp = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerUp on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isPointerClick(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LuaSceneBehaviour obj = (LuaSceneBehaviour)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isPointerClick = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerClick on a nil value");
		}
	}
}

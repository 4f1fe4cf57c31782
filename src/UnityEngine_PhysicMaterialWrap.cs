/// <summary>
/// Exposes Unity's PhysicMaterial to Lua through ToLua. Register declares the class with
/// UnityEngine.Object as its base and attaches a constructor, an equality and a tostring
/// metamethod, and five read-write properties. Every callback takes the raw Lua state pointer,
/// reads its arguments from the stack, converts them to managed values and pushes any results back,
/// returning how many it pushed. Getters and setters both find the material in stack slot 1, and
/// setters find the new value in slot 2. Each callback catches managed exceptions and hands them to
/// toluaL_exception rather than letting them propagate.
/// </summary>
public class UnityEngine_PhysicMaterialWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// All the registrations below sit between BeginClass and EndClass, which bracket the class
		// being built for PhysicMaterial.
		L.BeginClass(typeof(UnityEngine.PhysicMaterial), typeof(UnityEngine.Object));
		L.RegFunction("New", _CreateUnityEngine_PhysicMaterial);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter under one Lua field name, so reading
		// material.bounciness runs get_bounciness and assigning to it runs set_bounciness.
		L.RegVar("bounciness", get_bounciness, set_bounciness);
		L.RegVar("dynamicFriction", get_dynamicFriction, set_dynamicFriction);
		L.RegVar("staticFriction", get_staticFriction, set_staticFriction);
		L.RegVar("frictionCombine", get_frictionCombine, set_frictionCombine);
		L.RegVar("bounceCombine", get_bounceCombine, set_bounceCombine);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a LuaCSFunction callable from native Lua; its int result
	/// is the number of values it left on the stack for the caller.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateUnityEngine_PhysicMaterial(System.IntPtr L)
	{
		try
		{
			// The argument count picks the overload: New() builds an unnamed material, New("Ice")
			// passes "Ice" as the name, and two or more arguments reach luaL_throw.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnityEngine.PhysicMaterial obj = new UnityEngine.PhysicMaterial();
				LuaInterface.ToLua.Push(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				// CheckString requires slot 1 to be a string before it is used as the material's
				// name.
				UnityEngine.PhysicMaterial obj = new UnityEngine.PhysicMaterial(LuaInterface.ToLua.CheckString(L, 1));
				LuaInterface.ToLua.Push(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.PhysicMaterial.New");
			}
		}
		catch (System.Exception e)
		{
			// The exception is turned into a Lua error here, and whatever toluaL_exception returns
			// is passed back as the result count.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Exactly two operands are required, and the comparison result is pushed as the one
			// return value.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast to UnityEngine.Object, so the comparison uses Unity's
			// overloaded == rather than plain reference equality; an operand of any other type
			// throws InvalidCastException into the catch.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_bounciness(System.IntPtr L)
	{
		// o is declared before the try so the catch can pass whatever came out of slot 1 to
		// toluaL_exception along with a message naming the property.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// If slot 1 yields null the cast still succeeds and the property read throws
			// NullReferenceException; a value of another type fails at the cast instead.
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			float ret = obj.bounciness;
			// lua_pushnumber takes a double, so the float widens without loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bounciness on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_dynamicFriction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			float ret = obj.dynamicFriction;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index dynamicFriction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_staticFriction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			float ret = obj.staticFriction;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index staticFriction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_frictionCombine(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			// The PhysicMaterialCombine enum goes through ToLua.Push instead of lua_pushnumber,
			// leaving its Lua form to ToLua's enum handling.
			UnityEngine.PhysicMaterialCombine ret = obj.frictionCombine;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index frictionCombine on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_bounceCombine(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			UnityEngine.PhysicMaterialCombine ret = obj.bounceCombine;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bounceCombine on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_bounciness(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			// The checked Lua number narrows from double to float, so 0.1 from Lua is stored as
			// the nearest float, about 0.100000001.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.bounciness = arg0;
			// An assignment hands no values back to Lua, hence zero.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bounciness on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_dynamicFriction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.dynamicFriction = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index dynamicFriction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_staticFriction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.staticFriction = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index staticFriction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_frictionCombine(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			// CheckObject validates slot 2 against the enum type before the unboxing cast, so a
			// value of the wrong kind is rejected before anything is assigned.
			UnityEngine.PhysicMaterialCombine arg0 = (UnityEngine.PhysicMaterialCombine)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.PhysicMaterialCombine));
			obj.frictionCombine = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index frictionCombine on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_bounceCombine(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PhysicMaterial obj = (UnityEngine.PhysicMaterial)o;
			UnityEngine.PhysicMaterialCombine arg0 = (UnityEngine.PhysicMaterialCombine)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.PhysicMaterialCombine));
			obj.bounceCombine = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index bounceCombine on a nil value");
		}
	}
}

/// <summary>
/// Exposes the UIShiny UI effect component to Lua scripts through ToLua, mapping each Lua-visible
/// method and property to a static callback that reads its arguments from the Lua stack. Register
/// must run once against a LuaState to install the class table. After that, Lua calls arrive at
/// these callbacks with the receiver at stack index 1 and any argument at index 2. Each callback
/// returns how many values it pushed back onto the stack. Any .NET exception is caught and turned
/// into a Lua error rather than crossing the native boundary. Getters and setters share one
/// pattern: keep the receiver in a local so the error handler can report it.
/// </summary>
public class Coffee_UIExtensions_UIShinyWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// UIEffectBase is given as the base type, so the class is registered as deriving from it
		// and members not registered here are not duplicated. All RegFunction and RegVar calls
		// must sit between BeginClass and EndClass.
		L.BeginClass(typeof(Coffee.UIExtensions.UIShiny), typeof(Coffee.UIExtensions.UIEffectBase), null);
		L.RegFunction("ModifyMesh", new LuaInterface.LuaCSFunction(ModifyMesh));
		L.RegFunction("Play", new LuaInterface.LuaCSFunction(Play));
		L.RegFunction("Stop", new LuaInterface.LuaCSFunction(Stop));
		// Binding __eq lets Lua's == compare two wrapped components with Unity's equality, not by
		// userdata identity.
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// A null setter makes shaderName read-only from Lua, and the same holds for ptex below.
		// Every other property gets both a getter and a setter.
		L.RegVar("shaderName", new LuaInterface.LuaCSFunction(get_shaderName), null);
		L.RegVar("effectFactor", new LuaInterface.LuaCSFunction(get_effectFactor), new LuaInterface.LuaCSFunction(set_effectFactor));
		L.RegVar("width", new LuaInterface.LuaCSFunction(get_width), new LuaInterface.LuaCSFunction(set_width));
		L.RegVar("softness", new LuaInterface.LuaCSFunction(get_softness), new LuaInterface.LuaCSFunction(set_softness));
		L.RegVar("brightness", new LuaInterface.LuaCSFunction(get_brightness), new LuaInterface.LuaCSFunction(set_brightness));
		L.RegVar("gloss", new LuaInterface.LuaCSFunction(get_gloss), new LuaInterface.LuaCSFunction(set_gloss));
		L.RegVar("rotation", new LuaInterface.LuaCSFunction(get_rotation), new LuaInterface.LuaCSFunction(set_rotation));
		L.RegVar("effectArea", new LuaInterface.LuaCSFunction(get_effectArea), new LuaInterface.LuaCSFunction(set_effectArea));
		L.RegVar("duration", new LuaInterface.LuaCSFunction(get_duration), new LuaInterface.LuaCSFunction(set_duration));
		L.RegVar("updateMode", new LuaInterface.LuaCSFunction(get_updateMode), new LuaInterface.LuaCSFunction(set_updateMode));
		L.RegVar("ptex", new LuaInterface.LuaCSFunction(get_ptex), null);
		// Closes the class table opened by BeginClass. Registrations made after this call would
		// not belong to UIShiny.
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the static method be marshalled as a native Lua callback under
	/// ahead-of-time compilation. Every callback in this class carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ModifyMesh(System.IntPtr L)
	{
		try
		{
			// The stack height equals the argument count, including the receiver at index 1, so a
			// call with one real argument gives 2.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The argument type at index 2 chooses the C# overload. VertexHelper is tested first,
			// and a Mesh argument falls through to the next branch.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.UI.VertexHelper>(L, 2))
			{
				Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIShiny>(L, 1);
				UnityEngine.UI.VertexHelper arg0 = (UnityEngine.UI.VertexHelper)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Mesh>(L, 2))
			{
				// Each branch fetches the receiver on its own. CheckObject raises a Lua error if
				// index 1 is not a UIShiny, and the call pushes nothing, so it returns 0.
				Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIShiny>(L, 1);
				UnityEngine.Mesh arg0 = (UnityEngine.Mesh)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}
			// Reached when the count is not 2 or the second argument is neither a VertexHelper nor
			// a Mesh, for example obj:ModifyMesh() with no argument.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Coffee.UIExtensions.UIShiny.ModifyMesh");
		}
		catch (System.Exception e)
		{
			// Converts the caught .NET exception into a Lua error, so it does not propagate
			// through native code.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// With only the receiver on the stack, Play gets true as its argument. Both overload
			// branches end at the C# Play(bool).
			if (count == 1)
			{
				Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIShiny>(L, 1);
				obj.Play(true);
				return 0;
			}
			else if (count == 2)
			{
				Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIShiny>(L, 1);
				// luaL_checkboolean raises a Lua error if index 2 is not a boolean, so obj:Play(1)
				// fails here instead of being coerced.
				System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				obj.Play(arg0);
				return 0;
			}
			// Any other count, for example three values, is rejected with this message.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Coffee.UIExtensions.UIShiny.Play");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Stop(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIShiny>(L, 1);
				// Mirrors Play: a bare obj:Stop() is forwarded as Stop(true).
				obj.Stop(true);
				return 0;
			}
			else if (count == 2)
			{
				Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIShiny>(L, 1);
				// An explicit second argument must be a Lua boolean, checked the same way as in
				// Play.
				System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				obj.Stop(arg0);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Coffee.UIExtensions.UIShiny.Stop");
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
			// Exactly two operands are required, as Lua passes for the __eq metamethod.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// The operands are typed as UnityEngine.Object, so Unity's overloaded == applies. A
			// destroyed component therefore compares equal to null.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so one result is returned to Lua.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_shaderName(System.IntPtr L)
	{
		try
		{
			// The value is a string literal, so this getter never reads the stack or needs an
			// instance. It works even when called on nil.
			LuaInterface.LuaDLL.lua_pushstring(L, "UI/Hidden/UI-Effect-Shiny");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_effectFactor(System.IntPtr L)
	{
		// Declared outside the try block so the catch can pass whatever was read from index 1 to
		// the error report, including null.
		object o = null;

		try
		{
			// ToObject does no type check itself. A wrong type fails at the cast below, and nil
			// leaves obj null, so the property read throws. Both cases land in the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float ret = obj.effectFactor;
			// The float is pushed as a Lua number. For example, a factor of 0.5f reads back in Lua
			// as 0.5.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// Passes the receiver and a message naming the property, so a nil receiver is reported
			// as an indexing error on effectFactor.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index effectFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_width(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float ret = obj.width;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index width on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_softness(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float ret = obj.softness;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index softness on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_brightness(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float ret = obj.brightness;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index brightness on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_gloss(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float ret = obj.gloss;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gloss on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_rotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float ret = obj.rotation;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_effectArea(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			Coffee.UIExtensions.EffectArea ret = obj.effectArea;
			// EffectArea is an enum, so it goes through ToLua.Push rather than lua_pushnumber.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index effectArea on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_duration(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float ret = obj.duration;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_updateMode(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			UnityEngine.AnimatorUpdateMode ret = obj.updateMode;
			// updateMode is pushed as an AnimatorUpdateMode value through the same generic Push
			// path used for enums.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index updateMode on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ptex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			Coffee.UIExtensions.ParameterTexture ret = obj.ptex;
			// PushObject wraps the ParameterTexture as userdata. Lua receives a reference, not a
			// number or enum.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ptex on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_effectFactor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			// luaL_checknumber raises a Lua error for a non-number and returns a double, which is
			// narrowed to float. For example, 0.1 is stored as the nearest float, about
			// 0.100000001.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.effectFactor = arg0;
			// A setter pushes nothing, so it returns 0. The new value is visible only through a
			// later get.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index effectFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_width(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.width = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index width on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_softness(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.softness = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index softness on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_brightness(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.brightness = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index brightness on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_gloss(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.gloss = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gloss on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_rotation(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.rotation = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_effectArea(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			// CheckObject with the enum type rejects a Lua value that is not an EffectArea before
			// the assignment runs.
			Coffee.UIExtensions.EffectArea arg0 = (Coffee.UIExtensions.EffectArea)LuaInterface.ToLua.CheckObject(L, 2, typeof(Coffee.UIExtensions.EffectArea));
			obj.effectArea = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index effectArea on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_duration(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			// duration takes a plain Lua number with the same narrowing as the other float
			// setters. No range is enforced here, so zero or negative values pass straight to the
			// component.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.duration = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_updateMode(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIShiny obj = (Coffee.UIExtensions.UIShiny)o;
			// AnimatorUpdateMode is validated against its type the same way as EffectArea. A
			// mismatched value raises a Lua error, and the old mode is kept.
			UnityEngine.AnimatorUpdateMode arg0 = (UnityEngine.AnimatorUpdateMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimatorUpdateMode));
			obj.updateMode = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index updateMode on a nil value");
		}
	}
}

/// <summary>
/// Exposes the UIGradient component to Lua scripts through the LuaInterface binding layer. Register
/// opens a class table for UIGradient with BaseMeshEffect as its base, attaches ModifyMesh, the
/// __eq and __tostring metamethods and twelve named properties, then closes the table; the
/// callbacks below are reachable from Lua only after that call. Each callback receives the raw Lua
/// state pointer, reads the target component from stack slot 1 and any argument from slot 2, acts
/// on the component, and returns how many values it pushed. Each callback defined here catches
/// managed exceptions and turns them into a Lua error, so none cross into Lua directly.
/// </summary>
public class Coffee_UIExtensions_UIGradientWrap {
	public static void Register(LuaInterface.LuaState L) {
		// BeginClass opens the class being filled, and every RegFunction and RegVar call attaches
		// to that open class until EndClass runs, so these calls must stay between the two.
		L.BeginClass(typeof(Coffee.UIExtensions.UIGradient), typeof(Coffee.UIExtensions.BaseMeshEffect), null);
		L.RegFunction("ModifyMesh", ModifyMesh);
		// Lua's == on two UIGradient values is routed to op_Equality below.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter makes targetGraphic read-only from Lua, while the other
		// properties get both a getter and a setter.
		L.RegVar("targetGraphic", get_targetGraphic, null);
		// The string is the key Lua code uses, as in gradient.direction; it must match what
		// scripts already reference.
		L.RegVar("direction", get_direction, set_direction);
		L.RegVar("color1", get_color1, set_color1);
		L.RegVar("color2", get_color2, set_color2);
		L.RegVar("color3", get_color3, set_color3);
		L.RegVar("color4", get_color4, set_color4);
		L.RegVar("rotation", get_rotation, set_rotation);
		L.RegVar("offset", get_offset, set_offset);
		L.RegVar("offset2", get_offset2, set_offset2);
		L.RegVar("gradientStyle", get_gradientStyle, set_gradientStyle);
		L.RegVar("colorSpace", get_colorSpace, set_colorSpace);
		L.RegVar("ignoreAspectRatio", get_ignoreAspectRatio, set_ignoreAspectRatio);
		// Closes the class opened by BeginClass; registering further members after this point
		// would not attach them to UIGradient.
		L.EndClass();
	}

	/// <summary>
	/// Dispatches between the two ModifyMesh overloads by checking the runtime type of the second
	/// stack slot, since Lua has no static overload resolution.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ModifyMesh(System.IntPtr L) {
		try {
			// The count includes the component itself in slot 1, so a call such as
			// gradient:ModifyMesh(vh) gives a count of 2.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// VertexHelper is tested first; a Mesh argument fails this test and falls through to
			// the next branch. Only slot 2 is type-tested here, and slot 1 is validated by
			// CheckObject, which throws if it is not a UIGradient.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.UI.VertexHelper>(L, 2)) {
				Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIGradient>(L, 1);
				UnityEngine.UI.VertexHelper arg0 = (UnityEngine.UI.VertexHelper)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				// Returns 0 because ModifyMesh pushes no result onto the Lua stack.
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.Mesh>(L, 2)) {
				Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)LuaInterface.ToLua.CheckObject<Coffee.UIExtensions.UIGradient>(L, 1);
				UnityEngine.Mesh arg0 = (UnityEngine.Mesh)LuaInterface.ToLua.ToObject(L, 2);
				obj.ModifyMesh(arg0);
				return 0;
			}
			// Reached for any other argument count or type, for example three arguments or a
			// string in slot 2, and raises a Lua error naming the method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Coffee.UIExtensions.UIGradient.ModifyMesh");
		}
		catch(System.Exception e) {
			// Converts the managed exception into a Lua error so it does not escape the callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Implements __eq by comparing both operands as UnityEngine.Object values after checking that
	/// exactly two arguments were passed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// If a slot holds a non-Unity object the cast throws InvalidCastException, which the
			// catch turns into a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to a
			// null reference rather than being compared purely by reference.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so one result is reported to Lua.
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter pattern shared by every property below: read the component from slot 1, cast it, push
	/// the property value, and return 1 for the single pushed value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_targetGraphic(System.IntPtr L) {
		// Declared outside the try so the catch can pass whatever was read from slot 1 to
		// toluaL_exception along with the nil-index message.
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Throws InvalidCastException if slot 1 holds an object of another type, which lands
			// in the catch.
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.UI.Graphic ret = obj.targetGraphic;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			// The message names the property so the Lua error points at the failed access.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index targetGraphic on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_direction(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// The enum value is pushed through ToLua.Push rather than as a plain number.
			Coffee.UIExtensions.Direction ret = obj.direction;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index direction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_color1(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// Color is a struct, so the Lua side receives a value and changing it does not affect
			// the component until a setter is called.
			UnityEngine.Color ret = obj.color1;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color1 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_color2(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.Color ret = obj.color2;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_color3(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.Color ret = obj.color3;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color3 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_color4(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.Color ret = obj.color4;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color4 on a nil value");
		}
	}

	/// <summary>
	/// The float is pushed with lua_pushnumber; widening float to double is exact, so 0.5 stays 0.5
	/// in Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_rotation(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			System.Single ret = obj.rotation;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_offset(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			System.Single ret = obj.offset;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index offset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_offset2(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// Vector2 is a struct and is pushed as a value, so editing the Lua result does not
			// write back to the component.
			UnityEngine.Vector2 ret = obj.offset2;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index offset2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_gradientStyle(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			Coffee.UIExtensions.GradientStyle ret = obj.gradientStyle;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gradientStyle on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_colorSpace(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.ColorSpace ret = obj.colorSpace;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index colorSpace on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ignoreAspectRatio(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// Pushed as a Lua boolean, not as a number.
			System.Boolean ret = obj.ignoreAspectRatio;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ignoreAspectRatio on a nil value");
		}
	}

	/// <summary>
	/// Setter pattern shared by every writable property: read the component from slot 1, convert
	/// the value in slot 2 to the property type, assign it, and return 0 since nothing is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_direction(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// CheckObject validates slot 2 against the Direction type before the cast, so a value
			// of another type raises an error instead of assigning.
			Coffee.UIExtensions.Direction arg0 = (Coffee.UIExtensions.Direction)LuaInterface.ToLua.CheckObject(L, 2, typeof(Coffee.UIExtensions.Direction));
			obj.direction = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index direction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_color1(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// ToColor converts the Lua value in slot 2 into a UnityEngine.Color struct.
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.color1 = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color1 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_color2(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.color2 = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_color3(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.color3 = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color3 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_color4(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			UnityEngine.Color arg0 = LuaInterface.ToLua.ToColor(L, 2);
			obj.color4 = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color4 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_rotation(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// luaL_checknumber returns a double and the cast narrows it to float, so a Lua 0.1 is
			// stored as roughly 0.100000001.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.rotation = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotation on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_offset(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// Same narrowing as rotation: a non-number in slot 2 is rejected by luaL_checknumber
			// before any assignment happens.
			System.Single arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.offset = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index offset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_offset2(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// ToVector2 builds the Vector2 from the Lua value in slot 2 before it is assigned.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.offset2 = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index offset2 on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_gradientStyle(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// Validated against GradientStyle by CheckObject before the cast, like the other enum
			// setters.
			Coffee.UIExtensions.GradientStyle arg0 = (Coffee.UIExtensions.GradientStyle)LuaInterface.ToLua.CheckObject(L, 2, typeof(Coffee.UIExtensions.GradientStyle));
			obj.gradientStyle = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index gradientStyle on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_colorSpace(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// UnityEngine.ColorSpace is validated and cast in the same way as the enums defined
			// alongside UIGradient.
			UnityEngine.ColorSpace arg0 = (UnityEngine.ColorSpace)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.ColorSpace));
			obj.colorSpace = arg0;
			return 0;
		}
		catch(System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index colorSpace on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ignoreAspectRatio(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			Coffee.UIExtensions.UIGradient obj = (Coffee.UIExtensions.UIGradient)o;
			// luaL_checkboolean reads slot 2 as a boolean for assignment.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.ignoreAspectRatio = arg0;
			return 0;
		}
		catch(System.Exception e) {
			// Last setter; like every setter here it reports errors with the same nil-index
			// message as the matching getter.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ignoreAspectRatio on a nil value");
		}
	}
}

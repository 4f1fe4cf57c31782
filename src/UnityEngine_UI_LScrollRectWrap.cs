/// <summary>
/// Exposes the LScrollRect component to Lua scripts through the LuaInterface binding layer.
/// Register builds one class table, with UIBehaviour as the base type, and maps each Lua-visible
/// name to a static callback in this class. Each callback gets only the Lua state pointer. It reads
/// its arguments from the Lua stack, with the component at position 1, and calls the matching
/// LScrollRect member. It then pushes any result and returns how many values it pushed. Every
/// callback catches .NET exceptions and passes them to toluaL_exception, so a failure becomes a Lua
/// error in the calling script.
/// </summary>
public class UnityEngine_UI_LScrollRectWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing UIBehaviour as the base type ties this class table to that type's registration,
		// so members inherited from it are not listed again below.
		L.BeginClass(typeof(UnityEngine.UI.LScrollRect), typeof(UnityEngine.EventSystems.UIBehaviour));
		// The string is the name Lua code calls, for example scroll:Rebuild(x), so renaming it
		// breaks existing scripts even if the C# method name stays the same.
		L.RegFunction("Rebuild", Rebuild);
		L.RegFunction("SetPoolInfo", SetPoolInfo);
		L.RegFunction("RefreshList", RefreshList);
		L.RegFunction("SetCloner", SetCloner);
		L.RegFunction("IsActive", IsActive);
		L.RegFunction("StopMovement", StopMovement);
		L.RegFunction("OnScroll", OnScroll);
		L.RegFunction("OnInitializePotentialDrag", OnInitializePotentialDrag);
		L.RegFunction("OnBeginDrag", OnBeginDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		L.RegFunction("OnDrag", OnDrag);
		L.RegFunction("RefreshData", RefreshData);
		L.RegFunction("LayoutComplete", LayoutComplete);
		L.RegFunction("GraphicUpdateComplete", GraphicUpdateComplete);
		// __eq and __tostring are Lua metamethods: Lua's == operator on two wrapped objects goes
		// to op_Equality, and tostring() uses the library's shared formatter.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar pairs a getter and a setter under one field name: reading scroll.cacheExtendCount
		// in Lua runs the getter, and assigning to it runs the setter.
		L.RegVar("cacheExtendCount", get_cacheExtendCount, set_cacheExtendCount);
		L.RegVar("m_ContentSpacing", get_m_ContentSpacing, set_m_ContentSpacing);
		L.RegVar("content", get_content, set_content);
		L.RegVar("horizontal", get_horizontal, set_horizontal);
		L.RegVar("vertical", get_vertical, set_vertical);
		L.RegVar("movementType", get_movementType, set_movementType);
		L.RegVar("elasticity", get_elasticity, set_elasticity);
		L.RegVar("inertia", get_inertia, set_inertia);
		L.RegVar("decelerationRate", get_decelerationRate, set_decelerationRate);
		L.RegVar("scrollSensitivity", get_scrollSensitivity, set_scrollSensitivity);
		L.RegVar("horizontalScrollbar", get_horizontalScrollbar, set_horizontalScrollbar);
		L.RegVar("verticalScrollbar", get_verticalScrollbar, set_verticalScrollbar);
		L.RegVar("onValueChanged", get_onValueChanged, set_onValueChanged);
		L.RegVar("velocity", get_velocity, set_velocity);
		L.RegVar("normalizedPosition", get_normalizedPosition, set_normalizedPosition);
		L.RegVar("horizontalNormalizedPosition", get_horizontalNormalizedPosition, set_horizontalNormalizedPosition);
		L.RegVar("verticalNormalizedPosition", get_verticalNormalizedPosition, set_verticalNormalizedPosition);
		// EndClass closes the class table opened by BeginClass, so every registration for this
		// type has to come before it.
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback entered from native code through a function
	/// pointer, which ahead-of-time compiled platforms need for reverse calls from the Lua runtime.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Rebuild(System.IntPtr L)
	{
		try
		{
			// Exactly two stack values are accepted: the component (self when called with colon
			// syntax) and the update phase, and any other count is rejected as an error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// CheckObject with a Type argument converts the Lua value at position 2 to the
			// CanvasUpdate enum, and the cast then unboxes it.
			UnityEngine.UI.CanvasUpdate arg0 = (UnityEngine.UI.CanvasUpdate)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.UI.CanvasUpdate));
			obj.Rebuild(arg0);
			// Rebuild returns nothing, so zero values are reported back to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			// Converts the exception into a Lua error raised in the calling script rather than
			// letting it cross the native boundary, and its return value only fills the method's
			// int signature.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPoolInfo(System.IntPtr L)
	{
		try
		{
			// Five stack values are required: the component, a number, a string, an
			// LPoolDataAction callback and a Lua table, in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// luaL_checknumber yields a double, and the int cast truncates toward zero, so 3.7
			// becomes 3 and -2.9 becomes -2.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			// CheckDelegate turns the value at position 4 into an LPoolDataAction, so a Lua
			// function passed here can be called back later from C#.
			LPoolDataAction arg2 = (LPoolDataAction)LuaInterface.ToLua.CheckDelegate<LPoolDataAction>(L, 4);
			// The table stays a LuaTable reference and is handed to SetPoolInfo unchanged, without
			// being converted into a C# collection.
			LuaInterface.LuaTable arg3 = LuaInterface.ToLua.CheckLuaTable(L, 5);
			obj.SetPoolInfo(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RefreshList(System.IntPtr L)
	{
		try
		{
			// Takes the component plus one number, which is truncated to an int before it reaches
			// RefreshList.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// A fractional count such as 10.9 reaches RefreshList as 10.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.RefreshList(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetCloner(System.IntPtr L)
	{
		try
		{
			// Three values are expected: the component, a GameObject and a number.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// CheckGameObject requires position 2 to hold a wrapped GameObject, and a different
			// kind of value is rejected as an error.
			UnityEngine.GameObject arg0 = LuaInterface.ToLua.CheckGameObject(L, 2);
			// Truncated the same way as the other integer arguments, so 2.5 is passed as 2.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.SetCloner(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsActive(System.IntPtr L)
	{
		try
		{
			// Only the component itself is taken, since IsActive has no parameters.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			bool o = obj.IsActive();
			// The C# bool becomes a Lua boolean on top of the stack.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that one value, the pushed boolean, is the call's result.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StopMovement(System.IntPtr L)
	{
		try
		{
			// StopMovement takes no arguments beyond the component.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			obj.StopMovement();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnScroll(System.IntPtr L)
	{
		try
		{
			// The scroll and drag handlers below share one shape: the component, then a
			// PointerEventData at position 2, with nothing returned.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// CheckObject<PointerEventData> requires a wrapped event object, so Lua code can only
			// pass in an event it got from C# or built through its own binding.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Calling the handler from Lua feeds the event to the component directly, without the
			// event system dispatching it.
			obj.OnScroll(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnInitializePotentialDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// The event is passed straight to OnInitializePotentialDrag, and none of its fields
			// are checked here.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnInitializePotentialDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnBeginDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// Lua code that drives a drag by hand would call OnBeginDrag, then OnDrag, then
			// OnEndDrag, and these wrappers do not enforce that order.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnEndDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// The same PointerEventData shape as the other drag handlers, forwarded to OnEndDrag.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// OnDrag is forwarded once for each Lua call, and nothing here accumulates or smooths
			// the event data.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnDrag(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RefreshData(System.IntPtr L)
	{
		try
		{
			// Takes the component and one Lua table, which is passed on as a LuaTable reference.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			// CheckLuaTable rejects a value that is not a table, so passing nil to RefreshData
			// raises an error.
			LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
			obj.RefreshData(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LayoutComplete(System.IntPtr L)
	{
		try
		{
			// LayoutComplete and GraphicUpdateComplete take only the component and return nothing.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			obj.LayoutComplete();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GraphicUpdateComplete(System.IntPtr L)
	{
		try
		{
			// Forwards to GraphicUpdateComplete with no arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect>(L, 1);
			obj.GraphicUpdateComplete();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Lua passes both operands of == to __eq, so two values are always expected here.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used instead of CheckObject, so either side can be nil, and the cast
			// means a non-Unity object on one side throws an InvalidCastException, which is caught
			// below.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed component compares
			// equal to null. For example, comparing a destroyed LScrollRect with nil in Lua gives
			// true.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// One boolean result is pushed, and 1 is returned to match.
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_cacheExtendCount(System.IntPtr L)
	{
		// The receiver is declared outside the try block so that the catch can hand it to
		// toluaL_exception along with a message naming the field being read.
		object o = null;

		try
		{
			// ToObject does no type check, so a nil receiver yields null and the member access
			// throws, while a wrong type fails at the cast on the next line. Both are caught
			// below.
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			int ret = obj.cacheExtendCount;
			// The int is pushed as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// The extra message names the field, so a read on a nil receiver can be reported as an
			// indexing error on that field instead of a bare .NET exception.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cacheExtendCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_m_ContentSpacing(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			float ret = obj.m_ContentSpacing;
			// The float widens to a Lua number, a double, so the value Lua sees can carry extra
			// float digits. For example, 0.1f reads back as about 0.100000001.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index m_ContentSpacing on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_content(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			UnityEngine.RectTransform ret = obj.content;
			// PushRectTransform is the binding's dedicated push for RectTransform values.
			LuaInterface.ToLua.PushRectTransform(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index content on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_horizontal(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			bool ret = obj.horizontal;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index horizontal on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_vertical(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			bool ret = obj.vertical;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index vertical on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_movementType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			UnityEngine.UI.LScrollRect.MovementType ret = obj.movementType;
			// The enum value goes through the general Push overload, which picks the enum
			// conversion.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index movementType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_elasticity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Read the same way as the other float fields: pushed as a Lua number, with 1
			// returned.
			float ret = obj.elasticity;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index elasticity on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_inertia(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// The bool is pushed as a Lua boolean.
			bool ret = obj.inertia;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index inertia on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_decelerationRate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			float ret = obj.decelerationRate;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index decelerationRate on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_scrollSensitivity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			float ret = obj.scrollSensitivity;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollSensitivity on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_horizontalScrollbar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			UnityEngine.UI.Scrollbar ret = obj.horizontalScrollbar;
			// The Scrollbar component goes through the general Push overload for Unity objects.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index horizontalScrollbar on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_verticalScrollbar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			UnityEngine.UI.Scrollbar ret = obj.verticalScrollbar;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index verticalScrollbar on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_onValueChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			UnityEngine.UI.LScrollRect.ScrollRectEvent ret = obj.onValueChanged;
			// PushObject hands the event object itself to Lua, so listeners can be added to it
			// from script.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onValueChanged on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_velocity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			UnityEngine.Vector2 ret = obj.velocity;
			// The Vector2 value is pushed as the binding's Lua representation of a Vector2.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index velocity on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_normalizedPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// normalizedPosition is read as a Vector2, while the horizontal and vertical getters
			// below each return one float component.
			UnityEngine.Vector2 ret = obj.normalizedPosition;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index normalizedPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_horizontalNormalizedPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Pushed as a Lua number, with 1 returned.
			float ret = obj.horizontalNormalizedPosition;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index horizontalNormalizedPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_verticalNormalizedPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Same pattern as the horizontal getter, for the vertical component.
			float ret = obj.verticalNormalizedPosition;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index verticalNormalizedPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_cacheExtendCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// The new value comes from position 2, because position 1 is the receiver in a Lua
			// field assignment, and it is truncated toward zero, so 4.8 is stored as 4.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.cacheExtendCount = arg0;
			// Setters return 0 because a Lua assignment produces no value.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cacheExtendCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_m_ContentSpacing(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// The Lua double is narrowed to float, so precision beyond about seven significant
			// digits is lost.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.m_ContentSpacing = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index m_ContentSpacing on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_content(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// CheckRectTransform requires position 2 to hold a RectTransform, and another type is
			// rejected as an error.
			UnityEngine.RectTransform arg0 = LuaInterface.ToLua.CheckRectTransform(L, 2);
			obj.content = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index content on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_horizontal(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// luaL_checkboolean reads position 2 as a Lua boolean before it is stored.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.horizontal = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index horizontal on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_vertical(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// The same boolean conversion as the horizontal setter, stored into vertical.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.vertical = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index vertical on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_movementType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// The enum is taken from position 2 with CheckObject and a Type argument, as in
			// Rebuild, and then unboxed.
			UnityEngine.UI.LScrollRect.MovementType arg0 = (UnityEngine.UI.LScrollRect.MovementType)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.UI.LScrollRect.MovementType));
			obj.movementType = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index movementType on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_elasticity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Narrowed from double to float before assignment.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.elasticity = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index elasticity on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_inertia(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// The flag is read as a Lua boolean and stored as is.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.inertia = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index inertia on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_decelerationRate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Narrowed to float, so a value like 0.135 is stored as the nearest float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.decelerationRate = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index decelerationRate on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_scrollSensitivity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Converted the same way as the other float setters.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.scrollSensitivity = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollSensitivity on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_horizontalScrollbar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// CheckObject<Scrollbar> expects a wrapped Scrollbar at position 2.
			UnityEngine.UI.Scrollbar arg0 = (UnityEngine.UI.Scrollbar)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Scrollbar>(L, 2);
			obj.horizontalScrollbar = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index horizontalScrollbar on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_verticalScrollbar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// The same conversion as the horizontal scrollbar setter, stored into
			// verticalScrollbar.
			UnityEngine.UI.Scrollbar arg0 = (UnityEngine.UI.Scrollbar)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Scrollbar>(L, 2);
			obj.verticalScrollbar = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index verticalScrollbar on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_onValueChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Assigning an event object replaces the one the component holds, and it must be a
			// wrapped ScrollRectEvent.
			UnityEngine.UI.LScrollRect.ScrollRectEvent arg0 = (UnityEngine.UI.LScrollRect.ScrollRectEvent)LuaInterface.ToLua.CheckObject<UnityEngine.UI.LScrollRect.ScrollRectEvent>(L, 2);
			obj.onValueChanged = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index onValueChanged on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_velocity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// ToVector2 converts position 2 into a UnityEngine.Vector2 value before it is
			// assigned.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.velocity = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index velocity on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_normalizedPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Assigns both normalized components at once from one Vector2.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.normalizedPosition = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index normalizedPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_horizontalNormalizedPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Narrowed to float and assigned to the horizontal component only.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.horizontalNormalizedPosition = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index horizontalNormalizedPosition on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_verticalNormalizedPosition(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.LScrollRect obj = (UnityEngine.UI.LScrollRect)o;
			// Narrowed to float and assigned to the vertical component only.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.verticalNormalizedPosition = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index verticalNormalizedPosition on a nil value");
		}
	}
}

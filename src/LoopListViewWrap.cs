/// <summary>
/// Exposes the LoopListView component to Lua scripts through the ToLua binding layer. Register
/// builds a Lua class table for LoopListView, whose base is MonoBehaviour, and fills it with static
/// callbacks for the methods and properties. Each callback follows the same path. It reads self and
/// the arguments off the Lua stack, checks or converts them to C# types, and calls the matching
/// LoopListView member. It then pushes any result back and returns how many values it pushed. Any
/// C# exception thrown along the way is caught and turned into a Lua error, so a bad call from Lua
/// never unwinds through the native Lua stack as a managed exception.
/// </summary>
public class LoopListViewWrap
{
	/// <summary>
	/// Must run once while the LuaState is being set up, before any script touches LoopListView.
	/// Every RegFunction and RegVar call only has meaning between the BeginClass and EndClass pair
	/// below, because they add entries to the class table that BeginClass opened.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing MonoBehaviour as the base type links this class table to the base one, so
		// inherited members such as gameObject or enabled can still be looked up from Lua even
		// though they are not registered here.
		L.BeginClass(typeof(LoopListView), typeof(UnityEngine.MonoBehaviour));
		// Each name is the key a Lua script uses, usually with colon syntax such as
		// view:InitListView(n, fn), which places the view itself at stack index 1 ahead of the
		// real arguments.
		L.RegFunction("GetItemPrefabConfData", GetItemPrefabConfData);
		L.RegFunction("OnItemPrefabChanged", OnItemPrefabChanged);
		L.RegFunction("InitListView", InitListView);
		L.RegFunction("ResetListView", ResetListView);
		L.RegFunction("SetListItemCount", SetListItemCount);
		L.RegFunction("GetShownItemByItemIndex", GetShownItemByItemIndex);
		L.RegFunction("GetShownItemByIndex", GetShownItemByIndex);
		L.RegFunction("GetShownItemByIndexWithoutCheck", GetShownItemByIndexWithoutCheck);
		L.RegFunction("GetIndexInShownItemList", GetIndexInShownItemList);
		L.RegFunction("DoActionForEachShownItem", DoActionForEachShownItem);
		L.RegFunction("NewListViewItem", NewListViewItem);
		L.RegFunction("NewListViewItemById", NewListViewItemById);
		L.RegFunction("OnItemSizeChanged", OnItemSizeChanged);
		L.RegFunction("RefreshItemByItemIndex", RefreshItemByItemIndex);
		L.RegFunction("FinishSnapImmediately", FinishSnapImmediately);
		L.RegFunction("MovePanelToItemIndex", MovePanelToItemIndex);
		L.RegFunction("RefreshAllShownItem", RefreshAllShownItem);
		L.RegFunction("RefreshAllShownItemWithFirstIndex", RefreshAllShownItemWithFirstIndex);
		L.RegFunction("RefreshAllShownItemWithFirstIndexAndPos", RefreshAllShownItemWithFirstIndexAndPos);
		L.RegFunction("OnBeginDrag", OnBeginDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		L.RegFunction("OnDrag", OnDrag);
		L.RegFunction("GetItemCornerPosInViewPort", GetItemCornerPosInViewPort);
		L.RegFunction("UpdateAllShownItemSnapData", UpdateAllShownItemSnapData);
		L.RegFunction("ClearSnapData", ClearSnapData);
		L.RegFunction("SetSnapTargetItemIndex", SetSnapTargetItemIndex);
		L.RegFunction("ForceSnapUpdateCheck", ForceSnapUpdateCheck);
		L.RegFunction("UpdateListView", UpdateListView);
		// Binding op_Equality to the __eq metamethod makes Lua's == between two wrapped objects
		// compare them with Unity's object equality rather than raw userdata identity.
		L.RegFunction("__eq", op_Equality);
		// Lets tostring(view) in Lua produce a readable string through ToLua's shared helper
		// instead of a raw userdata address.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Fields and properties are exposed as Lua variables. Reading view.name calls the get_
		// function and assigning view.name = value calls the set_ function, both defined further
		// down.
		L.RegVar("mOnBeginDragAction", get_mOnBeginDragAction, set_mOnBeginDragAction);
		L.RegVar("mOnDragingAction", get_mOnDragingAction, set_mOnDragingAction);
		L.RegVar("mOnEndDragAction", get_mOnEndDragAction, set_mOnEndDragAction);
		L.RegVar("mOnSnapItemFinished", get_mOnSnapItemFinished, set_mOnSnapItemFinished);
		L.RegVar("mOnSnapNearestChanged", get_mOnSnapNearestChanged, set_mOnSnapNearestChanged);
		L.RegVar("mViewPortSnapPivot", get_mViewPortSnapPivot, set_mViewPortSnapPivot);
		L.RegVar("ArrangeType", get_ArrangeType, set_ArrangeType);
		// A null setter leaves these entries read-only from Lua. Only a getter is wired, so
		// scripts can inspect values such as IsVertList or ItemTotalCount but cannot assign them
		// through this binding.
		L.RegVar("IsVertList", get_IsVertList, null);
		L.RegVar("ItemTotalCount", get_ItemTotalCount, null);
		L.RegVar("ContainerTrans", get_ContainerTrans, null);
		L.RegVar("ScrollRect", get_ScrollRect, null);
		L.RegVar("IsDraging", get_IsDraging, null);
		L.RegVar("ItemSnapEnable", get_ItemSnapEnable, set_ItemSnapEnable);
		L.RegVar("SupportScrollBar", get_SupportScrollBar, set_SupportScrollBar);
		L.RegVar("ShownItemCount", get_ShownItemCount, null);
		L.RegVar("ViewPortSize", get_ViewPortSize, null);
		L.RegVar("ViewPortWidth", get_ViewPortWidth, null);
		L.RegVar("ViewPortHeight", get_ViewPortHeight, null);
		L.RegVar("CurSnapNearestItemIndex", get_CurSnapNearestItemIndex, null);
		// Closes the class table opened by BeginClass. Registrations for another class must not
		// start before this call.
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as a callback the native Lua runtime can invoke directly, which
	/// ahead-of-time compiled platforms need in order to pass a managed static method to native
	/// code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetItemPrefabConfData(System.IntPtr L)
	{
		try
		{
			// The count includes self, so 2 means the view plus one string. A call with any other
			// number of stack values raises a Lua error before anything is read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// CheckObject verifies that index 1 really holds a LoopListView and raises a Lua error
			// otherwise, for example when a script uses a dot instead of a colon and self is
			// missing.
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			var ret = obj.GetItemPrefabConfData(arg0);
			// PushObject is the generic push for a reference whose concrete type is only known at
			// run time. The result reaches Lua as whatever wrapped type it actually has.
			LuaInterface.ToLua.PushObject(L, ret);
			// The return value tells Lua how many values were pushed as results, here one. Methods
			// that return void return 0 instead.
			return 1;
		}
		catch(System.Exception e)
		{
			// Converts the managed exception into a Lua error carrying its message and returns
			// that to Lua. No exception is allowed to escape across the native boundary.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnItemPrefabChanged(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.OnItemPrefabChanged(arg0);
			// A void C# method pushes nothing, so Lua receives no results from this call.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InitListView(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			// Lua numbers arrive as double and the cast to int truncates toward zero, so a script
			// passing 12.8 asks for 12 items. The fractional part is dropped silently rather than
			// rejected.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// CheckDelegate turns the Lua function at index 3 into a C# Func. When the list view
			// invokes it with (view, index), the Lua function's return value becomes the
			// LoopListViewItem result, so the script has to return an item from that function.
			System.Func<LoopListView, int, LoopListViewItem> arg1 = (System.Func<LoopListView, int, LoopListViewItem>)LuaInterface.ToLua.CheckDelegate<System.Func<LoopListView, int, LoopListViewItem>>(L, 3);
			// The item count and the item-producing callback reach the component together in a
			// single call, so both must be valid at this point.
			obj.InitListView(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ResetListView(System.IntPtr L)
	{
		try
		{
			// Only self is expected. Passing any argument to ResetListView from Lua is an error
			// rather than being ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			obj.ResetListView();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetListItemCount(System.IntPtr L)
	{
		try
		{
			// lua_gettop counts every value on the stack for this call, self included. The method
			// chooses between the two C# overloads by that count alone.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Two stack values mean self plus a count, so the one-argument overload runs. For
			// example, view:SetListItemCount(20) leaves [view, 20] on the stack, and 20 is passed
			// on.
			if (count == 2)
			{
				LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				obj.SetListItemCount(arg0);
				return 0;
			}
			else if (count == 3)
			{
				// Three stack values select the two-argument overload. For example,
				// view:SetListItemCount(20, false) leaves [view, 20, false], and arg0 = 20, arg1 =
				// false. The choice is by count only, so a non-boolean third value fails in
				// luaL_checkboolean rather than falling back to the other branch.
				LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				// luaL_checkboolean requires an actual boolean at index 3 and raises a Lua error
				// for other types instead of applying Lua truthiness.
				bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				obj.SetListItemCount(arg0, arg1);
				return 0;
			}
			// Any other argument count, such as a bare view:SetListItemCount() with only self,
			// raises a Lua error with this message. The return statement exists only to satisfy
			// the compiler's int return type.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LoopListView.SetListItemCount");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetShownItemByItemIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The index is handed over unchanged. No 1-based to 0-based adjustment happens in this
			// binding, so Lua callers must pass the same index value the C# side uses.
			var ret = obj.GetShownItemByItemIndex(arg0);
			// ToLua's Push overload for this return type wraps the item for Lua, and a null result
			// reaches the script as nil.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetShownItemByIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			var ret = obj.GetShownItemByIndex(arg0);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetShownItemByIndexWithoutCheck(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// Same marshalling as the checked variant above. Any difference in bounds handling
			// lives inside LoopListView itself, not in this wrapper.
			var ret = obj.GetShownItemByIndexWithoutCheck(arg0);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetIndexInShownItemList(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			// The second argument must be a wrapped LoopListViewItem. A number or plain table at
			// index 2 raises a Lua error here before the lookup runs.
			LoopListViewItem arg0 = (LoopListViewItem)LuaInterface.ToLua.CheckObject<LoopListViewItem>(L, 2);
			int o = obj.GetIndexInShownItemList(arg0);
			// The int result is pushed as a Lua integer value. Whatever sentinel the C# method
			// returns for an item not found arrives in Lua unchanged.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoActionForEachShownItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			// The Lua function is wrapped as an Action taking (item, object), so the script's
			// callback receives the item and the extra value as its two parameters.
			System.Action<LoopListViewItem, object> arg0 = (System.Action<LoopListViewItem, object>)LuaInterface.ToLua.CheckDelegate<System.Action<LoopListViewItem, object>>(L, 2);
			// ToVarObject accepts any Lua value without a type check, including nil, numbers and
			// tables, and converts it to a C# object. That object is then passed through to
			// LoopListView together with the callback.
			object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
			obj.DoActionForEachShownItem(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int NewListViewItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// The string names which item prefab to create. Bad names are handled inside
			// LoopListView, not validated here.
			var ret = obj.NewListViewItem(arg0);
			// The created item is pushed back so the Lua item-producing callback registered in
			// InitListView can fill it and return it.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int NewListViewItemById(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Truncated from double like the other int arguments, so an id of 7.5 becomes 7.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			var ret = obj.NewListViewItemById(arg0, arg1);
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnItemSizeChanged(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			// Used after a script changes an item's content size. The index passes through
			// unchanged and is not range-checked in this wrapper.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.OnItemSizeChanged(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshItemByItemIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.RefreshItemByItemIndex(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FinishSnapImmediately(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			obj.FinishSnapImmediately();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int MovePanelToItemIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The second value is narrowed from Lua's double to float, so very precise offsets
			// lose precision on the way in.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.MovePanelToItemIndex(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshAllShownItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			obj.RefreshAllShownItem();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshAllShownItemWithFirstIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.RefreshAllShownItemWithFirstIndex(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RefreshAllShownItemWithFirstIndexAndPos(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// ToVector3 reads the third argument as a Lua Vector3 value. Unlike the Check
			// functions used for the other arguments, this call does no type check before the
			// conversion.
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			obj.RefreshAllShownItemWithFirstIndexAndPos(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnBeginDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			// The event data must be a wrapped PointerEventData object, normally one received from
			// Unity's event system. Forwarding these calls lets a Lua script drive the list's drag
			// handling by hand.
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnBeginDrag(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnEndDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int OnDrag(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnDrag(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetItemCornerPosInViewPort(System.IntPtr L)
	{
		try
		{
			// Overloads are again chosen by stack size alone. Two values call the one-argument
			// form, and three values add a corner selector.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
				LoopListViewItem arg0 = (LoopListViewItem)LuaInterface.ToLua.CheckObject<LoopListViewItem>(L, 2);
				UnityEngine.Vector3 o = obj.GetItemCornerPosInViewPort(arg0);
				// The Vector3 is pushed as a Lua value, and the script receives the corner
				// position as its single result.
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
				LoopListViewItem arg0 = (LoopListViewItem)LuaInterface.ToLua.CheckObject<LoopListViewItem>(L, 2);
				// CheckObject with the enum's Type verifies that index 3 holds an ItemCornerEnum
				// value and returns it boxed. The cast unboxes it for the C# overload.
				ItemCornerEnum arg1 = (ItemCornerEnum)LuaInterface.ToLua.CheckObject(L, 3, typeof(ItemCornerEnum));
				UnityEngine.Vector3 o = obj.GetItemCornerPosInViewPort(arg0, arg1);
				LuaInterface.ToLua.Push(L, o);
				return 1;
			}
			// Reached for any stack size other than 2 or 3, for example a call with only self.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LoopListView.GetItemCornerPosInViewPort");
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateAllShownItemSnapData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			obj.UpdateAllShownItemSnapData();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearSnapData(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			obj.ClearSnapData();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetSnapTargetItemIndex(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetSnapTargetItemIndex(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ForceSnapUpdateCheck(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			obj.ForceSnapUpdateCheck();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UpdateListView(System.IntPtr L)
	{
		try
		{
			// Self plus four numbers. Every one of them is required, and a missing value fails the
			// count check before any number is read.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			LoopListView obj = (LoopListView)LuaInterface.ToLua.CheckObject<LoopListView>(L, 1);
			// All four values are narrowed from double to float in argument order and passed to
			// UpdateListView in that same order.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			obj.UpdateListView(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject is used without a type check so that == works for any Unity objects,
			// including when one side is nil. A non-Unity object on either side fails the cast and
			// becomes a Lua error through the catch block.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// UnityEngine.Object overloads ==, so a destroyed component compares equal to nil here
			// even though its Lua wrapper still exists.
			bool o = arg0 == arg1;
			// The comparison result is pushed as a Lua boolean, which is what Lua expects from an
			// __eq metamethod.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mOnBeginDragAction(System.IntPtr L)
	{
		// Declared outside the try block so the catch block can still see which object was
		// fetched. It stays null if the failure happened before or during ToObject.
		object o = null;

		try
		{
			// Getters take self without a type check. A nil self becomes null and a wrong type
			// fails at the cast below, and both end up in the catch block.
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The delegate currently stored on the component is read and pushed as is. If nothing
			// is assigned, the script receives nil.
			System.Action<UnityEngine.EventSystems.PointerEventData> ret = ((LoopListView)o).mOnBeginDragAction;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// Along with the exception, the fetched object and a message naming the field are
			// passed, so the Lua error can describe which field was being indexed.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnBeginDragAction on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mOnDragingAction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Action<UnityEngine.EventSystems.PointerEventData> ret = ((LoopListView)o).mOnDragingAction;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnDragingAction on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mOnEndDragAction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Action<UnityEngine.EventSystems.PointerEventData> ret = ((LoopListView)o).mOnEndDragAction;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnEndDragAction on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mOnSnapItemFinished(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Action<LoopListView, LoopListViewItem> ret = ((LoopListView)o).mOnSnapItemFinished;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnSnapItemFinished on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mOnSnapNearestChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Action<LoopListView, LoopListViewItem> ret = ((LoopListView)o).mOnSnapNearestChanged;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnSnapNearestChanged on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mViewPortSnapPivot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// Vector2 is a struct, so the script receives the pivot's value. Changing that value
			// in Lua does not affect the component until it is assigned back through the setter.
			UnityEngine.Vector2 ret = ((LoopListView)o).mViewPortSnapPivot;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mViewPortSnapPivot on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ArrangeType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The enum value is pushed through ToLua's enum handling and keeps its
			// ListItemArrangeType identity in Lua.
			ListItemArrangeType ret = ((LoopListView)o).ArrangeType;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ArrangeType on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsVertList(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			bool ret = ((LoopListView)o).IsVertList;
			// Boolean properties go through lua_pushboolean, so scripts get real true or false
			// values rather than numbers.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsVertList on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ItemTotalCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((LoopListView)o).ItemTotalCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ItemTotalCount on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ContainerTrans(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.RectTransform ret = ((LoopListView)o).ContainerTrans;
			// ContainerTrans uses the RectTransform-specific push instead of the general Push used
			// for the other reference-type properties.
			LuaInterface.ToLua.PushRectTransform(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ContainerTrans on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ScrollRect(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.UI.ScrollRect ret = ((LoopListView)o).ScrollRect;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ScrollRect on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsDraging(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			bool ret = ((LoopListView)o).IsDraging;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsDraging on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ItemSnapEnable(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			bool ret = ((LoopListView)o).ItemSnapEnable;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ItemSnapEnable on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SupportScrollBar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			bool ret = ((LoopListView)o).SupportScrollBar;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SupportScrollBar on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ShownItemCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((LoopListView)o).ShownItemCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ShownItemCount on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ViewPortSize(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			float ret = ((LoopListView)o).ViewPortSize;
			// The float size is widened to a Lua number. Unlike the narrowing on input, no
			// precision is lost on the way out.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ViewPortSize on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ViewPortWidth(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			float ret = ((LoopListView)o).ViewPortWidth;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ViewPortWidth on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ViewPortHeight(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			float ret = ((LoopListView)o).ViewPortHeight;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ViewPortHeight on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_CurSnapNearestItemIndex(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			int ret = ((LoopListView)o).CurSnapNearestItemIndex;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index CurSnapNearestItemIndex on a nil value");
		}
	}
	/// <summary>
	/// Setters follow the getter pattern. Self is fetched at index 1 without a type check, and the
	/// new value at index 2 is checked before the assignment.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mOnBeginDragAction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			// The Lua function at index 2 is converted to the Action type. Assigning the field
			// replaces any handler already stored there rather than adding another one to it.
			System.Action<UnityEngine.EventSystems.PointerEventData> arg0 = (System.Action<UnityEngine.EventSystems.PointerEventData>)LuaInterface.ToLua.CheckDelegate<System.Action<UnityEngine.EventSystems.PointerEventData>>(L, 2);
			obj.mOnBeginDragAction = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnBeginDragAction on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mOnDragingAction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			System.Action<UnityEngine.EventSystems.PointerEventData> arg0 = (System.Action<UnityEngine.EventSystems.PointerEventData>)LuaInterface.ToLua.CheckDelegate<System.Action<UnityEngine.EventSystems.PointerEventData>>(L, 2);
			// Whatever callback was previously attached for drag updates is dropped when a script
			// assigns a new one.
			obj.mOnDragingAction = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnDragingAction on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mOnEndDragAction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			System.Action<UnityEngine.EventSystems.PointerEventData> arg0 = (System.Action<UnityEngine.EventSystems.PointerEventData>)LuaInterface.ToLua.CheckDelegate<System.Action<UnityEngine.EventSystems.PointerEventData>>(L, 2);
			obj.mOnEndDragAction = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnEndDragAction on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mOnSnapItemFinished(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			System.Action<LoopListView, LoopListViewItem> arg0 = (System.Action<LoopListView, LoopListViewItem>)LuaInterface.ToLua.CheckDelegate<System.Action<LoopListView, LoopListViewItem>>(L, 2);
			// The snap-finished callback receives the list view and the item that was snapped to,
			// in that order, as the Action's type requires.
			obj.mOnSnapItemFinished = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnSnapItemFinished on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mOnSnapNearestChanged(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			System.Action<LoopListView, LoopListViewItem> arg0 = (System.Action<LoopListView, LoopListViewItem>)LuaInterface.ToLua.CheckDelegate<System.Action<LoopListView, LoopListViewItem>>(L, 2);
			obj.mOnSnapNearestChanged = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mOnSnapNearestChanged on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_mViewPortSnapPivot(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			// ToVector2 converts index 2 without a Check variant, so no type test happens here
			// before the pivot is stored.
			UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
			obj.mViewPortSnapPivot = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index mViewPortSnapPivot on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ArrangeType(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			// The value at index 2 must be a ListItemArrangeType. Any other type raises a Lua
			// error before the property is assigned.
			ListItemArrangeType arg0 = (ListItemArrangeType)LuaInterface.ToLua.CheckObject(L, 2, typeof(ListItemArrangeType));
			obj.ArrangeType = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ArrangeType on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ItemSnapEnable(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			// The flag must be a real boolean. Passing nil or a number raises a Lua error rather
			// than being treated as false or true.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.ItemSnapEnable = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index ItemSnapEnable on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_SupportScrollBar(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			LoopListView obj = (LoopListView)o;
			// As with ItemSnapEnable, only an actual Lua boolean is accepted for the scroll bar
			// flag.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.SupportScrollBar = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SupportScrollBar on a nil value");
		}
	}
}

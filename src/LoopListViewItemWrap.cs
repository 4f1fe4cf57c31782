/*
 * Exposes the LoopListViewItem component to Lua scripts through the ToLua binding layer, as a
 * class whose base type is MonoBehaviour. Register creates the class table and binds a Lua name
 * for each property to a static getter and, where one is given, a setter. Each getter and setter
 * is a native callback that reads the item from Lua stack slot 1 and casts it. A getter pushes the
 * property value and returns 1. A setter reads the new value from slot 2, assigns it and returns
 * 0. Any exception is caught and handed to toluaL_exception, so failures come back into Lua rather
 * than unwinding through the native boundary.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no state; every member is static and works only on the Lua stack of the call it serves.
/// </summary>
public class LoopListViewItemWrap
{
	/// <summary>
	/// Binds every Lua name for LoopListViewItem. BeginClass and EndClass must bracket all the
	/// RegFunction and RegVar calls, or the entries are not attached to this class.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Passing MonoBehaviour as the base type links this class to the already bound base, so
		// members not listed here are looked up there.
		L.BeginClass(typeof(LoopListViewItem), typeof(MonoBehaviour), null);
		// Maps Lua's == metamethod to op_Equality, so two wrapped items compare by Unity object
		// equality and not by userdata identity.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter; a property given null for the setter can be
		// read from Lua but not assigned.
		L.RegVar("UserObjectData", get_UserObjectData, set_UserObjectData);
		L.RegVar("UserIntData1", get_UserIntData1, set_UserIntData1);
		L.RegVar("UserIntData2", get_UserIntData2, set_UserIntData2);
		L.RegVar("UserStringData1", get_UserStringData1, set_UserStringData1);
		L.RegVar("UserStringData2", get_UserStringData2, set_UserStringData2);
		L.RegVar("DistanceWithViewPortSnapCenter", get_DistanceWithViewPortSnapCenter, set_DistanceWithViewPortSnapCenter);
		L.RegVar("StartPosOffset", get_StartPosOffset, set_StartPosOffset);
		L.RegVar("ItemCreatedCheckFrameCount", get_ItemCreatedCheckFrameCount, set_ItemCreatedCheckFrameCount);
		L.RegVar("Padding", get_Padding, set_Padding);
		// CachedRectTransform is read-only from Lua because it is registered without a setter.
		L.RegVar("CachedRectTransform", get_CachedRectTransform, null);
		L.RegVar("ItemPrefabName", get_ItemPrefabName, set_ItemPrefabName);
		L.RegVar("ItemIndex", get_ItemIndex, set_ItemIndex);
		L.RegVar("ItemId", get_ItemId, set_ItemId);
		L.RegVar("Identifier", get_Identifier, set_Identifier);
		L.RegVar("ItemTag", get_ItemTag, set_ItemTag);
		L.RegVar("IsInitHandlerCalled", get_IsInitHandlerCalled, set_IsInitHandlerCalled);
		L.RegVar("ParentListView", get_ParentListView, set_ParentListView);
		// TopY through ItemSizeWithPadding are registered read-only, so Lua can query these
		// positions and sizes but cannot change them.
		L.RegVar("TopY", get_TopY, null);
		L.RegVar("BottomY", get_BottomY, null);
		L.RegVar("LeftX", get_LeftX, null);
		L.RegVar("RightX", get_RightX, null);
		L.RegVar("ItemSize", get_ItemSize, null);
		L.RegVar("ItemSizeWithPadding", get_ItemSizeWithPadding, null);
		// Closes the class table opened by BeginClass; nothing may be registered for this class
		// after this call.
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The cast to UnityEngine.Object throws InvalidCastException for a value of another
			// type, and the catch turns it into a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so an item whose native object has been
			// destroyed compares equal to null, unlike plain reference comparison.
			bool o = obj == obj2;
			LuaDLL.lua_pushboolean(L, o);
			// Returns the count of values pushed: one boolean.
			return 1;
		}
		catch (Exception e)
		{
			// Converts the managed exception into a Lua error and returns the value ToLua expects
			// from a failed callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserObjectData(IntPtr L)
	{
		// Declared before the try so the catch can pass the item, possibly still null, to
		// toluaL_exception with the nil-index message.
		object obj = null;
		try
		{
			// Slot 1 holds the receiver, the userdata the property was indexed on.
			obj = ToLua.ToObject(L, 1);
			// A null receiver causes a NullReferenceException on the property read, and a receiver
			// of another type causes an InvalidCastException; both land in the catch.
			object userObjectData = ((LoopListViewItem)obj).UserObjectData;
			// The general Push overload takes an object and picks the Lua representation from its
			// runtime type, since UserObjectData may hold any value.
			ToLua.Push(L, userObjectData);
			// One value was pushed, so the callback returns 1.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserObjectData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserIntData1(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int userIntData = ((LoopListViewItem)obj).UserIntData1;
			LuaDLL.lua_pushinteger(L, userIntData);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserIntData1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserIntData2(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int userIntData = ((LoopListViewItem)obj).UserIntData2;
			LuaDLL.lua_pushinteger(L, userIntData);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserIntData2 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserStringData1(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string userStringData = ((LoopListViewItem)obj).UserStringData1;
			LuaDLL.lua_pushstring(L, userStringData);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserStringData1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UserStringData2(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string userStringData = ((LoopListViewItem)obj).UserStringData2;
			LuaDLL.lua_pushstring(L, userStringData);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserStringData2 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DistanceWithViewPortSnapCenter(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float distanceWithViewPortSnapCenter = ((LoopListViewItem)obj).DistanceWithViewPortSnapCenter;
			LuaDLL.lua_pushnumber(L, distanceWithViewPortSnapCenter);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index DistanceWithViewPortSnapCenter on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_StartPosOffset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float startPosOffset = ((LoopListViewItem)obj).StartPosOffset;
			LuaDLL.lua_pushnumber(L, startPosOffset);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index StartPosOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ItemCreatedCheckFrameCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int itemCreatedCheckFrameCount = ((LoopListViewItem)obj).ItemCreatedCheckFrameCount;
			LuaDLL.lua_pushinteger(L, itemCreatedCheckFrameCount);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemCreatedCheckFrameCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Padding(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float padding = ((LoopListViewItem)obj).Padding;
			LuaDLL.lua_pushnumber(L, padding);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Padding on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CachedRectTransform(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			RectTransform cachedRectTransform = ((LoopListViewItem)obj).CachedRectTransform;
			// Uses the RectTransform-specific push rather than the general object overload.
			ToLua.PushRectTransform(L, cachedRectTransform);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index CachedRectTransform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ItemPrefabName(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string itemPrefabName = ((LoopListViewItem)obj).ItemPrefabName;
			LuaDLL.lua_pushstring(L, itemPrefabName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemPrefabName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ItemIndex(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int itemIndex = ((LoopListViewItem)obj).ItemIndex;
			LuaDLL.lua_pushinteger(L, itemIndex);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ItemId(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int itemId = ((LoopListViewItem)obj).ItemId;
			LuaDLL.lua_pushinteger(L, itemId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Identifier(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			int identifier = ((LoopListViewItem)obj).Identifier;
			LuaDLL.lua_pushinteger(L, identifier);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Identifier on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ItemTag(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			string itemTag = ((LoopListViewItem)obj).ItemTag;
			LuaDLL.lua_pushstring(L, itemTag);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemTag on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsInitHandlerCalled(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool isInitHandlerCalled = ((LoopListViewItem)obj).IsInitHandlerCalled;
			LuaDLL.lua_pushboolean(L, isInitHandlerCalled);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsInitHandlerCalled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ParentListView(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListView parentListView = ((LoopListViewItem)obj).ParentListView;
			ToLua.Push(L, parentListView);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ParentListView on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopY(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float topY = ((LoopListViewItem)obj).TopY;
			LuaDLL.lua_pushnumber(L, topY);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index TopY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottomY(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float bottomY = ((LoopListViewItem)obj).BottomY;
			LuaDLL.lua_pushnumber(L, bottomY);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index BottomY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LeftX(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float leftX = ((LoopListViewItem)obj).LeftX;
			LuaDLL.lua_pushnumber(L, leftX);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index LeftX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RightX(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float rightX = ((LoopListViewItem)obj).RightX;
			LuaDLL.lua_pushnumber(L, rightX);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index RightX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ItemSize(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float itemSize = ((LoopListViewItem)obj).ItemSize;
			LuaDLL.lua_pushnumber(L, itemSize);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ItemSizeWithPadding(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float itemSizeWithPadding = ((LoopListViewItem)obj).ItemSizeWithPadding;
			LuaDLL.lua_pushnumber(L, itemSizeWithPadding);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemSizeWithPadding on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserObjectData(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			// ToVarObject accepts a Lua value of any type, so any value Lua supplies is stored as
			// UserObjectData.
			object obj2 = ToLua.ToVarObject(L, 2);
			loopListViewItem.UserObjectData = obj2;
			// Returns 0 because an assignment pushes no results back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserObjectData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserIntData1(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			// luaL_checknumber raises a Lua error when slot 2 is not a number. The cast truncates
			// toward zero, so 3.9 becomes 3 and -3.9 becomes -3. Outside the int range the
			// unchecked conversion gives an unspecified value rather than an error.
			int userIntData = (int)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.UserIntData1 = userIntData;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserIntData1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserIntData2(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			int userIntData = (int)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.UserIntData2 = userIntData;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserIntData2 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserStringData1(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			// CheckString rejects a slot 2 value that cannot be read as a string, raising an error
			// through the catch.
			string text = ToLua.CheckString(L, 2);
			loopListViewItem.UserStringData1 = text;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserStringData1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_UserStringData2(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			string text = ToLua.CheckString(L, 2);
			loopListViewItem.UserStringData2 = text;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UserStringData2 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_DistanceWithViewPortSnapCenter(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			float distanceWithViewPortSnapCenter = (float)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.DistanceWithViewPortSnapCenter = distanceWithViewPortSnapCenter;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index DistanceWithViewPortSnapCenter on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_StartPosOffset(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			float startPosOffset = (float)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.StartPosOffset = startPosOffset;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index StartPosOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ItemCreatedCheckFrameCount(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			int itemCreatedCheckFrameCount = (int)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.ItemCreatedCheckFrameCount = itemCreatedCheckFrameCount;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemCreatedCheckFrameCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Padding(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			float padding = (float)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.Padding = padding;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Padding on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ItemPrefabName(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			string text = ToLua.CheckString(L, 2);
			loopListViewItem.ItemPrefabName = text;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemPrefabName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ItemIndex(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			int itemIndex = (int)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.ItemIndex = itemIndex;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ItemId(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			int itemId = (int)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.ItemId = itemId;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Identifier(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			int identifier = (int)LuaDLL.luaL_checknumber(L, 2);
			loopListViewItem.Identifier = identifier;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Identifier on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ItemTag(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			string text = ToLua.CheckString(L, 2);
			loopListViewItem.ItemTag = text;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ItemTag on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsInitHandlerCalled(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			// luaL_checkboolean raises an error if slot 2 is not a boolean; a number such as 1 is
			// not accepted as true.
			bool isInitHandlerCalled = LuaDLL.luaL_checkboolean(L, 2);
			loopListViewItem.IsInitHandlerCalled = isInitHandlerCalled;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IsInitHandlerCalled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ParentListView(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			LoopListViewItem loopListViewItem = (LoopListViewItem)obj;
			// CheckObject verifies that slot 2 is a LoopListView before the cast, so a mismatched
			// type fails here with a Lua error before the property is touched.
			LoopListView parentListView = (LoopListView)ToLua.CheckObject<LoopListView>(L, 2);
			loopListViewItem.ParentListView = parentListView;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ParentListView on a nil value");
		}
	}
}

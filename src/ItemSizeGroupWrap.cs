/*
 * Exposes ItemSizeGroup to Lua through the tolua binding layer. Register declares a Lua class
 * whose constructor, methods and fields map to the static callbacks below. Each callback reads its
 * arguments off the Lua stack, calls the C# object, pushes any result and returns the number of
 * values pushed. Instance methods expect the object as argument 1, so Lua must call them with a
 * colon. Field accessors read and write the object's fields directly, and a C# exception is turned
 * into a Lua error rather than unwinding back through the native Lua call.
 */
using System;
using LuaInterface;

public class ItemSizeGroupWrap
{
	public static void Register(LuaState L)
	{
		// Everything registered until EndClass goes into this class; the second argument gives the
		// base type the Lua class is linked to.
		L.BeginClass(typeof(ItemSizeGroup), typeof(System.Object));
		L.RegFunction("Init", Init);
		L.RegFunction("GetItemStartPos", GetItemStartPos);
		L.RegFunction("SetItemSize", SetItemSize);
		L.RegFunction("SetItemCount", SetItemCount);
		L.RegFunction("RecalcGroupSize", RecalcGroupSize);
		L.RegFunction("GetItemIndexByPos", GetItemIndexByPos);
		L.RegFunction("UpdateAllItemStartPos", UpdateAllItemStartPos);
		// Lua creates instances with ItemSizeGroup.New(a, b), not with a constructor named after
		// the type.
		L.RegFunction("New", _CreateItemSizeGroup);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each field gets a getter and setter pair. The setters only assign the field and call
		// nothing else, so values that other methods derive from a field are not refreshed when
		// Lua writes it.
		L.RegVar("mItemSizeArray", get_mItemSizeArray, set_mItemSizeArray);
		L.RegVar("mItemStartPosArray", get_mItemStartPosArray, set_mItemStartPosArray);
		L.RegVar("mItemCount", get_mItemCount, set_mItemCount);
		L.RegVar("mGroupSize", get_mGroupSize, set_mGroupSize);
		L.RegVar("mGroupStartPos", get_mGroupStartPos, set_mGroupStartPos);
		L.RegVar("mGroupEndPos", get_mGroupEndPos, set_mGroupEndPos);
		L.RegVar("mGroupIndex", get_mGroupIndex, set_mGroupIndex);
		// Passing null as the setter makes IsDirty read-only from Lua.
		L.RegVar("IsDirty", get_IsDirty, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateItemSizeGroup(IntPtr L)
	{
		try
		{
			// Exactly two arguments are accepted; any other count falls through to the throw
			// below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				// The Lua number arrives as a double, and the cast to int truncates toward zero,
				// so 2.9 becomes 2 and -1.5 becomes -1; the second argument is narrowed to float.
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				ItemSizeGroup obj = new ItemSizeGroup(arg0,arg1);
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Raises a Lua error with this message when the argument count does not match.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ItemSizeGroup.New");
		}
		catch (Exception e)
		{
			// Exceptions from the constructor are converted into a Lua error here so they do not
			// unwind through the native Lua call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// Argument 1 counts as self, so a count of 1 means no further arguments; calling with
			// a dot and no object fails this check.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises an error when argument 1 is not an ItemSizeGroup, before any
			// method on it runs.
			ItemSizeGroup obj = (ItemSizeGroup)ToLua.CheckObject<ItemSizeGroup>(L, 1);
			obj.Init();
			// Returns 0 because nothing is pushed back to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetItemStartPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ItemSizeGroup obj = (ItemSizeGroup)ToLua.CheckObject<ItemSizeGroup>(L, 1);
			// The index arrives as a double and is truncated to int, so passing 3.7 asks for item
			// 3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Single o = obj.GetItemStartPos(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetItemSize(IntPtr L)
	{
		try
		{
			// Three arguments are required: self, then the index, then the size, in that order.
			ToLua.CheckArgsCount(L, 3);
			ItemSizeGroup obj = (ItemSizeGroup)ToLua.CheckObject<ItemSizeGroup>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			// The float returned by SetItemSize is passed back to Lua as a number.
			System.Single o = obj.SetItemSize(arg0,arg1);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetItemCount(IntPtr L)
	{
		try
		{
			// Two arguments are required: self and the count, which is truncated to int.
			ToLua.CheckArgsCount(L, 2);
			ItemSizeGroup obj = (ItemSizeGroup)ToLua.CheckObject<ItemSizeGroup>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetItemCount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RecalcGroupSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)ToLua.CheckObject<ItemSizeGroup>(L, 1);
			obj.RecalcGroupSize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetItemIndexByPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ItemSizeGroup obj = (ItemSizeGroup)ToLua.CheckObject<ItemSizeGroup>(L, 1);
			// The position stays fractional here, narrowed to float, while the resulting index is
			// pushed back as a Lua integer.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = obj.GetItemIndexByPos(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateAllItemStartPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)ToLua.CheckObject<ItemSizeGroup>(L, 1);
			obj.UpdateAllItemStartPos();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mItemSizeArray(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever ToObject returned, possibly
		// null, to toluaL_exception together with the nil-index message.
		object o = null;

		try
		{
			// Unlike CheckObject, ToObject does no type check, so a nil or wrong self makes the
			// cast or field read below throw and land in the catch.
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single[] ret = obj.mItemSizeArray;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemSizeArray on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mItemStartPosArray(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single[] ret = obj.mItemStartPosArray;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemStartPosArray on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mItemCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Int32 ret = obj.mItemCount;
			// Int fields go back to Lua as integers and float fields as numbers.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemCount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mGroupSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single ret = obj.mGroupSize;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mGroupStartPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single ret = obj.mGroupStartPos;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupStartPos on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mGroupEndPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single ret = obj.mGroupEndPos;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupEndPos on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mGroupIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Int32 ret = obj.mGroupIndex;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupIndex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsDirty(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Boolean ret = obj.IsDirty;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsDirty on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mItemSizeArray(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			// CheckNumberArray converts argument 2 into a float array or raises an error if it
			// cannot. The field then holds that array, while mItemCount and mItemStartPosArray
			// keep their old values.
			System.Single[] arg0 = ToLua.CheckNumberArray<Single>(L, 2);
			obj.mItemSizeArray = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemSizeArray on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mItemStartPosArray(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single[] arg0 = ToLua.CheckNumberArray<Single>(L, 2);
			obj.mItemStartPosArray = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemStartPosArray on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mItemCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			// The value is truncated to int and is not checked against the lengths of the arrays.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mItemCount = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemCount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mGroupSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mGroupSize = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mGroupStartPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mGroupStartPos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupStartPos on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mGroupEndPos(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.mGroupEndPos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupEndPos on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mGroupIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ItemSizeGroup obj = (ItemSizeGroup)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.mGroupIndex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mGroupIndex on a nil value");
		}
	}
}

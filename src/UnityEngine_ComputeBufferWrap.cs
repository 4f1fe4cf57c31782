/*
 * Exposes Unity's ComputeBuffer to Lua scripts through the LuaInterface binding layer. Register
 * opens a class table, binds each callback below under its Lua-side name, and then closes the
 * table; Lua can reach the callbacks only after that. Each callback takes the raw Lua state, reads
 * its arguments by stack position, forwards them to the ComputeBuffer API, pushes any result and
 * returns how many values it pushed. C# exceptions are caught in every callback and handed to
 * toluaL_exception rather than left to unwind into the native Lua caller.
 */
using System;
using LuaInterface;

public class UnityEngine_ComputeBufferWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call between BeginClass and EndClass attaches to this
		// class, so any new binding must go inside that pair.
		L.BeginClass(typeof(UnityEngine.ComputeBuffer), typeof(System.Object));
		L.RegFunction("Dispose", Dispose);
		L.RegFunction("Release", Release);
		L.RegFunction("IsValid", IsValid);
		L.RegFunction("SetData", SetData);
		L.RegFunction("GetData", GetData);
		L.RegFunction("SetCounterValue", SetCounterValue);
		L.RegFunction("CopyCount", CopyCount);
		L.RegFunction("GetNativeBufferPtr", GetNativeBufferPtr);
		// New is the Lua-side constructor and dispatches on argument count.
		L.RegFunction("New", _CreateUnityEngine_ComputeBuffer);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A null setter makes count and stride read-only from Lua, and the null getter on name
		// makes it write-only.
		L.RegVar("count", get_count, null);
		L.RegVar("stride", get_stride, null);
		L.RegVar("name", null, set_name);
		L.EndClass();
	}

	/// <summary>
	/// Picks the constructor overload by how many values are on the stack. Two values give (count,
	/// stride), three add the buffer type and four add the mode; any other count raises a Lua
	/// error. For example, New(64, 16) takes the first branch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_ComputeBuffer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				// luaL_checknumber yields a double, and the int cast truncates any fraction, so
				// 10.7 becomes 10.
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.ComputeBuffer obj = new UnityEngine.ComputeBuffer(arg0,arg1);
				// The new buffer goes back to Lua as userdata, and returning 1 tells Lua that one
				// result is on the stack.
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else if (count == 3)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.ComputeBufferType arg2 = (UnityEngine.ComputeBufferType)ToLua.CheckObject(L, 3, typeof(UnityEngine.ComputeBufferType));
				UnityEngine.ComputeBuffer obj = new UnityEngine.ComputeBuffer(arg0,arg1,arg2);
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else if (count == 4)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.ComputeBufferType arg2 = (UnityEngine.ComputeBufferType)ToLua.CheckObject(L, 3, typeof(UnityEngine.ComputeBufferType));
				UnityEngine.ComputeBufferMode arg3 = (UnityEngine.ComputeBufferMode)ToLua.CheckObject(L, 4, typeof(UnityEngine.ComputeBufferMode));
				UnityEngine.ComputeBuffer obj = new UnityEngine.ComputeBuffer(arg0,arg1,arg2,arg3);
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.ComputeBuffer.New");
			}
		}
		catch(Exception e)
		{
			// Exceptions from the argument checks or the Unity constructor become a Lua error
			// here.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		try
		{
			// Exactly one argument is accepted, the buffer itself, as in buffer:Dispose().
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
			obj.Dispose();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Release(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
			obj.Release();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsValid(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
			bool o = obj.IsValid();
			// Hands the result to Lua as one boolean.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two values mean (self, array) and copy the whole array. Five mean (self, array,
			// array start, buffer start, element count), so buffer:SetData(t, 0, 4, 8) writes
			// eight elements from the start of t into the buffer beginning at element 4.
			if (count == 2)
			{
				UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
				System.Array arg0 = (System.Array)ToLua.CheckObject<System.Array>(L, 2);
				obj.SetData(arg0);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
				System.Array arg0 = (System.Array)ToLua.CheckObject<System.Array>(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				obj.SetData(arg0,arg1,arg2,arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeBuffer.SetData");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Uses the same argument layout as SetData, but data flows from the buffer into the
			// supplied array. Nothing is returned to Lua, so the caller must allocate the array
			// beforehand.
			if (count == 2)
			{
				UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
				System.Array arg0 = (System.Array)ToLua.CheckObject<System.Array>(L, 2);
				obj.GetData(arg0);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
				System.Array arg0 = (System.Array)ToLua.CheckObject<System.Array>(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				obj.GetData(arg0,arg1,arg2,arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeBuffer.GetData");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCounterValue(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
			// The Lua number is cast directly to uint, and any fraction is truncated.
			UInt32 arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			obj.SetCounterValue(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CopyCount(IntPtr L)
	{
		try
		{
			// CopyCount is static in C#, so there is no self. Argument 1 is the source buffer,
			// argument 2 the destination and argument 3 the byte offset into the destination.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ComputeBuffer arg0 = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
			UnityEngine.ComputeBuffer arg1 = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 2, typeof(UnityEngine.ComputeBuffer));
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.ComputeBuffer.CopyCount(arg0,arg1,arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNativeBufferPtr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeBuffer));
			System.IntPtr o = obj.GetNativeBufferPtr();
			// The native pointer returns as light userdata, an opaque address that Lua can pass
			// along but cannot index.
			LuaDLL.lua_pushlightuserdata(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_count(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass whatever was read from index 1
		// to toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			// Property accessors read self with ToObject instead of CheckObject. A nil or wrong
			// self therefore surfaces as a cast or null-reference exception, which is caught
			// below.
			o = ToLua.ToObject(L, 1);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)o;
			int ret = obj.count;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_stride(IntPtr L)
	{
		object o = null;

		try
		{
			// Follows the same pattern as get_count, reading self from index 1 and pushing one
			// integer.
			o = ToLua.ToObject(L, 1);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)o;
			int ret = obj.stride;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index stride on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_name(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ComputeBuffer obj = (UnityEngine.ComputeBuffer)o;
			// In an assignment such as buffer.name = "x", the buffer sits at index 1 and the
			// assigned value is read from index 2.
			string arg0 = ToLua.CheckString(L, 2);
			obj.name = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
		}
	}
}

/*
 * Exposes CSCopyStrTool to Lua: a zero-argument constructor, the instance method CopyStr, and the
 * static Instance field as a readable and writable Lua variable. Errors from argument checks or
 * from the C# calls become Lua errors.
 */
using System;
using LuaInterface;

public class CSCopyStrToolWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CSCopyStrTool), typeof(System.Object));
		L.RegFunction("CopyStr", CopyStr);
		L.RegFunction("New", _CreateCSCopyStrTool);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, set_Instance);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCSCopyStrTool(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CSCopyStrTool obj = new CSCopyStrTool();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CSCopyStrTool.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CopyStr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Slot 1 is the receiver, so Lua calls this as obj:CopyStr(s); a non-CSCopyStrTool in
			// slot 1 or a non-string in slot 2 raises a Lua error.
			CSCopyStrTool obj = (CSCopyStrTool)ToLua.CheckObject<CSCopyStrTool>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.CopyStr(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			ToLua.PushObject(L, CSCopyStrTool.Instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		try
		{
			// The assigned value arrives in slot 2; slot 1 is not read.
			CSCopyStrTool arg0 = (CSCopyStrTool)ToLua.CheckObject<CSCopyStrTool>(L, 2);
			CSCopyStrTool.Instance = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}

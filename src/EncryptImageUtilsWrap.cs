/*
 * Lets Lua call the EncryptImageUtils helpers. Register exposes three static methods plus a
 * no-argument New. Each callback checks its argument count and types, calls the helper and pushes
 * the result if there is one.
 */
using System;
using LuaInterface;

public class EncryptImageUtilsWrap
{
	public static void Register(LuaState L)
	{
		// The base is System.Object rather than a Unity component, so Lua can create instances
		// with New.
		L.BeginClass(typeof(EncryptImageUtils), typeof(System.Object));
		L.RegFunction("SimpleDecrypt", SimpleDecrypt);
		L.RegFunction("LoadEncryptImage", LoadEncryptImage);
		L.RegFunction("LoadEncryptTexture", LoadEncryptTexture);
		L.RegFunction("New", _CreateEncryptImageUtils);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateEncryptImageUtils(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				EncryptImageUtils obj = new EncryptImageUtils();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: EncryptImageUtils.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SimpleDecrypt(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required, a byte buffer and then a string. The callback
			// returns 0, so Lua gets no value back from this call.
			ToLua.CheckArgsCount(L, 2);
			byte[] arg0 = ToLua.CheckByteBuffer(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			EncryptImageUtils.SimpleDecrypt(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadEncryptImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			UnityEngine.Sprite o = EncryptImageUtils.LoadEncryptImage(arg0);
			// The returned Sprite is pushed as the single result; LoadEncryptTexture below works
			// the same way with a Texture2D.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadEncryptTexture(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			UnityEngine.Texture2D o = EncryptImageUtils.LoadEncryptTexture(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}

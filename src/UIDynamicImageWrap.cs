/*
 * Exposes UIDynamicImage to Lua through the ToLua binding layer, with Image declared as its base
 * class. Register maps each Lua-visible name to a static callback, and Register must run on a
 * LuaState before any Lua code uses these names. Each callback reads its arguments from the Lua
 * stack with the component at index 1, calls the component member of the same name, pushes any
 * result and returns how many values it pushed. Exceptions are caught in every callback and passed
 * to toluaL_exception, so a failure reaches Lua as an error.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDynamicImageWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass and EndClass bracket every registration below; naming Image as the base links
		// this class to the Image binding for members not listed here.
		L.BeginClass(typeof(UIDynamicImage), typeof(Image));
		L.RegFunction("SetSpec", new LuaCSFunction(SetSpec));
		L.RegFunction("GetSpec", new LuaCSFunction(GetSpec));
		L.RegFunction("SetAtlasKey", new LuaCSFunction(SetAtlasKey));
		L.RegFunction("GetAtlasKey", new LuaCSFunction(GetAtlasKey));
		L.RegFunction("OnGetImageCallBack", new LuaCSFunction(OnGetImageCallBack));
		L.RegFunction("SetImage", new LuaCSFunction(SetImage));
		L.RegFunction("SimpleSetImage", new LuaCSFunction(SimpleSetImage));
		L.RegFunction("SetNativeSize", new LuaCSFunction(SetNativeSize));
		// Mapping __eq lets Lua's == on two wrapped components run op_Equality instead of
		// comparing userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// RegVar pairs a getter with a setter: reading img.spec calls get_spec, and assigning
		// img.spec = x calls set_spec with img at index 1 and x at index 2.
		L.RegVar("spec", new LuaCSFunction(get_spec), new LuaCSFunction(set_spec));
		L.RegVar("currentPath", new LuaCSFunction(get_currentPath), new LuaCSFunction(set_currentPath));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, which AOT builds need so Lua can
	/// call it through a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpec(IntPtr L)
	{
		try
		{
			// Exactly two values are required, because colon syntax such as img:SetSpec(spec) puts
			// the component at index 1 and the spec at index 2.
			ToLua.CheckArgsCount(L, 2);
			UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
			DynamicAtlasSpec inSpec = (DynamicAtlasSpec)ToLua.CheckObject(L, 2, typeof(DynamicAtlasSpec));
			self.SetSpec(inSpec);
			// Returning 0 tells Lua that no results were pushed.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpec(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
			DynamicAtlasSpec o = self.GetSpec();
			ToLua.Push(L, o);
			// Returning 1 tells Lua that exactly one value, the spec just pushed, is the result.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAtlasKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
			string inAtlasKey = ToLua.CheckString(L, 2);
			self.SetAtlasKey(inAtlasKey);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAtlasKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
			string o = self.GetAtlasKey();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnGetImageCallBack(IntPtr L)
	{
		try
		{
			// Five values are expected: the component, then the sprite, texture, rect and path, in
			// that order.
			ToLua.CheckArgsCount(L, 5);
			UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
			Sprite inSprite = (Sprite)ToLua.CheckObject(L, 2, typeof(Sprite));
			Texture tex = ToLua.CheckTexture(L, 3);
			// StackTraits<Rect>.Check converts the Lua value at index 4 into a Unity Rect and
			// throws if it cannot, which lands in the catch below.
			Rect texRect = StackTraits<Rect>.Check(L, 4);
			string path = ToLua.CheckString(L, 5);
			self.OnGetImageCallBack(inSprite, tex, texRect, path);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetImage(IntPtr L)
	{
		try
		{
			// The overload is chosen by the stack size, which includes self. img:SetImage(p, true,
			// r) leaves 4 values and calls the form without a callback; adding a function gives 5.
			// Any other count, such as 3, falls through to luaL_throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool autoNativeSize = LuaDLL.luaL_checkboolean(L, 3);
				Rect inUVRect = StackTraits<Rect>.Check(L, 4);
				self.SetImage(path, autoNativeSize, inUVRect);
				return 0;
			}
			else if (count == 5)
			{
				UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool autoNativeSize = LuaDLL.luaL_checkboolean(L, 3);
				Rect inUVRect = StackTraits<Rect>.Check(L, 4);
				// The Lua function at index 5 is wrapped as a UnityAction<Image> and handed to
				// SetImage.
				UnityAction<Image> cb = (UnityAction<Image>)ToLua.CheckDelegate<UnityAction<Image>>(L, 5);
				self.SetImage(path, autoNativeSize, inUVRect, cb);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UIDynamicImage.SetImage");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimpleSetImage(IntPtr L)
	{
		try
		{
			// img:SimpleSetImage(p, false) leaves 3 values, while img:SimpleSetImage(p, false, fn)
			// leaves 4 and selects the callback overload.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool nativeSize = LuaDLL.luaL_checkboolean(L, 3);
				self.SimpleSetImage(path, nativeSize);
				return 0;
			}
			else if (count == 4)
			{
				UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool nativeSize = LuaDLL.luaL_checkboolean(L, 3);
				UnityAction<Image> cb = (UnityAction<Image>)ToLua.CheckDelegate<UnityAction<Image>>(L, 4);
				self.SimpleSetImage(path, nativeSize, cb);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UIDynamicImage.SimpleSetImage");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNativeSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIDynamicImage self = (UIDynamicImage)ToLua.CheckObject<UIDynamicImage>(L, 1);
			self.SetNativeSize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so a value that is not a UnityEngine.Object makes the
			// cast throw into the catch. The == used here is UnityEngine.Object's operator, which
			// treats a destroyed object as equal to null.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_spec(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read at index 1 to
		// toluaL_exception, together with the nil-index message used when self is nil.
		object o = null;

		try
		{
			// Unlike CheckObject, ToObject does not verify the type; a wrong type fails at the
			// cast on the next line.
			o = ToLua.ToObject(L, 1);
			UIDynamicImage obj = (UIDynamicImage)o;
			DynamicAtlasSpec ret = obj.spec;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spec on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDynamicImage obj = (UIDynamicImage)o;
			string ret = obj.currentPath;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index currentPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spec(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDynamicImage obj = (UIDynamicImage)o;
			// Only the new value at index 2 is type-checked; self at index 1 is just cast.
			DynamicAtlasSpec arg0 = (DynamicAtlasSpec)ToLua.CheckObject(L, 2, typeof(DynamicAtlasSpec));
			obj.spec = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spec on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDynamicImage obj = (UIDynamicImage)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.currentPath = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index currentPath on a nil value");
		}
	}
}

/*
 * Binds UIDynamicRawImage to Lua using the same ToLua pattern as the Image binding, with RawImage
 * declared as the base class. Compared with that binding, it adds a material variant of the load
 * callback and an atlasName property alongside spec and currentPath. Each static callback
 * validates the Lua stack with the component first, forwards to the component member of the same
 * name, pushes at most one result and returns the count pushed. Any exception is caught and passed
 * to toluaL_exception. Overloaded methods are resolved by counting the values on the stack.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDynamicRawImageWrap
{
	public static void Register(LuaState L)
	{
		// Declaring RawImage as the base ties this class's lookups to the RawImage binding; every
		// name registered between BeginClass and EndClass belongs to UIDynamicRawImage.
		L.BeginClass(typeof(UIDynamicRawImage), typeof(RawImage));
		L.RegFunction("SetSpec", new LuaCSFunction(SetSpec));
		L.RegFunction("GetSpec", new LuaCSFunction(GetSpec));
		L.RegFunction("SetAtlasKey", new LuaCSFunction(SetAtlasKey));
		L.RegFunction("GetAtlasKey", new LuaCSFunction(GetAtlasKey));
		L.RegFunction("OnGetImageCallBack", new LuaCSFunction(OnGetImageCallBack));
		// OnGetMaterialCallBack is registered only here; it takes a Material where
		// OnGetImageCallBack takes a Texture.
		L.RegFunction("OnGetMaterialCallBack", new LuaCSFunction(OnGetMaterialCallBack));
		L.RegFunction("SetImage", new LuaCSFunction(SetImage));
		L.RegFunction("SimpleSetImage", new LuaCSFunction(SimpleSetImage));
		L.RegFunction("SetNativeSize", new LuaCSFunction(SetNativeSize));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		// __tostring reuses ToLua's shared op_ToString, so printing a component from Lua needs no
		// method of its own.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("spec", new LuaCSFunction(get_spec), new LuaCSFunction(set_spec));
		// atlasName is an extra read/write property on this class, backed by get_atlasName and
		// set_atlasName.
		L.RegVar("atlasName", new LuaCSFunction(get_atlasName), new LuaCSFunction(set_atlasName));
		L.RegVar("currentPath", new LuaCSFunction(get_currentPath), new LuaCSFunction(set_currentPath));
		L.EndClass();
	}

	/// <summary>
	/// Marked as a native callback so that AOT builds can expose it to Lua through a function
	/// pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpec(IntPtr L)
	{
		try
		{
			// A call with any count other than two, for example a dot call without self, throws
			// before the component is touched.
			ToLua.CheckArgsCount(L, 2);
			UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
			DynamicAtlasSpec inSpec = (DynamicAtlasSpec)ToLua.CheckObject(L, 2, typeof(DynamicAtlasSpec));
			self.SetSpec(inSpec);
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
			UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
			DynamicAtlasSpec o = self.GetSpec();
			ToLua.Push(L, o);
			// The count of 1 matches the single spec value pushed just before.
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
			UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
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
			UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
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
			// Arguments in stack order: component, sprite, texture, rect, path. A wrong type at
			// any index throws into the catch.
			ToLua.CheckArgsCount(L, 5);
			UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
			Sprite inSprite = (Sprite)ToLua.CheckObject(L, 2, typeof(Sprite));
			Texture tex = ToLua.CheckTexture(L, 3);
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
	static int OnGetMaterialCallBack(IntPtr L)
	{
		try
		{
			// This method mirrors OnGetImageCallBack but reads a Material at index 3 through
			// CheckMaterial and a rect at index 4, then forwards all four values after self.
			ToLua.CheckArgsCount(L, 5);
			UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
			Sprite inSprite = (Sprite)ToLua.CheckObject(L, 2, typeof(Sprite));
			Material mat = ToLua.CheckMaterial(L, 3);
			Rect matRect = StackTraits<Rect>.Check(L, 4);
			string path = ToLua.CheckString(L, 5);
			self.OnGetMaterialCallBack(inSprite, mat, matRect, path);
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
			// With self counted, 4 values select SetImage(path, autoNativeSize, uvRect) and 5
			// values add a UnityAction<RawImage> callback. Any other count raises the
			// invalid-arguments error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool autoNativeSize = LuaDLL.luaL_checkboolean(L, 3);
				Rect inUVRect = StackTraits<Rect>.Check(L, 4);
				self.SetImage(path, autoNativeSize, inUVRect);
				return 0;
			}
			else if (count == 5)
			{
				UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool autoNativeSize = LuaDLL.luaL_checkboolean(L, 3);
				Rect inUVRect = StackTraits<Rect>.Check(L, 4);
				// The callback delegate is typed for RawImage, so the Lua function is converted to
				// UnityAction<RawImage> rather than the Image form.
				UnityAction<RawImage> cb = (UnityAction<RawImage>)ToLua.CheckDelegate<UnityAction<RawImage>>(L, 5);
				self.SetImage(path, autoNativeSize, inUVRect, cb);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UIDynamicRawImage.SetImage");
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
			// A count of 3 selects SimpleSetImage(path, nativeSize), a count of 4 also passes a
			// callback, and anything else throws.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool nativeSize = LuaDLL.luaL_checkboolean(L, 3);
				self.SimpleSetImage(path, nativeSize);
				return 0;
			}
			else if (count == 4)
			{
				UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
				string path = ToLua.CheckString(L, 2);
				bool nativeSize = LuaDLL.luaL_checkboolean(L, 3);
				UnityAction<RawImage> cb = (UnityAction<RawImage>)ToLua.CheckDelegate<UnityAction<RawImage>>(L, 4);
				self.SimpleSetImage(path, nativeSize, cb);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UIDynamicRawImage.SimpleSetImage");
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
			// Only self is accepted, so img:SetNativeSize() with any extra argument is rejected.
			ToLua.CheckArgsCount(L, 1);
			UIDynamicRawImage self = (UIDynamicRawImage)ToLua.CheckObject<UIDynamicRawImage>(L, 1);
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
			// Both operands are read without type checks. A nil operand becomes null, and the
			// UnityEngine.Object == operator then decides equality, which also treats a destroyed
			// component as null.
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
		object o = null;

		try
		{
			// Reading through ToObject means a nil or wrong-typed self is caught at the cast or
			// the field access, and the catch reports it with the nil-index message and o.
			o = ToLua.ToObject(L, 1);
			UIDynamicRawImage obj = (UIDynamicRawImage)o;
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
	static int get_atlasName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDynamicRawImage obj = (UIDynamicRawImage)o;
			// The atlasName string is pushed with lua_pushstring, and the count of 1 is returned
			// to Lua.
			string ret = obj.atlasName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDynamicRawImage obj = (UIDynamicRawImage)o;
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
			UIDynamicRawImage obj = (UIDynamicRawImage)o;
			// The replacement spec is checked as a DynamicAtlasSpec before it is stored; the
			// component at index 1 is only cast.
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
	static int set_atlasName(IntPtr L)
	{
		// o lives outside the try so the catch can pass the value at index 1 to toluaL_exception
		// along with the property name.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDynamicRawImage obj = (UIDynamicRawImage)o;
			// CheckString requires index 2 to be a string, so a bad value throws before atlasName
			// is changed.
			string arg0 = ToLua.CheckString(L, 2);
			obj.atlasName = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_currentPath(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UIDynamicRawImage obj = (UIDynamicRawImage)o;
			// The new path is validated with CheckString before it is assigned, so a failed check
			// leaves currentPath unchanged.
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

/*
 * Exposes Spine.Unity.SpineAtlasAsset to Lua scripts through LuaInterface. Register declares the
 * class, with AtlasAssetBase as its base, and binds each Lua-visible name to a static callback.
 * Each callback reads its arguments from the Lua stack, calls the matching C# member, pushes the
 * results and returns how many values it pushed. Instance members take the asset at stack position
 * 1. CreateRuntimeInstance, CacheAtlas, CacheSingleAtlas and cacheAtlasData are static and take no
 * asset. Each callback except Register catches exceptions and turns them into Lua errors with
 * toluaL_exception, so they do not cross back into native code.
 */
using System;
using LuaInterface;

public class Spine_Unity_SpineAtlasAssetWrap
{
	public static void Register(LuaState L)
	{
		// The registrations that follow attach to this class until EndClass, so they must stay
		// between BeginClass and EndClass.
		L.BeginClass(typeof(global::Spine.Unity.SpineAtlasAsset), typeof(global::Spine.Unity.AtlasAssetBase));
		L.RegFunction("CreateRuntimeInstance", CreateRuntimeInstance);
		L.RegFunction("CacheAtlas", CacheAtlas);
		L.RegFunction("CacheSingleAtlas", CacheSingleAtlas);
		L.RegFunction("Clear", Clear);
		L.RegFunction("GetAtlas", GetAtlas);
		L.RegFunction("GenerateMesh", GenerateMesh);
		L.RegFunction("New", _CreateSpine_Unity_SpineAtlasAsset);
		// Binding __eq means Lua's == on two assets runs op_Equality below instead of comparing
		// raw userdata.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("cacheAtlasData", get_cacheAtlasData, set_cacheAtlasData);
		L.RegVar("atlasFile", get_atlasFile, set_atlasFile);
		L.RegVar("materials", get_materials, set_materials);
		L.RegVar("customTextureLoader", get_customTextureLoader, set_customTextureLoader);
		// A null setter makes IsLoaded and the three properties after it read-only from Lua.
		L.RegVar("IsLoaded", get_IsLoaded, null);
		L.RegVar("Materials", get_Materials, null);
		L.RegVar("MaterialCount", get_MaterialCount, null);
		L.RegVar("PrimaryMaterial", get_PrimaryMaterial, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateSpine_Unity_SpineAtlasAsset(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the argument-less form is accepted; calling New with any argument raises a Lua
			// error with the message below.
			if (count == 0)
			{
				global::Spine.Unity.SpineAtlasAsset obj = new global::Spine.Unity.SpineAtlasAsset();
				ToLua.Push(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.Unity.SpineAtlasAsset.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateRuntimeInstance(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is picked by argument count, then by TypeChecker probes starting at a
			// given position, and the first branch that matches wins. For example, four arguments
			// with a Shader in position 3 fail the first two probes and reach the Shader branch.
			// Reordering the branches can change which overload runs.
			if (count == 3)
			{
				// The Check calls raise a Lua error on a wrong type, since no probe ran for this
				// count; the texture-loader argument is passed as null.
				UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 1);
				UnityEngine.Material[] arg1 = ToLua.CheckObjectArray<UnityEngine.Material>(L, 2);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
				global::Spine.Unity.SpineAtlasAsset o = global::Spine.Unity.SpineAtlasAsset.CreateRuntimeInstance(arg0, arg1, arg2, null);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Material[], bool, System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>>(L, 2))
			{
				// CheckTypes has already checked positions 2 to 4, so the To conversions below do
				// not check again. Position 1 is not covered by the probe and is still checked as
				// a TextAsset.
				UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 1);
				UnityEngine.Material[] arg1 = ToLua.ToObjectArray<UnityEngine.Material>(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				global::System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> arg3 = (global::System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>)ToLua.ToObject(L, 4);
				global::Spine.Unity.SpineAtlasAsset o = global::Spine.Unity.SpineAtlasAsset.CreateRuntimeInstance(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Texture2D[], UnityEngine.Material, bool>(L, 2))
			{
				UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 1);
				UnityEngine.Texture2D[] arg1 = ToLua.ToObjectArray<UnityEngine.Texture2D>(L, 2);
				UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.ToObject(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				// Both four-argument Texture2D[] forms pass null as the loader; they differ only
				// in whether position 3 holds a Material or a Shader.
				global::Spine.Unity.SpineAtlasAsset o = global::Spine.Unity.SpineAtlasAsset.CreateRuntimeInstance(arg0, arg1, arg2, arg3, null);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Texture2D[], UnityEngine.Shader, bool>(L, 2))
			{
				UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 1);
				UnityEngine.Texture2D[] arg1 = ToLua.ToObjectArray<UnityEngine.Texture2D>(L, 2);
				UnityEngine.Shader arg2 = (UnityEngine.Shader)ToLua.ToObject(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				global::Spine.Unity.SpineAtlasAsset o = global::Spine.Unity.SpineAtlasAsset.CreateRuntimeInstance(arg0, arg1, arg2, arg3, null);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.Material, bool, System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>>(L, 3))
			{
				// The five-argument probes start at position 3, so the texture array in position 2
				// is checked here by CheckObjectArray rather than by the probe.
				UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 1);
				UnityEngine.Texture2D[] arg1 = ToLua.CheckObjectArray<UnityEngine.Texture2D>(L, 2);
				UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.ToObject(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				global::System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> arg4 = (global::System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>)ToLua.ToObject(L, 5);
				global::Spine.Unity.SpineAtlasAsset o = global::Spine.Unity.SpineAtlasAsset.CreateRuntimeInstance(arg0, arg1, arg2, arg3, arg4);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.Shader, bool, System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>>(L, 3))
			{
				UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 1);
				UnityEngine.Texture2D[] arg1 = ToLua.CheckObjectArray<UnityEngine.Texture2D>(L, 2);
				UnityEngine.Shader arg2 = (UnityEngine.Shader)ToLua.ToObject(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				global::System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> arg4 = (global::System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>)ToLua.ToObject(L, 5);
				global::Spine.Unity.SpineAtlasAsset o = global::Spine.Unity.SpineAtlasAsset.CreateRuntimeInstance(arg0, arg1, arg2, arg3, arg4);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Reached when no count and type combination matched, for example two arguments or
				// four of unexpected types.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.SpineAtlasAsset.CreateRuntimeInstance");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CacheAtlas(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required: an array of TextAssets and an array of
			// Materials. Nothing is returned to Lua.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextAsset[] arg0 = ToLua.CheckObjectArray<UnityEngine.TextAsset>(L, 1);
			UnityEngine.Material[] arg1 = ToLua.CheckObjectArray<UnityEngine.Material>(L, 2);
			global::Spine.Unity.SpineAtlasAsset.CacheAtlas(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CacheSingleAtlas(IntPtr L)
	{
		try
		{
			// Takes one atlas TextAsset and one Material, each type-checked, and pushes nothing.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 1);
			UnityEngine.Material arg1 = ToLua.CheckMaterial(L, 2);
			global::Spine.Unity.SpineAtlasAsset.CacheSingleAtlas(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error unless position 1 holds a SpineAtlasAsset.
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<global::Spine.Unity.SpineAtlasAsset>(L, 1);
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAtlas(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The one-argument form calls GetAtlas(false); passing a boolean as the second
			// argument chooses the flag explicitly.
			if (count == 1)
			{
				global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<global::Spine.Unity.SpineAtlasAsset>(L, 1);
				global::Spine.Atlas o = obj.GetAtlas(false);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2)
			{
				global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<global::Spine.Unity.SpineAtlasAsset>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				global::Spine.Atlas o = obj.GetAtlas(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.SpineAtlasAsset.GetAtlas");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GenerateMesh(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Position 4 is counted but never read; it stands in the argument slot of the out
			// Material. With four arguments the final float defaults to 0.01f. For example,
			// calling asset:GenerateMesh(name, mesh, nil) gives a count of 4 and scale 0.01.
			if (count == 4)
			{
				global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<global::Spine.Unity.SpineAtlasAsset>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				UnityEngine.Mesh arg1 = ToLua.CheckMesh(L, 3);
				UnityEngine.Material arg2 = null;
				global::UnityEngine.Mesh o = obj.GenerateMesh(arg0, arg1, out arg2, 0.01f);
				ToLua.PushSealed<UnityEngine.Mesh>(L, o);
				// The out Material is pushed after the mesh, so Lua receives two return values in
				// that order.
				ToLua.Push(L, arg2);
				return 2;
			}
			else if (count == 5)
			{
				global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<global::Spine.Unity.SpineAtlasAsset>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				UnityEngine.Mesh arg1 = ToLua.CheckMesh(L, 3);
				UnityEngine.Material arg2 = null;
				// Position 4, the out slot, is skipped, and the float is read from position 5.
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				global::UnityEngine.Mesh o = obj.GenerateMesh(arg0, arg1, out arg2, arg3);
				ToLua.PushSealed<UnityEngine.Mesh>(L, o);
				ToLua.Push(L, arg2);
				return 2;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.SpineAtlasAsset.GenerateMesh");
			}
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
			// Neither operand is type-checked; a value that is not a UnityEngine.Object makes the
			// cast throw, which the catch reports. Using UnityEngine.Object's == means a destroyed
			// Unity object compares equal to nil.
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
	static int get_cacheAtlasData(IntPtr L)
	{
		try
		{
			// The field is static, so no asset is read from the stack.
			ToLua.PushSealed(L, global::Spine.Unity.SpineAtlasAsset.cacheAtlasData);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_atlasFile(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception, which uses
		// it to report the nil-index message when position 1 held no asset.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			UnityEngine.TextAsset ret = obj.atlasFile;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasFile on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_materials(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			UnityEngine.Material[] ret = obj.materials;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index materials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_customTextureLoader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			Spine.TextureLoader ret = obj.customTextureLoader;
			// PushObject pushes the loader as a general object, without the sealed or
			// Unity-specific push paths.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index customTextureLoader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsLoaded(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			bool ret = obj.IsLoaded;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsLoaded on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Materials(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			// The enumerable is pushed as an opaque object; Lua gets a reference to it, not a
			// table of materials.
			System.Collections.Generic.IEnumerable<UnityEngine.Material> ret = obj.Materials;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Materials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MaterialCount(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			int ret = obj.MaterialCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MaterialCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PrimaryMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			UnityEngine.Material ret = obj.PrimaryMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PrimaryMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_cacheAtlasData(IntPtr L)
	{
		try
		{
			// Position 1 is skipped and the value comes from position 2; anything that is not a
			// Dictionary<int, Spine.Atlas> raises a Lua error.
			global::Spine.Unity.SpineAtlasAsset.cacheAtlasData = (System.Collections.Generic.Dictionary<int, Spine.Atlas>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, Spine.Atlas>));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_atlasFile(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 2);
			obj.atlasFile = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasFile on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_materials(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			UnityEngine.Material[] arg0 = ToLua.CheckObjectArray<UnityEngine.Material>(L, 2);
			obj.materials = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index materials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_customTextureLoader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			global::Spine.Unity.SpineAtlasAsset obj = (global::Spine.Unity.SpineAtlasAsset)o;
			// CheckObject rejects any value at position 2 that is not a Spine.TextureLoader before
			// the field is assigned.
			Spine.TextureLoader arg0 = (Spine.TextureLoader)ToLua.CheckObject<Spine.TextureLoader>(L, 2);
			obj.customTextureLoader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index customTextureLoader on a nil value");
		}
	}
}

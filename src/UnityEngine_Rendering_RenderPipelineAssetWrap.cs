/*
 * Exposes UnityEngine.Rendering.RenderPipelineAsset to Lua through tolua. Register declares the
 * class and binds each Lua-visible name to one static callback, and Lua later calls those
 * callbacks with the receiver in stack slot 1. Every getter follows the same pattern: read slot 1,
 * cast it to the asset type, read one property, push the result and return 1 as the count of Lua
 * results. Every callback catches all exceptions and hands them to LuaDLL.toluaL_exception, so a
 * managed exception is turned into a Lua error instead of escaping the callback. The class holds
 * no fields, so calls share no state.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_RenderPipelineAssetWrap
{
	public static void Register(LuaState L)
	{
		// Naming ScriptableObject as the base type links this registration to that type's, so Lua
		// can reach inherited members through it. BeginClass opens a block that the EndClass call
		// closes after all names are registered.
		L.BeginClass(typeof(UnityEngine.Rendering.RenderPipelineAsset), typeof(UnityEngine.ScriptableObject));
		// __eq is the Lua equality metamethod, and op_Equality compares through
		// UnityEngine.Object's overloaded == operator.
		L.RegFunction("__eq", op_Equality);
		// __tostring reuses the shared ToLua.op_ToString handler rather than a handler specific to
		// this type.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar passes null as the setter, so these properties can be read from Lua but have
		// no write binding here.
		L.RegVar("renderingLayerMaskNames", get_renderingLayerMaskNames, null);
		L.RegVar("prefixedRenderingLayerMaskNames", get_prefixedRenderingLayerMaskNames, null);
		L.RegVar("defaultMaterial", get_defaultMaterial, null);
		L.RegVar("autodeskInteractiveShader", get_autodeskInteractiveShader, null);
		L.RegVar("autodeskInteractiveTransparentShader", get_autodeskInteractiveTransparentShader, null);
		L.RegVar("autodeskInteractiveMaskedShader", get_autodeskInteractiveMaskedShader, null);
		L.RegVar("terrainDetailLitShader", get_terrainDetailLitShader, null);
		L.RegVar("terrainDetailGrassShader", get_terrainDetailGrassShader, null);
		L.RegVar("terrainDetailGrassBillboardShader", get_terrainDetailGrassBillboardShader, null);
		L.RegVar("defaultParticleMaterial", get_defaultParticleMaterial, null);
		L.RegVar("defaultLineMaterial", get_defaultLineMaterial, null);
		L.RegVar("defaultTerrainMaterial", get_defaultTerrainMaterial, null);
		L.RegVar("defaultUIMaterial", get_defaultUIMaterial, null);
		L.RegVar("defaultUIOverdrawMaterial", get_defaultUIOverdrawMaterial, null);
		L.RegVar("defaultUIETC1SupportedMaterial", get_defaultUIETC1SupportedMaterial, null);
		L.RegVar("default2DMaterial", get_default2DMaterial, null);
		L.RegVar("default2DMaskMaterial", get_default2DMaskMaterial, null);
		L.RegVar("defaultShader", get_defaultShader, null);
		L.RegVar("defaultSpeedTree7Shader", get_defaultSpeedTree7Shader, null);
		L.RegVar("defaultSpeedTree8Shader", get_defaultSpeedTree8Shader, null);
		L.RegVar("renderPipelineShaderTag", get_renderPipelineShaderTag, null);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as a callback entered from native Lua code, which
	/// ahead-of-time compiled builds need in order to call it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required, and any other count raises an error before
			// either operand is read.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's == overload is used rather than plain reference equality, so an object that
			// Unity has destroyed compares equal to a null reference.
			bool o = arg0 == arg1;
			// One boolean is pushed, and the returned 1 tells Lua how many results are on the
			// stack.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			// A failed cast, for example when an operand is not a UnityEngine.Object, ends here
			// and becomes a Lua error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_renderingLayerMaskNames(IntPtr L)
	{
		// o is declared outside the try so the catch can still see it, and it stays null if
		// ToObject itself throws.
		object o = null;
		try
		{
			// Slot 1 holds the indexed object, and no argument count is checked, so only that slot
			// is read and any extra arguments are ignored.
			o = ToLua.ToObject(L, 1);
			// A receiver of another type makes this cast throw InvalidCastException, and a nil
			// receiver leaves obj null so the property read below throws. Both cases end in the
			// catch.
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			string[] ret = obj.renderingLayerMaskNames;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// The message text covers the nil-receiver case, and o is passed along so the handler
			// has whatever value was read from slot 1.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index renderingLayerMaskNames on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_prefixedRenderingLayerMaskNames(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			string[] ret = obj.prefixedRenderingLayerMaskNames;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index prefixedRenderingLayerMaskNames on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			// The property is read from the asset on every call, and nothing is cached, so Lua
			// sees whatever the asset returns at that moment.
			UnityEngine.Material ret = obj.defaultMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autodeskInteractiveShader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.autodeskInteractiveShader;
			// Shader results use PushSealed, which serves types that cannot be subclassed. Shader
			// is sealed, while the Material and string-array getters go through the general Push
			// overloads.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autodeskInteractiveShader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autodeskInteractiveTransparentShader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.autodeskInteractiveTransparentShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autodeskInteractiveTransparentShader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_autodeskInteractiveMaskedShader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.autodeskInteractiveMaskedShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index autodeskInteractiveMaskedShader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_terrainDetailLitShader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.terrainDetailLitShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index terrainDetailLitShader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_terrainDetailGrassShader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.terrainDetailGrassShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index terrainDetailGrassShader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_terrainDetailGrassBillboardShader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.terrainDetailGrassBillboardShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index terrainDetailGrassBillboardShader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultParticleMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.defaultParticleMaterial;
			// Material results, like the other Material getters here, go through the general
			// ToLua.Push overload rather than PushSealed.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultParticleMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultLineMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.defaultLineMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultLineMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultTerrainMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.defaultTerrainMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultTerrainMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultUIMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.defaultUIMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultUIMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultUIOverdrawMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.defaultUIOverdrawMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultUIOverdrawMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultUIETC1SupportedMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.defaultUIETC1SupportedMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultUIETC1SupportedMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_default2DMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.default2DMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index default2DMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_default2DMaskMaterial(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Material ret = obj.default2DMaskMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index default2DMaskMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultShader(IntPtr L)
	{
		object o = null;
		try
		{
			// This getter has the same shape as the other Shader getters, so a change to the error
			// or push handling has to be repeated in each of them.
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.defaultShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultShader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultSpeedTree7Shader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.defaultSpeedTree7Shader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultSpeedTree7Shader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_defaultSpeedTree8Shader(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			UnityEngine.Shader ret = obj.defaultSpeedTree8Shader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultSpeedTree8Shader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_renderPipelineShaderTag(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.RenderPipelineAsset obj = (UnityEngine.Rendering.RenderPipelineAsset)o;
			string ret = obj.renderPipelineShaderTag;
			// Unlike the other getters, this string result is pushed directly with lua_pushstring
			// rather than through a ToLua.Push overload.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// The catch takes the same form as in every other getter: the receiver value and a
			// nil-receiver message are handed to toluaL_exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index renderPipelineShaderTag on a nil value");
		}
	}
}

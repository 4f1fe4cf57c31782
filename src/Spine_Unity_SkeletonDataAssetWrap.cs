/*
 * Exposes Spine.Unity.SkeletonDataAsset to Lua through ToLua. Register binds each Lua-visible name
 * to a static callback. Each callback reads its arguments from the Lua stack, calls or assigns the
 * matching member on the asset, pushes any result and returns the number of values it pushed.
 * Instance callbacks take the asset from stack slot 1 and further values from slot 2 onward. Each
 * callback catches exceptions and hands them to toluaL_exception, so failures reach Lua scripts as
 * Lua errors; the static cacheSkeletonData dictionary is the only value reachable without an
 * instance.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds only static callbacks and keeps no state between calls; all data lives on the wrapped
/// assets or in the static cache.
/// </summary>
public class Spine_Unity_SkeletonDataAssetWrap
{
	/// <summary>
	/// The strings given to RegFunction and RegVar are the exact names Lua scripts use, so renaming
	/// one here changes the script-facing API.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The registrations below belong to this class only because they sit between BeginClass
		// and EndClass; ScriptableObject is passed as the base type.
		L.BeginClass(typeof(Spine.Unity.SkeletonDataAsset), typeof(ScriptableObject));
		L.RegFunction("Clear", Clear);
		L.RegFunction("SetAtlasAsset", SetAtlasAsset);
		L.RegFunction("GetAnimationStateData", GetAnimationStateData);
		L.RegFunction("GetSkeletonData", GetSkeletonData);
		L.RegFunction("GetSkeletonDataSingle", GetSkeletonDataSingle);
		L.RegFunction("FillStateData", FillStateData);
		// New maps to a constructor callback that accepts only an empty argument list.
		L.RegFunction("New", _CreateSpine_Unity_SkeletonDataAsset);
		// __eq routes Lua == between two of these values through op_Equality below.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter callback, so the field reads and writes like a
		// Lua table field.
		L.RegVar("atlasAssets", get_atlasAssets, set_atlasAssets);
		L.RegVar("scale", get_scale, set_scale);
		L.RegVar("skeletonJSON", get_skeletonJSON, set_skeletonJSON);
		L.RegVar("isUpgradingBlendModeMaterials", get_isUpgradingBlendModeMaterials, set_isUpgradingBlendModeMaterials);
		L.RegVar("blendModeMaterials", get_blendModeMaterials, set_blendModeMaterials);
		L.RegVar("skeletonDataModifiers", get_skeletonDataModifiers, set_skeletonDataModifiers);
		L.RegVar("fromAnimation", get_fromAnimation, set_fromAnimation);
		L.RegVar("toAnimation", get_toAnimation, set_toAnimation);
		L.RegVar("duration", get_duration, set_duration);
		L.RegVar("defaultMix", get_defaultMix, set_defaultMix);
		L.RegVar("controller", get_controller, set_controller);
		// cacheSkeletonData is static on the asset type, so its accessors below never touch an
		// instance.
		L.RegVar("cacheSkeletonData", get_cacheSkeletonData, set_cacheSkeletonData);
		// Passing null as the setter leaves IsLoaded read-only from Lua.
		L.RegVar("IsLoaded", get_IsLoaded, null);
		L.EndClass();
	}

	/// <summary>
	/// Only the zero-argument form is bound: with an empty stack it creates an asset and pushes it
	/// as one result; with any argument, e.g. New(1), the count is 1 and it raises the
	/// invalid-arguments error instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSpine_Unity_SkeletonDataAsset(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Spine.Unity.SkeletonDataAsset obj = new Spine.Unity.SkeletonDataAsset();
				ToLua.Push(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.Unity.SkeletonDataAsset.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Lua call asset:Clear() arrives as one stack value, the asset itself; any other count fails
	/// CheckArgsCount, and nothing is returned to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)ToLua.CheckObject<Spine.Unity.SkeletonDataAsset>(L, 1);
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the asset and an AtlasAssetBase; CheckObject rejects a slot-2 value of another type
	/// before SetAtlasAsset runs, so on a type mismatch the asset is not touched.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAtlasAsset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)ToLua.CheckObject<Spine.Unity.SkeletonDataAsset>(L, 1);
			Spine.Unity.AtlasAssetBase arg0 = (Spine.Unity.AtlasAssetBase)ToLua.CheckObject<Spine.Unity.AtlasAssetBase>(L, 2);
			obj.SetAtlasAsset(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs only the asset; the resulting Spine AnimationStateData is pushed with PushObject and
	/// counted as one return value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAnimationStateData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)ToLua.CheckObject<Spine.Unity.SkeletonDataAsset>(L, 1);
			Spine.AnimationStateData o = obj.GetAnimationStateData();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly two values, the asset and a boolean; luaL_checkboolean demands a real Lua
	/// boolean in slot 2, so nil or a number there raises an error rather than being read as false.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSkeletonData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)ToLua.CheckObject<Spine.Unity.SkeletonDataAsset>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			Spine.SkeletonData o = obj.GetSkeletonData(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Three slots are required: the asset, a boolean and a string, passed to GetSkeletonDataSingle
	/// in that order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSkeletonDataSingle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)ToLua.CheckObject<Spine.Unity.SkeletonDataAsset>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			Spine.SkeletonData o = obj.GetSkeletonDataSingle(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Dispatches on stack size to stand in for an optional parameter: asset:FillStateData() has
	/// count 1 and passes false, asset:FillStateData(true) has count 2 and passes the given flag,
	/// and a count of 0 or 3 and above raises the invalid-arguments error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FillStateData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)ToLua.CheckObject<Spine.Unity.SkeletonDataAsset>(L, 1);
				obj.FillStateData(false);
				return 0;
			}
			else if (count == 2)
			{
				Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)ToLua.CheckObject<Spine.Unity.SkeletonDataAsset>(L, 1);
				bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
				obj.FillStateData(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Unity.SkeletonDataAsset.FillStateData");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both sides are read with ToObject and cast to UnityEngine.Object, so any two Unity objects
	/// can be compared. The comparison uses Unity's overloaded ==, under which a destroyed object
	/// equals null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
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

	/// <summary>
	/// Getters share one pattern: o is declared before the try so that, if the cast or field read
	/// throws, the catch still holds the slot-1 value. It passes that value and an attempt-to-index
	/// message to toluaL_exception, so a nil receiver can be reported with that message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_atlasAssets(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.AtlasAssetBase[] ret = ((Spine.Unity.SkeletonDataAsset)o).atlasAssets;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasAssets on a nil value");
		}
	}

	/// <summary>
	/// scale is a float widened to a Lua number, so 0.01f reaches Lua as about 0.0099999998 rather
	/// than exactly 0.01.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((Spine.Unity.SkeletonDataAsset)o).scale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scale on a nil value");
		}
	}

	/// <summary>
	/// Pushes the TextAsset reference held by the asset as one Lua value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_skeletonJSON(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.TextAsset ret = ((Spine.Unity.SkeletonDataAsset)o).skeletonJSON;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skeletonJSON on a nil value");
		}
	}

	/// <summary>
	/// Pushes the flag as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isUpgradingBlendModeMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Spine.Unity.SkeletonDataAsset)o).isUpgradingBlendModeMaterials;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUpgradingBlendModeMaterials on a nil value");
		}
	}

	/// <summary>
	/// BlendModeMaterials is pushed with PushObject, the same route the method callbacks use for
	/// Spine runtime objects.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_blendModeMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials ret = ((Spine.Unity.SkeletonDataAsset)o).blendModeMaterials;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blendModeMaterials on a nil value");
		}
	}

	/// <summary>
	/// The modifier list is a closed generic List and is pushed with PushSealed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_skeletonDataModifiers(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Collections.Generic.List<Spine.Unity.SkeletonDataModifierAsset> ret = ((Spine.Unity.SkeletonDataAsset)o).skeletonDataModifiers;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skeletonDataModifiers on a nil value");
		}
	}

	/// <summary>
	/// fromAnimation and toAnimation are separate string arrays read the same way; each getter
	/// reads its own array independently of the other and of duration.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_fromAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			string[] ret = ((Spine.Unity.SkeletonDataAsset)o).fromAnimation;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fromAnimation on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_toAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			string[] ret = ((Spine.Unity.SkeletonDataAsset)o).toAnimation;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index toAnimation on a nil value");
		}
	}

	/// <summary>
	/// Pushes the float array held in duration as a single Lua value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_duration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float[] ret = ((Spine.Unity.SkeletonDataAsset)o).duration;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	/// <summary>
	/// defaultMix is widened from float to a Lua number in the same way as scale.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_defaultMix(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((Spine.Unity.SkeletonDataAsset)o).defaultMix;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultMix on a nil value");
		}
	}

	/// <summary>
	/// Pushes the RuntimeAnimatorController reference as one Lua value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_controller(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.RuntimeAnimatorController ret = ((Spine.Unity.SkeletonDataAsset)o).controller;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index controller on a nil value");
		}
	}

	/// <summary>
	/// Reads the static dictionary directly, so no stack slot is read. On failure the two-argument
	/// toluaL_exception is used because there is no receiver to report as nil.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cacheSkeletonData(IntPtr L)
	{
		try
		{
			ToLua.PushSealed(L, Spine.Unity.SkeletonDataAsset.cacheSkeletonData);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Read-only counterpart to the setters below; reports the asset's IsLoaded as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsLoaded(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Spine.Unity.SkeletonDataAsset)o).IsLoaded;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsLoaded on a nil value");
		}
	}

	/// <summary>
	/// Setters take the asset from slot 1 and the new value from slot 2. The value is converted
	/// before the assignment, so a value that fails conversion leaves the field as it was.
	/// CheckObjectArray turns the Lua value into an AtlasAssetBase array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_atlasAssets(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			Spine.Unity.AtlasAssetBase[] arg0 = ToLua.CheckObjectArray<Spine.Unity.AtlasAssetBase>(L, 2);
			obj.atlasAssets = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasAssets on a nil value");
		}
	}

	/// <summary>
	/// luaL_checknumber yields a double that is narrowed to float: 0.1 from Lua is stored as 0.1f,
	/// and a number above float range, e.g. 1e40, becomes positive infinity.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.scale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scale on a nil value");
		}
	}

	/// <summary>
	/// CheckTextAsset converts slot 2 into a TextAsset before it replaces skeletonJSON.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skeletonJSON(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 2);
			obj.skeletonJSON = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skeletonJSON on a nil value");
		}
	}

	/// <summary>
	/// As in GetSkeletonData, slot 2 must be a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isUpgradingBlendModeMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isUpgradingBlendModeMaterials = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isUpgradingBlendModeMaterials on a nil value");
		}
	}

	/// <summary>
	/// CheckObject requires a BlendModeMaterials value in slot 2 before the field is replaced.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_blendModeMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			Spine.Unity.BlendModeMaterials arg0 = (Spine.Unity.BlendModeMaterials)ToLua.CheckObject<Spine.Unity.BlendModeMaterials>(L, 2);
			obj.blendModeMaterials = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blendModeMaterials on a nil value");
		}
	}

	/// <summary>
	/// The list is checked against its exact closed generic type through the Type-taking overload
	/// of CheckObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_skeletonDataModifiers(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			System.Collections.Generic.List<Spine.Unity.SkeletonDataModifierAsset> arg0 = (System.Collections.Generic.List<Spine.Unity.SkeletonDataModifierAsset>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Spine.Unity.SkeletonDataModifierAsset>));
			obj.skeletonDataModifiers = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skeletonDataModifiers on a nil value");
		}
	}

	/// <summary>
	/// CheckStringArray converts slot 2 into a string array; the arrays in toAnimation and duration
	/// are left untouched.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_fromAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			string[] arg0 = ToLua.CheckStringArray(L, 2);
			obj.fromAnimation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fromAnimation on a nil value");
		}
	}

	/// <summary>
	/// Converts slot 2 in the same way for toAnimation alone.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_toAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			string[] arg0 = ToLua.CheckStringArray(L, 2);
			obj.toAnimation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index toAnimation on a nil value");
		}
	}

	/// <summary>
	/// CheckNumberArray&lt;float&gt; converts slot 2 into a float array, narrowing each Lua number
	/// in the same way as set_scale.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_duration(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			float[] arg0 = ToLua.CheckNumberArray<float>(L, 2);
			obj.duration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index duration on a nil value");
		}
	}

	/// <summary>
	/// Narrowed from double to float in the same way as set_scale.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_defaultMix(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.defaultMix = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultMix on a nil value");
		}
	}

	/// <summary>
	/// CheckObject requires a RuntimeAnimatorController in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_controller(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.SkeletonDataAsset obj = (Spine.Unity.SkeletonDataAsset)o;
			UnityEngine.RuntimeAnimatorController arg0 = (UnityEngine.RuntimeAnimatorController)ToLua.CheckObject<UnityEngine.RuntimeAnimatorController>(L, 2);
			obj.controller = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index controller on a nil value");
		}
	}

	/// <summary>
	/// Replaces the static cache dictionary shared by every SkeletonDataAsset at once. The new
	/// value is read from slot 2 and slot 1 is never read, so no instance is involved.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_cacheSkeletonData(IntPtr L)
	{
		try
		{
			Spine.Unity.SkeletonDataAsset.cacheSkeletonData = (System.Collections.Generic.Dictionary<int, Spine.SkeletonData>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, Spine.SkeletonData>));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}

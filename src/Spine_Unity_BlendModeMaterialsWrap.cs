/*
 * Exposes Spine's BlendModeMaterials to Lua through tolua. Scripts can create the object, read or
 * replace its three lists of replacement materials and its two flags, and ask it to resolve or
 * apply blend-mode materials. Register maps each Lua name to a static callback, and each callback
 * takes self from stack slot 1 and, for setters and methods, the value from slot 2. Results are
 * pushed back onto the Lua stack and the return value is the number pushed, which is 0 for setters
 * and void methods. Exceptions become Lua errors rather than escaping to native code.
 */
using System;
using LuaInterface;

public class Spine_Unity_BlendModeMaterialsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Spine.Unity.BlendModeMaterials), typeof(System.Object), null);
		L.RegFunction("BlendModeForMaterial", new LuaCSFunction(BlendModeForMaterial));
		L.RegFunction("ApplyMaterials", new LuaCSFunction(ApplyMaterials));
		// New is registered as a plain function, so Lua calls it as BlendModeMaterials.New() with
		// no self on the stack.
		L.RegFunction("New", new LuaCSFunction(_CreateSpine_Unity_BlendModeMaterials));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each of these five members is registered with both a getter and a setter, so Lua can
		// read and replace every one of them.
		L.RegVar("applyAdditiveMaterial", new LuaCSFunction(get_applyAdditiveMaterial), new LuaCSFunction(set_applyAdditiveMaterial));
		L.RegVar("additiveMaterials", new LuaCSFunction(get_additiveMaterials), new LuaCSFunction(set_additiveMaterials));
		L.RegVar("multiplyMaterials", new LuaCSFunction(get_multiplyMaterials), new LuaCSFunction(set_multiplyMaterials));
		L.RegVar("screenMaterials", new LuaCSFunction(get_screenMaterials), new LuaCSFunction(set_screenMaterials));
		L.RegVar("RequiresBlendModeMaterials", new LuaCSFunction(get_RequiresBlendModeMaterials), new LuaCSFunction(set_RequiresBlendModeMaterials));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSpine_Unity_BlendModeMaterials(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is exposed. New() gives a count of 0, while
			// New(x) or the colon call BlendModeMaterials:New() puts one value on the stack and
			// reaches the throw.
			if (count == 0)
			{
				Spine.Unity.BlendModeMaterials obj = new Spine.Unity.BlendModeMaterials();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.Unity.BlendModeMaterials.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BlendModeForMaterial(IntPtr L)
	{
		try
		{
			// Self plus the material make exactly two stack values, and CheckMaterial rejects a
			// slot 2 value that is not a Material.
			ToLua.CheckArgsCount(L, 2);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)ToLua.CheckObject<Spine.Unity.BlendModeMaterials>(L, 1);
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			Spine.BlendMode o = obj.BlendModeForMaterial(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ApplyMaterials(IntPtr L)
	{
		try
		{
			// ApplyMaterials takes a SkeletonData from slot 2 and pushes nothing, so the callback
			// returns 0 results.
			ToLua.CheckArgsCount(L, 2);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)ToLua.CheckObject<Spine.Unity.BlendModeMaterials>(L, 1);
			Spine.SkeletonData arg0 = (Spine.SkeletonData)ToLua.CheckObject<Spine.SkeletonData>(L, 2);
			obj.ApplyMaterials(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_applyAdditiveMaterial(IntPtr L)
	{
		object o = null;

		try
		{
			// As in every accessor here, ToObject skips the type check, so a nil self becomes null
			// and throws on the field access. The catch hands o and the message to
			// toluaL_exception so the Lua error can report the nil index.
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			bool ret = obj.applyAdditiveMaterial;
			// lua_pushboolean gives Lua a true or false value rather than a userdata.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index applyAdditiveMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_additiveMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial> ret = obj.additiveMaterials;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index additiveMaterials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_multiplyMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial> ret = obj.multiplyMaterials;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiplyMaterials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_screenMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial> ret = obj.screenMaterials;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index screenMaterials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RequiresBlendModeMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			bool ret = obj.RequiresBlendModeMaterials;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RequiresBlendModeMaterials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_applyAdditiveMaterial(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			// luaL_checkboolean raises a Lua error when slot 2 is not a boolean, so
			// obj.applyAdditiveMaterial = 1 fails instead of being read as true.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.applyAdditiveMaterial = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index applyAdditiveMaterial on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_additiveMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			// CheckObject with an explicit type raises a Lua error when slot 2 is not this list
			// type, for example a plain Lua table. Because the check runs before the assignment,
			// the field is left unchanged.
			System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial> arg0 = (System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial>));
			obj.additiveMaterials = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index additiveMaterials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_multiplyMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			// This uses the same check as the additive setter, and the assignment replaces the
			// whole list reference rather than editing its entries.
			System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial> arg0 = (System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial>));
			obj.multiplyMaterials = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiplyMaterials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_screenMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial> arg0 = (System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Spine.Unity.BlendModeMaterials.ReplacementMaterial>));
			obj.screenMaterials = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index screenMaterials on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RequiresBlendModeMaterials(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials obj = (Spine.Unity.BlendModeMaterials)o;
			// RequiresBlendModeMaterials can be assigned from Lua because Register gave it a
			// setter. The new value must be a boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.RequiresBlendModeMaterials = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RequiresBlendModeMaterials on a nil value");
		}
	}
}

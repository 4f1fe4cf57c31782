/// <summary>
/// Exposes Spine.AnimationStateData to Lua through ToLua. Register declares the class and maps
/// SetMix, GetMix, New and two properties to static callbacks. Each callback reads the target
/// object from stack index 1 and its arguments from the indices after it, calls the C# member,
/// pushes any result and returns how many values it pushed. Exceptions are caught and handed to
/// toluaL_exception, so they become Lua errors instead of leaving the callback.
/// </summary>
public class Spine_AnimationStateDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Spine.AnimationStateData), typeof(object), (string)null);
		L.RegFunction("SetMix", SetMix);
		L.RegFunction("GetMix", GetMix);
		L.RegFunction("New", _CreateSpine_AnimationStateData);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// The setter is null, so Lua can read SkeletonData but cannot assign it.
		L.RegVar("SkeletonData", get_SkeletonData, (LuaInterface.LuaCSFunction)null);
		L.RegVar("DefaultMix", get_DefaultMix, set_DefaultMix);
		L.EndClass();
	}

	/// <summary>
	/// Backs Lua's New and accepts exactly one SkeletonData argument. Any other argument count
	/// raises a Lua error instead of constructing an object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateSpine_AnimationStateData(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
				
			if (count == 1)
			{
				Spine.AnimationStateData obj = new Spine.AnimationStateData((Spine.SkeletonData)LuaInterface.ToLua.CheckObject<Spine.SkeletonData>(L, 1));
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.AnimationStateData.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Picks an overload by the types on the stack from index 2 onward. The string overload is
	/// tested first: two strings and a number go to SetMix(string, string, float), and two
	/// Animation objects and a number go to the Animation overload. It returns 0 because nothing is
	/// pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetMix(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 4 && LuaInterface.TypeChecker.CheckTypes<string, string, float>(L, 2))
			{
				Spine.AnimationStateData obj = (Spine.AnimationStateData)LuaInterface.ToLua.CheckObject<Spine.AnimationStateData>(L, 1);
				string arg0 = LuaInterface.ToLua.ToString(L, 2);
				string arg1 = LuaInterface.ToLua.ToString(L, 3);
				// lua_tonumber is used without a further check because CheckTypes already
				// confirmed a number at index 4.
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				obj.SetMix(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes<Spine.Animation, Spine.Animation, float>(L, 2))
			{
				Spine.AnimationStateData obj = (Spine.AnimationStateData)LuaInterface.ToLua.CheckObject<Spine.AnimationStateData>(L, 1);
				Spine.Animation arg0 = (Spine.Animation)LuaInterface.ToLua.ToObject(L, 2);
				Spine.Animation arg1 = (Spine.Animation)LuaInterface.ToLua.ToObject(L, 3);
				float arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				obj.SetMix(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.AnimationStateData.SetMix");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Needs exactly three stack values: the object and two Animations. Unlike SetMix, there is no
	/// name-based form here. The float result is pushed as the single return value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetMix(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Spine.AnimationStateData obj = (Spine.AnimationStateData)LuaInterface.ToLua.CheckObject<Spine.AnimationStateData>(L, 1);
			Spine.Animation arg0 = (Spine.Animation)LuaInterface.ToLua.CheckObject<Spine.Animation>(L, 2);
			Spine.Animation arg1 = (Spine.Animation)LuaInterface.ToLua.CheckObject<Spine.Animation>(L, 3);
			float o = obj.GetMix(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SkeletonData(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass it, with a nil-index message, to
		// toluaL_exception.
		object o = null;

		try
		{
			// ToObject does not validate the type, so a wrong receiver fails in the cast and a nil
			// one fails on member access. The catch below handles both.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Spine.AnimationStateData obj = (Spine.AnimationStateData)o;
			Spine.SkeletonData ret = obj.SkeletonData;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index SkeletonData on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_DefaultMix(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Spine.AnimationStateData obj = (Spine.AnimationStateData)o;
			float ret = obj.DefaultMix;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index DefaultMix on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_DefaultMix(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Spine.AnimationStateData obj = (Spine.AnimationStateData)o;
			// luaL_checknumber raises a Lua error when argument 2 is not a number. Otherwise the
			// double is narrowed to float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.DefaultMix = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index DefaultMix on a nil value");
		}
	}
}

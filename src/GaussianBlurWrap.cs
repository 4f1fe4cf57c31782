/*
 * Exposes the GaussianBlur MonoBehaviour to Lua with MonoBehaviour as its base, a BeginBlur
 * method, Unity-object equality and read-write properties for its blur settings. Each property is
 * a getter and setter pair: the getter casts stack slot 1 to GaussianBlur and pushes the field,
 * and the setter converts slot 2 to the field's type and assigns it. Every callback catches
 * exceptions and reports them as Lua errors. The property callbacks also pass the fetched object
 * and a message naming the property indexed on nil.
 */
using System;
using LuaInterface;

public class GaussianBlurWrap
{
	/// <summary>
	/// RegVar pairs each Lua field name with its getter and setter, so reading blur.alpha in Lua
	/// calls get_alpha and assigning it calls set_alpha.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::GaussianBlur), typeof(global::UnityEngine.MonoBehaviour), (string)null);
		L.RegFunction("BeginBlur", new LuaCSFunction(BeginBlur));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("rawImage", new LuaCSFunction(get_rawImage), new LuaCSFunction(set_rawImage));
		L.RegVar("shader", new LuaCSFunction(get_shader), new LuaCSFunction(set_shader));
		L.RegVar("DownSampleNum", new LuaCSFunction(get_DownSampleNum), new LuaCSFunction(set_DownSampleNum));
		L.RegVar("BlurSpreadSize", new LuaCSFunction(get_BlurSpreadSize), new LuaCSFunction(set_BlurSpreadSize));
		L.RegVar("BlurIterations", new LuaCSFunction(get_BlurIterations), new LuaCSFunction(set_BlurIterations));
		L.RegVar("camera", new LuaCSFunction(get_camera), new LuaCSFunction(set_camera));
		L.RegVar("color", new LuaCSFunction(get_color), new LuaCSFunction(set_color));
		L.RegVar("alpha", new LuaCSFunction(get_alpha), new LuaCSFunction(set_alpha));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BeginBlur(IntPtr L)
	{
		try
		{
			// BeginBlur takes only the component and returns no values to Lua.
			ToLua.CheckArgsCount(L, 1);
			global::GaussianBlur arg = (global::GaussianBlur)ToLua.CheckObject<global::GaussianBlur>(L, 1);

			arg.BeginBlur();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::UnityEngine.Object arg0 = (global::UnityEngine.Object)ToLua.ToObject(L, 1);
			global::UnityEngine.Object arg1 = (global::UnityEngine.Object)ToLua.ToObject(L, 2);
			// Both operands are cast to UnityEngine.Object, so == uses Unity's overloaded
			// equality, under which a destroyed object compares equal to null. A non-Unity operand
			// fails the cast and becomes a Lua error.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rawImage(IntPtr L)
	{
		// obj is declared outside the try so the catch still has whatever ToObject returned,
		// possibly null, to report alongside the message.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// If slot 1 is nil, the cast yields null and reading rawImage throws, which the catch
			// turns into the nil-index error. A non-GaussianBlur object throws an invalid cast
			// instead.
			UnityEngine.UI.RawImage ret = ((global::GaussianBlur)obj).rawImage;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawImage on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_shader(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Shader ret = ((global::GaussianBlur)obj).shader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index shader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DownSampleNum(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((global::GaussianBlur)obj).DownSampleNum;
			// DownSampleNum is pushed as a Lua integer, matching the int cast in its setter.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index DownSampleNum on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BlurSpreadSize(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((global::GaussianBlur)obj).BlurSpreadSize;
			// The float is widened to a Lua number, and the setter narrows it back with a float
			// cast.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index BlurSpreadSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BlurIterations(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((global::GaussianBlur)obj).BlurIterations;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index BlurIterations on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_camera(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Camera ret = ((global::GaussianBlur)obj).camera;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index camera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_color(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Color ret = ((global::GaussianBlur)obj).color;
			// Color is a struct, so Lua gets a copy. Editing it there leaves the component
			// unchanged until a Color is assigned back through set_color.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_alpha(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((global::GaussianBlur)obj).alpha;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rawImage(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// A slot-2 value of another type is rejected before the field is changed.
			UnityEngine.UI.RawImage arg0 = (UnityEngine.UI.RawImage)ToLua.CheckObject<UnityEngine.UI.RawImage>(L, 2);
			self.rawImage = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rawImage on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_shader(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// The shader is read through the dedicated CheckShader helper instead of the generic
			// CheckObject used for rawImage.
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			self.shader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index shader on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_DownSampleNum(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// luaL_checknumber raises a Lua error for a non-number, and the int cast truncates
			// toward zero, so 2.9 stores 2 and -1.5 stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.DownSampleNum = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index DownSampleNum on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_BlurSpreadSize(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// Narrowing the Lua double to float can drop precision; 0.1, for example, is stored as
			// the nearest float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.BlurSpreadSize = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index BlurSpreadSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_BlurIterations(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// Truncation works as for DownSampleNum: 3.7 becomes 3 iterations.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.BlurIterations = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index BlurIterations on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_camera(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// The camera is checked with the Type-based CheckObject overload rather than the
			// generic one.
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			self.camera = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index camera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_color(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// ToColor converts slot 2 into a Color value, which is copied into the field.
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			self.color = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_alpha(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			global::GaussianBlur self = (global::GaussianBlur)obj;
			// alpha is narrowed from double to float, as BlurSpreadSize is.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.alpha = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alpha on a nil value");
		}
	}
}

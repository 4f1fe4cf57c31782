/*
 * Gives Lua full access to FaceAnim.Frame: a no-argument New, CloneForEditor, Reset and twelve
 * fields. The float fields are duration, scale and rot. The int fields are tile_x, tile_y,
 * tile_x_count and tile_y_count. pos is a Vector2, is_create_mirror a bool, tex and tex_for_editor
 * are Texture2D, and frame_asset is a FaceAnimFrameAsset. Getters read the frame from slot 1 and
 * push one value; setters take the frame from slot 1 and a checked value from slot 2. Every
 * callback catches each exception and hands it to toluaL_exception as a Lua error.
 */
using System;
using LuaInterface;

public class FaceAnim_FrameWrap
{
	/// <summary>
	/// Registers FaceAnim.Frame, one frame of a face animation.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Frame is registered with object as its base, so, like FlyTextSetting, it can be built
		// from Lua with New rather than taken from a scene.
		L.BeginClass(typeof(FaceAnim.Frame), typeof(object));
		L.RegFunction("CloneForEditor", new LuaCSFunction(CloneForEditor));
		L.RegFunction("Reset", new LuaCSFunction(Reset));
		L.RegFunction("New", new LuaCSFunction(_CreateFaceAnim_Frame));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("duration", new LuaCSFunction(get_duration), new LuaCSFunction(set_duration));
		L.RegVar("tex", new LuaCSFunction(get_tex), new LuaCSFunction(set_tex));
		L.RegVar("tile_x", new LuaCSFunction(get_tile_x), new LuaCSFunction(set_tile_x));
		L.RegVar("tile_y", new LuaCSFunction(get_tile_y), new LuaCSFunction(set_tile_y));
		L.RegVar("pos", new LuaCSFunction(get_pos), new LuaCSFunction(set_pos));
		L.RegVar("scale", new LuaCSFunction(get_scale), new LuaCSFunction(set_scale));
		L.RegVar("rot", new LuaCSFunction(get_rot), new LuaCSFunction(set_rot));
		L.RegVar("is_create_mirror", new LuaCSFunction(get_is_create_mirror), new LuaCSFunction(set_is_create_mirror));
		L.RegVar("frame_asset", new LuaCSFunction(get_frame_asset), new LuaCSFunction(set_frame_asset));
		L.RegVar("tex_for_editor", new LuaCSFunction(get_tex_for_editor), new LuaCSFunction(set_tex_for_editor));
		L.RegVar("tile_x_count", new LuaCSFunction(get_tile_x_count), new LuaCSFunction(set_tile_x_count));
		L.RegVar("tile_y_count", new LuaCSFunction(get_tile_y_count), new LuaCSFunction(set_tile_y_count));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateFaceAnim_Frame(IntPtr L)
	{
		try
		{
			// Only an empty argument list creates a frame: FaceAnim.Frame.New() succeeds, while
			// FaceAnim.Frame.New(0.1) or a colon call reaches the throw below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FaceAnim.Frame obj = new FaceAnim.Frame();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FaceAnim.Frame.New");
		}
		catch (Exception ex)
		{
			// Exceptions thrown by the Frame constructor itself also end up here as Lua errors.
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CloneForEditor(IntPtr L)
	{
		try
		{
			// Exactly one argument, the frame to clone, is required.
			ToLua.CheckArgsCount(L, 1);
			FaceAnim.Frame obj = (FaceAnim.Frame)ToLua.CheckObject<FaceAnim.Frame>(L, 1);
			FaceAnim.Frame o = obj.CloneForEditor();
			// Whatever Frame CloneForEditor returns is pushed as the single result, using
			// PushObject because Frame is an ordinary class.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			FaceAnim.Frame obj = (FaceAnim.Frame)ToLua.CheckObject<FaceAnim.Frame>(L, 1);
			// Reset pushes nothing, so Lua gets no value back and sees its effect only by reading
			// the fields afterwards.
			obj.Reset();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_duration(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// Float fields go out through lua_pushnumber as plain Lua numbers; duration, scale and
			// rot all take this path.
			float ret = ((FaceAnim.Frame)obj).duration;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The message names the field, so an error on a nil receiver points at the property
			// Lua tried to read.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index duration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tex(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Texture2D ret = ((FaceAnim.Frame)obj).tex;
			// Texture2D is a sealed class, so PushSealed can use the declared type directly;
			// tex_for_editor is pushed the same way.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tile_x(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The four int fields are pushed with lua_pushinteger.
			int ret = ((FaceAnim.Frame)obj).tile_x;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_x on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tile_y(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((FaceAnim.Frame)obj).tile_y;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_pos(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// Vector2 is a struct, so ret is a copy of pos. Changing its x or y on the Lua side
			// does not reach the frame until the value is written back through the pos setter.
			UnityEngine.Vector2 ret = ((FaceAnim.Frame)obj).pos;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scale(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((FaceAnim.Frame)obj).scale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index scale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_rot(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((FaceAnim.Frame)obj).rot;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_is_create_mirror(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The bool goes to Lua as a boolean, not as 0 or 1.
			bool ret = ((FaceAnim.Frame)obj).is_create_mirror;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index is_create_mirror on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_frame_asset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.FaceAnimFrameAsset ret = ((FaceAnim.Frame)obj).frame_asset;
			// FaceAnimFrameAsset goes through PushObject, unlike the sealed texture fields, which
			// use PushSealed.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index frame_asset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tex_for_editor(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// tex_for_editor is a separate Texture2D field from tex, read and written by its own
			// callbacks.
			UnityEngine.Texture2D ret = ((FaceAnim.Frame)obj).tex_for_editor;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tex_for_editor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tile_x_count(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The count fields are read exactly like tile_x and tile_y. The wrapper does not
			// relate indices to counts; each is a separate field.
			int ret = ((FaceAnim.Frame)obj).tile_x_count;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_x_count on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_tile_y_count(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((FaceAnim.Frame)obj).tile_y_count;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_y_count on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_duration(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			// The double from luaL_checknumber is narrowed to float, so a value such as 0.1 is
			// stored only to float precision.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.duration = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index duration on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tex(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			// CheckObject rejects a slot-2 value of another type before the assignment, so a
			// failed call leaves tex unchanged.
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 2);
			self.tex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tile_x(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			// Casting the double to int truncates toward zero: tile_x = 2.9 from Lua stores 2, and
			// -0.5 stores 0. The tile_y setter and both count setters convert the same way.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.tile_x = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_x on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tile_y(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.tile_y = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_pos(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			// Unlike the other setters, slot 2 is read with ToVector2 rather than a Check call.
			// The struct value is copied into pos on assignment.
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			self.pos = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index pos on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scale(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.scale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index scale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_rot(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.rot = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index rot on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_is_create_mirror(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			// is_create_mirror takes only a Lua boolean from slot 2.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.is_create_mirror = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index is_create_mirror on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_frame_asset(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			// The frame asset in slot 2 is type-checked first, then assigned to the field.
			FaceAnim.FaceAnimFrameAsset arg0 = (FaceAnim.FaceAnimFrameAsset)ToLua.CheckObject<FaceAnim.FaceAnimFrameAsset>(L, 2);
			self.frame_asset = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index frame_asset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tex_for_editor(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 2);
			self.tex_for_editor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tex_for_editor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tile_x_count(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// tile_x_count uses the same truncating int conversion as tile_x.
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.tile_x_count = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_x_count on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_tile_y_count(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			FaceAnim.Frame self = (FaceAnim.Frame)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// Like every setter in this class, this one returns 0 because it leaves no values on
			// the Lua stack.
			self.tile_y_count = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index tile_y_count on a nil value");
		}
	}
}

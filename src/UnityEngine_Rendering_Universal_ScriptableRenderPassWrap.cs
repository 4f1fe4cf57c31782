/*
 * Exposes Unity's ScriptableRenderPass to Lua scripts through the ToLua runtime. Register has to
 * run against a LuaState before any of the class is usable from Lua; it binds each Lua name to one
 * of the static callbacks below. Each callback reads its arguments from the Lua stack, checks
 * their count and types, calls the matching C# member, pushes any results, and returns how many
 * values it pushed. Exceptions are caught in each callback and handed to toluaL_exception, so they
 * reach Lua as errors instead of unwinding through the native caller. Overloaded C# methods are
 * chosen by argument count and then by runtime type checks, tried in a fixed order. When a method
 * takes RenderingData by ref, the possibly changed struct is pushed back as an extra return value,
 * because Lua holds only a copy.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Static binding class with no state of its own; every instance it works on arrives as Lua
/// argument 1.
/// </summary>
public class UnityEngine_Rendering_Universal_ScriptableRenderPassWrap
{
	public static void Register(LuaState L)
	{
		// All the RegFunction and RegVar calls must sit between BeginClass and EndClass so they
		// land in this class's table; the second argument names System.Object as the base the Lua
		// side falls back to.
		L.BeginClass(typeof(ScriptableRenderPass), typeof(System.Object));
		L.RegFunction("FrameCleanup", new LuaCSFunction(FrameCleanup));
		L.RegFunction("ConfigureInput", new LuaCSFunction(ConfigureInput));
		L.RegFunction("ConfigureColorStoreAction", new LuaCSFunction(ConfigureColorStoreAction));
		L.RegFunction("ConfigureColorStoreActions", new LuaCSFunction(ConfigureColorStoreActions));
		L.RegFunction("ConfigureDepthStoreAction", new LuaCSFunction(ConfigureDepthStoreAction));
		L.RegFunction("ResetTarget", new LuaCSFunction(ResetTarget));
		L.RegFunction("ConfigureTarget", new LuaCSFunction(ConfigureTarget));
		L.RegFunction("ConfigureClear", new LuaCSFunction(ConfigureClear));
		L.RegFunction("OnCameraSetup", new LuaCSFunction(OnCameraSetup));
		L.RegFunction("Configure", new LuaCSFunction(Configure));
		L.RegFunction("OnCameraCleanup", new LuaCSFunction(OnCameraCleanup));
		L.RegFunction("OnFinishCameraStackRendering", new LuaCSFunction(OnFinishCameraStackRendering));
		L.RegFunction("Execute", new LuaCSFunction(Execute));
		L.RegFunction("Blit", new LuaCSFunction(Blit));
		L.RegFunction("CreateDrawingSettings", new LuaCSFunction(CreateDrawingSettings));
		// Uses ToLua's shared string conversion, so tostring(pass) in Lua gives the C# ToString
		// result.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// k_CameraTarget is static on the C# side, so its getter ignores the Lua object it is
		// indexed through; its setter reads the new value from stack slot 2.
		L.RegVar("k_CameraTarget", new LuaCSFunction(get_k_CameraTarget), new LuaCSFunction(set_k_CameraTarget));
		L.RegVar("renderPassEvent", new LuaCSFunction(get_renderPassEvent), new LuaCSFunction(set_renderPassEvent));
		// Registering a null setter makes this property read-only from Lua, as with every RegVar
		// below except k_CameraTarget and renderPassEvent.
		L.RegVar("colorAttachmentHandles", new LuaCSFunction(get_colorAttachmentHandles), null);
		L.RegVar("colorAttachmentHandle", new LuaCSFunction(get_colorAttachmentHandle), null);
		L.RegVar("depthAttachmentHandle", new LuaCSFunction(get_depthAttachmentHandle), null);
		L.RegVar("colorStoreActions", new LuaCSFunction(get_colorStoreActions), null);
		L.RegVar("depthStoreAction", new LuaCSFunction(get_depthStoreAction), null);
		L.RegVar("input", new LuaCSFunction(get_input), null);
		L.RegVar("clearFlag", new LuaCSFunction(get_clearFlag), null);
		L.RegVar("clearColor", new LuaCSFunction(get_clearColor), null);
		// Closes the class table that BeginClass opened; members registered after this would not
		// belong to ScriptableRenderPass.
		L.EndClass();
	}

	/// <summary>
	/// Marks the method as a native-callable LuaCSFunction, which lets ahead-of-time compiled
	/// platforms hand it to the Lua VM as a callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FrameCleanup(IntPtr L)
	{
		try
		{
			// Two arguments are expected: the pass as self (slot 1, supplied by a colon call such
			// as pass:FrameCleanup(cmd)) and the command buffer (slot 2).
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
			obj.FrameCleanup(arg0);
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch(Exception e)
		{
			// Turns the managed exception into a Lua error and returns what the Lua error
			// mechanism requires.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigureInput(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			// The enum value is read through CheckObject with an explicit type, which raises an
			// error if slot 2 is not that enum.
			ScriptableRenderPassInput arg0 = (ScriptableRenderPassInput)ToLua.CheckObject(L, 2, typeof(ScriptableRenderPassInput));
			obj.ConfigureInput(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigureColorStoreAction(IntPtr L)
	{
		try
		{
			// lua_gettop counts every argument on the stack, including self, so the two overloads
			// show up here as counts 2 and 3.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				RenderBufferStoreAction arg0 = (RenderBufferStoreAction)ToLua.CheckObject(L, 2, typeof(RenderBufferStoreAction));
				obj.ConfigureColorStoreAction(arg0);
				return 0;
			}
			else if (count == 3)
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				RenderBufferStoreAction arg0 = (RenderBufferStoreAction)ToLua.CheckObject(L, 2, typeof(RenderBufferStoreAction));
				// The Lua number arrives as a double and is truncated on the cast, so 2.7 becomes
				// attachment index 2.
				uint arg1 = (uint)LuaDLL.luaL_checknumber(L, 3);
				obj.ConfigureColorStoreAction(arg0, arg1);
				return 0;
			}
			// Any other count, such as a call with no store action, ends in a Lua error naming the
			// method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.Universal.ScriptableRenderPass.ConfigureColorStoreAction");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigureColorStoreActions(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			// Converts the Lua-side array in slot 2 into a new C# array of store actions before
			// the call.
			RenderBufferStoreAction[] arg0 = ToLua.CheckStructArray<RenderBufferStoreAction>(L, 2);
			obj.ConfigureColorStoreActions(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigureDepthStoreAction(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			RenderBufferStoreAction arg0 = (RenderBufferStoreAction)ToLua.CheckObject(L, 2, typeof(RenderBufferStoreAction));
			obj.ConfigureDepthStoreAction(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			obj.ResetTarget();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigureTarget(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The checks run in order: a single RTHandle is tried before an RTHandle array for
			// count 2, and the same holds for count 3. CheckTypes only inspects slot types
			// starting at index 2, which is why the branches can convert with ToObject instead of
			// the erroring Check calls.
			if (count == 2 && TypeChecker.CheckTypes<RTHandle>(L, 2))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				// The type was already confirmed by CheckTypes, so an unchecked cast is enough
				// here.
				RTHandle arg0 = (RTHandle)ToLua.ToObject(L, 2);
				obj.ConfigureTarget(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<RTHandle[]>(L, 2))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				RTHandle[] arg0 = ToLua.ToObjectArray<RTHandle>(L, 2);
				obj.ConfigureTarget(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<RTHandle, RTHandle>(L, 2))
			{
				// Three arguments mean a color target plus a depth target: slot 2 holds the color
				// handle and slot 3 the depth handle.
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				RTHandle arg0 = (RTHandle)ToLua.ToObject(L, 2);
				RTHandle arg1 = (RTHandle)ToLua.ToObject(L, 3);
				obj.ConfigureTarget(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<RTHandle[], RTHandle>(L, 2))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				RTHandle[] arg0 = ToLua.ToObjectArray<RTHandle>(L, 2);
				RTHandle arg1 = (RTHandle)ToLua.ToObject(L, 3);
				obj.ConfigureTarget(arg0, arg1);
				return 0;
			}
			// Reached for wrong counts or unmatched types, for example a number in slot 2.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.Universal.ScriptableRenderPass.ConfigureTarget");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConfigureClear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			ClearFlag arg0 = (ClearFlag)ToLua.CheckObject(L, 2, typeof(ClearFlag));
			// ToColor reads the Lua color value in slot 3 into a Color struct.
			Color arg1 = ToLua.ToColor(L, 3);
			obj.ConfigureClear(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnCameraSetup(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
			// StackTraits reads a copy of the RenderingData struct, so any changes made through
			// the ref parameter exist only in this copy until it is pushed back.
			RenderingData arg1 = StackTraits<RenderingData>.Check(L, 3);
			obj.OnCameraSetup(arg0, ref arg1);
			// Pushes the updated struct as the single Lua result; callers who want the changes
			// must assign it, as in rd = pass:OnCameraSetup(cmd, rd).
			ToLua.PushValue<RenderingData>(L, arg1);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Configure(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
			// The descriptor is passed by value, so nothing is pushed back and the call returns 0.
			RenderTextureDescriptor arg1 = StackTraits<RenderTextureDescriptor>.Check(L, 3);
			obj.Configure(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnCameraCleanup(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
			obj.OnCameraCleanup(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnFinishCameraStackRendering(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
			obj.OnFinishCameraStackRendering(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Execute(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
			// The render context and RenderingData are both structs read from slots 2 and 3; only
			// RenderingData is passed by ref and returned.
			ScriptableRenderContext arg0 = StackTraits<ScriptableRenderContext>.Check(L, 2);
			RenderingData arg1 = StackTraits<RenderingData>.Check(L, 3);
			obj.Execute(arg0, ref arg1);
			ToLua.PushValue<RenderingData>(L, arg1);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Blit(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Overloads are matched on the types from slot 3 onward, after self and the command
			// buffer. For example, pass:Blit(cmd, src, dst) has count 4 with two RTHandles and
			// takes this branch; pass:Blit(cmd, rd, mat) has count 4 and takes the next.
			if (count == 4 && TypeChecker.CheckTypes<RTHandle, RTHandle>(L, 3))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
				RTHandle arg1 = (RTHandle)ToLua.ToObject(L, 3);
				RTHandle arg2 = (RTHandle)ToLua.ToObject(L, 4);
				obj.Blit(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<RenderingData, UnityEngine.Material>(L, 3))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
				// To is used rather than Check because CheckTypes already confirmed slot 3 is
				// RenderingData.
				RenderingData arg1 = StackTraits<RenderingData>.To(L, 3);
				UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.ToObject(L, 4);
				obj.Blit(arg0, ref arg1, arg2);
				ToLua.PushValue<RenderingData>(L, arg1);
				// Only the overloads that take RenderingData by ref return a value (the updated
				// struct); the RTHandle overloads return nothing.
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<RTHandle, RTHandle, UnityEngine.Material>(L, 3))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
				RTHandle arg1 = (RTHandle)ToLua.ToObject(L, 3);
				RTHandle arg2 = (RTHandle)ToLua.ToObject(L, 4);
				UnityEngine.Material arg3 = (UnityEngine.Material)ToLua.ToObject(L, 5);
				obj.Blit(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<RenderingData, UnityEngine.Material, System.Int32>(L, 3))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
				RenderingData arg1 = StackTraits<RenderingData>.To(L, 3);
				UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.ToObject(L, 4);
				// lua_tonumber returns a double, so a pass index of 1.0 becomes 1; the fractional
				// part of any other value is dropped.
				int arg3 = (int)LuaDLL.lua_tonumber(L, 5);
				obj.Blit(arg0, ref arg1, arg2, arg3);
				ToLua.PushValue<RenderingData>(L, arg1);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<RenderingData, RTHandle, UnityEngine.Material>(L, 3))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
				RenderingData arg1 = StackTraits<RenderingData>.To(L, 3);
				RTHandle arg2 = (RTHandle)ToLua.ToObject(L, 4);
				UnityEngine.Material arg3 = (UnityEngine.Material)ToLua.ToObject(L, 5);
				obj.Blit(arg0, ref arg1, arg2, arg3);
				ToLua.PushValue<RenderingData>(L, arg1);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<RTHandle, RTHandle, UnityEngine.Material, System.Int32>(L, 3))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
				RTHandle arg1 = (RTHandle)ToLua.ToObject(L, 3);
				RTHandle arg2 = (RTHandle)ToLua.ToObject(L, 4);
				UnityEngine.Material arg3 = (UnityEngine.Material)ToLua.ToObject(L, 5);
				int arg4 = (int)LuaDLL.lua_tonumber(L, 6);
				obj.Blit(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6 && TypeChecker.CheckTypes<RenderingData, RTHandle, UnityEngine.Material, System.Int32>(L, 3))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
				RenderingData arg1 = StackTraits<RenderingData>.To(L, 3);
				RTHandle arg2 = (RTHandle)ToLua.ToObject(L, 4);
				UnityEngine.Material arg3 = (UnityEngine.Material)ToLua.ToObject(L, 5);
				int arg4 = (int)LuaDLL.lua_tonumber(L, 6);
				obj.Blit(arg0, ref arg1, arg2, arg3, arg4);
				ToLua.PushValue<RenderingData>(L, arg1);
				return 1;
			}
			// Any count outside 4 to 6, or a type mix matching none of the branches above, raises
			// this Lua error.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.Universal.ScriptableRenderPass.Blit");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateDrawingSettings(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A single ShaderTagId in slot 2 is tried before a List of them. Both branches return
			// two values, the new DrawingSettings first and then the updated RenderingData, so the
			// Lua caller writes local settings, rd = pass:CreateDrawingSettings(tag, rd, sort).
			if (count == 4 && TypeChecker.CheckTypes<ShaderTagId, RenderingData, SortingCriteria>(L, 2))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				ShaderTagId arg0 = StackTraits<ShaderTagId>.To(L, 2);
				RenderingData arg1 = StackTraits<RenderingData>.To(L, 3);
				// SortingCriteria was confirmed by CheckTypes, so the boxed enum is simply
				// unboxed.
				SortingCriteria arg2 = (SortingCriteria)ToLua.ToObject(L, 4);
				DrawingSettings o = obj.CreateDrawingSettings(arg0, ref arg1, arg2);
				ToLua.PushValue<DrawingSettings>(L, o);
				ToLua.PushValue<RenderingData>(L, arg1);
				return 2;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Collections.Generic.List<ShaderTagId>, RenderingData, SortingCriteria>(L, 2))
			{
				ScriptableRenderPass obj = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 1);
				// The List comes straight from the Lua-held object, with no conversion from a Lua
				// table.
				System.Collections.Generic.List<ShaderTagId> arg0 = (System.Collections.Generic.List<ShaderTagId>)ToLua.ToObject(L, 2);
				RenderingData arg1 = StackTraits<RenderingData>.To(L, 3);
				SortingCriteria arg2 = (SortingCriteria)ToLua.ToObject(L, 4);
				DrawingSettings o = obj.CreateDrawingSettings(arg0, ref arg1, arg2);
				ToLua.PushValue<DrawingSettings>(L, o);
				ToLua.PushValue<RenderingData>(L, arg1);
				return 2;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.Universal.ScriptableRenderPass.CreateDrawingSettings");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_k_CameraTarget(IntPtr L)
	{
		try
		{
			// Reads the static field, so no instance is taken from the stack.
			ToLua.PushObject(L, ScriptableRenderPass.k_CameraTarget);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_renderPassEvent(IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read from slot 1 to the
		// error handler along with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If slot 1 holds nil, o is null and the member access throws; the catch then reports
			// it with the message below.
			RenderPassEvent ret = ((ScriptableRenderPass)o).renderPassEvent;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index renderPassEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_colorAttachmentHandles(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RTHandle[] ret = ((ScriptableRenderPass)o).colorAttachmentHandles;
			// Push is used for the array, while the single-handle getters below use PushObject.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorAttachmentHandles on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_colorAttachmentHandle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RTHandle ret = ((ScriptableRenderPass)o).colorAttachmentHandle;
			// The handle is pushed as a userdata reference to the same C# object, so Lua sees the
			// live handle rather than a copy.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorAttachmentHandle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_depthAttachmentHandle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RTHandle ret = ((ScriptableRenderPass)o).depthAttachmentHandle;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index depthAttachmentHandle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_colorStoreActions(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// The array reference is read from the pass and pushed to Lua.
			RenderBufferStoreAction[] ret = ((ScriptableRenderPass)o).colorStoreActions;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorStoreActions on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_depthStoreAction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RenderBufferStoreAction ret = ((ScriptableRenderPass)o).depthStoreAction;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index depthStoreAction on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_input(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// The input flags are pushed to Lua as an enum value.
			ScriptableRenderPassInput ret = ((ScriptableRenderPass)o).input;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index input on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clearFlag(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			ClearFlag ret = ((ScriptableRenderPass)o).clearFlag;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clearFlag on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_clearColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Color is a struct, so Lua receives a copy of the current clear color and editing it
			// does not change the pass.
			Color ret = ((ScriptableRenderPass)o).clearColor;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index clearColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_k_CameraTarget(IntPtr L)
	{
		try
		{
			// For a static setter, slot 1 is the object being indexed and the new value is in slot
			// 2; CheckObject raises an error unless that value is an RTHandle.
			ScriptableRenderPass.k_CameraTarget = (RTHandle)ToLua.CheckObject<RTHandle>(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_renderPassEvent(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 is the pass being assigned to and slot 2 is the value, as in
			// pass.renderPassEvent = value.
			o = ToLua.ToObject(L, 1);
			ScriptableRenderPass obj = (ScriptableRenderPass)o;
			// CheckObject with the enum type rejects anything that is not a RenderPassEvent before
			// the property is written.
			RenderPassEvent arg0 = (RenderPassEvent)ToLua.CheckObject(L, 2, typeof(RenderPassEvent));
			obj.renderPassEvent = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index renderPassEvent on a nil value");
		}
	}
}

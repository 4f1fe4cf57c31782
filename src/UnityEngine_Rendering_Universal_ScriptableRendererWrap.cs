/*
 * Exposes Unity's URP ScriptableRenderer to Lua through the ToLua binding layer. Register declares
 * the class and maps each Lua name to a static callback. Every callback reads its arguments from
 * the Lua stack, calls the matching renderer member, pushes any results back and returns how many
 * values it pushed. Struct arguments that the renderer takes by ref are copied off the stack, so
 * each one is pushed back as a return value. Exceptions never escape into native Lua code; they
 * are turned into Lua errors.
 */
using LuaInterface;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class UnityEngine_Rendering_Universal_ScriptableRendererWrap
{
	/// <summary>
	/// Must run while the LuaState is registering types, before any Lua script touches
	/// ScriptableRenderer; BeginClass and EndClass bracket every RegFunction and RegVar call made
	/// here.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The base type is given as object, so Lua sees no ScriptableRenderer ancestor beyond the
		// root.
		L.BeginClass(typeof(ScriptableRenderer), typeof(object), null);
		L.RegFunction("SupportedCameraStackingTypes", SupportedCameraStackingTypes);
		L.RegFunction("SupportsCameraStackingType", SupportsCameraStackingType);
		L.RegFunction("SetCameraMatrices", SetCameraMatrices);
		L.RegFunction("Dispose", Dispose);
		L.RegFunction("ConfigureCameraTarget", ConfigureCameraTarget);
		L.RegFunction("Setup", Setup);
		L.RegFunction("SetupLights", SetupLights);
		L.RegFunction("SetupCullingParameters", SetupCullingParameters);
		L.RegFunction("FinishRendering", FinishRendering);
		L.RegFunction("Execute", Execute);
		L.RegFunction("EnqueuePass", EnqueuePass);
		// Lua's __tostring metamethod is routed to ToLua's generic ToString bridge, so
		// tostring(renderer) prints the managed object's text.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// The two camera target handles are registered with a null setter, which makes them
		// read-only from Lua.
		L.RegVar("cameraColorTargetHandle", get_cameraColorTargetHandle, null);
		L.RegVar("cameraDepthTargetHandle", get_cameraDepthTargetHandle, null);
		L.RegVar("supportedRenderingFeatures", get_supportedRenderingFeatures, set_supportedRenderingFeatures);
		L.RegVar("unsupportedGraphicsDeviceTypes", get_unsupportedGraphicsDeviceTypes, set_unsupportedGraphicsDeviceTypes);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SupportedCameraStackingTypes(IntPtr L)
	{
		// Every callback returns how many values it left on the Lua stack; on failure it returns
		// whatever toluaL_exception yields.
		int result;
		try
		{
			// The count includes the renderer itself, so a Lua call
			// renderer:SupportedCameraStackingTypes() passes exactly 1 argument.
			ToLua.CheckArgsCount(L, 1);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			int i = scriptableRenderer.SupportedCameraStackingTypes();
			// The int result is widened to long because lua_pushinteger takes a 64-bit integer.
			LuaDLL.lua_pushinteger(L, (long)i);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SupportsCameraStackingType(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			// The enum comes in through the untyped CheckObject overload and is cast, so a value
			// of the wrong type fails inside the check and is reported as a Lua error.
			CameraRenderType cameraRenderType = (CameraRenderType)ToLua.CheckObject(L, 2, typeof(CameraRenderType));
			bool b = scriptableRenderer.SupportsCameraStackingType(cameraRenderType);
			LuaDLL.lua_pushboolean(L, b);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraMatrices(IntPtr L)
	{
		int result;
		try
		{
			// SetCameraMatrices is static on ScriptableRenderer, so no renderer instance is read:
			// argument 1 is the command buffer, not self.
			ToLua.CheckArgsCount(L, 3);
			CommandBuffer commandBuffer = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 1);
			// StackTraits copies the CameraData struct off the stack; the ref call below changes
			// only this local copy.
			CameraData cameraData = StackTraits<CameraData>.Check(L, 2);
			bool cameraRenderingIsDone = LuaDLL.luaL_checkboolean(L, 3);
			ScriptableRenderer.SetCameraMatrices(commandBuffer, ref cameraData, cameraRenderingIsDone);
			// Pushing the possibly modified copy back is how the Lua caller sees changes made
			// through the ref parameter; callers must use the return value, for example cd =
			// ScriptableRenderer.SetCameraMatrices(cmd, cd, true).
			ToLua.PushValue(L, cameraData);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Dispose(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			scriptableRenderer.Dispose();
			// Dispose returns no values to Lua, so the result count is 0.
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ConfigureCameraTarget(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			// Both handles are checked as RTHandle instances; a non-RTHandle argument is rejected
			// before ConfigureCameraTarget runs.
			RTHandle colorTarget = (RTHandle)ToLua.CheckObject<RTHandle>(L, 2);
			RTHandle depthTarget = (RTHandle)ToLua.CheckObject<RTHandle>(L, 3);
			scriptableRenderer.ConfigureCameraTarget(colorTarget, depthTarget);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Setup(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			// The render context and rendering data are both value types copied from the stack;
			// only renderingData is passed by ref, so only it is returned.
			ScriptableRenderContext context = StackTraits<ScriptableRenderContext>.Check(L, 2);
			RenderingData renderingData = StackTraits<RenderingData>.Check(L, 3);
			scriptableRenderer.Setup(context, ref renderingData);
			ToLua.PushValue(L, renderingData);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetupLights(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			ScriptableRenderContext context = StackTraits<ScriptableRenderContext>.Check(L, 2);
			RenderingData renderingData = StackTraits<RenderingData>.Check(L, 3);
			// SetupLights follows the same pattern as Setup: call with a ref copy, then push that
			// copy as the single result.
			scriptableRenderer.SetupLights(context, ref renderingData);
			ToLua.PushValue(L, renderingData);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetupCullingParameters(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			ScriptableCullingParameters cullingParameters = StackTraits<ScriptableCullingParameters>.Check(L, 2);
			CameraData cameraData = StackTraits<CameraData>.Check(L, 3);
			// Both structs are passed by ref, so both copies are pushed back in argument order;
			// Lua receives two values, as in cp, cd = renderer:SetupCullingParameters(cp, cd),
			// from a call that counts 3 arguments including self.
			scriptableRenderer.SetupCullingParameters(ref cullingParameters, ref cameraData);
			ToLua.PushValue(L, cullingParameters);
			ToLua.PushValue(L, cameraData);
			// Two values were pushed above, so the count is 2 rather than 1.
			result = 2;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FinishRendering(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			CommandBuffer cmd = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
			scriptableRenderer.FinishRendering(cmd);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Execute(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 3);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			ScriptableRenderContext context = StackTraits<ScriptableRenderContext>.Check(L, 2);
			RenderingData renderingData = StackTraits<RenderingData>.Check(L, 3);
			// Execute reads the same three arguments as Setup and returns the updated
			// RenderingData the same way.
			scriptableRenderer.Execute(context, ref renderingData);
			ToLua.PushValue(L, renderingData);
			result = 1;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int EnqueuePass(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 2);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)ToLua.CheckObject<ScriptableRenderer>(L, 1);
			// The pass must be a ScriptableRenderPass or a subclass; EnqueuePass returns nothing
			// to Lua.
			ScriptableRenderPass pass = (ScriptableRenderPass)ToLua.CheckObject<ScriptableRenderPass>(L, 2);
			scriptableRenderer.EnqueuePass(pass);
			result = 0;
		}
		catch (Exception e)
		{
			result = LuaDLL.toluaL_exception(L, e, null, null);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cameraColorTargetHandle(IntPtr L)
	{
		// o is declared outside the try so the catch can hand it to toluaL_exception together with
		// the nil-index message.
		object o = null;
		try
		{
			// ToObject does no type check here, unlike CheckObject in the methods above; a nil
			// self gives a null o, and the member access below then throws into the catch.
			o = ToLua.ToObject(L, 1);
			RTHandle cameraColorTargetHandle = ((ScriptableRenderer)o).cameraColorTargetHandle;
			ToLua.PushObject(L, cameraColorTargetHandle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cameraColorTargetHandle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_cameraDepthTargetHandle(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			RTHandle cameraDepthTargetHandle = ((ScriptableRenderer)o).cameraDepthTargetHandle;
			ToLua.PushObject(L, cameraDepthTargetHandle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index cameraDepthTargetHandle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_supportedRenderingFeatures(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ScriptableRenderer.RenderingFeatures supportedRenderingFeatures = ((ScriptableRenderer)o).supportedRenderingFeatures;
			// supportedRenderingFeatures is pushed with PushObject, the same call used for the
			// RTHandle getters.
			ToLua.PushObject(L, supportedRenderingFeatures);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index supportedRenderingFeatures on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_unsupportedGraphicsDeviceTypes(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GraphicsDeviceType[] unsupportedGraphicsDeviceTypes = ((ScriptableRenderer)o).unsupportedGraphicsDeviceTypes;
			// The GraphicsDeviceType array is pushed with the Push overload for arrays.
			ToLua.Push(L, unsupportedGraphicsDeviceTypes);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unsupportedGraphicsDeviceTypes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_supportedRenderingFeatures(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)o;
			// Argument 1 is the renderer, argument 2 the assigned value; a value that is not a
			// RenderingFeatures fails the check and becomes a Lua error.
			ScriptableRenderer.RenderingFeatures supportedRenderingFeatures = (ScriptableRenderer.RenderingFeatures)ToLua.CheckObject<ScriptableRenderer.RenderingFeatures>(L, 2);
			scriptableRenderer.supportedRenderingFeatures = supportedRenderingFeatures;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index supportedRenderingFeatures on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_unsupportedGraphicsDeviceTypes(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ScriptableRenderer scriptableRenderer = (ScriptableRenderer)o;
			// CheckStructArray builds a GraphicsDeviceType array from argument 2, and that array
			// replaces the renderer's whole field; nothing is merged into the old one.
			GraphicsDeviceType[] unsupportedGraphicsDeviceTypes = ToLua.CheckStructArray<GraphicsDeviceType>(L, 2);
			scriptableRenderer.unsupportedGraphicsDeviceTypes = unsupportedGraphicsDeviceTypes;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unsupportedGraphicsDeviceTypes on a nil value");
		}
	}
}

/*
 * Exposes Unity's ScriptableRenderContext struct to Lua through ToLua. Register binds a Lua class
 * whose entries map to the static callbacks below. Each callback reads its arguments off the Lua
 * stack, calls the matching C# member, pushes any results and returns how many it pushed. Members
 * with several overloads pick one by argument count, and when two overloads share a count, by
 * TypeChecker tests on the trailing slots in a fixed order. Instance callbacks work on an unboxed
 * local copy of the struct and hand that copy to ToLua.SetBack for slot 1 after the call, and
 * every exception is turned into a Lua error.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine.Rendering;

/// <summary>
/// Holds only static members: one registration entry point plus one LuaCSFunction per exposed
/// member, and none of them keep state between calls, so each Lua call is handled entirely from
/// what is on the stack at that moment.
/// </summary>
public class UnityEngine_Rendering_ScriptableRenderContextWrap
{
	/// <summary>
	/// Must be called on the LuaState that will host the binding. Every RegFunction call has to sit
	/// between BeginClass and EndClass so that the names attach to this class. Lua-side names match
	/// the C# member names, except New, which maps to the parameterless constructor callback, and
	/// the two metamethod entries at the end.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The null second argument registers the class without a base type.
		L.BeginClass(typeof(UnityEngine.Rendering.ScriptableRenderContext), null);
		L.RegFunction("EmitGeometryForCamera", EmitGeometryForCamera);
		L.RegFunction("BeginRenderPass", BeginRenderPass);
		L.RegFunction("BeginScopedRenderPass", BeginScopedRenderPass);
		L.RegFunction("BeginSubPass", BeginSubPass);
		L.RegFunction("BeginScopedSubPass", BeginScopedSubPass);
		L.RegFunction("EndSubPass", EndSubPass);
		L.RegFunction("EndRenderPass", EndRenderPass);
		L.RegFunction("Submit", Submit);
		L.RegFunction("SubmitForRenderPassValidation", SubmitForRenderPassValidation);
		L.RegFunction("DrawRenderers", DrawRenderers);
		L.RegFunction("DrawShadows", DrawShadows);
		L.RegFunction("ExecuteCommandBuffer", ExecuteCommandBuffer);
		L.RegFunction("ExecuteCommandBufferAsync", ExecuteCommandBufferAsync);
		L.RegFunction("SetupCameraProperties", SetupCameraProperties);
		L.RegFunction("StereoEndRender", StereoEndRender);
		L.RegFunction("StartMultiEye", StartMultiEye);
		L.RegFunction("StopMultiEye", StopMultiEye);
		L.RegFunction("DrawSkybox", DrawSkybox);
		L.RegFunction("InvokeOnRenderObjectCallback", InvokeOnRenderObjectCallback);
		L.RegFunction("DrawGizmos", DrawGizmos);
		L.RegFunction("DrawWireOverlay", DrawWireOverlay);
		L.RegFunction("DrawUIOverlay", DrawUIOverlay);
		L.RegFunction("Cull", Cull);
		L.RegFunction("Equals", Equals);
		L.RegFunction("GetHashCode", GetHashCode);
		L.RegFunction("CreateRendererList", CreateRendererList);
		L.RegFunction("CreateShadowRendererList", CreateShadowRendererList);
		L.RegFunction("CreateSkyboxRendererList", CreateSkyboxRendererList);
		L.RegFunction("PrepareRendererListsAsync", PrepareRendererListsAsync);
		L.RegFunction("QueryRendererListStatus", QueryRendererListStatus);
		// New builds a default-initialised context; the callback behind it reads nothing from the
		// stack.
		L.RegFunction("New", _CreateUnityEngine_Rendering_ScriptableRenderContext);
		// Binding __eq lets Lua's == operator between two wrapped contexts run the C# equality
		// operator through op_Equality below.
		L.RegFunction("__eq", op_Equality);
		// __tostring reuses ToLua's shared string conversion rather than a callback defined in
		// this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// Backs Lua's New. It does not check the argument count and ignores any arguments, pushes one
	/// default ScriptableRenderContext, and returns 1 so Lua sees exactly that value as the result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_Rendering_ScriptableRenderContext(IntPtr L)
	{
		ToLua.PushValue(L, new UnityEngine.Rendering.ScriptableRenderContext());
		return 1;
	}

    /// <summary>
    /// Wraps a static C# method, so the Lua call passes only the camera: no context is read from
    /// slot 1 and nothing is written back afterwards.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EmitGeometryForCamera(IntPtr L)
	{
		try
		{
			// Rejects any argument count other than one before reading the stack, so a call that
			// also passes a context fails here.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error if slot 1 does not hold a Camera; the cast then only
			// restores the static type.
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckObject(L, 1, typeof(UnityEngine.Camera));
			UnityEngine.Rendering.ScriptableRenderContext.EmitGeometryForCamera(arg0);
			// Zero results: the C# method returns nothing.
			return 0;
		}
		catch (Exception e)
		{
			// Converts the C# exception into a Lua error for the caller, so it does not propagate
			// out of the native callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Chooses among four C# overloads. Five slots give three numbers and an attachment array. Six
    /// slots give three numbers plus either (number, array) or (array, number), told apart by type
    /// tests. Seven slots give four numbers, an array and a final number. Any other count, or a
    /// six-slot call matching neither type pair, raises the invalid-arguments error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int BeginRenderPass(IntPtr L)
    {
        try
        {
            // lua_gettop counts every argument including the context in slot 1, so each count
            // below is one more than the C# parameter count.
            int count = LuaDLL.lua_gettop(L);

            // No type test is needed at five slots because only one overload has this count; a
            // wrong type in any slot fails inside the checking reads instead.
            if (count == 5)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                // Numbers come from Lua as doubles and the cast truncates them toward zero, so
                // passing 1919.7 gives 1919.
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
                // Check reads the attachment array and raises a Lua error if slot 5 is not one.
                Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg4 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>>.Check(L, 5);
                arg0.BeginRenderPass(arg1, arg2, arg3, arg4);
                // arg0 is an unboxed local copy of the struct, so it is handed to SetBack for slot
                // 1 after the call and the Lua-held value can carry any state the call changed.
                ToLua.SetBack(L, 1, arg0);
                // Zero results: BeginRenderPass returns nothing.
                return 0;
            }
            else if (count == 6 && TypeChecker.CheckTypes<int, Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>>(L, 5))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
                // The unchecked lua_tonumber and To are enough here because CheckTypes has already
                // confirmed the types of slots 5 and 6.
                int arg4 = (int)LuaDLL.lua_tonumber(L, 5);
                Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg5 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>>.To(L, 6);
                arg0.BeginRenderPass(arg1, arg2, arg3, arg4, arg5);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 6 && TypeChecker.CheckTypes<Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>, int>(L, 5))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
                Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg4 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>>.To(L, 5);
                int arg5 = (int)LuaDLL.lua_tonumber(L, 6);
                arg0.BeginRenderPass(arg1, arg2, arg3, arg4, arg5);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 7)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
                int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
                Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg5 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>>.Check(L, 6);
                int arg6 = (int)LuaDLL.luaL_checknumber(L, 7);
                arg0.BeginRenderPass(arg1, arg2, arg3, arg4, arg5, arg6);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }

            // Reached when no branch matched; the message names the C# method so the Lua error
            // points at the failed binding.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.BeginRenderPass");
        }
        catch (Exception e)
        {
            // Any exception from the reads or from the render-pass call ends up here and surfaces
            // in Lua as an error.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same argument shapes as the five-slot BeginRenderPass form, optionally followed by one more
    /// number, but only two overloads exist, so the slot count alone decides. Unlike
    /// BeginRenderPass it returns the ScopedRenderPass object to Lua as one result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginScopedRenderPass(IntPtr L)
	{
		try
		{
            int count = LuaDLL.lua_gettop(L);

            // Five slots: context, three numbers and the attachment array.
            if (count == 5)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
                Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg4 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>>.Check(L, 5);
                UnityEngine.Rendering.ScopedRenderPass o = arg0.BeginScopedRenderPass(arg1, arg2, arg3, arg4);
                // The returned ScopedRenderPass is pushed so the Lua caller receives it; the
                // return of 1 tells Lua to take one value.
                ToLua.PushValue(L, o);
                // The context copy is handed back to slot 1 after the call, just as in the
                // non-scoped wrapper.
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 6)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
                Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor> arg4 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.AttachmentDescriptor>>.Check(L, 5);
                int arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
                UnityEngine.Rendering.ScopedRenderPass o = arg0.BeginScopedRenderPass(arg1, arg2, arg3, arg4, arg5);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }

            // Counts other than 5 or 6 end here with the invalid-arguments error.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.BeginScopedRenderPass");
        }
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
    }

    /// <summary>
    /// Every overload starts with an int NativeArray in slot 2. Two slots: that array alone. Three
    /// slots: slot 3 is a second int array or a bool. Four slots: slots 3 and 4 are (array, bool)
    /// or (bool, bool). Five slots: two arrays and two bools. Nothing is returned to Lua.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int BeginSubPass(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Two slots: context and one int array, no further type test required.
            if (count == 2)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                arg0.BeginSubPass(arg1);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 3 && TypeChecker.CheckTypes<Unity.Collections.NativeArray<int>>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                // To is used without checking because CheckTypes has just confirmed slot 3 holds
                // an int array.
                Unity.Collections.NativeArray<int> arg2 = StackTraits<Unity.Collections.NativeArray<int>>.To(L, 3);
                arg0.BeginSubPass(arg1, arg2);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 3 && TypeChecker.CheckTypes<bool>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                // lua_toboolean reads a value already confirmed to be a bool, so Lua's truthiness
                // rules for other types do not come into play.
                bool arg2 = LuaDLL.lua_toboolean(L, 3);
                arg0.BeginSubPass(arg1, arg2);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 4 && TypeChecker.CheckTypes<Unity.Collections.NativeArray<int>, bool>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                Unity.Collections.NativeArray<int> arg2 = StackTraits<Unity.Collections.NativeArray<int>>.To(L, 3);
                bool arg3 = LuaDLL.lua_toboolean(L, 4);
                arg0.BeginSubPass(arg1, arg2, arg3);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 4 && TypeChecker.CheckTypes<bool, bool>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                bool arg2 = LuaDLL.lua_toboolean(L, 3);
                bool arg3 = LuaDLL.lua_toboolean(L, 4);
                arg0.BeginSubPass(arg1, arg2, arg3);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 5)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                Unity.Collections.NativeArray<int> arg2 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
                arg0.BeginSubPass(arg1, arg2, arg3, arg4);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }

            // Reached for counts outside 2 to 5, or for three- and four-slot calls whose trailing
            // types match none of the tested combinations.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.BeginSubPass");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Mirrors BeginSubPass branch for branch, with the same slot counts and type tests in the same
    /// order, but each branch pushes the returned ScopedSubPass, so every successful call gives Lua
    /// one result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BeginScopedSubPass(IntPtr L)
	{
		try
		{
            int count = LuaDLL.lua_gettop(L);

            // Two slots: context and one int array.
            if (count == 2)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                UnityEngine.Rendering.ScopedSubPass o = arg0.BeginScopedSubPass(arg1);
                // The ScopedSubPass is pushed before returning, and the return of 1 tells Lua to
                // take that one value.
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 3 && TypeChecker.CheckTypes<Unity.Collections.NativeArray<int>>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                Unity.Collections.NativeArray<int> arg2 = StackTraits<Unity.Collections.NativeArray<int>>.To(L, 3);
                UnityEngine.Rendering.ScopedSubPass o = arg0.BeginScopedSubPass(arg1, arg2);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 3 && TypeChecker.CheckTypes<bool>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                bool arg2 = LuaDLL.lua_toboolean(L, 3);
                UnityEngine.Rendering.ScopedSubPass o = arg0.BeginScopedSubPass(arg1, arg2);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 4 && TypeChecker.CheckTypes<Unity.Collections.NativeArray<int>, bool>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                Unity.Collections.NativeArray<int> arg2 = StackTraits<Unity.Collections.NativeArray<int>>.To(L, 3);
                bool arg3 = LuaDLL.lua_toboolean(L, 4);
                UnityEngine.Rendering.ScopedSubPass o = arg0.BeginScopedSubPass(arg1, arg2, arg3);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 4 && TypeChecker.CheckTypes<bool, bool>(L, 3))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                bool arg2 = LuaDLL.lua_toboolean(L, 3);
                bool arg3 = LuaDLL.lua_toboolean(L, 4);
                UnityEngine.Rendering.ScopedSubPass o = arg0.BeginScopedSubPass(arg1, arg2, arg3);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 5)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                Unity.Collections.NativeArray<int> arg1 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 2);
                Unity.Collections.NativeArray<int> arg2 = StackTraits<Unity.Collections.NativeArray<int>>.Check(L, 3);
                bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
                bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
                UnityEngine.Rendering.ScopedSubPass o = arg0.BeginScopedSubPass(arg1, arg2, arg3, arg4);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }

            // Reached when no branch matched; the message names the scoped variant.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.BeginScopedSubPass");
        }
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Takes only the context and returns nothing. The copy is still handed back to slot 1 after
    /// the call, like every other instance wrapper here.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EndSubPass(IntPtr L)
    {
        try
        {
            // Exactly one argument, the context, is accepted.
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            arg0.EndSubPass();
            ToLua.SetBack(L, 1, arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes only the context and returns nothing; the copy goes back to slot 1 after the call.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int EndRenderPass(IntPtr L)
    {
        try
        {
            // Exactly one argument, the context, is accepted.
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            arg0.EndRenderPass();
            ToLua.SetBack(L, 1, arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes only the context and returns nothing; as with the other instance wrappers the copy is
    /// handed back to slot 1 afterwards.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Submit(IntPtr L)
	{
		try
		{
			// Extra arguments are rejected rather than ignored.
			ToLua.CheckArgsCount(L, 1);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
			arg0.Submit();
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Takes only the context and returns the C# bool to Lua as one boolean result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SubmitForRenderPassValidation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
			bool o = arg0.SubmitForRenderPassValidation();
			// The bool is pushed as a native Lua boolean, not a boxed object.
			LuaDLL.lua_pushboolean(L, o);
            ToLua.SetBack(L, 1, arg0);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// The settings parameters are passed by ref in C#, so their values after the call are pushed
    /// back as extra results. Lua gets drawing and filtering settings, plus the render-state block
    /// in the five-slot form. The accepted counts are 4, 5, 6 and 8; any other count, including 7,
    /// raises the invalid-arguments error. CullingResults goes in by value and is never returned.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int DrawRenderers(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // Four slots: context, culling results, drawing settings, filtering settings, each
            // read with a checking call.
            if (count == 4)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Rendering.CullingResults arg1 = StackTraits<UnityEngine.Rendering.CullingResults>.Check(L, 2);
                UnityEngine.Rendering.DrawingSettings arg2 = StackTraits<UnityEngine.Rendering.DrawingSettings>.Check(L, 3);
                UnityEngine.Rendering.FilteringSettings arg3 = StackTraits<UnityEngine.Rendering.FilteringSettings>.Check(L, 4);
                // Both settings structs are locals passed by ref, so any change the call makes
                // lands in arg2 and arg3, not in the Lua values that were passed in.
                arg0.DrawRenderers(arg1, ref arg2, ref arg3);
                // The updated copies are pushed in parameter order, so a four-argument Lua call
                // gets back two values: drawing settings first, filtering settings second.
                ToLua.PushValue(L, arg2);
                ToLua.PushValue(L, arg3);
                ToLua.SetBack(L, 1, arg0);
                return 2;
            }
            else if (count == 5)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Rendering.CullingResults arg1 = StackTraits<UnityEngine.Rendering.CullingResults>.Check(L, 2);
                UnityEngine.Rendering.DrawingSettings arg2 = StackTraits<UnityEngine.Rendering.DrawingSettings>.Check(L, 3);
                UnityEngine.Rendering.FilteringSettings arg3 = StackTraits<UnityEngine.Rendering.FilteringSettings>.Check(L, 4);
                UnityEngine.Rendering.RenderStateBlock arg4 = StackTraits<UnityEngine.Rendering.RenderStateBlock>.Check(L, 5);
                arg0.DrawRenderers(arg1, ref arg2, ref arg3, ref arg4);
                ToLua.PushValue(L, arg2);
                ToLua.PushValue(L, arg3);
                ToLua.PushValue(L, arg4);
                ToLua.SetBack(L, 1, arg0);
                return 3;
            }
            else if (count == 6)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Rendering.CullingResults arg1 = StackTraits<UnityEngine.Rendering.CullingResults>.Check(L, 2);
                UnityEngine.Rendering.DrawingSettings arg2 = StackTraits<UnityEngine.Rendering.DrawingSettings>.Check(L, 3);
                UnityEngine.Rendering.FilteringSettings arg3 = StackTraits<UnityEngine.Rendering.FilteringSettings>.Check(L, 4);
                Unity.Collections.NativeArray<UnityEngine.Rendering.ShaderTagId> arg4 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.ShaderTagId>>.Check(L, 5);
                Unity.Collections.NativeArray<UnityEngine.Rendering.RenderStateBlock> arg5 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.RenderStateBlock>>.Check(L, 6);
                arg0.DrawRenderers(arg1, ref arg2, ref arg3, arg4, arg5);
                ToLua.PushValue(L, arg2);
                ToLua.PushValue(L, arg3);
                ToLua.SetBack(L, 1, arg0);
                return 2;
            }
            else if (count == 8)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Rendering.CullingResults arg1 = StackTraits<UnityEngine.Rendering.CullingResults>.Check(L, 2);
                UnityEngine.Rendering.DrawingSettings arg2 = StackTraits<UnityEngine.Rendering.DrawingSettings>.Check(L, 3);
                UnityEngine.Rendering.FilteringSettings arg3 = StackTraits<UnityEngine.Rendering.FilteringSettings>.Check(L, 4);
                UnityEngine.Rendering.ShaderTagId arg4 = StackTraits<UnityEngine.Rendering.ShaderTagId>.Check(L, 5);
                bool arg5 = LuaDLL.luaL_checkboolean(L, 6);
                Unity.Collections.NativeArray<UnityEngine.Rendering.ShaderTagId> arg6 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.ShaderTagId>>.Check(L, 7);
                Unity.Collections.NativeArray<UnityEngine.Rendering.RenderStateBlock> arg7 = StackTraits<Unity.Collections.NativeArray<UnityEngine.Rendering.RenderStateBlock>>.Check(L, 8);
                arg0.DrawRenderers(arg1, ref arg2, ref arg3, arg4, arg5, arg6, arg7);
                ToLua.PushValue(L, arg2);
                ToLua.PushValue(L, arg3);
                ToLua.SetBack(L, 1, arg0);
                return 2;
            }

            // Reached for counts other than 4, 5, 6 or 8.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.DrawRenderers");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// The shadow settings are passed by ref, so the wrapper returns their value after the call as
    /// the single Lua result, and the Lua caller has to take that returned value to see any change.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int DrawShadows(IntPtr L)
    {
        try
        {
            // Exactly two arguments: the context and the shadow drawing settings.
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Rendering.ShadowDrawingSettings arg1 = StackTraits<UnityEngine.Rendering.ShadowDrawingSettings>.Check(L, 2);
            arg0.DrawShadows(ref arg1);
            // Pushes the post-call copy of the settings; the value originally in slot 2 is left as
            // it was.
            ToLua.PushValue(L, arg1);
            ToLua.SetBack(L, 1, arg0);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes the context and a CommandBuffer and returns nothing. The buffer is a class, so it is
    /// fetched with the generic CheckObject overload rather than StackTraits.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ExecuteCommandBuffer(IntPtr L)
	{
		try
		{
			// Exactly two arguments; a missing buffer is rejected by this count check before any
			// read.
			ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Rendering.CommandBuffer arg1 = (UnityEngine.Rendering.CommandBuffer)ToLua.CheckObject<UnityEngine.Rendering.CommandBuffer>(L, 2);
			arg0.ExecuteCommandBuffer(arg1);
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Takes the context, a CommandBuffer and a ComputeQueueType and returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ExecuteCommandBufferAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Rendering.CommandBuffer arg1 = (UnityEngine.Rendering.CommandBuffer)ToLua.CheckObject<UnityEngine.Rendering.CommandBuffer>(L, 2);
            // The enum arrives as a boxed object; CheckObject verifies its type and the cast
            // unboxes it.
            UnityEngine.Rendering.ComputeQueueType arg2 = (UnityEngine.Rendering.ComputeQueueType)ToLua.CheckObject(L, 3, typeof(UnityEngine.Rendering.ComputeQueueType));
			arg0.ExecuteCommandBufferAsync(arg1, arg2);
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Accepts two, three or four slots. With two, the camera alone is given and false is passed
    /// for the C# bool parameter explicitly. With three, that bool is read from Lua. With four, an
    /// int follows the bool.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int SetupCameraProperties(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                // The false is written out here, so a two-argument Lua call always passes false
                // for that parameter.
                arg0.SetupCameraProperties(arg1, false);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 3)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                // luaL_checkboolean raises a Lua error if slot 3 is not a boolean, rather than
                // applying truthiness.
                bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
                arg0.SetupCameraProperties(arg1, arg2);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 4)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
                // The number is truncated to int by the cast, as in the other numeric reads in
                // this file.
                int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
                arg0.SetupCameraProperties(arg1, arg2, arg3);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }

            // Counts outside 2 to 4 raise the invalid-arguments error.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.SetupCameraProperties");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Accepts a camera alone, a camera and an int, or a camera, an int and a bool, chosen purely
    /// by slot count 2, 3 or 4. Returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StereoEndRender(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
				arg0.StereoEndRender(arg1);
                ToLua.SetBack(L, 1, arg0);
				return 0;
			}
			else if (count == 3)
			{
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
				// Read as a double and truncated to int by the cast.
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				arg0.StereoEndRender(arg1, arg2);
                ToLua.SetBack(L, 1, arg0);
				return 0;
			}
			else if (count == 4)
			{
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				// Must be a real boolean; any other type raises a Lua error.
				bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
				arg0.StereoEndRender(arg1, arg2, arg3);
                ToLua.SetBack(L, 1, arg0);
				return 0;
			}

			// Counts outside 2 to 4 end here.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.StereoEndRender");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
    }

    /// <summary>
    /// Accepts a camera alone or a camera plus an int, chosen by slot count 2 or 3, and returns
    /// nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int StartMultiEye(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                arg0.StartMultiEye(arg1);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }
            else if (count == 3)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                // Read as a double and truncated to int by the cast.
                int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
                arg0.StartMultiEye(arg1, arg2);
                ToLua.SetBack(L, 1, arg0);
                return 0;
            }

            // Counts other than 2 or 3 end here.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.StartMultiEye");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes the context and a camera and returns nothing; the context copy is handed back to slot
    /// 1 afterwards.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopMultiEye(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			arg0.StopMultiEye(arg1);
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Takes the context and a camera and returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int DrawSkybox(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
            arg0.DrawSkybox(arg1);
            ToLua.SetBack(L, 1, arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes only the context and returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int InvokeOnRenderObjectCallback(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
			arg0.InvokeOnRenderObjectCallback();
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Takes the context, a camera and a GizmoSubset value and returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DrawGizmos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
            // The GizmoSubset enum is fetched as a boxed object, type-checked by CheckObject and
            // unboxed by the cast.
            UnityEngine.Rendering.GizmoSubset arg2 = (UnityEngine.Rendering.GizmoSubset)ToLua.CheckObject(L, 3, typeof(UnityEngine.Rendering.GizmoSubset));
			arg0.DrawGizmos(arg1, arg2);
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Takes the context and a camera and returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DrawWireOverlay(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			arg0.DrawWireOverlay(arg1);
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Takes the context and a camera and returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DrawUIOverlay(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			arg0.DrawUIOverlay(arg1);
            ToLua.SetBack(L, 1, arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
    }

    /// <summary>
    /// The culling parameters are passed by ref, so two values come back to Lua: the CullingResults
    /// first, then the parameters as they stand after the call.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int Cull(IntPtr L)
    {
        try
        {
            // Exactly two arguments: the context and the culling parameters.
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Rendering.ScriptableCullingParameters arg1 = StackTraits<UnityEngine.Rendering.ScriptableCullingParameters>.Check(L, 2);
            UnityEngine.Rendering.CullingResults o = arg0.Cull(ref arg1);
            // The CullingResults is pushed first so it is the first Lua return value; the updated
            // parameters follow as the second.
            ToLua.PushValue(L, o);
            ToLua.PushValue(L, arg1);
            ToLua.SetBack(L, 1, arg0);
            return 2;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Two overloads share two slots: the typed ScriptableRenderContext test runs first so a
    /// context argument reaches the typed Equals, and only otherwise the System.Object form is
    /// tried. One boolean is returned.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Equals(IntPtr L)
	{
		try
		{
            int count = LuaDLL.lua_gettop(L);

            if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Rendering.ScriptableRenderContext>(L, 2))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                // To is enough here because CheckTypes has already confirmed slot 2 holds a
                // context.
                UnityEngine.Rendering.ScriptableRenderContext arg1 = StackTraits<UnityEngine.Rendering.ScriptableRenderContext>.To(L, 2);
                bool o = arg0.Equals(arg1);
                LuaDLL.lua_pushboolean(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 2 && TypeChecker.CheckTypes<System.Object>(L, 2))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
				// ToVarObject converts whatever slot 2 holds into a C# object for the object-typed
				// Equals.
				System.Object arg1 = ToLua.ToVarObject(L, 2);
				bool o = arg0.Equals(arg1);
				LuaDLL.lua_pushboolean(L, o);
                ToLua.SetBack(L, 1, arg0);
				return 1;
			}

			// Reached for any count other than 2, or when slot 2 passes neither type test.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.Equals");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Returns the C# hash code to Lua as one integer result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHashCode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
			int o = arg0.GetHashCode();
			// Pushed with lua_pushinteger so Lua receives an integer rather than a float.
			LuaDLL.lua_pushinteger(L, o);
            ToLua.SetBack(L, 1, arg0);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    /// <summary>
    /// Backs the __eq metamethod registered above. Both operands are read with To, without a
    /// checking call, and neither is written back because the == operator does not change them. One
    /// boolean result is returned.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Exactly two operands are accepted.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Rendering.ScriptableRenderContext arg0 = StackTraits<UnityEngine.Rendering.ScriptableRenderContext>.To(L, 1);
			UnityEngine.Rendering.ScriptableRenderContext arg1 = StackTraits<UnityEngine.Rendering.ScriptableRenderContext>.To(L, 2);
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
    /// Both overloads take two slots, so the type of slot 2 decides. A RendererListDesc is passed
    /// by value and gives one result, the RendererList. A RendererListParams is passed by ref and
    /// gives two results: the list, then the parameters after the call.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateRendererList(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            // The RendererListDesc test runs first; a slot 2 that fails it is then tested as
            // RendererListParams.
            if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Rendering.RendererUtils.RendererListDesc>(L, 2))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Rendering.RendererUtils.RendererListDesc arg1 = StackTraits<UnityEngine.Rendering.RendererUtils.RendererListDesc>.To(L, 2);
                UnityEngine.Rendering.RendererList o = arg0.CreateRendererList(arg1);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Rendering.RendererListParams>(L, 2))
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Rendering.RendererListParams arg1 = StackTraits<UnityEngine.Rendering.RendererListParams>.To(L, 2);
                UnityEngine.Rendering.RendererList o = arg0.CreateRendererList(ref arg1);
                ToLua.PushValue(L, o);
                // Pushes the post-call copy of the by-ref parameters as the second result.
                ToLua.PushValue(L, arg1);
                ToLua.SetBack(L, 1, arg0);
                return 2;
            }

            // Reached when the count is not 2 or slot 2 matches neither parameter type.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.CreateRendererList");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// The shadow settings are passed by ref, so Lua gets two results: the new RendererList, then
    /// the settings as they stand after the call.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateShadowRendererList(IntPtr L)
    {
        try
        {
            // Exactly two arguments: the context and the shadow settings.
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            UnityEngine.Rendering.ShadowDrawingSettings arg1 = StackTraits<UnityEngine.Rendering.ShadowDrawingSettings>.Check(L, 2);
            UnityEngine.Rendering.RendererList o = arg0.CreateShadowRendererList(ref arg1);
            ToLua.PushValue(L, o);
            ToLua.PushValue(L, arg1);
            ToLua.SetBack(L, 1, arg0);
            return 2;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Chooses by slot count only. Two slots give the camera alone, four add two matrices, and six
    /// add four matrices. Each form returns one RendererList. Counts 3 and 5 are not accepted and
    /// raise the invalid-arguments error.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int CreateSkyboxRendererList(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                UnityEngine.Rendering.RendererList o = arg0.CreateSkyboxRendererList(arg1);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 4)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                // Each matrix is read with a checking call, so a non-matrix in any of these slots
                // raises a Lua error.
                UnityEngine.Matrix4x4 arg2 = StackTraits<UnityEngine.Matrix4x4>.Check(L, 3);
                UnityEngine.Matrix4x4 arg3 = StackTraits<UnityEngine.Matrix4x4>.Check(L, 4);
                UnityEngine.Rendering.RendererList o = arg0.CreateSkyboxRendererList(arg1, arg2, arg3);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }
            else if (count == 6)
            {
                UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
                UnityEngine.Camera arg1 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
                UnityEngine.Matrix4x4 arg2 = StackTraits<UnityEngine.Matrix4x4>.Check(L, 3);
                UnityEngine.Matrix4x4 arg3 = StackTraits<UnityEngine.Matrix4x4>.Check(L, 4);
                UnityEngine.Matrix4x4 arg4 = StackTraits<UnityEngine.Matrix4x4>.Check(L, 5);
                UnityEngine.Matrix4x4 arg5 = StackTraits<UnityEngine.Matrix4x4>.Check(L, 6);
                UnityEngine.Rendering.RendererList o = arg0.CreateSkyboxRendererList(arg1, arg2, arg3, arg4, arg5);
                ToLua.PushValue(L, o);
                ToLua.SetBack(L, 1, arg0);
                return 1;
            }

            // Counts other than 2, 4 or 6 end here.
            return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Rendering.ScriptableRenderContext.CreateSkyboxRendererList");
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes the context and a C# List of RendererList and returns nothing. The list argument is
    /// checked against the exact List&lt;RendererList&gt; type through CheckObject.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int PrepareRendererListsAsync(IntPtr L)
    {
        try
        {
            // Exactly two arguments: the context and the list.
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            List<UnityEngine.Rendering.RendererList> arg1 = (List<UnityEngine.Rendering.RendererList>)ToLua.CheckObject(L, 2, typeof(List<UnityEngine.Rendering.RendererList>));
            arg0.PrepareRendererListsAsync(arg1);
            ToLua.SetBack(L, 1, arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Takes the context and a RendererList and returns the RendererListStatus enum to Lua as one
    /// result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int QueryRendererListStatus(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Rendering.ScriptableRenderContext arg0 = (UnityEngine.Rendering.ScriptableRenderContext)ToLua.CheckObject(L, 1, typeof(UnityEngine.Rendering.ScriptableRenderContext));
            // The RendererList is read with a checking call, so a wrong type in slot 2 raises a
            // Lua error.
            UnityEngine.Rendering.RendererList arg1 = StackTraits<UnityEngine.Rendering.RendererList>.Check(L, 2);
            UnityEngine.Rendering.RendererListStatus o = arg0.QueryRendererListStatus(arg1);
            // The enum result is pushed with ToLua.Push rather than the PushValue used for the
            // struct results elsewhere in this file.
            ToLua.Push(L, o);
            ToLua.SetBack(L, 1, arg0);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}

/*
 * Exposes UnityEngine.LineRenderer to Lua through LuaInterface. Register fills a Lua class table
 * whose names map to static callbacks here, and each callback receives only the raw Lua state
 * pointer. Most callbacks find the LineRenderer in stack slot 1 and their arguments in the slots
 * after it. Each converts those values to C# types, calls the LineRenderer member or a DG.Tweening
 * shortcut extension, pushes any result, and returns how many values it pushed. When several
 * overloads share one Lua name, the argument count picks one, and where counts tie, runtime type
 * tests run in a fixed order; every callback catches exceptions and reports them through
 * toluaL_exception.
 */
using System;
using UnityEngine;

using System.CodeDom.Compiler;

/// <summary>
/// Holds no fields. Calls share nothing but the Lua state passed in and the objects on its stack,
/// so the callbacks can run in any order once Register has run.
/// </summary>
public class UnityEngine_LineRendererWrap
{
	/// <summary>
	/// Must run before any Lua code uses LineRenderer. Every RegFunction and RegVar call sits
	/// between BeginClass and EndClass, and each Lua name is bound to one static callback in this
	/// class.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// UnityEngine.Renderer is passed as the base type. The names below cover LineRenderer's
		// own members, DG.Tweening shortcuts, the constructor and two metamethods.
		L.BeginClass(typeof(UnityEngine.LineRenderer), typeof(UnityEngine.Renderer), null);
		L.RegFunction("SetPosition", new LuaInterface.LuaCSFunction(SetPosition));
		L.RegFunction("GetPosition", new LuaInterface.LuaCSFunction(GetPosition));
		L.RegFunction("Simplify", new LuaInterface.LuaCSFunction(Simplify));
		L.RegFunction("BakeMesh", new LuaInterface.LuaCSFunction(BakeMesh));
		L.RegFunction("SetPositions", new LuaInterface.LuaCSFunction(SetPositions));
		// The DO* entries call DG.Tweening.ShortcutExtensions with this renderer as the target.
		// Lua can then pause, rewind, play, kill or complete tweens bound to it, as a C# extension
		// call would.
		L.RegFunction("DOTogglePause", new LuaInterface.LuaCSFunction(DOTogglePause));
		L.RegFunction("DOSmoothRewind", new LuaInterface.LuaCSFunction(DOSmoothRewind));
		L.RegFunction("DORewind", new LuaInterface.LuaCSFunction(DORewind));
		L.RegFunction("DORestart", new LuaInterface.LuaCSFunction(DORestart));
		L.RegFunction("DOPlayForward", new LuaInterface.LuaCSFunction(DOPlayForward));
		L.RegFunction("DOPlayBackwards", new LuaInterface.LuaCSFunction(DOPlayBackwards));
		L.RegFunction("DOPlay", new LuaInterface.LuaCSFunction(DOPlay));
		L.RegFunction("DOPause", new LuaInterface.LuaCSFunction(DOPause));
		L.RegFunction("DOGoto", new LuaInterface.LuaCSFunction(DOGoto));
		L.RegFunction("DOFlip", new LuaInterface.LuaCSFunction(DOFlip));
		L.RegFunction("DOKill", new LuaInterface.LuaCSFunction(DOKill));
		L.RegFunction("DOComplete", new LuaInterface.LuaCSFunction(DOComplete));
		L.RegFunction("DOColor", new LuaInterface.LuaCSFunction(DOColor));
		// New is the Lua-side constructor, and it accepts no arguments.
		L.RegFunction("New", _CreateUnityEngine_LineRenderer);
		// __eq is the Lua metamethod behind ==, so comparing two wrapped renderers in Lua runs
		// op_Equality. __tostring uses the shared ToLua helper instead of a local method.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter for one property. Reading lr.startWidth in Lua
		// runs get_startWidth with the object in slot 1, and assigning it runs set_startWidth with
		// the new value in slot 2.
		L.RegVar("startWidth", get_startWidth, set_startWidth);
		L.RegVar("endWidth", get_endWidth, set_endWidth);
		L.RegVar("widthMultiplier", get_widthMultiplier, set_widthMultiplier);
		L.RegVar("numCornerVertices", get_numCornerVertices, set_numCornerVertices);
		L.RegVar("numCapVertices", get_numCapVertices, set_numCapVertices);
		L.RegVar("useWorldSpace", get_useWorldSpace, set_useWorldSpace);
		L.RegVar("loop", get_loop, set_loop);
		L.RegVar("startColor", get_startColor, set_startColor);
		L.RegVar("endColor", get_endColor, set_endColor);
		L.RegVar("positionCount", get_positionCount, set_positionCount);
		L.RegVar("textureScale", get_textureScale, set_textureScale);
		L.RegVar("shadowBias", get_shadowBias, set_shadowBias);
		L.RegVar("generateLightingData", get_generateLightingData, set_generateLightingData);
		L.RegVar("textureMode", get_textureMode, set_textureMode);
		L.RegVar("alignment", get_alignment, set_alignment);
		L.RegVar("maskInteraction", get_maskInteraction, set_maskInteraction);
		L.RegVar("widthCurve", get_widthCurve, set_widthCurve);
		L.RegVar("colorGradient", get_colorGradient, set_colorGradient);
		// Closes the class opened by BeginClass; the two calls must stay paired around all
		// registrations above.
		L.EndClass();
	}

	/// <summary>
	/// Constructor callback behind LineRenderer.New. Like every callback here, it returns the count
	/// of values left on the Lua stack for the caller, 1 here for the new object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateUnityEngine_LineRenderer(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed. Only the parameterless form is
			// supported, so New() succeeds and New(x) raises a Lua error naming the method.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				var gen_ret = new UnityEngine.LineRenderer();
				LuaInterface.ToLua.PushSealed<UnityEngine.LineRenderer>(L, gen_ret);
				return 1;
			}
			else
			{
				// luaL_throw raises the Lua error, and its int result is returned so the method
				// still meets the callback signature.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.LineRenderer.New");
			}
		}
		catch (Exception gen_e)
		{
			// A C# exception from the constructor or the push is turned into a Lua error instead
			// of leaving the callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Lua form lr:SetPosition(index, vec3), which is three stack values counting the receiver. It
	/// pushes nothing and returns 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPosition(System.IntPtr L)
	{
		try
		{
			// Exactly three values are required, so a missing or extra argument fails before any
			// conversion.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// CheckObject tests slot 1 against LineRenderer before the explicit cast.
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			// The Lua number is a double, and the int cast truncates it toward zero: 2.9 becomes 2
			// and -0.5 becomes 0. No offset is added, so Lua callers use LineRenderer's own index
			// numbering, where the first point is 0, not Lua's usual 1.
			int _index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// ToVector3 reads slot 3 without a separate type test in this method.
			UnityEngine.Vector3 _pos = LuaInterface.ToLua.ToVector3(L, 3);
			gen_to_be_invoked.SetPosition(_index, _pos);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Lua form lr:GetPosition(index). Two stack values go in and one Vector3 comes out.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetPosition(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			// Truncates like SetPosition, so 1.0 and 1.9 both read position 1.
			int _index = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector3 gen_ret = gen_to_be_invoked.GetPosition(_index);
			// Vector3 is a struct, so the pushed value is a copy. Changing it in Lua does not move
			// the point; write it back through SetPosition.
			LuaInterface.ToLua.Push(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Lua form lr:Simplify(tolerance), exactly two stack values, with no result pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Simplify(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			// The double narrows to the nearest float, so 0.1 arrives as about 0.100000001.
			float tolerance = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			
			gen_to_be_invoked.Simplify( tolerance );
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Chooses among four BakeMesh call shapes. The argument count (receiver included) decides
	/// first, and for three values the type of the third decides.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int BakeMesh(System.IntPtr L)
	{
		try
		{
			int gen_param_count = LuaInterface.LuaDLL.lua_gettop(L);
            
			// Two values, receiver and mesh, with useTransform defaulting to false. The caller
			// already holds the mesh, so nothing is pushed back.
			if(gen_param_count == 2)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				// CheckMesh validates slot 2 as a Mesh in every branch.
				UnityEngine.Mesh mesh = LuaInterface.ToLua.CheckMesh(L, 2);
				
				gen_to_be_invoked.BakeMesh( mesh, false );
				return 0;
			}
			else if(gen_param_count == 3&& LuaInterface.TypeChecker.CheckTypes<bool>(L, 3))
			{
				// Three values with a boolean third. The boolean test runs before the Camera test,
				// so lr:BakeMesh(mesh, true) lands in this branch.
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				UnityEngine.Mesh mesh = LuaInterface.ToLua.CheckMesh(L, 2);
					// lua_toboolean is enough because CheckTypes<bool> has already confirmed slot
					// 3 is a boolean.
					bool useTransform = LuaInterface.LuaDLL.lua_toboolean(L, 3);
				
				gen_to_be_invoked.BakeMesh( mesh, useTransform );
				return 0;
			}
			else if(gen_param_count == 3&& LuaInterface.TypeChecker.CheckTypes<UnityEngine.Camera>(L, 3))
			{
				// Three values with a Camera third, with useTransform again defaulting to false. A
				// third value that is neither boolean nor Camera matches no branch and reaches the
				// throw below.
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				UnityEngine.Mesh mesh = LuaInterface.ToLua.CheckMesh(L, 2);
					// ToObject without a type argument is enough because CheckTypes<Camera>
					// already matched slot 3.
					UnityEngine.Camera camera = (UnityEngine.Camera)LuaInterface.ToLua.ToObject(L, 3);
				
				gen_to_be_invoked.BakeMesh( mesh, camera, false );
				return 0;
			}
			else if(gen_param_count == 4)
			{
				// Four values, with no type test up front. A wrong camera or flag is caught by
				// CheckObject or luaL_checkboolean instead, and the callback ends with a Lua
				// error.
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				UnityEngine.Mesh mesh = LuaInterface.ToLua.CheckMesh(L, 2);
					UnityEngine.Camera camera = (UnityEngine.Camera)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.Camera));
					bool useTransform = LuaInterface.LuaDLL.luaL_checkboolean(L, 4);
				
				gen_to_be_invoked.BakeMesh( mesh, camera, useTransform );
				return 0;
			}
			
			// Reached for any count other than 2, 3 or 4, and for three values whose third is
			// neither boolean nor Camera.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.LineRenderer.BakeMesh");
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Takes one position collection after the receiver, and the collection's type picks the
	/// overload.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPositions(System.IntPtr L)
	{
		try
		{
			int gen_param_count = LuaInterface.LuaDLL.lua_gettop(L);
            
			// Type tests run in the order Vector3[], NativeArray, NativeSlice, and the first match
			// wins. Each branch needs exactly two stack values.
			if(gen_param_count == 2&& LuaInterface.TypeChecker.CheckTypes<UnityEngine.Vector3[]>(L, 2))
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				// ToStructArray converts the Lua value in slot 2 into a Vector3[] that
				// LineRenderer receives as is.
				UnityEngine.Vector3[] positions = LuaInterface.ToLua.ToStructArray<UnityEngine.Vector3>(L, 2);
				
				gen_to_be_invoked.SetPositions( positions );
				return 0;
			}
			else if(gen_param_count == 2&& LuaInterface.TypeChecker.CheckTypes<Unity.Collections.NativeArray<UnityEngine.Vector3>>(L, 2))
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				// StackTraits<T>.To reads the native container without a further check, since
				// CheckTypes has matched slot 2.
				Unity.Collections.NativeArray<UnityEngine.Vector3> positions = LuaInterface.StackTraits<Unity.Collections.NativeArray<UnityEngine.Vector3>>.To(L, 2);
				
				gen_to_be_invoked.SetPositions( positions );
				return 0;
			}
			else if(gen_param_count == 2&& LuaInterface.TypeChecker.CheckTypes<Unity.Collections.NativeSlice<UnityEngine.Vector3>>(L, 2))
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				// The same reading path as the NativeArray branch, applied to a NativeSlice.
				Unity.Collections.NativeSlice<UnityEngine.Vector3> positions = LuaInterface.StackTraits<Unity.Collections.NativeSlice<UnityEngine.Vector3>>.To(L, 2);
				
				gen_to_be_invoked.SetPositions( positions );
				return 0;
			}
			
			// Any count other than 2, or a slot-2 value of none of the three types, ends here with
			// a Lua error.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.LineRenderer.SetPositions");
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Lua form lr:DOTogglePause(). It takes only the receiver and pushes the int returned by the
	/// shortcut as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOTogglePause(System.IntPtr L)
	{
		try
		{
			// Exactly one value is allowed, so passing any argument fails here.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			
			int gen_ret = DG.Tweening.ShortcutExtensions.DOTogglePause( gen_to_be_invoked );
			// The int goes out through lua_pushinteger, so Lua sees an integer, not a float.
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Same shape as DOTogglePause: receiver only, with the returned int pushed as one Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOSmoothRewind(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			
			int gen_ret = DG.Tweening.ShortcutExtensions.DOSmoothRewind( gen_to_be_invoked );
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// The includeDelay flag is optional. lr:DORewind() passes true, and lr:DORewind(false) passes
	/// the given flag.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DORewind(System.IntPtr L)
	{
		try
		{
			int gen_param_count = LuaInterface.LuaDLL.lua_gettop(L);
            
			if(gen_param_count == 1)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				
				// The flag defaults to true when omitted. DOKill and DOComplete default their
				// flags to false instead.
				int gen_ret = DG.Tweening.ShortcutExtensions.DORewind( gen_to_be_invoked, true );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			else if(gen_param_count == 2)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
					// Slot 2 goes through luaL_checkboolean, while BakeMesh's three-value branch
					// uses lua_toboolean after a type test.
					bool includeDelay = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				
				int gen_ret = DG.Tweening.ShortcutExtensions.DORewind( gen_to_be_invoked, includeDelay );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			
			// No arguments at all, or three or more values, fall through to this error.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.LineRenderer.DORewind");
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Mirrors DORewind: includeDelay is optional and is true when omitted.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DORestart(System.IntPtr L)
	{
		try
		{
			int gen_param_count = LuaInterface.LuaDLL.lua_gettop(L);
            
			if(gen_param_count == 1)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				
				// With only the receiver on the stack, includeDelay is passed as true.
				int gen_ret = DG.Tweening.ShortcutExtensions.DORestart( gen_to_be_invoked, true );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			else if(gen_param_count == 2)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
					bool includeDelay = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				
				// With two values, the checked boolean from slot 2 replaces the default.
				int gen_ret = DG.Tweening.ShortcutExtensions.DORestart( gen_to_be_invoked, includeDelay );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.LineRenderer.DORestart");
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Receiver only. The shortcut's int result is pushed as a Lua integer, and any extra argument
	/// fails the count check.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOPlayForward(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			
			int gen_ret = DG.Tweening.ShortcutExtensions.DOPlayForward( gen_to_be_invoked );
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Same single-value shape as DOPlayForward, with the int result pushed for Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOPlayBackwards(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			
			int gen_ret = DG.Tweening.ShortcutExtensions.DOPlayBackwards( gen_to_be_invoked );
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Receiver only. The returned int is pushed, and the method returns 1 for that one value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOPlay(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			
			int gen_ret = DG.Tweening.ShortcutExtensions.DOPlay( gen_to_be_invoked );
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Receiver only, like DOPlay, with the int result pushed as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOPause(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			
			int gen_ret = DG.Tweening.ShortcutExtensions.DOPause( gen_to_be_invoked );
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Lua form lr:DOGoto(to [, andPlay]). The value of to is narrowed to float, and andPlay
	/// defaults to false.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOGoto(System.IntPtr L)
	{
		try
		{
			int gen_param_count = LuaInterface.LuaDLL.lua_gettop(L);
            
			if(gen_param_count == 2)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				// Slot 2 is the target as a double narrowed to float. A value such as 1.5 survives
				// exactly, while 0.1 becomes the nearest float.
				float to = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				
				int gen_ret = DG.Tweening.ShortcutExtensions.DOGoto( gen_to_be_invoked, to, false );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			else if(gen_param_count == 3)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				float to = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
					// With three values, the checked boolean replaces the default false for
					// andPlay.
					bool andPlay = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
				
				int gen_ret = DG.Tweening.ShortcutExtensions.DOGoto( gen_to_be_invoked, to, andPlay );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			
			// Calls with only the receiver, or with four or more values, end here.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.LineRenderer.DOGoto");
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Receiver only, with the shortcut's int result pushed as a Lua integer.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOFlip(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			
			int gen_ret = DG.Tweening.ShortcutExtensions.DOFlip( gen_to_be_invoked );
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// The complete flag is optional and is false when omitted, unlike DORewind and DORestart,
	/// whose flags default to true.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOKill(System.IntPtr L)
	{
		try
		{
			int gen_param_count = LuaInterface.LuaDLL.lua_gettop(L);
            
			if(gen_param_count == 1)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				
				int gen_ret = DG.Tweening.ShortcutExtensions.DOKill( gen_to_be_invoked, false );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			else if(gen_param_count == 2)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
					// Two values: slot 2 must pass luaL_checkboolean before it is used as
					// complete.
					bool complete = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				
				int gen_ret = DG.Tweening.ShortcutExtensions.DOKill( gen_to_be_invoked, complete );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.LineRenderer.DOKill");
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// The withCallbacks flag is optional and is false when omitted.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOComplete(System.IntPtr L)
	{
		try
		{
			int gen_param_count = LuaInterface.LuaDLL.lua_gettop(L);
            
			if(gen_param_count == 1)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
				
				int gen_ret = DG.Tweening.ShortcutExtensions.DOComplete( gen_to_be_invoked, false );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			else if(gen_param_count == 2)
			{
				UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
					// Two values: slot 2 is checked as a boolean and passed as withCallbacks.
					bool withCallbacks = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
				
				int gen_ret = DG.Tweening.ShortcutExtensions.DOComplete( gen_to_be_invoked, withCallbacks );
				LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
				return 1;
			}
			
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.LineRenderer.DOComplete");
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Lua form lr:DOColor(startColors, endColors, duration). It takes exactly four values, two
	/// Color2 pairs and a duration, and returns the created Tweener as one Lua value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DOColor(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.LineRenderer));
			// StackTraits<Color2>.Check validates and converts slots 2 and 3 in turn, through the
			// same converter.
			DG.Tweening.Color2 color = LuaInterface.StackTraits<DG.Tweening.Color2>.Check(L, 2);
			DG.Tweening.Color2 endValue = LuaInterface.StackTraits<DG.Tweening.Color2>.Check(L, 3);
			// The duration narrows from double to float before the tween is created.
			float duration = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			
			DG.Tweening.Tweener gen_ret = DG.Tweening.ShortcutExtensions.DOColor( gen_to_be_invoked, color, endValue, duration );
            // Tweener is a class, so Lua gets an object reference. Calls made on it from Lua reach
            // the same tween the shortcut returned.
            LuaInterface.ToLua.PushObject(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e);
		}
	}

	/// <summary>
	/// Backs __eq. It compares the two values as UnityEngine.Object with Unity's overloaded ==, not
	/// with plain reference equality.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// A value that is not a UnityEngine.Object makes the cast throw InvalidCastException,
			// and the catch turns that into a Lua error.
			UnityEngine.Object lhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object rhs = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Unity's overloaded == treats a destroyed object as equal to null. The result can
			// therefore differ from a plain reference check.
			bool o = lhs == rhs;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Property getters share one pattern. o stays null until ToObject returns, so the catch can
	/// give toluaL_exception the receiver, if one was read, together with a message naming the
	/// property.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_startWidth(System.IntPtr L)
	{
		// Declared outside the try so the catch block can still read it.
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The cast throws InvalidCastException when slot 1 holds some other object. If o is
			// null, the property access throws NullReferenceException, and both cases end in the
			// catch.
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			float gen_ret = gen_to_be_invoked.startWidth;
			// The float widens exactly to Lua's double, but 0.1f reads back in Lua as
			// 0.100000001490116.
			LuaInterface.LuaDLL.lua_pushnumber(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			// Passes the receiver captured before the failure, which is null if ToObject itself
			// threw, along with the nil-index message for startWidth.
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index startWidth on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as get_startWidth, for endWidth: one float pushed as a Lua number.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_endWidth(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			float gen_ret = gen_to_be_invoked.endWidth;
			LuaInterface.LuaDLL.lua_pushnumber(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index endWidth on a nil value");
		}
	}

	/// <summary>
	/// Pushes widthMultiplier as a Lua number, following the float getter pattern.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_widthMultiplier(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			float gen_ret = gen_to_be_invoked.widthMultiplier;
			LuaInterface.LuaDLL.lua_pushnumber(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index widthMultiplier on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_numCornerVertices(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// An int property goes out through lua_pushinteger rather than lua_pushnumber.
			int gen_ret = gen_to_be_invoked.numCornerVertices;
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index numCornerVertices on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_numCapVertices(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Same int path as numCornerVertices, using lua_pushinteger.
			int gen_ret = gen_to_be_invoked.numCapVertices;
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index numCapVertices on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_useWorldSpace(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// A bool goes out as a Lua boolean through lua_pushboolean.
			bool gen_ret = gen_to_be_invoked.useWorldSpace;
			LuaInterface.LuaDLL.lua_pushboolean(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index useWorldSpace on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_loop(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// The loop flag is pushed as a Lua boolean, like useWorldSpace.
			bool gen_ret = gen_to_be_invoked.loop;
			LuaInterface.LuaDLL.lua_pushboolean(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index loop on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_startColor(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Color is a struct, pushed as a value through ToLua.Push. Editing it in Lua changes
			// nothing until it is assigned back through startColor.
			UnityEngine.Color gen_ret = gen_to_be_invoked.startColor;
			LuaInterface.ToLua.Push(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index startColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_endColor(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Same value semantics as startColor: assign endColor again for a change to take
			// effect.
			UnityEngine.Color gen_ret = gen_to_be_invoked.endColor;
			LuaInterface.ToLua.Push(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index endColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_positionCount(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Pushed as a Lua integer, and read back by set_positionCount after truncation.
			int gen_ret = gen_to_be_invoked.positionCount;
			LuaInterface.LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index positionCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_textureScale(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Vector2 is pushed as a value copy, so changes in Lua need an assignment back through
			// textureScale.
			UnityEngine.Vector2 gen_ret = gen_to_be_invoked.textureScale;
			LuaInterface.ToLua.Push(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index textureScale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_shadowBias(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// The float bias widens to a Lua number the same way as the width getters.
			float gen_ret = gen_to_be_invoked.shadowBias;
			LuaInterface.LuaDLL.lua_pushnumber(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index shadowBias on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_generateLightingData(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Pushed as a Lua boolean, matching the bool setter below.
			bool gen_ret = gen_to_be_invoked.generateLightingData;
			LuaInterface.LuaDLL.lua_pushboolean(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index generateLightingData on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_textureMode(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			UnityEngine.LineTextureMode gen_ret = gen_to_be_invoked.textureMode;
			// The enum value goes through ToLua.Push. set_textureMode reads it back with
			// CheckObject against the same enum type.
			LuaInterface.ToLua.Push(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index textureMode on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_alignment(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			UnityEngine.LineAlignment gen_ret = gen_to_be_invoked.alignment;
			// The LineAlignment enum uses the same Push path as textureMode.
			LuaInterface.ToLua.Push(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index alignment on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_maskInteraction(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			UnityEngine.SpriteMaskInteraction gen_ret = gen_to_be_invoked.maskInteraction;
			// The SpriteMaskInteraction enum is pushed through ToLua.Push like the other enums.
			LuaInterface.ToLua.Push(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index maskInteraction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_widthCurve(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			UnityEngine.AnimationCurve gen_ret = gen_to_be_invoked.widthCurve;
			// PushObject hands Lua a reference to the AnimationCurve the property returned.
			// Assigning a curve through widthCurve is the path that sends changes back to the
			// renderer.
			LuaInterface.ToLua.PushObject(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index widthCurve on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_colorGradient(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			UnityEngine.Gradient gen_ret = gen_to_be_invoked.colorGradient;
			// Gradient is pushed by reference through PushObject, like widthCurve. Changes go back
			// through an assignment to colorGradient.
			LuaInterface.ToLua.PushObject(L, gen_ret);
			return 1;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index colorGradient on a nil value");
		}
	}

	/// <summary>
	/// Setters follow the getter pattern and read the new value from slot 2. They push nothing and
	/// return 0, and conversion errors end in the same catch with a message naming the property.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_startWidth(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Checked as a number, then narrowed from double to float.
			float gen_value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.startWidth = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index startWidth on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_endWidth(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Same float conversion as set_startWidth before the value is assigned to endWidth.
			float gen_value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.endWidth = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index endWidth on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_widthMultiplier(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// The multiplier is read as a double and narrowed to float.
			float gen_value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.widthMultiplier = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index widthMultiplier on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_numCornerVertices(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// The cast truncates toward zero, so 4.8 corner vertices becomes 4.
			int gen_value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.numCornerVertices = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index numCornerVertices on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_numCapVertices(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Truncated like numCornerVertices, so 2.99 becomes 2.
			int gen_value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.numCapVertices = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index numCapVertices on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_useWorldSpace(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// luaL_checkboolean reads slot 2 as the flag.
			bool gen_value = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			gen_to_be_invoked.useWorldSpace = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index useWorldSpace on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_loop(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Same boolean check as useWorldSpace before loop is assigned.
			bool gen_value = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			gen_to_be_invoked.loop = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index loop on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_startColor(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// ToColor reads slot 2 without a type test of its own in this method.
			UnityEngine.Color gen_value = LuaInterface.ToLua.ToColor(L, 2);
			gen_to_be_invoked.startColor = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index startColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_endColor(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Read with ToColor, the same way as startColor.
			UnityEngine.Color gen_value = LuaInterface.ToLua.ToColor(L, 2);
			gen_to_be_invoked.endColor = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index endColor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_positionCount(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// The cast truncates, so 3.5 sets 3 points. This method checks no range, and the value
			// goes straight to LineRenderer.
			int gen_value = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.positionCount = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index positionCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_textureScale(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// ToVector2 converts slot 2 into the Vector2 struct that is assigned.
			UnityEngine.Vector2 gen_value = LuaInterface.ToLua.ToVector2(L, 2);
			gen_to_be_invoked.textureScale = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index textureScale on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_shadowBias(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Narrowed to float, the same way as the width setters.
			float gen_value = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.shadowBias = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index shadowBias on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_generateLightingData(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Slot 2 must pass luaL_checkboolean.
			bool gen_value = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			gen_to_be_invoked.generateLightingData = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index generateLightingData on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_textureMode(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// The enum is read with CheckObject against typeof(LineTextureMode) and unboxed by the
			// cast.
			UnityEngine.LineTextureMode gen_value = (UnityEngine.LineTextureMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.LineTextureMode));
			gen_to_be_invoked.textureMode = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index textureMode on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_alignment(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Same enum path as textureMode, checked against LineAlignment.
			UnityEngine.LineAlignment gen_value = (UnityEngine.LineAlignment)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.LineAlignment));
			gen_to_be_invoked.alignment = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index alignment on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_maskInteraction(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Checked against SpriteMaskInteraction, then unboxed by the cast.
			UnityEngine.SpriteMaskInteraction gen_value = (UnityEngine.SpriteMaskInteraction)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.SpriteMaskInteraction));
			gen_to_be_invoked.maskInteraction = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index maskInteraction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_widthCurve(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// The generic CheckObject<T> validates slot 2 as an AnimationCurve, and the cast only
			// restates that type.
			UnityEngine.AnimationCurve gen_value = (UnityEngine.AnimationCurve)LuaInterface.ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			gen_to_be_invoked.widthCurve = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index widthCurve on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_colorGradient(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.LineRenderer gen_to_be_invoked = (UnityEngine.LineRenderer)o;
			// Slot 2 is validated as a Gradient by the generic CheckObject before the assignment.
			UnityEngine.Gradient gen_value = (UnityEngine.Gradient)LuaInterface.ToLua.CheckObject<UnityEngine.Gradient>(L, 2);
			gen_to_be_invoked.colorGradient = gen_value;
			return 0;
		}
		catch(Exception gen_e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, gen_e, o, "attempt to index colorGradient on a nil value");
		}
	}
}

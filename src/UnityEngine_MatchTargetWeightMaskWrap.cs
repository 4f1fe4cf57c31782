/*
 * Exposes the MatchTargetWeightMask struct to Lua as a class with a New constructor, string
 * conversion and two read/write fields. New pushes its result with PushValue. Each setter changes
 * a local copy of the struct and then writes it back into stack slot 1 with SetBack. Every
 * exception is caught and turned into a Lua error through toluaL_exception. The accessors also
 * pass the object they read and an "attempt to index … on a nil value" message.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UnityEngine_MatchTargetWeightMaskWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.MatchTargetWeightMask), null);
		L.RegFunction("New", _CreateUnityEngine_MatchTargetWeightMask);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("positionXYZWeight", get_positionXYZWeight, set_positionXYZWeight);
		L.RegVar("rotationWeight", get_rotationWeight, set_rotationWeight);
		L.EndClass();
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_MatchTargetWeightMask(IntPtr L)
	{
		try
		{
			// The constructor is chosen by argument count. Two arguments call the (Vector3, float)
			// constructor, zero arguments use the default struct, and any other count, such as 1,
			// raises a Lua error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.Vector3 a1 = ToLua.ToVector3(L, 1);
				// luaL_checknumber raises a Lua error when argument 2 is not a number.
				float a2 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.MatchTargetWeightMask obj = new UnityEngine.MatchTargetWeightMask(a1, a2);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0)
			{
				UnityEngine.MatchTargetWeightMask obj = new UnityEngine.MatchTargetWeightMask();
				ToLua.PushValue(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.MatchTargetWeightMask.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_positionXYZWeight(IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 holds the receiver. o is assigned before the cast so that the catch block can
			// report the value that was read.
			o = ToLua.ToObject(L, 1);
			UnityEngine.MatchTargetWeightMask obj = (UnityEngine.MatchTargetWeightMask)o;
			UnityEngine.Vector3 ret = obj.positionXYZWeight;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index positionXYZWeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rotationWeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.MatchTargetWeightMask obj = (UnityEngine.MatchTargetWeightMask)o;
			float ret = obj.rotationWeight;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rotationWeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_positionXYZWeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.MatchTargetWeightMask obj = (UnityEngine.MatchTargetWeightMask)o;
			// Argument 2 is the new value and is read as a Vector3.
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.positionXYZWeight = arg0;
			// MatchTargetWeightMask is a struct, so obj is a copy. Without SetBack the assignment
			// would never reach the value held in slot 1.
			ToLua.SetBack(L, 1, obj);	
			// A setter leaves no results on the stack, so it returns 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index positionXYZWeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rotationWeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.MatchTargetWeightMask obj = (UnityEngine.MatchTargetWeightMask)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.rotationWeight = arg0;
			// Writes the modified copy back into slot 1, the same way set_positionXYZWeight does.
			ToLua.SetBack(L, 1, obj);	
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rotationWeight on a nil value");
		}
	}
}

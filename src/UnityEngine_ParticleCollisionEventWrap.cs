/*
 * Lets Lua create and read ParticleCollisionEvent values. New pushes a default-constructed struct,
 * __tostring defers to ToLua.op_ToString, and four getter-only properties each copy one member of
 * the event back to Lua. Every getter takes the event from stack slot 1, unboxes it and pushes one
 * result; with null setters, none of these members can be assigned from Lua.
 */
using System;
using LuaInterface;


public class UnityEngine_ParticleCollisionEventWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.ParticleCollisionEvent), null);
		L.RegFunction("New", _CreateUnityEngine_ParticleCollisionEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("intersection", get_intersection, null);
		L.RegVar("normal", get_normal, null);
		L.RegVar("velocity", get_velocity, null);
		L.RegVar("colliderComponent", get_colliderComponent, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_ParticleCollisionEvent(IntPtr L)
	{
		// PushValue is used because the event is a struct; the new instance has all members at
		// their default values.
		ToLua.PushValue(L, new UnityEngine.ParticleCollisionEvent());
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_intersection(IntPtr L)
	{
		// Declared outside the try so the catch can hand whatever was read from slot 1 to
		// toluaL_exception together with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Unboxing a null o, as when slot 1 is nil, throws, so control goes to the catch
			// instead of reading a member.
			UnityEngine.ParticleCollisionEvent obj = (UnityEngine.ParticleCollisionEvent)o;
			UnityEngine.Vector3 ret = obj.intersection;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index intersection on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_normal(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleCollisionEvent obj = (UnityEngine.ParticleCollisionEvent)o;
			UnityEngine.Vector3 ret = obj.normal;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index normal on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_velocity(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleCollisionEvent obj = (UnityEngine.ParticleCollisionEvent)o;
			UnityEngine.Vector3 ret = obj.velocity;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index velocity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_colliderComponent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleCollisionEvent obj = (UnityEngine.ParticleCollisionEvent)o;
			// Unlike the three Vector3 getters, this pushes an object reference typed as
			// Component.
			UnityEngine.Component ret = obj.colliderComponent;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colliderComponent on a nil value");
		}
	}
}

/*
 * Publishes the particle physics extension methods as a static Lua library named
 * ParticlePhysicsExtensions. Each function reads its arguments from fixed stack slots, calls the
 * matching UnityEngine method and pushes any integer result with lua_pushinteger.
 * GetTriggerParticles and SetTriggerParticles choose an overload from the argument count alone.
 * Every function catches C# exceptions and passes them to toluaL_exception instead of letting them
 * leave the callback.
 */
using System;
using LuaInterface;


public class UnityEngine_ParticlePhysicsExtensionsWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// A static library table rather than a class, so the particle system is passed explicitly
		// as the first argument of each function.
		L.BeginStaticLibs("ParticlePhysicsExtensions");
		L.RegFunction("GetSafeCollisionEventSize", GetSafeCollisionEventSize);
		L.RegFunction("GetCollisionEvents", GetCollisionEvents);
		L.RegFunction("GetSafeTriggerParticlesSize", GetSafeTriggerParticlesSize);
		L.RegFunction("GetTriggerParticles", GetTriggerParticles);
		L.RegFunction("SetTriggerParticles", SetTriggerParticles);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSafeCollisionEventSize(IntPtr L)
	{		
		try
		{
			// Exactly one argument is accepted; any other count fails before the particle system
			// is read.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem));
			int o = UnityEngine.ParticlePhysicsExtensions.GetSafeCollisionEventSize(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCollisionEvents(IntPtr L)
	{		
		try
		{
			// Three arguments are required: particle system, GameObject, and the list that
			// receives the events.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem));
			UnityEngine.GameObject arg1 = ToLua.CheckGameObject(L, 2);
			// The list is a C# List object held by Lua, not a Lua table; Unity fills it in place
			// and the returned count is the only value pushed.
			System.Collections.Generic.List<UnityEngine.ParticleCollisionEvent> arg2 = (System.Collections.Generic.List<UnityEngine.ParticleCollisionEvent>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.ParticleCollisionEvent>));
			int o = UnityEngine.ParticlePhysicsExtensions.GetCollisionEvents(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSafeTriggerParticlesSize(IntPtr L)
	{		
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem));
			// Enum arguments are read with CheckObject and unboxed to the enum type.
			UnityEngine.ParticleSystemTriggerEventType arg1 = (UnityEngine.ParticleSystemTriggerEventType)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemTriggerEventType));
			int o = UnityEngine.ParticlePhysicsExtensions.GetSafeTriggerParticlesSize(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTriggerParticles(IntPtr L)
	{		
		try
		{
			// Dispatch rests only on lua_gettop: 3 arguments select the plain form, 4 select the
			// ColliderData form, and any other count throws the invalid-arguments error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem));
				UnityEngine.ParticleSystemTriggerEventType arg1 = (UnityEngine.ParticleSystemTriggerEventType)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemTriggerEventType));
				System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2 = (System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>));
				int o = UnityEngine.ParticlePhysicsExtensions.GetTriggerParticles(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				// The fourth Lua value is never read; its presence alone selects the out-parameter
				// overload, so GetTriggerParticles(ps, t, list, nil) counts as 4 arguments and
				// returns two values.
				UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem));
				UnityEngine.ParticleSystemTriggerEventType arg1 = (UnityEngine.ParticleSystemTriggerEventType)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemTriggerEventType));
				System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2 = (System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>));
				UnityEngine.ParticleSystem.ColliderData arg3;
				int o = UnityEngine.ParticlePhysicsExtensions.GetTriggerParticles(arg0, arg1, arg2, out arg3);
				LuaDLL.lua_pushinteger(L, o);
				// ColliderData is pushed by value after the count, giving Lua two results in that
				// order, which matches the return of 2.
				ToLua.PushValue(L, arg3);
				return 2;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ParticlePhysicsExtensions.GetTriggerParticles");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTriggerParticles(IntPtr L)
	{		
		try
		{
			// Same count-based dispatch: 3 arguments use the whole-list overload and 5 add two
			// integer arguments; a call with 4 arguments matches neither branch and throws.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem));
				UnityEngine.ParticleSystemTriggerEventType arg1 = (UnityEngine.ParticleSystemTriggerEventType)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemTriggerEventType));
				System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2 = (System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>));
				UnityEngine.ParticlePhysicsExtensions.SetTriggerParticles(arg0, arg1, arg2);
				// Returns 0 because this overload has no result to push back to Lua.
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem));
				UnityEngine.ParticleSystemTriggerEventType arg1 = (UnityEngine.ParticleSystemTriggerEventType)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemTriggerEventType));
				System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2 = (System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>)ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle>));
				// luaL_checknumber rejects a non-number, and the cast truncates toward zero, so
				// 2.8 becomes 2.
				int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
				int arg4 = (int)LuaDLL.luaL_checknumber(L, 5);
				UnityEngine.ParticlePhysicsExtensions.SetTriggerParticles(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ParticlePhysicsExtensions.SetTriggerParticles");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}

/*
 * Makes UnityEngine.ParticleSystemSubEmitterProperties usable from Lua. Register has to run
 * against the LuaState before scripts can refer to the enum. It opens an enum table, adds one
 * getter per member and the IntToEnum function, and closes the table. It then stores CheckType and
 * Push in the per-type trait hooks so generic marshaling can validate and push this enum. Each
 * getter pushes one constant and returns 1, the count of results it leaves on the Lua stack.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemSubEmitterPropertiesWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemSubEmitterProperties));
		// Passing null as the setter registers no write accessor, so each member is read-only from
		// the Lua side.
		L.RegVar("InheritNothing", get_InheritNothing, null);
		L.RegVar("InheritEverything", get_InheritEverything, null);
		L.RegVar("InheritColor", get_InheritColor, null);
		L.RegVar("InheritSize", get_InheritSize, null);
		L.RegVar("InheritRotation", get_InheritRotation, null);
		L.RegVar("InheritLifetime", get_InheritLifetime, null);
		L.RegVar("InheritDuration", get_InheritDuration, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.ParticleSystemSubEmitterProperties>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemSubEmitterProperties>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ParticleSystemSubEmitterProperties arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemSubEmitterProperties), L, pos);
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, so ahead-of-time compiled builds
	/// can hand it to Lua as a function pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InheritNothing(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterProperties.InheritNothing);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InheritEverything(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterProperties.InheritEverything);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InheritColor(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterProperties.InheritColor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InheritSize(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterProperties.InheritSize);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InheritRotation(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterProperties.InheritRotation);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InheritLifetime(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterProperties.InheritLifetime);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InheritDuration(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterProperties.InheritDuration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The cast accepts any int, so values that match no named member pass through unchanged as
		// this enum type.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemSubEmitterProperties o = (UnityEngine.ParticleSystemSubEmitterProperties)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

/*
 * Binds UnityEngine.ParticleSystemTrailTextureMode into Lua for ToLua. Register fills an enum
 * table with five getter-backed, read-only members and an IntToEnum function. It then points the
 * generic TypeTraits check and StackTraits push for this enum at the local helpers. Getters and
 * IntToEnum each push exactly one value and return 1 to report it.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemTrailTextureModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemTrailTextureMode));
		L.RegVar("Stretch", get_Stretch, null);
		L.RegVar("Tile", get_Tile, null);
		L.RegVar("DistributePerSegment", get_DistributePerSegment, null);
		L.RegVar("RepeatPerSegment", get_RepeatPerSegment, null);
		L.RegVar("Static", get_Static, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Setting these after the table is closed still covers all later marshaling, since the
		// hooks are looked up by enum type and not through the table.
		TypeTraits<UnityEngine.ParticleSystemTrailTextureMode>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemTrailTextureMode>.Push = Push;
	}

	/// <summary>
	/// Forwards to ToLua.Push, the same call the getters use, so values from C# and from the table
	/// reach Lua in one form.
	/// </summary>
	static void Push(IntPtr L, UnityEngine.ParticleSystemTrailTextureMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemTrailTextureMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Stretch(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemTrailTextureMode.Stretch);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Tile(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemTrailTextureMode.Tile);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DistributePerSegment(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemTrailTextureMode.DistributePerSegment);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RepeatPerSegment(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemTrailTextureMode.RepeatPerSegment);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Static(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemTrailTextureMode.Static);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The (int) cast truncates the Lua number, so 3.5 yields 3. That integer is then
		// reinterpreted as the enum without checking it against the named members.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemTrailTextureMode o = (UnityEngine.ParticleSystemTrailTextureMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

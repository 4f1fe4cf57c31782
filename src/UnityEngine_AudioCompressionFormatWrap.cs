/*
 * Exposes the AudioCompressionFormat enum to Lua. Register opens an enum table, binds each member
 * name to a getter that pushes that value, adds IntToEnum, and closes the table. It then stores
 * CheckType and Push in the static TypeTraits and StackTraits slots for this enum type, where code
 * reading those slots can check or push it. Register has to run on the LuaState before scripts
 * read these names.
 */
using System;
using LuaInterface;

public class UnityEngine_AudioCompressionFormatWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AudioCompressionFormat));
		// Passing null as the setter makes each member read-only from Lua. All ten names follow
		// this same pattern.
		L.RegVar("PCM", get_PCM, null);
		L.RegVar("Vorbis", get_Vorbis, null);
		L.RegVar("ADPCM", get_ADPCM, null);
		L.RegVar("MP3", get_MP3, null);
		L.RegVar("VAG", get_VAG, null);
		L.RegVar("HEVAG", get_HEVAG, null);
		L.RegVar("XMA", get_XMA, null);
		L.RegVar("AAC", get_AAC, null);
		L.RegVar("GCADPCM", get_GCADPCM, null);
		L.RegVar("ATRAC9", get_ATRAC9, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These assignments come after EndEnum. They replace whatever was already stored in the
		// static slots for this type.
		TypeTraits<UnityEngine.AudioCompressionFormat>.Check = CheckType;
		StackTraits<UnityEngine.AudioCompressionFormat>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.AudioCompressionFormat arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.AudioCompressionFormat), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PCM(IntPtr L)
	{
		// Returns 1, the count of values left on the Lua stack, as every getter here does.
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.PCM);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Vorbis(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.Vorbis);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ADPCM(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.ADPCM);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MP3(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.MP3);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_VAG(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.VAG);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_HEVAG(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.HEVAG);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_XMA(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.XMA);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AAC(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.AAC);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GCADPCM(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.GCADPCM);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ATRAC9(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioCompressionFormat.ATRAC9);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a value that is neither a number nor a numeric string, and the
		// int cast drops any fraction, so 3.9 becomes 3.
		int gen_arg = (int)LuaDLL.lua_tonumber(L, 1);
		// The enum cast does no range check, so an int with no matching member still yields a
		// value of this type.
		UnityEngine.AudioCompressionFormat gen_ret = (UnityEngine.AudioCompressionFormat)gen_arg;
		ToLua.Push(L, gen_ret);
		return 1;
	}
}

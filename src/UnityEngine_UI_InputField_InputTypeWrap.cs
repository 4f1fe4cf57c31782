/*
 * Exposes InputField.InputType to Lua as a read-only enum table with Standard, AutoCorrect and
 * Password fields and an IntToEnum helper. It also registers check and push hooks so this type can
 * cross the Lua boundary as an enum value.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_InputField_InputTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.UI.InputField.InputType));
		L.RegVar("Standard", get_Standard, null);
		L.RegVar("AutoCorrect", get_AutoCorrect, null);
		L.RegVar("Password", get_Password, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Generic ToLua calls use these hooks when an InputType argument or result is checked or
		// pushed.
		TypeTraits<UnityEngine.UI.InputField.InputType>.Check = CheckType;
		StackTraits<UnityEngine.UI.InputField.InputType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.InputField.InputType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.InputField.InputType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Standard(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.InputType.Standard);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AutoCorrect(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.InputType.AutoCorrect);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Password(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.InputType.Password);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Reads argument 1 as a number and truncates it; for example, 1.7 gives 1.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.UI.InputField.InputType o = (UnityEngine.UI.InputField.InputType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

/*
 * Exposes the UnityEngine.UI.InputField.CharacterValidation enum to Lua through ToLua. Register
 * must run on a LuaState to add one read-only field per named value and an IntToEnum converter. It
 * also installs the check and push hooks that generic marshalling code uses for this type.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_InputField_CharacterValidationWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.UI.InputField.CharacterValidation));
		// Passing null as the setter makes each value read-only from Lua.
		L.RegVar("None", get_None, null);
		L.RegVar("Integer", get_Integer, null);
		L.RegVar("Decimal", get_Decimal, null);
		L.RegVar("Alphanumeric", get_Alphanumeric, null);
		L.RegVar("Name", get_Name, null);
		L.RegVar("EmailAddress", get_EmailAddress, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Set after EndEnum, so checks and pushes of this enum elsewhere go through CheckType and
		// Push.
		TypeTraits<UnityEngine.UI.InputField.CharacterValidation>.Check = CheckType;
		StackTraits<UnityEngine.UI.InputField.CharacterValidation>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.InputField.CharacterValidation arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.InputField.CharacterValidation), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.CharacterValidation.None);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Integer(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.CharacterValidation.Integer);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Decimal(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.CharacterValidation.Decimal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Alphanumeric(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.CharacterValidation.Alphanumeric);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Name(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.CharacterValidation.Name);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EmailAddress(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.CharacterValidation.EmailAddress);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-number and the cast truncates, so 2.9 becomes 2; there
		// is no range check, so unnamed ints pass through.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.UI.InputField.CharacterValidation o = (UnityEngine.UI.InputField.CharacterValidation)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

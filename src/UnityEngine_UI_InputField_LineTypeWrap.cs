/*
 * Follows the same pattern for InputField.LineType: Register adds SingleLine, MultiLineSubmit and
 * MultiLineNewline as getter-only fields plus IntToEnum, then hooks CheckType and Push into
 * TypeTraits and StackTraits.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_InputField_LineTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.UI.InputField.LineType));
		L.RegVar("SingleLine", get_SingleLine, null);
		L.RegVar("MultiLineSubmit", get_MultiLineSubmit, null);
		L.RegVar("MultiLineNewline", get_MultiLineNewline, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.UI.InputField.LineType>.Check = CheckType;
		StackTraits<UnityEngine.UI.InputField.LineType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.InputField.LineType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// Accepts the value at stack position pos only if CheckEnumType finds it is this enum
		// type.
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.InputField.LineType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SingleLine(IntPtr L)
	{
		// Each getter pushes one constant and returns 1, the count of results.
		ToLua.Push(L, UnityEngine.UI.InputField.LineType.SingleLine);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MultiLineSubmit(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.LineType.MultiLineSubmit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MultiLineNewline(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.InputField.LineType.MultiLineNewline);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The int is cast to LineType without checking that it matches a member, so IntToEnum(7)
		// yields an enum value with no name.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.UI.InputField.LineType o = (UnityEngine.UI.InputField.LineType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

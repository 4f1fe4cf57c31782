/*
 * Exposes the Unity DrivenTransformProperties enum to Lua as a read-only table. Register opens an
 * enum scope on the LuaState, binds each member name to a getter that pushes that constant, adds
 * IntToEnum for turning numbers back into the enum, and closes the scope. It then installs
 * CheckType and Push into the generic TypeTraits and StackTraits slots, so other bindings that
 * check or push this enum type use the routines here.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_DrivenTransformPropertiesWrap
{
	/// <summary>
	/// Registrations must sit between BeginEnum and EndEnum, and each RegVar passes null as the
	/// setter, so Lua can read a member such as DrivenTransformProperties.Pivot but has no setter
	/// to assign it.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(DrivenTransformProperties));
		L.RegVar("None", get_None, null);
		L.RegVar("All", get_All, null);
		L.RegVar("AnchoredPositionX", get_AnchoredPositionX, null);
		L.RegVar("AnchoredPositionY", get_AnchoredPositionY, null);
		L.RegVar("AnchoredPositionZ", get_AnchoredPositionZ, null);
		L.RegVar("Rotation", get_Rotation, null);
		L.RegVar("ScaleX", get_ScaleX, null);
		L.RegVar("ScaleY", get_ScaleY, null);
		L.RegVar("ScaleZ", get_ScaleZ, null);
		L.RegVar("AnchorMinX", get_AnchorMinX, null);
		L.RegVar("AnchorMinY", get_AnchorMinY, null);
		L.RegVar("AnchorMaxX", get_AnchorMaxX, null);
		L.RegVar("AnchorMaxY", get_AnchorMaxY, null);
		L.RegVar("SizeDeltaX", get_SizeDeltaX, null);
		L.RegVar("SizeDeltaY", get_SizeDeltaY, null);
		L.RegVar("PivotX", get_PivotX, null);
		L.RegVar("PivotY", get_PivotY, null);
		L.RegVar("AnchoredPosition", get_AnchoredPosition, null);
		L.RegVar("AnchoredPosition3D", get_AnchoredPosition3D, null);
		L.RegVar("Scale", get_Scale, null);
		L.RegVar("AnchorMin", get_AnchorMin, null);
		L.RegVar("AnchorMax", get_AnchorMax, null);
		L.RegVar("Anchors", get_Anchors, null);
		L.RegVar("SizeDelta", get_SizeDelta, null);
		L.RegVar("Pivot", get_Pivot, null);
		// IntToEnum is registered as a function rather than a variable, so Lua calls it as
		// DrivenTransformProperties.IntToEnum(n).
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These assignments come after EndEnum; the slots are static per enum type, so running
		// Register again replaces whatever checker and pusher were stored before.
		TypeTraits<DrivenTransformProperties>.Check = CheckType;
		StackTraits<DrivenTransformProperties>.Push = Push;
	}

	/// <summary>
	/// Routes enum values through ToLua.Push, so they reach Lua in the same form the member getters
	/// produce.
	/// </summary>
	static void Push(IntPtr L, DrivenTransformProperties arg)
	{
		ToLua.Push(L, arg);
	}

	/// <summary>
	/// Reports whether the Lua value at stack index pos counts as this enum type, leaving the test
	/// to TypeChecker.CheckEnumType.
	/// </summary>
	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(DrivenTransformProperties), L, pos);
	}

	/// <summary>
	/// Each getter follows the Lua C-function convention: it pushes one value and returns 1, the
	/// number of results left on the stack. The attribute marks the static method as a callback
	/// that native Lua code can invoke.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.None);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_All(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.All);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchoredPositionX(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchoredPositionX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchoredPositionY(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchoredPositionY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchoredPositionZ(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchoredPositionZ);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Rotation(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.Rotation);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ScaleX(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.ScaleX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ScaleY(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.ScaleY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ScaleZ(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.ScaleZ);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchorMinX(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchorMinX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchorMinY(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchorMinY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchorMaxX(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchorMaxX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchorMaxY(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchorMaxY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SizeDeltaX(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.SizeDeltaX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SizeDeltaY(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.SizeDeltaY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PivotX(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.PivotX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PivotY(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.PivotY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchoredPosition(IntPtr L)
	{
		// Composite members such as AnchoredPosition are pushed as a single enum value, just like
		// the single-axis members; no bits are combined here.
		ToLua.Push(L, DrivenTransformProperties.AnchoredPosition);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchoredPosition3D(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchoredPosition3D);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Scale(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.Scale);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchorMin(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchorMin);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AnchorMax(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.AnchorMax);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Anchors(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.Anchors);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SizeDelta(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.SizeDelta);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Pivot(IntPtr L)
	{
		ToLua.Push(L, DrivenTransformProperties.Pivot);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double, and the int cast truncates toward zero, so 3.9 becomes 3;
		// a non-numeric argument yields 0.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast does no range check, so any integer, including a bitwise combination of
		// members, becomes an enum value and is pushed unchanged.
		DrivenTransformProperties o = (DrivenTransformProperties)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

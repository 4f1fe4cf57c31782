/*
 * Exposes the DOTween AxisConstraint enum to Lua. Register opens an enum table and binds one
 * read-only getter per member plus an IntToEnum converter. It then installs this class's CheckType
 * and Push as the generic checker and pusher for AxisConstraint, so other bindings can move the
 * enum across the stack.
 */
using LuaInterface;
using System;

public class DG_Tweening_AxisConstraintWrap
{
	public static void Register(LuaState L)
	{
	    L.BeginEnum(typeof(DG.Tweening.AxisConstraint));
	    // A null setter makes each member read-only from Lua.
	    L.RegVar("None", new LuaCSFunction(get_None), null);
	    L.RegVar("X", new LuaCSFunction(get_X), null);
	    L.RegVar("Y", new LuaCSFunction(get_Y), null);
	    L.RegVar("Z", new LuaCSFunction(get_Z), null);
	    L.RegVar("W", new LuaCSFunction(get_W), null);
	    L.RegFunction("IntToEnum", new LuaCSFunction(IntToEnum));
	    L.EndEnum();
        TypeTraits<DG.Tweening.AxisConstraint>.Check = CheckType;
        StackTraits<DG.Tweening.AxisConstraint>.Push = Push;
	}

	static void Push(IntPtr L, DG.Tweening.AxisConstraint arg)
	{
	    ToLua.Push(L, arg);
	}
	
	static bool CheckType(IntPtr L, int pos)
	{
	    return TypeChecker.CheckEnumType(typeof(DG.Tweening.AxisConstraint), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, DG.Tweening.AxisConstraint.None);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_X(IntPtr L)
	{
		ToLua.Push(L, DG.Tweening.AxisConstraint.X);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Y(IntPtr L)
	{
		ToLua.Push(L, DG.Tweening.AxisConstraint.Y);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Z(IntPtr L)
	{
		ToLua.Push(L, DG.Tweening.AxisConstraint.Z);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_W(IntPtr L)
	{
		ToLua.Push(L, DG.Tweening.AxisConstraint.W);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber gives 0 for a non-number, and the int cast truncates, so 2.9 becomes 2; the
		// enum cast keeps any integer, named member or not.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		DG.Tweening.AxisConstraint o = (DG.Tweening.AxisConstraint)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

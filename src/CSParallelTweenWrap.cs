/// <summary>
/// Exposes CSParallelTween to Lua through tolua, under the class table of CSLeanBase. Register maps
/// each Lua name to a static callback here. Every callback reads its arguments from the Lua stack
/// of the state it is given and, except New, checks the receiver at index 1. It then forwards the
/// call to the C# object and returns how many values it pushed. Any C# exception is turned into a
/// Lua error by toluaL_exception, so it surfaces in the calling script instead of leaving the
/// callback.
/// </summary>
public class CSParallelTweenWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass must come before the RegFunction calls and EndClass after them; passing
		// CSLeanBase as the base links this class table to that type's table.
		L.BeginClass(typeof(CSParallelTween), typeof(CSLeanBase));
		L.RegFunction("SetChildAnimsParam", SetChildAnimsParam);
		L.RegFunction("SetFlyingItemTag", SetFlyingItemTag);
		L.RegFunction("Play", Play);
		L.RegFunction("OnPlayComplete", OnPlayComplete);
		L.RegFunction("Complete", Complete);
		L.RegFunction("Stop", Stop);
		L.RegFunction("Destroy", Destroy);
		// Lua constructs through CSParallelTween.New(...), and __tostring lets tostring() on the
		// object go through op_ToString.
		L.RegFunction("New", _CreateCSParallelTween);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateCSParallelTween(System.IntPtr L)
	{
		try
		{
			// The number of values on the stack is the argument count, which decides whether the
			// call is accepted.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// Only one constructor shape is bound: a single value at index 1, checked as an
				// array of CSLeanBase tweens.
				CSParallelTween obj = new CSParallelTween(LuaInterface.ToLua.CheckObjectArray<CSLeanBase>(L, 1));
				LuaInterface.ToLua.PushObject(L, obj);
				// One value, the new object, was pushed, so 1 is returned.
				return 1;
			}
			else
			{
				// Any other count, such as zero or two arguments, ends in a Lua error naming the
				// constructor.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CSParallelTween.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetChildAnimsParam(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// All three overloads take four stack slots (receiver, Transform, TextMesh,
			// parameter), so only the type at index 4 tells them apart. They are tested in this
			// order: array of float arrays, flat float array, plain number. The first match wins.
			if (count == 4 && (LuaInterface.TypeChecker.CheckTypes<float[][]>(L, 4)))
			{
				CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
				UnityEngine.Transform arg0 = LuaInterface.ToLua.CheckTransform(L, 2);
				UnityEngine.TextMesh arg1 = (UnityEngine.TextMesh)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.TextMesh));
				// Each inner table becomes one Single[] entry through ToObjectArray.
				System.Single[][] arg2 = LuaInterface.ToLua.ToObjectArray<System.Single[]>(L, 4);
				obj.SetChildAnimsParam(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && (LuaInterface.TypeChecker.CheckTypes<float[]>(L, 4)))
			{
				CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
				UnityEngine.Transform arg0 = LuaInterface.ToLua.CheckTransform(L, 2);
				UnityEngine.TextMesh arg1 = (UnityEngine.TextMesh)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.TextMesh));
				// A flat table of numbers is read with ToNumberArray.
				System.Single[] arg2 = LuaInterface.ToLua.ToNumberArray<float>(L, 4);
				obj.SetChildAnimsParam(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && (LuaInterface.TypeChecker.CheckTypes<float>(L, 4)))
			{
				CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
				UnityEngine.Transform arg0 = LuaInterface.ToLua.CheckTransform(L, 2);
				UnityEngine.TextMesh arg1 = (UnityEngine.TextMesh)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.TextMesh));
				// The number form is called through a cast to CSLeanBase, so it binds to that base
				// type's three-argument method.
				System.Single arg2 = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				((CSLeanBase)obj).SetChildAnimsParam(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// A fourth argument of any other type, or any count other than four, ends here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: CSParallelTween.SetChildAnimsParam");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetFlyingItemTag(System.IntPtr L)
	{
		try
		{
			// Exactly the receiver and the tag are accepted; any other count raises a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
			// luaL_checknumber accepts any Lua number, and the cast to int truncates toward zero,
			// so a tag of 3.7 becomes 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetFlyingItemTag(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		try
		{
			// Play, Complete, Stop and Destroy each take only the receiver and return no values to
			// Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
			obj.Play();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnPlayComplete(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
			// The index passed to OnPlayComplete is truncated the same way as the tag.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.OnPlayComplete(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Complete(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
			obj.Complete();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Stop(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
			obj.Stop();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Destroy(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSParallelTween obj = (CSParallelTween)LuaInterface.ToLua.CheckObject<CSParallelTween>(L, 1);
			obj.Destroy();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}

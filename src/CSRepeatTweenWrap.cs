/// <summary>
/// Binds CSRepeatTween to Lua under the CSLeanBase class table. Each static callback checks the
/// receiver at stack index 1, converts any further arguments, calls the C# method, and reports
/// exceptions back to Lua as errors. New wraps an existing CSLeanBase in a CSRepeatTween and pushes
/// the new object.
/// </summary>
public class CSRepeatTweenWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(CSRepeatTween), typeof(CSLeanBase));
		L.RegFunction("Play", Play);
		L.RegFunction("PlayAnim", PlayAnim);
		L.RegFunction("OnPlayComplete", OnPlayComplete);
		L.RegFunction("Complete", Complete);
		L.RegFunction("Stop", Stop);
		L.RegFunction("Destroy", Destroy);
		L.RegFunction("New", _CreateCSRepeatTween);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateCSRepeatTween(System.IntPtr L)
	{
		try
		{
			// The argument count chooses between the one- and two-argument forms of New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// With only the inner tween given, the wrapper itself supplies a repeat count of
				// 1.
				CSRepeatTween obj = new CSRepeatTween((CSLeanBase)LuaInterface.ToLua.CheckObject<CSLeanBase>(L, 1), 1);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				CSLeanBase arg0 = (CSLeanBase)LuaInterface.ToLua.CheckObject<CSLeanBase>(L, 1);
				// A fractional count is truncated, so New(t, 2.9) builds CSRepeatTween(t, 2).
				int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				CSRepeatTween obj = new CSRepeatTween(arg0, arg1);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Zero arguments, or three or more, end in a Lua error.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CSRepeatTween.New");
			}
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
			// Only the receiver is accepted. Play and PlayAnim are bound as separate entries with
			// the same calling shape.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSRepeatTween obj = (CSRepeatTween)LuaInterface.ToLua.CheckObject<CSRepeatTween>(L, 1);
			obj.Play();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int PlayAnim(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSRepeatTween obj = (CSRepeatTween)LuaInterface.ToLua.CheckObject<CSRepeatTween>(L, 1);
			obj.PlayAnim();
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
			CSRepeatTween obj = (CSRepeatTween)LuaInterface.ToLua.CheckObject<CSRepeatTween>(L, 1);
			// The number is truncated toward zero before OnPlayComplete receives it.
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
			CSRepeatTween obj = (CSRepeatTween)LuaInterface.ToLua.CheckObject<CSRepeatTween>(L, 1);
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
			CSRepeatTween obj = (CSRepeatTween)LuaInterface.ToLua.CheckObject<CSRepeatTween>(L, 1);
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
			CSRepeatTween obj = (CSRepeatTween)LuaInterface.ToLua.CheckObject<CSRepeatTween>(L, 1);
			obj.Destroy();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}

/*
 * Makes CSLeanBase instances usable from Lua: Register binds its methods, __tostring and three
 * read/write fields. Each method callback takes the instance in stack slot 1, so Lua calls these
 * methods with a colon; the callback then checks the remaining arguments and forwards them.
 * SetComplete picks an overload by argument count, and SetChildAnimsParam picks one by the type of
 * its fourth argument. The field getters and setters share one error pattern that reports indexing
 * a nil value when the receiver is missing.
 */
using System;
using LuaInterface;

public class CSLeanBaseWrap
{
	/// <summary>
	/// Registers CSLeanBase, the base of the tween classes, so that a tween of any of them
	/// answers Play, Stop, Destroy and the completion setters in Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CSLeanBase), typeof(object));
		L.RegFunction("Play", new LuaCSFunction(Play));
		L.RegFunction("Stop", new LuaCSFunction(Stop));
		L.RegFunction("Destroy", new LuaCSFunction(Destroy));
		L.RegFunction("SetBaseComplete", new LuaCSFunction(SetBaseComplete));
		L.RegFunction("SetComplete", new LuaCSFunction(SetComplete));
		L.RegFunction("BaseComplete", new LuaCSFunction(BaseComplete));
		L.RegFunction("NoticeComplete", new LuaCSFunction(NoticeComplete));
		L.RegFunction("NoticeBaseComplete", new LuaCSFunction(NoticeBaseComplete));
		L.RegFunction("SetChildAnimsParam", new LuaCSFunction(SetChildAnimsParam));
		L.RegFunction("SetToPos", new LuaCSFunction(SetToPos));
		L.RegFunction("SetFlyingItemTag", new LuaCSFunction(SetFlyingItemTag));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("text", new LuaCSFunction(get_text), new LuaCSFunction(set_text));
		L.RegVar("transform", new LuaCSFunction(get_transform), new LuaCSFunction(set_transform));
		L.RegVar("animType", new LuaCSFunction(get_animType), new LuaCSFunction(set_animType));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Play(IntPtr L)
	{
		try
		{
			// Slot 1 must hold the instance and nothing may follow it, so Lua calls this as
			// tween:Play().
			ToLua.CheckArgsCount(L, 1);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			obj.Play();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			obj.Stop();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			obj.Destroy();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBaseComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			// The Lua value in slot 2 is converted to an Action<int> delegate, so that C# can call
			// back into Lua with an int.
			System.Action<int> arg0 = (System.Action<int>)ToLua.CheckDelegate<System.Action<int>>(L, 2);
			// The int in slot 3 is truncated toward zero from the Lua number.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.SetBaseComplete(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetComplete(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Two arguments select the callback-only overload, and three add a payload; any other
			// count raises a Lua error.
			if (count == 2)
			{
				CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
				System.Action<object> arg0 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 2);
				obj.SetComplete(arg0);
				return 0;
			}
			else if (count == 3)
			{
				CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
				System.Action<object> arg0 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 2);
				// ToVarObject converts slot 3 without a type check, so any Lua value can be passed
				// through as the payload object.
				object arg1 = ToLua.ToVarObject(L, 3);
				obj.SetComplete(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CSLeanBase.SetComplete");
			}
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int BaseComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			obj.BaseComplete();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int NoticeComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			obj.NoticeComplete();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int NoticeBaseComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			obj.NoticeBaseComplete();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetChildAnimsParam(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The type of slot 4 chooses the overload. The checks run in this order and the first
			// match wins: a table of number tables, then a table of numbers, then a single number.
			// Every branch needs a count of 4, meaning self plus three arguments.
			if (count == 4 && TypeChecker.CheckTypes<float[][]>(L, 4))
			{
				CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
				// Slots 2 and 3 are checked the same way in all three branches; only slot 4
				// differs.
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 2);
				UnityEngine.TextMesh arg1 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 3);
				// CheckObjectArray builds a jagged float[][] from the nested Lua tables.
				float[][] arg2 = ToLua.CheckObjectArray<float[]>(L, 4);
				obj.SetChildAnimsParam(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<float[]>(L, 4))
			{
				CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 2);
				UnityEngine.TextMesh arg1 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 3);
				float[] arg2 = ToLua.CheckNumberArray<float>(L, 4);
				obj.SetChildAnimsParam(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<float>(L, 4))
			{
				CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 2);
				UnityEngine.TextMesh arg1 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 3);
				// The Lua number is narrowed from double to float.
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.SetChildAnimsParam(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// This branch is reached when the count is not 4 or when slot 4 matches none of
				// the three types.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CSLeanBase.SetChildAnimsParam");
			}
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetToPos(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Slot 2 is read as a number and narrowed to float before the call to SetToPos.
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetToPos(arg0);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetFlyingItemTag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSLeanBase obj = (CSLeanBase)ToLua.CheckObject<CSLeanBase>(L, 1);
			// The tag is truncated toward zero, so 4.9 becomes 4.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetFlyingItemTag(arg0);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_text(IntPtr L)
	{
		// obj is declared outside the try so that the catch can pass it to toluaL_exception
		// together with the nil-index message. When slot 1 holds nil, obj stays null and the
		// member access below throws.
		object obj = null;

		try
		{
			// ToObject does no type check, so a receiver of another type fails at the cast and
			// goes through the same catch.
			obj = ToLua.ToObject(L, 1);
			UnityEngine.TextMesh ret = ((CSLeanBase)obj).text;
			ToLua.Push(L, ret);
			// Returning 1 makes the pushed field value the result of the Lua index expression.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_transform(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Transform ret = ((CSLeanBase)obj).transform;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index transform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_animType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((CSLeanBase)obj).animType;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index animType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_text(IntPtr L)
	{
		// This uses the same receiver pattern as the getters. The new value is read from slot 2
		// and type-checked before the field is written, so a value of the wrong type leaves the
		// field unchanged.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			CSLeanBase self = (CSLeanBase)obj;
			UnityEngine.TextMesh arg0 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 2);
			self.text = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index text on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_transform(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			CSLeanBase self = (CSLeanBase)obj;
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 2);
			self.transform = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index transform on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_animType(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			CSLeanBase self = (CSLeanBase)obj;
			// The value is truncated toward zero before it is stored, so 1.5 is stored as 1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.animType = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index animType on a nil value");
		}
	}
}

/*
 * Exposes the sound manager class to Lua scripts by binding Lua names to static callbacks that
 * read arguments off the Lua stack, forward them to the matching C# method or field, and push any
 * result back. Register must run once against a LuaState before scripts can use the type. Each
 * callback receives the raw Lua state pointer and returns how many values it pushed. C# exceptions
 * are caught in each callback and turned into Lua errors, so they do not unwind through the native
 * Lua call.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state of its own; every member is static and works only through the Lua stack it is
/// handed.
/// </summary>
public class Game_Bussiness_CSSoundManagerWrap
{
	/// <summary>
	/// Builds the Lua-side class table in one pass: functions first, then get/set pairs for fields,
	/// all between the BeginClass and EndClass calls.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Declares BaseClass as the Lua-side base type, so members registered for that base are
		// also reachable from a manager object in Lua.
		L.BeginClass(typeof(Game.Bussiness.CSSoundManager), typeof(Game.Bussiness.BaseClass), null);
		L.RegFunction("GetQueueId", GetQueueId);
		L.RegFunction("GetPlayingBgmId", GetPlayingBgmId);
		L.RegFunction("PlayBGM", PlayBGM);
		L.RegFunction("StopBGM", StopBGM);
		L.RegFunction("Play", Play);
		L.RegFunction("PlayUILoop", PlayUILoop);
		L.RegFunction("PlaySp", PlaySp);
		L.RegFunction("SetSpeed", SetSpeed);
		L.RegFunction("PlaySkill", PlaySkill);
		L.RegFunction("SetSingleVolme", SetSingleVolme);
		L.RegFunction("PlayVoice", PlayVoice);
		L.RegFunction("IsVoicePlaying", IsVoicePlaying);
		L.RegFunction("Stop", Stop);
		L.RegFunction("StopSkill", StopSkill);
		L.RegFunction("ClearAllSound", ClearAllSound);
		L.RegFunction("SetAllValue", SetAllValue);
		L.RegFunction("SetAllSound", SetAllSound);
		L.RegFunction("SetMusicIsCan", SetMusicIsCan);
		L.RegFunction("SetAudioIsCan", SetAudioIsCan);
		L.RegFunction("AddBgmVolmeSetting", AddBgmVolmeSetting);
		L.RegFunction("SetPauseVolmeModel", SetPauseVolmeModel);
		L.RegFunction("SetSkillIsCan", SetSkillIsCan);
		L.RegFunction("Update", Update);
		// Lets Lua's tostring on a manager object go through the library's shared string
		// conversion rather than a handler in this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter callback; Lua reads and writes of the name are
		// routed to them.
		L.RegVar("Instance", get_Instance, set_Instance);
		L.RegVar("isInitSound", get_isInitSound, set_isInitSound);
		L.RegVar("VolmeCtrlNum", get_VolmeCtrlNum, set_VolmeCtrlNum);
		L.RegVar("NULL_PLAYER", get_NULL_PLAYER, set_NULL_PLAYER);
		L.RegVar("QueueId", get_QueueId, set_QueueId);
		L.RegVar("areaCode", get_areaCode, set_areaCode);
		L.RegVar("settingData", get_settingData, set_settingData);
		// Closes the class opened by BeginClass; registrations after this point would not land on
		// this type.
		L.EndClass();
	}

	/// <summary>
	/// Static method, so the check below expects zero arguments and Lua must call it with a dot,
	/// not a colon.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetQueueId(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			long o = Game.Bussiness.CSSoundManager.GetQueueId();
			// The long result is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlayingBgmId(System.IntPtr L)
	{
		try
		{
			// Instance methods count the object itself as argument 1, so a method with no C#
			// parameters still expects exactly one Lua argument.
			ToLua.CheckArgsCount(L, 1);
			// Fails with a Lua error if slot 1 is not a manager object, for example when the
			// method is called with a dot instead of a colon.
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			int o = obj.GetPlayingBgmId();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayBGM(System.IntPtr L)
	{
		try
		{
			// The number of values on the stack, self included, picks the C# overload, since the
			// arguments' types are not inspected to choose one.
			int count = LuaDLL.lua_gettop(L);

			// For example mgr:PlayBGM(5) gives a count of 2 and the one-parameter overload, while
			// mgr:PlayBGM(5, 0.5) gives 3 and the two-parameter overload.
			if (count == 2)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				// Lua numbers arrive as double and the cast drops the fraction, so 3.9 becomes 3.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.PlayBGM(arg0);
				return 0;
			}
			else if (count == 3)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// The third argument is read as a nullable float and handed on unchanged to the
				// two-parameter overload.
				System.Single? arg1 = ToLua.CheckNullable<System.Single>(L, 3);
				obj.PlayBGM(arg0, arg1);
				return 0;
			}
			else
			{
				// Any other count, such as calling with no id, raises a Lua error naming the
				// method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Bussiness.CSSoundManager.PlayBGM");
			}
		}
		catch(System.Exception e)
		{
			// Converts the C# exception into a Lua error; the return value is whatever that call
			// gives back.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopBGM(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			obj.StopBGM();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Play(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both overloads return a long that is pushed back to Lua, so the caller gets one
			// value either way.
			if (count == 2)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				long o = obj.Play(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// The third argument must be a Lua boolean for the check to pass.
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				long o = obj.Play(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Bussiness.CSSoundManager.Play");
			}
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayUILoop(System.IntPtr L)
	{
		try
		{
			// Only one overload exists, so the count is fixed at two: the object and an integer
			// id.
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			long o = obj.PlayUILoop(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlaySp(System.IntPtr L)
	{
		try
		{
			// Same two-or-three argument dispatch as Play: an id alone, or an id plus a boolean.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				long o = obj.PlaySp(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				long o = obj.PlaySp(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Bussiness.CSSoundManager.PlaySp");
			}
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpeed(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			// The first argument is read as a long, the same type Play and its variants return,
			// and the second as a float narrowed from the Lua double.
			long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetSpeed(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlaySkill(System.IntPtr L)
	{
		try
		{
			// Four overloads are told apart only by count: 2 through 5 stack slots map to one
			// through four C# parameters, the id followed by up to three booleans.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				long o = obj.PlaySkill(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				long o = obj.PlaySkill(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				// With a count of 4, for example mgr:PlaySkill(10, true, false), the id 10 and
				// both booleans go to the three-parameter overload.
				long o = obj.PlaySkill(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 5)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				long o = obj.PlaySkill(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Bussiness.CSSoundManager.PlaySkill");
			}
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSingleVolme(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			// Takes a long and a float in the same order and with the same conversions as
			// SetSpeed.
			long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetSingleVolme(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PlayVoice(System.IntPtr L)
	{
		try
		{
			// Unlike the Play variants, both overloads push nothing, so Lua receives no return
			// value.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.PlayVoice(arg0);
				return 0;
			}
			else if (count == 3)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				bool arg1 = LuaDLL.luaL_checkboolean(L, 3);
				obj.PlayVoice(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Bussiness.CSSoundManager.PlayVoice");
			}
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsVoicePlaying(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			bool o = obj.IsVoicePlaying();
			// The C# bool is pushed as a Lua boolean, not as a number.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Stop(System.IntPtr L)
	{
		try
		{
			// Needs exactly three slots: the object, a long, then an int truncated from the Lua
			// number.
			ToLua.CheckArgsCount(L, 3);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.Stop(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int StopSkill(System.IntPtr L)
	{
		try
		{
			// A count of 3 calls the two-parameter overload; 4 adds a trailing float taken from
			// slot 4.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				obj.StopSkill(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
				long arg0 = (long)LuaDLL.luaL_checknumber(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.StopSkill(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Bussiness.CSSoundManager.StopSkill");
			}
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearAllSound(System.IntPtr L)
	{
		try
		{
			// Takes only the object, so any extra Lua argument makes the count check fail.
			ToLua.CheckArgsCount(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			obj.ClearAllSound();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAllValue(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			// The Lua double is narrowed to float before the call, as in SetAllSound below.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetAllValue(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAllSound(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetAllSound(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMusicIsCan(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			// The flag must be a real Lua boolean; a number or nil fails the check.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetMusicIsCan(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAudioIsCan(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetAudioIsCan(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddBgmVolmeSetting(System.IntPtr L)
	{
		try
		{
			// Needs five slots: the object, three floats and a callback, in that order.
			ToLua.CheckArgsCount(L, 5);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
			// Slot 5 is turned into a System.Action delegate, so the C# side can later invoke a
			// Lua function through it.
			System.Action arg3 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 5);
			obj.AddBgmVolmeSetting(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPauseVolmeModel(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetPauseVolmeModel(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSkillIsCan(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetSkillIsCan(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Update(System.IntPtr L)
	{
		try
		{
			// Forwards a single float to the object's Update; nothing in this file calls it, so
			// Lua must.
			ToLua.CheckArgsCount(L, 2);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 1);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.Update(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static property: the value is pushed without reading any stack slot.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Instance(System.IntPtr L)
	{
		try
		{
			ToLua.PushObject(L, Game.Bussiness.CSSoundManager.Instance);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isInitSound(System.IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read from slot 1 to the
		// error helper.
		object o = null;

		try
		{
			// Slot 1 holds the object whose field is read; a nil or wrongly typed object makes the
			// cast or the field access throw.
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)o;
			bool ret = obj.isInitSound;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// Passing o and a message lets the helper report a nil-object index as a readable Lua
			// error instead of a bare exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInitSound on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VolmeCtrlNum(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)o;
			float ret = obj.VolmeCtrlNum;
			// The float field is pushed as a Lua number.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index VolmeCtrlNum on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NULL_PLAYER(System.IntPtr L)
	{
		try
		{
			// Static field: read directly and pushed as a Lua integer, with no object slot
			// involved.
			LuaDLL.lua_pushinteger(L, Game.Bussiness.CSSoundManager.NULL_PLAYER);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_QueueId(System.IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Bussiness.CSSoundManager.QueueId);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_areaCode(System.IntPtr L)
	{
		try
		{
			// The string-array field is pushed through the library's generic Push.
			ToLua.Push(L, Game.Bussiness.CSSoundManager.areaCode);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_settingData(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)o;
			// The SettingData reference is pushed as a Lua object, so Lua receives that object
			// itself rather than a table of its values.
			Game.Bussiness.SettingData ret = obj.settingData;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index settingData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Instance(System.IntPtr L)
	{
		try
		{
			// Setters receive the new value in slot 2; for this static property slot 1 is not
			// read.
			Game.Bussiness.CSSoundManager.Instance = (Game.Bussiness.CSSoundManager)ToLua.CheckObject<Game.Bussiness.CSSoundManager>(L, 2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isInitSound(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Instance setters read the target object from slot 1 and the new value from slot 2.
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isInitSound = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isInitSound on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_VolmeCtrlNum(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.VolmeCtrlNum = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index VolmeCtrlNum on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_NULL_PLAYER(System.IntPtr L)
	{
		try
		{
			// Static field set from slot 2, truncated to long from the Lua double.
			Game.Bussiness.CSSoundManager.NULL_PLAYER = (long)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_QueueId(System.IntPtr L)
	{
		try
		{
			// Same conversion as the NULL_PLAYER setter; the value written here is what
			// get_QueueId pushes afterwards.
			Game.Bussiness.CSSoundManager.QueueId = (long)LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_areaCode(System.IntPtr L)
	{
		try
		{
			// Slot 2 must convert to a string array, which replaces the static field.
			Game.Bussiness.CSSoundManager.areaCode = ToLua.CheckStringArray(L, 2);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_settingData(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.CSSoundManager obj = (Game.Bussiness.CSSoundManager)o;
			// The new value must be a SettingData object; any other type in slot 2 fails the check
			// before the field is touched.
			Game.Bussiness.SettingData arg0 = (Game.Bussiness.SettingData)ToLua.CheckObject<Game.Bussiness.SettingData>(L, 2);
			obj.settingData = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index settingData on a nil value");
		}
	}
}

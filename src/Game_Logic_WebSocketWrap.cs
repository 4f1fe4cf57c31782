/*
 * Exposes Game.Logic.WebSocket to Lua. Register binds a zero-argument constructor and methods for
 * connecting, sending, disconnecting, querying state and setting handlers. Each method callback
 * checks the exact argument count, takes the socket from stack slot 1, forwards the rest to the C#
 * method and returns how many results it pushed. Every callback catches exceptions and turns them
 * into Lua errors, so none escape into the native caller. The wrapper keeps no state of its own:
 * the tables and strings given to SetRecv, SetSendFail and SetRecvFail go straight to the socket.
 */
using System;
using LuaInterface;

public class Game_Logic_WebSocketWrap
{
	/// <summary>
	/// BeginClass and EndClass must bracket the registrations. The names registered here are the
	/// ones Lua code calls, so renaming one breaks its Lua callers.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::Game.Logic.WebSocket), typeof(object), (string)null);
		L.RegFunction("SetRecv", new LuaCSFunction(SetRecv));
		L.RegFunction("SetSendFail", new LuaCSFunction(SetSendFail));
		L.RegFunction("SetRecvFail", new LuaCSFunction(SetRecvFail));
		L.RegFunction("CheckConnectResult", new LuaCSFunction(CheckConnectResult));
		L.RegFunction("Connect", new LuaCSFunction(Connect));
		L.RegFunction("Disconnect", new LuaCSFunction(Disconnect));
		L.RegFunction("OnDisconnect", new LuaCSFunction(OnDisconnect));
		L.RegFunction("SendData", new LuaCSFunction(SendData));
		L.RegFunction("GetConnectStatus", new LuaCSFunction(GetConnectStatus));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Logic_WebSocket));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGame_Logic_WebSocket(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);

			// New accepts no arguments. A call with any, such as WebSocket.New(url), raises the
			// invalid-arguments error instead of constructing a socket.
			if (num == 0)
			{
				global::Game.Logic.WebSocket obj = new global::Game.Logic.WebSocket();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.WebSocket.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRecv(IntPtr L)
	{
		try
		{
			// Exactly three stack values are required: the socket, a Lua table and a string. They
			// are checked in that order, so a wrong type in any slot raises a Lua error before
			// SetRecv runs.
			ToLua.CheckArgsCount(L, 3);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			LuaTable arg2 = ToLua.CheckLuaTable(L, 2);
			string arg3 = ToLua.CheckString(L, 3);
			arg.SetRecv(arg2, arg3);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSendFail(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			LuaTable arg2 = ToLua.CheckLuaTable(L, 2);
			string arg3 = ToLua.CheckString(L, 3);
			arg.SetSendFail(arg2, arg3);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetRecvFail(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			LuaTable arg2 = ToLua.CheckLuaTable(L, 2);
			string arg3 = ToLua.CheckString(L, 3);
			arg.SetRecvFail(arg2, arg3);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckConnectResult(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			// The C# bool is pushed as a Lua boolean, and returning 1 makes it the single result.
			bool o = arg.CheckConnectResult();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Connect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			// CheckString rejects a non-string second argument before Connect is attempted.
			string arg2 = ToLua.CheckString(L, 2);
			arg.Connect(arg2);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Disconnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			arg.Disconnect();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnDisconnect(IntPtr L)
	{
		try
		{
			// OnDisconnect is exposed separately from Disconnect. Like Disconnect, it takes only
			// the socket and returns nothing.
			ToLua.CheckArgsCount(L, 1);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			arg.OnDisconnect();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SendData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			// CheckByteBuffer converts the payload in slot 2 to a byte array before SendData
			// receives it.
			byte[] arg2 = ToLua.CheckByteBuffer(L, 2);
			arg.SendData(arg2);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetConnectStatus(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::Game.Logic.WebSocket arg = (global::Game.Logic.WebSocket)ToLua.CheckObject<global::Game.Logic.WebSocket>(L, 1);
			// The status integer is pushed unchanged; its meaning is defined by WebSocket, not
			// here.
			int o = arg.GetConnectStatus();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}
}

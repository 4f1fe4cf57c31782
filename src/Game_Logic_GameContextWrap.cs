/*
 * Exposes one GameContext object and its static GetInstance accessor to Lua scripts through the
 * tolua runtime. Register builds a Lua class table that maps each Lua-visible name to a static
 * callback here. Functions go through RegFunction, and properties go through RegVar getter and
 * setter pairs; a null setter leaves the property read-only from Lua. Each callback reads its
 * arguments from the Lua stack, with the GameContext receiver at index 1 and parameters or the
 * assigned value after it. It converts them to C# types, forwards them to GameContext, pushes any
 * result back and returns how many values it left for Lua. An exception raised by a conversion or
 * by the forwarded call is caught and turned into a Lua error by toluaL_exception, so it does not
 * unwind through the native Lua frames.
 */
using Game.Logic;
using LuaInterface;
using System;

/// <summary>
/// Holds no fields and only static members, so everything Lua reaches through this binding reads or
/// writes state on the GameContext object itself.
/// </summary>
public class Game_Logic_GameContextWrap
{
	/// <summary>
	/// Builds the Lua-side GameContext class on the state L. BeginClass opens the class table and
	/// EndClass closes it, so every RegFunction and RegVar call has to stay between the two. Lua
	/// code can only reach the names registered here, and a C# member missing from this list is
	/// invisible to scripts.
	/// </summary>
	public static void Register(LuaState L)
	{
		// System.Object is given as the base type, so this class is registered as deriving from it
		// on the Lua side.
		L.BeginClass(typeof(GameContext), typeof(System.Object));
		// GetInstance is the only function here that takes no receiver, so Lua calls it with dot
		// syntax on the class table; every other function expects the instance as its first
		// argument.
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("ReInitialize", ReInitialize);
		L.RegFunction("CheckHttpTime", CheckHttpTime);
		L.RegFunction("CameraInit", CameraInit);
		L.RegFunction("CalcScreen", CalcScreen);
		// InvokeNextFrame and InvokeNextNFrame take Lua functions, which their callbacks turn into
		// C# delegates before handing them to GameContext.
		L.RegFunction("InvokeNextFrame", InvokeNextFrame);
		L.RegFunction("InvokeNextNFrame", InvokeNextNFrame);
		L.RegFunction("GetNetworkType", GetNetworkType);
		L.RegFunction("DoUnloadUnusedAssets", DoUnloadUnusedAssets);
		L.RegFunction("ToLuaCollect", ToLuaCollect);
		L.RegFunction("GCCollect", GCCollect);
		L.RegFunction("GCWaitForPendingFinalizers", GCWaitForPendingFinalizers);
		L.RegFunction("GetRemoteTxt", GetRemoteTxt);
		L.RegFunction("GetRemoteTxtWithAlertTxt", GetRemoteTxtWithAlertTxt);
		L.RegFunction("GetVersionAsset", GetVersionAsset);
		L.RegFunction("DoCheckAssetMd5", DoCheckAssetMd5);
		L.RegFunction("GetGeTuiClientid", GetGeTuiClientid);
		L.RegFunction("GetIDFA", GetIDFA);
		L.RegFunction("IsIpv6", IsIpv6);
		L.RegFunction("InitShareSDK", InitShareSDK);
		L.RegFunction("Share", Share);
		L.RegFunction("ShowQuitAlert", ShowQuitAlert);
		L.RegFunction("DumpLuaObjectPool", DumpLuaObjectPool);
		L.RegFunction("GetAssetBundleOffsetLengh", GetAssetBundleOffsetLengh);
		L.RegFunction("GetRemoteUrl", GetRemoteUrl);
		L.RegFunction("GetRemoteUrlSplit", GetRemoteUrlSplit);
		L.RegFunction("CreateLogView", CreateLogView);
		L.RegFunction("ShowLogView", ShowLogView);
		L.RegFunction("IsRooted", IsRooted);
		L.RegFunction("GetVersionPath", GetVersionPath);
		L.RegFunction("LogBoostingInfo", LogBoostingInfo);
		L.RegFunction("DownloadFile", DownloadFile);
		// The __tostring metamethod makes Lua's tostring() on a GameContext value go through
		// ToLua.op_ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Entries with both a getter and a setter can be read and assigned from Lua; the setter
		// receives the assigned value at stack index 2.
		L.RegVar("isDebugBoosting", get_isDebugBoosting, set_isDebugBoosting);
		L.RegVar("HotswapVersion", get_HotswapVersion, set_HotswapVersion);
		L.RegVar("AssetBundleEncryptHead", get_AssetBundleEncryptHead, set_AssetBundleEncryptHead);
		L.RegVar("IsEncryptAssetBundle", get_IsEncryptAssetBundle, set_IsEncryptAssetBundle);
		L.RegVar("hotswapLuaTxt", get_hotswapLuaTxt, set_hotswapLuaTxt);
		// A null setter makes the property read-only from Lua: tolua has no callback to run when a
		// script assigns to it, so the stored value cannot change from that side.
		L.RegVar("CheckApkPath", get_CheckApkPath, null);
		L.RegVar("CheckApkIPPath", get_CheckApkIPPath, null);
		L.RegVar("CheckUpdate", get_CheckUpdate, null);
		L.RegVar("DomainIP", get_DomainIP, null);
		L.RegVar("IsDebug", get_IsDebug, null);
		L.RegVar("Editor", get_Editor, null);
		L.RegVar("ApkVersion", get_ApkVersion, null);
		// ResVersion and StreamResVersion are writable from Lua while RemoteResVersion is
		// registered read-only; RemoteLuaPatchVersion, by contrast, is writable.
		L.RegVar("ResVersion", get_ResVersion, set_ResVersion);
		L.RegVar("StreamResVersion", get_StreamResVersion, set_StreamResVersion);
		L.RegVar("RemoteResVersion", get_RemoteResVersion, null);
		L.RegVar("LuaPatchVersion", get_LuaPatchVersion, set_LuaPatchVersion);
		L.RegVar("RemoteLuaPatchVersion", get_RemoteLuaPatchVersion, set_RemoteLuaPatchVersion);
		L.RegVar("CheckApk", get_CheckApk, null);
		L.RegVar("CheckLuaPatch", get_CheckLuaPatch, set_CheckLuaPatch);
		L.RegVar("ResetLuaPatchSize", get_ResetLuaPatchSize, null);
		L.RegVar("IsCompressDll", get_IsCompressDll, null);
		L.RegVar("ChannelId", get_ChannelId, null);
		L.RegVar("SubChannelId", get_SubChannelId, null);
		L.RegVar("PlatformName", get_PlatformName, null);
		L.RegVar("IsUpdateFont", get_IsUpdateFont, null);
		L.RegVar("RunEnvironment", get_RunEnvironment, null);
		// XXKey is registered read-only and comes back to Lua as a plain string.
		L.RegVar("XXKey", get_XXKey, null);
		L.RegVar("CanvasContainer", get_CanvasContainer, null);
		L.RegVar("BaseCanvas", get_BaseCanvas, null);
		L.RegVar("MainCamera", get_MainCamera, null);
		L.RegVar("UICamera", get_UICamera, null);
		// LoadingPage is the only object-typed property registered with a setter; CanvasContainer,
		// BaseCanvas, both cameras, LoaderManager, LoadAsyncContext and AlertWindow are read-only.
		L.RegVar("LoadingPage", get_LoadingPage, set_LoadingPage);
		L.RegVar("LoaderManager", get_LoaderManager, null);
		L.RegVar("LoadAsyncContext", get_LoadAsyncContext, null);
		L.RegVar("AlertWindow", get_AlertWindow, null);
		L.RegVar("NetworkType", get_NetworkType, null);
		L.RegVar("IsInReInitialize", get_IsInReInitialize, set_IsInReInitialize);
		L.RegVar("MiniGameType", get_MiniGameType, null);
		L.RegVar("IsMiniGamePC", get_IsMiniGamePC, null);
		L.RegVar("UsePcRes", get_UsePcRes, null);
		L.RegVar("UseSplitPack", get_UseSplitPack, null);
		// All six screen and camera values registered at the end are read/write, and their setters
		// narrow Lua numbers to int or float.
		L.RegVar("ScreenWidth", get_ScreenWidth, set_ScreenWidth);
		L.RegVar("ScreenHeight", get_ScreenHeight, set_ScreenHeight);
		L.RegVar("CameraOffsetX", get_CameraOffsetX, set_CameraOffsetX);
		L.RegVar("CameraOffsetY", get_CameraOffsetY, set_CameraOffsetY);
		L.RegVar("ScreenScaleX", get_ScreenScaleX, set_ScreenScaleX);
		L.RegVar("ScreenScaleY", get_ScreenScaleY, set_ScreenScaleY);
		L.EndClass();
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute lets native Lua call this static method under
	/// ahead-of-time compilation; every callback in the class carries it. The int returned is the
	/// number of values pushed as results for Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetInstance(IntPtr L)
	{
		try
		{
			// The expected count is zero because this is a static call. Calling ctx:GetInstance()
			// with a colon passes the instance as an extra argument and fails this check with a
			// Lua error.
			ToLua.CheckArgsCount(L, 0);
			GameContext o = GameContext.GetInstance();
			// PushObject wraps the returned GameContext as Lua userdata, so later colon calls on
			// it come back into the callbacks below.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// The caught exception is converted into a Lua error. Its return value is passed
			// straight back so that the error, not a normal result, reaches the Lua caller.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ReInitialize(IntPtr L)
	{
		try
		{
			// A count of 1 covers only the receiver. Lua must write ctx:ReInitialize() with a
			// colon; ctx.ReInitialize() passes zero arguments and is rejected here.
			ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that index 1 holds a GameContext, and raises a Lua error if it
			// does not, before the cast runs.
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.ReInitialize();
			// Returns zero because ReInitialize produces no value; the Lua call sees no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckHttpTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The C# bool is pushed as a Lua boolean, and returning 1 tells Lua that exactly one
			// result is on the stack.
			bool b = gameContext.CheckHttpTime();
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same receiver-only, no-result shape as ReInitialize: one argument, nothing pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CameraInit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.CameraInit();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CalcScreen takes only the receiver; whatever it changes is visible to Lua afterwards only
	/// through properties such as ScreenWidth or ScreenScaleX.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CalcScreen(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.CalcScreen();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InvokeNextFrame(IntPtr L)
	{
		try
		{
			// Two arguments are expected: the receiver and a Lua function.
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// CheckDelegate builds an Action from the Lua function at index 2. The Action keeps
			// referring to that function, so GameContext can invoke it after this callback has
			// returned.
			Action arg0 = (Action)ToLua.CheckDelegate<Action>(L, 2);
			gameContext.InvokeNextFrame(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InvokeNextNFrame(IntPtr L)
	{
		try
		{
			// Three arguments are expected: the receiver, a Lua function and a frame count.
			ToLua.CheckArgsCount(L, 3);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			Action arg0 = (Action)ToLua.CheckDelegate<Action>(L, 2);
			// The cast truncates toward zero: 2.9 becomes 2 and -1.5 becomes -1. How GameContext
			// treats 0 or a negative count is not decided here.
			int n = (int)LuaDLL.luaL_checknumber(L, 3);
			gameContext.InvokeNextNFrame(arg0, n);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetNetworkType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The string from GameContext is pushed as a Lua string, giving one result.
			string s = gameContext.GetNetworkType();
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Like the three collection callbacks after it, this runs synchronously inside the Lua call,
	/// so the script resumes only once GameContext.DoUnloadUnusedAssets has returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DoUnloadUnusedAssets(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.DoUnloadUnusedAssets();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to GameContext.ToLuaCollect with only the receiver; nothing comes back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ToLuaCollect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.ToLuaCollect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards to GameContext.GCCollect; the C# call completes before control returns to the
	/// script.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GCCollect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.GCCollect();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Blocks the Lua caller for as long as GameContext.GCWaitForPendingFinalizers runs, because
	/// nothing here defers the call.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GCWaitForPendingFinalizers(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.GCWaitForPendingFinalizers();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRemoteTxt(IntPtr L)
	{
		try
		{
			// Four arguments in fixed order: receiver, a string, a Lua callback taking one string,
			// and a number. Passing them in any other order fails one of the type checks below.
			ToLua.CheckArgsCount(L, 4);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			string arg = ToLua.CheckString(L, 2);
			// The Lua function becomes an Action<string>, so GameContext can call it with a single
			// string argument.
			Action<string> arg2 = (Action<string>)ToLua.CheckDelegate<Action<string>>(L, 3);
			// The numeric argument is truncated to int before forwarding, so 5.7 arrives as 5.
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			gameContext.GetRemoteTxt(arg, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRemoteTxtWithAlertTxt(IntPtr L)
	{
		try
		{
			// Same argument layout as GetRemoteTxt, with one more string at index 5, for five
			// arguments in all.
			ToLua.CheckArgsCount(L, 5);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			string arg = ToLua.CheckString(L, 2);
			Action<string> arg2 = (Action<string>)ToLua.CheckDelegate<Action<string>>(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			// The extra string is read last and passed as the fourth parameter to
			// GameContext.GetRemoteTxtWithAlertTxt.
			string arg4 = ToLua.CheckString(L, 5);
			gameContext.GetRemoteTxtWithAlertTxt(arg, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetVersionAsset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			string arg = ToLua.CheckString(L, 2);
			// The string argument is forwarded unchanged, and the VersionAsset that comes back is
			// pushed as a tolua object.
			VersionAsset o = gameContext.GetVersionAsset(arg);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DoCheckAssetMd5(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The callback at index 2 is the only parameter; it is wrapped as Action<string> for
			// GameContext to invoke.
			Action<string> arg = (Action<string>)ToLua.CheckDelegate<Action<string>>(L, 2);
			gameContext.DoCheckAssetMd5(arg);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver only; the string returned by GameContext.GetGeTuiClientid becomes the single Lua
	/// result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetGeTuiClientid(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			string s = gameContext.GetGeTuiClientid();
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Receiver only; the string returned by GameContext.GetIDFA becomes the single Lua result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetIDFA(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			string s = gameContext.GetIDFA();
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsIpv6(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The boolean answer is pushed as a Lua boolean for the caller to test directly.
			bool b = gameContext.IsIpv6();
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitShareSDK(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// CheckLuaTable requires a Lua table at index 2 and hands GameContext a LuaTable
			// reference to it; any other value raises a Lua error.
			LuaTable arg = ToLua.CheckLuaTable(L, 2);
			gameContext.InitShareSDK(arg);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Share(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// Share takes a Lua table followed by a number.
			LuaTable arg = ToLua.CheckLuaTable(L, 2);
			// The number is truncated to int before forwarding, so 2.0 and 2.9 both arrive as 2.
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			gameContext.Share(arg, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowQuitAlert(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The single string argument is forwarded to GameContext.ShowQuitAlert as is.
			string arg = ToLua.CheckString(L, 2);
			gameContext.ShowQuitAlert(arg);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DumpLuaObjectPool(IntPtr L)
	{
		try
		{
			// Receiver only, with no result; any output from GameContext.DumpLuaObjectPool stays
			// on the C# side.
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			gameContext.DumpLuaObjectPool();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAssetBundleOffsetLengh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			ulong n = gameContext.GetAssetBundleOffsetLengh();
			// The ulong is converted to a Lua number, which is a double and holds integers exactly
			// only up to 2^53 (9007199254740992); a larger value such as 2^53 + 1 arrives as 2^53.
			LuaDLL.lua_pushnumber(L, n);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRemoteUrl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// One string in, one string out: the argument is forwarded and the returned string is
			// pushed.
			string arg = ToLua.CheckString(L, 2);
			string s = gameContext.GetRemoteUrl(arg);
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetRemoteUrlSplit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The two strings are read in order, localUrl at index 2 and path at index 3, and
			// passed in that order.
			string localUrl = ToLua.CheckString(L, 2);
			string path = ToLua.CheckString(L, 3);
			string s = gameContext.GetRemoteUrlSplit(localUrl, path);
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CreateLogView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// luaL_checkboolean requires a real boolean at index 2; a number or string raises a
			// Lua error instead of being coerced.
			bool visible = LuaDLL.luaL_checkboolean(L, 2);
			gameContext.CreateLogView(visible);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowLogView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// Same boolean check as CreateLogView, then forwarded to GameContext.ShowLogView.
			bool visible = LuaDLL.luaL_checkboolean(L, 2);
			gameContext.ShowLogView(visible);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsRooted(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The boolean from GameContext.IsRooted is pushed as the single result.
			bool b = gameContext.IsRooted();
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetVersionPath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			string arg = ToLua.CheckString(L, 2);
			// The string argument is forwarded to GameContext.GetVersionPath, and the returned
			// path string is pushed.
			string s = gameContext.GetVersionPath(arg);
			LuaDLL.lua_pushstring(L, s);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int LogBoostingInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			// The string is forwarded to GameContext.LogBoostingInfo, and nothing is returned to
			// Lua.
			string arg = ToLua.CheckString(L, 2);
			gameContext.LogBoostingInfo(arg);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int DownloadFile(IntPtr L)
	{
		try
		{
			// Six arguments: the receiver, three strings, then two Lua callbacks. The count check
			// fails if either callback is left out.
			ToLua.CheckArgsCount(L, 6);
			GameContext gameContext = (GameContext)ToLua.CheckObject<GameContext>(L, 1);
			string arg = ToLua.CheckString(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			string arg3 = ToLua.CheckString(L, 4);
			// The first callback takes no arguments and becomes an Action.
			Action arg4 = (Action)ToLua.CheckDelegate<Action>(L, 5);
			// The second callback becomes an Action<string>, so GameContext can pass it one
			// string.
			Action<string> arg5 = (Action<string>)ToLua.CheckDelegate<Action<string>>(L, 6);
			gameContext.DownloadFile(arg, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Property getters use ToObject, which does no type check, unlike the CheckObject calls above.
	/// When the receiver is nil, o stays null, the cast gives null and reading the member throws
	/// NullReferenceException, which the catch handles.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_isDebugBoosting(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass whatever was read to
		// toluaL_exception.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool isDebugBoosting = gameContext.isDebugBoosting;
			LuaDLL.lua_pushboolean(L, isDebugBoosting);
			return 1;
		}
		catch (Exception e)
		{
			// The object and a nil-index message naming the property go to toluaL_exception, so
			// the Lua error can name the property when the receiver was nil.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDebugBoosting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_HotswapVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Reads HotswapVersion and pushes it as a Lua string.
			string hotswapVersion = gameContext.HotswapVersion;
			LuaDLL.lua_pushstring(L, hotswapVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HotswapVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AssetBundleEncryptHead(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string assetBundleEncryptHead = gameContext.AssetBundleEncryptHead;
			LuaDLL.lua_pushstring(L, assetBundleEncryptHead);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AssetBundleEncryptHead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsEncryptAssetBundle(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Reads IsEncryptAssetBundle and pushes it as a Lua boolean.
			bool isEncryptAssetBundle = gameContext.IsEncryptAssetBundle;
			LuaDLL.lua_pushboolean(L, isEncryptAssetBundle);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsEncryptAssetBundle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_hotswapLuaTxt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string hotswapLuaTxt = gameContext.hotswapLuaTxt;
			LuaDLL.lua_pushstring(L, hotswapLuaTxt);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hotswapLuaTxt on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CheckApkPath(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Read-only from Lua: only this getter is registered for CheckApkPath.
			string checkApkPath = gameContext.CheckApkPath;
			LuaDLL.lua_pushstring(L, checkApkPath);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckApkPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CheckApkIPPath(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string checkApkIPPath = gameContext.CheckApkIPPath;
			LuaDLL.lua_pushstring(L, checkApkIPPath);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckApkIPPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CheckUpdate(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool checkUpdate = gameContext.CheckUpdate;
			LuaDLL.lua_pushboolean(L, checkUpdate);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckUpdate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DomainIP(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// DomainIP has no setter registered, so Lua sees whatever GameContext holds.
			string domainIP = gameContext.DomainIP;
			LuaDLL.lua_pushstring(L, domainIP);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DomainIP on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsDebug(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool isDebug = gameContext.IsDebug;
			LuaDLL.lua_pushboolean(L, isDebug);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsDebug on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Editor(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool editor = gameContext.Editor;
			LuaDLL.lua_pushboolean(L, editor);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Editor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ApkVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// The long is pushed with lua_pushinteger, and Lua receives it as a number.
			long apkVersion = gameContext.ApkVersion;
			LuaDLL.lua_pushinteger(L, apkVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ApkVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			long resVersion = gameContext.ResVersion;
			LuaDLL.lua_pushinteger(L, resVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ResVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_StreamResVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			long streamResVersion = gameContext.StreamResVersion;
			LuaDLL.lua_pushinteger(L, streamResVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StreamResVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RemoteResVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// RemoteResVersion comes back as a number, but scripts cannot assign it.
			long remoteResVersion = gameContext.RemoteResVersion;
			LuaDLL.lua_pushinteger(L, remoteResVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RemoteResVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LuaPatchVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			long luaPatchVersion = gameContext.LuaPatchVersion;
			LuaDLL.lua_pushinteger(L, luaPatchVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LuaPatchVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RemoteLuaPatchVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// RemoteLuaPatchVersion is read here; its matching setter appears further down.
			long remoteLuaPatchVersion = gameContext.RemoteLuaPatchVersion;
			LuaDLL.lua_pushinteger(L, remoteLuaPatchVersion);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RemoteLuaPatchVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CheckApk(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool checkApk = gameContext.CheckApk;
			LuaDLL.lua_pushboolean(L, checkApk);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckApk on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CheckLuaPatch(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool checkLuaPatch = gameContext.CheckLuaPatch;
			LuaDLL.lua_pushboolean(L, checkLuaPatch);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckLuaPatch on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ResetLuaPatchSize(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// The float is widened to double on push, so a stored 0.1f reads in Lua as about
			// 0.100000001490116.
			float resetLuaPatchSize = gameContext.ResetLuaPatchSize;
			LuaDLL.lua_pushnumber(L, resetLuaPatchSize);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ResetLuaPatchSize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsCompressDll(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool isCompressDll = gameContext.IsCompressDll;
			LuaDLL.lua_pushboolean(L, isCompressDll);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsCompressDll on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ChannelId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string channelId = gameContext.ChannelId;
			LuaDLL.lua_pushstring(L, channelId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ChannelId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_SubChannelId(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string subChannelId = gameContext.SubChannelId;
			LuaDLL.lua_pushstring(L, subChannelId);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SubChannelId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PlatformName(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string platformName = gameContext.PlatformName;
			LuaDLL.lua_pushstring(L, platformName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index PlatformName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsUpdateFont(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool isUpdateFont = gameContext.IsUpdateFont;
			LuaDLL.lua_pushboolean(L, isUpdateFont);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsUpdateFont on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RunEnvironment(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string runEnvironment = gameContext.RunEnvironment;
			LuaDLL.lua_pushstring(L, runEnvironment);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RunEnvironment on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_XXKey(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// XXKey is read from GameContext and pushed as a Lua string; there is no setter for
			// it.
			string xXKey = gameContext.XXKey;
			LuaDLL.lua_pushstring(L, xXKey);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index XXKey on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CanvasContainer(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			UnityEngine.GameObject canvasContainer = gameContext.CanvasContainer;
			// PushGameObject is the tolua push chosen for a UnityEngine.GameObject value.
			ToLua.PushGameObject(L, canvasContainer);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CanvasContainer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BaseCanvas(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			UnityEngine.GameObject baseCanvas = gameContext.BaseCanvas;
			ToLua.PushGameObject(L, baseCanvas);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index BaseCanvas on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MainCamera(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			UnityEngine.Camera mainCamera = gameContext.MainCamera;
			// PushSealed is used because UnityEngine.Camera is a sealed type, so the static type
			// given here is the type Lua sees.
			ToLua.PushSealed<UnityEngine.Camera>(L, mainCamera);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MainCamera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UICamera(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			UnityEngine.Camera uICamera = gameContext.UICamera;
			// Same sealed push as MainCamera, applied to the UI camera.
			ToLua.PushSealed<UnityEngine.Camera>(L, uICamera);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UICamera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LoadingPage(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			LoadingPage loadingPage = gameContext.LoadingPage;
			// LoadingPage goes through PushObject; its matching setter is the only object-typed
			// setter in the class.
			ToLua.PushObject(L, loadingPage);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LoadingPage on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LoaderManager(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			Game.Logic.LoaderManager loaderManager = gameContext.LoaderManager;
			// ToLua.Push picks its overload from the static type Game.Logic.LoaderManager.
			ToLua.Push(L, loaderManager);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LoaderManager on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LoadAsyncContext(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			LoadAsyncContext loadAsyncContext = gameContext.LoadAsyncContext;
			// LoadAsyncContext is pushed through the same overloaded ToLua.Push.
			ToLua.Push(L, loadAsyncContext);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LoadAsyncContext on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_AlertWindow(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			AlertWindow alertWindow = gameContext.AlertWindow;
			// AlertWindow is pushed as a tolua object, so scripts can call its bound members.
			ToLua.PushObject(L, alertWindow);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AlertWindow on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NetworkType(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			string networkType = gameContext.NetworkType;
			// The NetworkType property is read directly. It is a separate path from the
			// GetNetworkType function, which calls a method on GameContext.
			LuaDLL.lua_pushstring(L, networkType);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NetworkType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsInReInitialize(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Lua can read IsInReInitialize here and also set it through the setter registered for
			// it.
			bool isInReInitialize = gameContext.IsInReInitialize;
			LuaDLL.lua_pushboolean(L, isInReInitialize);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsInReInitialize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MiniGameType(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			int miniGameType = gameContext.MiniGameType;
			// MiniGameType is an int pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, miniGameType);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MiniGameType on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IsMiniGamePC(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool isMiniGamePC = gameContext.IsMiniGamePC;
			LuaDLL.lua_pushboolean(L, isMiniGamePC);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsMiniGamePC on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UsePcRes(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool usePcRes = gameContext.UsePcRes;
			LuaDLL.lua_pushboolean(L, usePcRes);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UsePcRes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseSplitPack(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			bool useSplitPack = gameContext.UseSplitPack;
			LuaDLL.lua_pushboolean(L, useSplitPack);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UseSplitPack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScreenWidth(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// ScreenWidth is an int and reaches Lua as an integer.
			int screenWidth = gameContext.ScreenWidth;
			LuaDLL.lua_pushinteger(L, screenWidth);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenWidth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScreenHeight(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			int screenHeight = gameContext.ScreenHeight;
			LuaDLL.lua_pushinteger(L, screenHeight);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenHeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CameraOffsetX(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Returns the stored float offset, widened to double on push.
			float cameraOffsetX = gameContext.CameraOffsetX;
			LuaDLL.lua_pushnumber(L, cameraOffsetX);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraOffsetX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CameraOffsetY(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			float cameraOffsetY = gameContext.CameraOffsetY;
			LuaDLL.lua_pushnumber(L, cameraOffsetY);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraOffsetY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScreenScaleX(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			float screenScaleX = gameContext.ScreenScaleX;
			// Returns ScreenScaleX; the set_ScreenScaleX setter further down narrows incoming Lua
			// values to float.
			LuaDLL.lua_pushnumber(L, screenScaleX);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenScaleX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScreenScaleY(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			float screenScaleY = gameContext.ScreenScaleY;
			// Last getter: ScreenScaleY, pushed as a Lua number.
			LuaDLL.lua_pushnumber(L, screenScaleY);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenScaleY on a nil value");
		}
	}

	/// <summary>
	/// Setters read the receiver from index 1 and the assigned value from index 2, and push
	/// nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_isDebugBoosting(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// A non-boolean value raises a Lua error before anything is assigned, so the property
			// keeps its previous value.
			bool isDebugBoosting = LuaDLL.luaL_checkboolean(L, 2);
			gameContext.isDebugBoosting = isDebugBoosting;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDebugBoosting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_HotswapVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// CheckString validates index 2 as a string before it is stored in HotswapVersion.
			string hotswapVersion = ToLua.CheckString(L, 2);
			gameContext.HotswapVersion = hotswapVersion;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HotswapVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_AssetBundleEncryptHead(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Stores the given string as AssetBundleEncryptHead; no length or format check is made
			// here.
			string assetBundleEncryptHead = ToLua.CheckString(L, 2);
			gameContext.AssetBundleEncryptHead = assetBundleEncryptHead;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AssetBundleEncryptHead on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsEncryptAssetBundle(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Boolean-only, like the other boolean setters; the previous value stays if the check
			// fails.
			bool isEncryptAssetBundle = LuaDLL.luaL_checkboolean(L, 2);
			gameContext.IsEncryptAssetBundle = isEncryptAssetBundle;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsEncryptAssetBundle on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_hotswapLuaTxt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Stores the string checked at index 2 in hotswapLuaTxt.
			string hotswapLuaTxt = ToLua.CheckString(L, 2);
			gameContext.hotswapLuaTxt = hotswapLuaTxt;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hotswapLuaTxt on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ResVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// The Lua number is truncated to long, so 12.8 becomes 12. In C#'s default unchecked
			// context, a double outside the long range gives an unspecified result rather than an
			// exception.
			long resVersion = (long)LuaDLL.luaL_checknumber(L, 2);
			gameContext.ResVersion = resVersion;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ResVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_StreamResVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Same long truncation as ResVersion, applied to StreamResVersion.
			long streamResVersion = (long)LuaDLL.luaL_checknumber(L, 2);
			gameContext.StreamResVersion = streamResVersion;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index StreamResVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LuaPatchVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// LuaPatchVersion is set from a truncated number: 3.99 is stored as 3.
			long luaPatchVersion = (long)LuaDLL.luaL_checknumber(L, 2);
			gameContext.LuaPatchVersion = luaPatchVersion;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LuaPatchVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_RemoteLuaPatchVersion(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// RemoteLuaPatchVersion is writable from Lua even though RemoteResVersion is not; the
			// same long truncation applies.
			long remoteLuaPatchVersion = (long)LuaDLL.luaL_checknumber(L, 2);
			gameContext.RemoteLuaPatchVersion = remoteLuaPatchVersion;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RemoteLuaPatchVersion on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CheckLuaPatch(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// CheckLuaPatch accepts only a boolean value.
			bool checkLuaPatch = LuaDLL.luaL_checkboolean(L, 2);
			gameContext.CheckLuaPatch = checkLuaPatch;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CheckLuaPatch on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_LoadingPage(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// CheckObject makes sure the value is a LoadingPage before it replaces the current
			// one.
			LoadingPage loadingPage = (LoadingPage)ToLua.CheckObject<LoadingPage>(L, 2);
			gameContext.LoadingPage = loadingPage;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LoadingPage on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_IsInReInitialize(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// A script can set IsInReInitialize directly; nothing here ties it to calls of
			// ReInitialize.
			bool isInReInitialize = LuaDLL.luaL_checkboolean(L, 2);
			gameContext.IsInReInitialize = isInReInitialize;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsInReInitialize on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ScreenWidth(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Truncated to int, so assigning 1080.6 stores 1080.
			int screenWidth = (int)LuaDLL.luaL_checknumber(L, 2);
			gameContext.ScreenWidth = screenWidth;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenWidth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ScreenHeight(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// ScreenHeight is truncated to int in the same way, so 1920.9 stores 1920.
			int screenHeight = (int)LuaDLL.luaL_checknumber(L, 2);
			gameContext.ScreenHeight = screenHeight;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenHeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CameraOffsetX(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// The double from Lua is narrowed to float, so 0.1 is stored as the nearest float,
			// about 0.100000001490116.
			float cameraOffsetX = (float)LuaDLL.luaL_checknumber(L, 2);
			gameContext.CameraOffsetX = cameraOffsetX;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraOffsetX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_CameraOffsetY(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// CameraOffsetY is narrowed to float the same way before it is stored.
			float cameraOffsetY = (float)LuaDLL.luaL_checknumber(L, 2);
			gameContext.CameraOffsetY = cameraOffsetY;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CameraOffsetY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ScreenScaleX(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// ScreenScaleX is stored as a float; reading it back may not equal the exact double
			// that was assigned.
			float screenScaleX = (float)LuaDLL.luaL_checknumber(L, 2);
			gameContext.ScreenScaleX = screenScaleX;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenScaleX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ScreenScaleY(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			GameContext gameContext = (GameContext)o;
			// Last setter: ScreenScaleY is narrowed to float and stored, and returning 0 gives the
			// assignment no Lua result.
			float screenScaleY = (float)LuaDLL.luaL_checknumber(L, 2);
			gameContext.ScreenScaleY = screenScaleY;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ScreenScaleY on a nil value");
		}
	}
}

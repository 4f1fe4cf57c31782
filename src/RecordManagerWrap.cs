/*
 * Lets Lua get a RecordManager through its static GetInstance and call its recording and
 * configuration methods. Register declares the type with System.Object as its base and registers
 * only functions, with no fields and no __eq. Each instance callback expects the manager at index
 * 1, so Lua must use colon syntax, as in manager:StartRecording(). Each callback checks the exact
 * argument count before converting the remaining arguments. Any failure, including a wrong count
 * or a wrong type, becomes a Lua error through toluaL_exception.
 */
using LuaInterface;

public class RecordManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(RecordManager), typeof(System.Object), null);
		// GetInstance is static, so Lua calls it with a dot and no receiver.
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("StartRecording", StartRecording);
		L.RegFunction("StopRecording", StopRecording);
		L.RegFunction("SaveRecording", SaveRecording);
		L.RegFunction("RemoveRecording", RemoveRecording);
		L.RegFunction("SetCamera", SetCamera);
		L.RegFunction("AddCamera", AddCamera);
		L.RegFunction("CopyVideoToPath", CopyVideoToPath);
		L.RegFunction("SetVideoRect", SetVideoRect);
		L.RegFunction("SetBitRate", SetBitRate);
		L.RegFunction("SetKeyFrameInterval", SetKeyFrameInterval);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(System.IntPtr L)
	{
		try
		{
			// Zero arguments are required; calling it with colon syntax passes the class table as
			// one argument, so the call fails.
			ToLua.CheckArgsCount(L, 0);
			RecordManager o = RecordManager.GetInstance();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartRecording(System.IntPtr L)
	{
		try
		{
			// The one argument is self. CheckObject validates it as a RecordManager, so calling
			// with a dot and no receiver raises an error.
			ToLua.CheckArgsCount(L, 1);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			obj.StartRecording();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopRecording(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			obj.StopRecording();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SaveRecording(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			obj.SaveRecording();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveRecording(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			obj.RemoveRecording();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetCamera(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			// CheckObject with an explicit type rejects a value that is not a Camera.
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			obj.SetCamera(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddCamera(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			// The second argument is converted into a Camera array; an element of another type
			// raises a Lua error.
			UnityEngine.Camera[] arg0 = ToLua.CheckObjectArray<UnityEngine.Camera>(L, 2);
			obj.AddCamera(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CopyVideoToPath(System.IntPtr L)
	{
		try
		{
			// Three arguments are required: self, then two strings that are passed to
			// CopyVideoToPath in the same order.
			ToLua.CheckArgsCount(L, 3);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			obj.CopyVideoToPath(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetVideoRect(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			// Both values are truncated toward zero, so 1280.6 and 720.2 from Lua become 1280 and
			// 720.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			obj.SetVideoRect(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetBitRate(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			// The same truncation applies here. The cast is unchecked, so a Lua value outside the
			// int range gives an unspecified result.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetBitRate(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetKeyFrameInterval(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			RecordManager obj = (RecordManager)ToLua.CheckObject<RecordManager>(L, 1);
			// The same truncation and range rule apply as in SetBitRate.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetKeyFrameInterval(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}

/// <summary>
/// Exposes the static UnityEngine.AudioSettings API to Lua through the ToLua binding layer.
/// Register must be called on a LuaState to build the class table, mapping each Lua-visible name to
/// one of the static callbacks below. Each callback reads its arguments from the Lua stack by
/// position, calls the Unity member, pushes any results and returns how many values it pushed.
/// Every callback except the event getter wraps its work in try/catch and hands any .NET exception
/// to toluaL_exception instead of letting it escape. The event and its delegate type are bridged so
/// Lua functions can be subscribed with += and -=.
/// </summary>
public class UnityEngine_AudioSettingsWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class table; every RegFunction/RegVar call must stay between this and EndClass
		// so they land in the AudioSettings table.
		L.BeginClass(typeof(UnityEngine.AudioSettings), typeof(System.Object));
		L.RegFunction("GetDSPBufferSize", new LuaInterface.LuaCSFunction(GetDSPBufferSize));
		L.RegFunction("GetSpatializerPluginName", new LuaInterface.LuaCSFunction(GetSpatializerPluginName));
		L.RegFunction("GetConfiguration", new LuaInterface.LuaCSFunction(GetConfiguration));
		L.RegFunction("Reset", new LuaInterface.LuaCSFunction(Reset));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUnityEngine_AudioSettings));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// A null setter registers only a getter, so driverCapabilities (and dspTime below) are
		// read-only from Lua.
		L.RegVar("driverCapabilities", new LuaInterface.LuaCSFunction(get_driverCapabilities), null);
		L.RegVar("speakerMode", new LuaInterface.LuaCSFunction(get_speakerMode), new LuaInterface.LuaCSFunction(set_speakerMode));
		L.RegVar("dspTime", new LuaInterface.LuaCSFunction(get_dspTime), null);
		L.RegVar("outputSampleRate", new LuaInterface.LuaCSFunction(get_outputSampleRate), new LuaInterface.LuaCSFunction(set_outputSampleRate));
		L.RegVar("audioSpatialExperience", new LuaInterface.LuaCSFunction(get_audioSpatialExperience), new LuaInterface.LuaCSFunction(set_audioSpatialExperience));
		L.RegVar("OnAudioConfigurationChanged", new LuaInterface.LuaCSFunction(get_OnAudioConfigurationChanged), new LuaInterface.LuaCSFunction(set_OnAudioConfigurationChanged));
		// Registering the delegate type's name as a function lets Lua build
		// AudioConfigurationChangeHandler delegates from its own functions.
		L.RegFunction("AudioConfigurationChangeHandler", new LuaInterface.LuaCSFunction(UnityEngine_AudioSettings_AudioConfigurationChangeHandler));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a callback on ahead-of-time
	/// compiled platforms; every callback here carries it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUnityEngine_AudioSettings(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a zero-argument call is accepted: AudioSettings.New() succeeds, while
			// AudioSettings.New(1) sees count 1 and raises the error below.
			if (count == 0)
			{
				UnityEngine.AudioSettings obj = new UnityEngine.AudioSettings();
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.AudioSettings.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetDSPBufferSize(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			int bufferLength;
			int numBuffers;
			// The two out parameters become two Lua return values, bufferLength first and
			// numBuffers second, which is why the method returns 2.
			UnityEngine.AudioSettings.GetDSPBufferSize(out bufferLength, out numBuffers);
			LuaInterface.LuaDLL.lua_pushinteger(L, bufferLength);
			LuaInterface.LuaDLL.lua_pushinteger(L, numBuffers);
			return 2;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetSpatializerPluginName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			System.String o = UnityEngine.AudioSettings.GetSpatializerPluginName();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetConfiguration(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UnityEngine.AudioConfiguration o = UnityEngine.AudioSettings.GetConfiguration();
			// AudioConfiguration is a struct, so it is pushed as a value rather than as a
			// reference to a C# object.
			LuaInterface.ToLua.PushValue(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Reset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// Converts the Lua value in slot 1 into an AudioConfiguration struct, raising a Lua
			// error if the slot cannot be converted.
			UnityEngine.AudioConfiguration config = LuaInterface.StackTraits<UnityEngine.AudioConfiguration>.Check(L, 1);
			System.Boolean o = UnityEngine.AudioSettings.Reset(config);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_driverCapabilities(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.Push(L, UnityEngine.AudioSettings.driverCapabilities);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_speakerMode(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.Push(L, UnityEngine.AudioSettings.speakerMode);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_dspTime(System.IntPtr L)
	{
		try
		{
			// dspTime is a double and maps directly onto a Lua number without loss.
			LuaInterface.LuaDLL.lua_pushnumber(L, UnityEngine.AudioSettings.dspTime);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_outputSampleRate(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushinteger(L, UnityEngine.AudioSettings.outputSampleRate);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_audioSpatialExperience(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.Push(L, UnityEngine.AudioSettings.audioSpatialExperience);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_OnAudioConfigurationChanged(System.IntPtr L)
	{
		// Pushes a new EventObject that carries only the handler type, not the event's current
		// subscribers; this getter has no try/catch.
		LuaInterface.ToLua.Push(L, new LuaInterface.EventObject(typeof(UnityEngine.AudioSettings.AudioConfigurationChangeHandler)));
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_speakerMode(System.IntPtr L)
	{
		try
		{
			// The assigned value is read from slot 2, and CheckObject raises an error if it is not
			// an AudioSpeakerMode.
			UnityEngine.AudioSettings.speakerMode = (UnityEngine.AudioSpeakerMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSpeakerMode));
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_outputSampleRate(System.IntPtr L)
	{
		try
		{
			// luaL_checknumber yields a double and the cast truncates toward zero, so assigning
			// 44100.9 stores 44100.
			UnityEngine.AudioSettings.outputSampleRate = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_audioSpatialExperience(System.IntPtr L)
	{
		try
		{
			UnityEngine.AudioSettings.audioSpatialExperience = (UnityEngine.AudioSpatialExperience)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSpatialExperience));
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_OnAudioConfigurationChanged(System.IntPtr L)
	{
		try
		{
			LuaInterface.EventObject op = null;

			// Only userdata such as an EventObject passes; a direct assignment like
			// OnAudioConfigurationChanged = f passes a function and is rejected with the message
			// below.
			if (LuaInterface.LuaDLL.lua_isuserdata(L, 2) != 0)
				op = (LuaInterface.EventObject)LuaInterface.ToLua.ToObject(L, 2);
			else
				return LuaInterface.LuaDLL.luaL_throw(L, "The event 'UnityEngine.AudioSettings.OnAudioConfigurationChanged' can only appear on the left hand side of += or -= when used outside of the type 'UnityEngine.AudioSettings'");

			// Add subscribes and Sub unsubscribes op.func; any other op falls through and returns
			// 0 with the event unchanged. A func that is not the handler type fails the cast and
			// is caught below.
			if (op.op == LuaInterface.EventOp.Add)
				UnityEngine.AudioSettings.OnAudioConfigurationChanged += (UnityEngine.AudioSettings.AudioConfigurationChangeHandler)op.func;
			else if (op.op == LuaInterface.EventOp.Sub)
				UnityEngine.AudioSettings.OnAudioConfigurationChanged -= (UnityEngine.AudioSettings.AudioConfigurationChangeHandler)op.func;

			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UnityEngine_AudioSettings_AudioConfigurationChangeHandler(System.IntPtr L)
	{
		try
		{
			// The argument count chooses the overload: one argument makes a plain delegate, and
			// two or more bind slot 2 as self.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Checked before the count, so calling with no arguments or a non-function in slot 1
			// raises an error here.
			LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				System.Delegate func0 = LuaInterface.DelegateTraits<UnityEngine.AudioSettings.AudioConfigurationChangeHandler>.Create(func);
				LuaInterface.ToLua.Push(L, func0);
			}
			else
			{
				// Slot 2 must be a table; it is bound as self, so
				// AudioConfigurationChangeHandler(obj.OnChange, obj) produces a delegate that
				// invokes obj.OnChange with obj as its self. Any arguments past slot 2 are
				// ignored.
				LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
				System.Delegate func1 = LuaInterface.DelegateTraits<UnityEngine.AudioSettings.AudioConfigurationChangeHandler>.Create(func, self);
				LuaInterface.ToLua.Push(L, func1);
			}

			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}

/*
 * Exposes Unity's DefaultControls factory methods to Lua as a static library named
 * DefaultControls. Each bound function takes exactly one Lua argument, converts it to a
 * DefaultControls.Resources through its StackTraits checker, and calls the matching Unity factory
 * method. It then pushes the new GameObject back to Lua as its single result. Every function wraps
 * its work in try/catch, so a wrong argument count, a wrong argument type or a failure inside
 * Unity becomes a Lua error rather than an exception escaping into native code.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_DefaultControlsWrap
{
	public static void Register(LuaState L)
	{
		// Registrations between BeginStaticLibs and EndStaticLibs land in the DefaultControls
		// table, so Lua calls these functions as DefaultControls.CreateButton(res) and so on.
		L.BeginStaticLibs("DefaultControls");
		L.RegFunction("CreatePanel", CreatePanel);
		L.RegFunction("CreateButton", CreateButton);
		L.RegFunction("CreateText", CreateText);
		L.RegFunction("CreateImage", CreateImage);
		L.RegFunction("CreateRawImage", CreateRawImage);
		L.RegFunction("CreateSlider", CreateSlider);
		L.RegFunction("CreateScrollbar", CreateScrollbar);
		L.RegFunction("CreateToggle", CreateToggle);
		L.RegFunction("CreateInputField", CreateInputField);
		L.RegFunction("CreateDropdown", CreateDropdown);
		L.RegFunction("CreateScrollView", CreateScrollView);
		L.EndStaticLibs();
	}

	/// <summary>
	/// The attribute marks the method as a callback from native code, which ahead-of-time compiled
	/// platforms need for a static method passed to the Lua runtime.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreatePanel(IntPtr L)
	{
		try
		{
			// This raises an error unless exactly one argument is on the Lua stack, so zero or two
			// arguments fail here before any conversion.
			ToLua.CheckArgsCount(L, 1);
			// This relies on a checker already stored in StackTraits for Resources; a value of
			// another type at stack slot 1 raises an error that the catch block turns into a Lua
			// error.
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreatePanel(arg0);
			// This pushes the created object as a userdata GameObject; the returned 1 tells Lua to
			// take one result.
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// This converts the .NET exception into a raised Lua error; the returned count only
			// matters to the calling convention.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateButton(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			// Same steps as CreatePanel, with only the Unity factory call differing.
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateButton(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateText(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateImage(arg0);
			// The created image object is returned to Lua the same way as every other control
			// here.
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateRawImage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateRawImage(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateSlider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			// A wrong argument count fails in CheckArgsCount, so CreateSlider is never reached
			// with bad input.
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateSlider(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateScrollbar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateScrollbar(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateToggle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			// The Resources value from Lua supplies the sprites Unity uses when it builds the
			// toggle's child objects.
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateToggle(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateInputField(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateInputField(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateDropdown(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			// The dropdown comes back to Lua as one GameObject root, not as separate handles for
			// its child objects.
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateDropdown(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateScrollView(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.DefaultControls.Resources arg0 = StackTraits<UnityEngine.UI.DefaultControls.Resources>.Check(L, 1);
			// The last binding keeps the same single-argument, single-result contract as every
			// function registered in Register.
			UnityEngine.GameObject o = UnityEngine.UI.DefaultControls.CreateScrollView(arg0);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}

/// <summary>
/// Exposes the Game.Asset.AssetAutoReleaser component to Lua through the ToLua binding layer.
/// Register declares the class as deriving from IAutoReleaser and maps Lua names to the static
/// callbacks below, which are usable only once Register has run on the LuaState. Each callback
/// reads its arguments from the Lua stack, forwards the call to the C# object or static field, and
/// pushes any result. The returned integer is the number of values pushed. Any exception is turned
/// into a Lua error instead of crossing back into native code.
/// </summary>
public class Game_Asset_AssetAutoReleaserWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar must sit between BeginClass and EndClass so the entries
		// land in this class's metatable rather than another one.
		L.BeginClass(typeof(Game.Asset.AssetAutoReleaser), typeof(Game.Asset.IAutoReleaser));
		L.RegFunction("Awake", new LuaInterface.LuaCSFunction(Awake));
		L.RegFunction("Add", new LuaInterface.LuaCSFunction(Add));
		L.RegFunction("RemovePath", new LuaInterface.LuaCSFunction(RemovePath));
		L.RegFunction("OnDestroy", new LuaInterface.LuaCSFunction(OnDestroy));
		L.RegFunction("OnClone", new LuaInterface.LuaCSFunction(OnClone));
		L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each property pairs a getter and a setter callback, so Lua code can both read and assign
		// the field with plain indexing.
		L.RegVar("pathList", new LuaInterface.LuaCSFunction(get_pathList), new LuaInterface.LuaCSFunction(set_pathList));
		L.RegVar("allAutoReleaseList", new LuaInterface.LuaCSFunction(get_allAutoReleaseList), new LuaInterface.LuaCSFunction(set_allAutoReleaseList));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Awake(System.IntPtr L)
	{
		try
		{
			// Colon-call syntax in Lua passes the instance as argument 1, so a method without
			// parameters still expects exactly one argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Asset.AssetAutoReleaser obj = (Game.Asset.AssetAutoReleaser)LuaInterface.ToLua.CheckObject<Game.Asset.AssetAutoReleaser>(L, 1);
			obj.Awake();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Add(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Asset.AssetAutoReleaser obj = (Game.Asset.AssetAutoReleaser)LuaInterface.ToLua.CheckObject<Game.Asset.AssetAutoReleaser>(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Add(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RemovePath(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Asset.AssetAutoReleaser obj = (Game.Asset.AssetAutoReleaser)LuaInterface.ToLua.CheckObject<Game.Asset.AssetAutoReleaser>(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// RemovePath, OnDestroy and OnClone are reached through an IAutoReleaser cast, which
			// binds the calls to that interface's members.
			System.Boolean o = ((Game.Asset.IAutoReleaser)obj).RemovePath(arg0);
			// The boolean from RemovePath becomes the single Lua return value, matching the 1
			// returned below.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnDestroy(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Asset.AssetAutoReleaser obj = (Game.Asset.AssetAutoReleaser)LuaInterface.ToLua.CheckObject<Game.Asset.AssetAutoReleaser>(L, 1);
			((Game.Asset.IAutoReleaser)obj).OnDestroy();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnClone(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Asset.AssetAutoReleaser obj = (Game.Asset.AssetAutoReleaser)LuaInterface.ToLua.CheckObject<Game.Asset.AssetAutoReleaser>(L, 1);
			((Game.Asset.IAutoReleaser)obj).OnClone();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both operands are cast straight to UnityEngine.Object, and Unity's overloaded ==
			// then decides equality. A destroyed object therefore compares equal to nil.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_pathList(System.IntPtr L)
	{
		// o is declared outside the try so the catch can see whether the instance was nil and
		// raise the "attempt to index pathList on a nil value" message instead of a generic error.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.List<System.String> ret = ((Game.Asset.AssetAutoReleaser)o).pathList;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pathList on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_allAutoReleaseList(System.IntPtr L)
	{
		try
		{
			// The list is a static field, so no instance is read from the stack.
			LuaInterface.ToLua.PushSealed(L, Game.Asset.AssetAutoReleaser.allAutoReleaseList);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_pathList(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Asset.AssetAutoReleaser obj = (Game.Asset.AssetAutoReleaser)o;
			// The new value sits at stack index 2 and must be a List<string>. Any other type fails
			// the check and becomes a Lua error.
			System.Collections.Generic.List<System.String> arg0 = (System.Collections.Generic.List<System.String>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<System.String>));
			obj.pathList = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index pathList on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_allAutoReleaseList(System.IntPtr L)
	{
		try
		{
			// The static setter still takes the value from index 2 and ignores index 1, following
			// the same stack layout as an instance assignment.
			Game.Asset.AssetAutoReleaser.allAutoReleaseList = (System.Collections.Generic.List<Game.Asset.AssetAutoReleaser>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Game.Asset.AssetAutoReleaser>));
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}

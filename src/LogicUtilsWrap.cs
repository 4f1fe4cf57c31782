/*
 * Exposes the static methods of LogicUtils to Lua through the ToLua binding layer. Register
 * installs a LogicUtils class table whose entries point at the static callbacks below. A Lua call
 * lands in the matching callback, which checks the argument count, converts each stack slot to a
 * C# value, calls LogicUtils, pushes any results and returns how many values it pushed. Out
 * parameters come back as extra Lua results after any return value. Every callback catches
 * exceptions and turns them into Lua errors, so no C# exception crosses into the Lua runtime.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state and every member is static. Only Register is public, so Lua reaches the callbacks
/// only through the table that Register builds.
/// </summary>
public class LogicUtilsWrap
{
	/// <summary>
	/// Order matters here. BeginClass opens the LogicUtils table with System.Object as its base,
	/// each RegFunction adds a Lua-visible name bound to a callback, and EndClass closes the table.
	/// Lua names match the C# method names except New, which maps to _CreateLogicUtils, and
	/// __tostring, which uses the shared ToLua.op_ToString. Renaming a callback means changing its
	/// RegFunction line too, because this is the only place the link is made.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LogicUtils), typeof(System.Object), null);
		L.RegFunction("ResetData", new LuaCSFunction(ResetData));
		L.RegFunction("RenderRotateToPos", new LuaCSFunction(RenderRotateToPos));
		L.RegFunction("SetLocalPosition", new LuaCSFunction(SetLocalPosition));
		L.RegFunction("SetLocalScale", new LuaCSFunction(SetLocalScale));
		L.RegFunction("SetRotation", new LuaCSFunction(SetRotation));
		L.RegFunction("SetForward", new LuaCSFunction(SetForward));
		L.RegFunction("SetCombineRotation", new LuaCSFunction(SetCombineRotation));
		L.RegFunction("SetEffect", new LuaCSFunction(SetEffect));
		L.RegFunction("SetItemSpendNum", new LuaCSFunction(SetItemSpendNum));
		L.RegFunction("SetSmartActiveAndLayer", new LuaCSFunction(SetSmartActiveAndLayer));
		L.RegFunction("CreateEmptyBound", new LuaCSFunction(CreateEmptyBound));
		L.RegFunction("FetchEmptyBound", new LuaCSFunction(FetchEmptyBound));
		L.RegFunction("CreateEmptyObject", new LuaCSFunction(CreateEmptyObject));
		L.RegFunction("FetchEmptyObject", new LuaCSFunction(FetchEmptyObject));
		L.RegFunction("CreateUnitBound", new LuaCSFunction(CreateUnitBound));
		L.RegFunction("FetchUnitBound", new LuaCSFunction(FetchUnitBound));
		L.RegFunction("PushObject", new LuaCSFunction(PushObject));
		L.RegFunction("PushSimpleObject", new LuaCSFunction(PushSimpleObject));
		L.RegFunction("SetShadow", new LuaCSFunction(SetShadow));
		L.RegFunction("SetIce", new LuaCSFunction(SetIce));
		L.RegFunction("CancelIce", new LuaCSFunction(CancelIce));
		L.RegFunction("SetBrightness", new LuaCSFunction(SetBrightness));
		L.RegFunction("ShowMesh", new LuaCSFunction(ShowMesh));
		L.RegFunction("GetTextWidth", new LuaCSFunction(GetTextWidth));
		L.RegFunction("FindAnimator", new LuaCSFunction(FindAnimator));
		L.RegFunction("FindComponentName", new LuaCSFunction(FindComponentName));
		L.RegFunction("SetChildActive", new LuaCSFunction(SetChildActive));
		L.RegFunction("BaseInitShadow", new LuaCSFunction(BaseInitShadow));
		L.RegFunction("SetEntityRotate", new LuaCSFunction(SetEntityRotate));
		L.RegFunction("SetLocalEulerAnglesZeroX", new LuaCSFunction(SetLocalEulerAnglesZeroX));
		L.RegFunction("SetLocalEulerAnglesZeroY", new LuaCSFunction(SetLocalEulerAnglesZeroY));
		L.RegFunction("SetLocalEulerAnglesZeroZ", new LuaCSFunction(SetLocalEulerAnglesZeroZ));
		L.RegFunction("BuildSpineVerticesModelInPool", new LuaCSFunction(BuildSpineVerticesModelInPool));
		L.RegFunction("BuildSpineVerticesModel", new LuaCSFunction(BuildSpineVerticesModel));
		L.RegFunction("BuildSpineVerticesModelInPoolEx", new LuaCSFunction(BuildSpineVerticesModelInPoolEx));
		L.RegFunction("BuildSpineVerticesModelEx", new LuaCSFunction(BuildSpineVerticesModelEx));
		L.RegFunction("BuildSpineModelInPool", new LuaCSFunction(BuildSpineModelInPool));
		L.RegFunction("BuildSpineModel", new LuaCSFunction(BuildSpineModel));
		L.RegFunction("BuildMainUISpineModel", new LuaCSFunction(BuildMainUISpineModel));
		L.RegFunction("ShowDieEffectEx", new LuaCSFunction(ShowDieEffectEx));
		L.RegFunction("ShowEnterEffect", new LuaCSFunction(ShowEnterEffect));
		L.RegFunction("SetSpriteRenderer", new LuaCSFunction(SetSpriteRenderer));
		L.RegFunction("SetNodeSprite", new LuaCSFunction(SetNodeSprite));
		L.RegFunction("SetEffectSortingOrder", new LuaCSFunction(SetEffectSortingOrder));
		L.RegFunction("AddEffectSortingOrder", new LuaCSFunction(AddEffectSortingOrder));
		L.RegFunction("SetAtkEntityRotate", new LuaCSFunction(SetAtkEntityRotate));
		L.RegFunction("SetAtkEntityForward", new LuaCSFunction(SetAtkEntityForward));
		L.RegFunction("ShowMonsterLineTerminusEffect", new LuaCSFunction(ShowMonsterLineTerminusEffect));
		L.RegFunction("SetIcon", new LuaCSFunction(SetIcon));
		L.RegFunction("ShowHitCommon", new LuaCSFunction(ShowHitCommon));
		L.RegFunction("SetSpineAnimationByName", new LuaCSFunction(SetSpineAnimationByName));
		L.RegFunction("SetDefaultInvariantCulture", new LuaCSFunction(SetDefaultInvariantCulture));
		// New is the Lua-side constructor. The callback accepts only a call with no arguments.
		L.RegFunction("New", new LuaCSFunction(_CreateLogicUtils));
		// __tostring is a metamethod, so tostring on a LogicUtils value in Lua is formatted by
		// ToLua's generic handler rather than by code in this class.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the static method be handed to the native Lua runtime as a callback under
	/// ahead-of-time compilation. Every callback in this class carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLogicUtils(IntPtr L)
	{
		try
		{
			// For a callback, lua_gettop is the number of arguments passed. Only 0 is accepted, so
			// LogicUtils.New() builds an instance and LogicUtils.New(1) raises the error below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LogicUtils obj = new LogicUtils();
				// PushObject wraps the new instance for Lua. Returning 1 tells the runtime that
				// one result is on the stack.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LogicUtils.New");
			}
		}
		catch(Exception e)
		{
			// toluaL_exception converts the caught exception into a Lua error. Every callback
			// below ends with this same handler.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetData(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly zero arguments were passed, so
			// ResetData(x) fails before LogicUtils.ResetData runs.
			ToLua.CheckArgsCount(L, 0);
			LogicUtils.ResetData();
			// Returning 0 tells Lua the call produced no results.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RenderRotateToPos(IntPtr L)
	{
		try
		{
			// Three arguments: a Transform followed by two integers.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			// Lua numbers arrive as doubles and the cast to Int64 truncates toward zero, so 12.9
			// becomes 12 and -12.9 becomes -12. Magnitudes above 2^53 may already have lost
			// precision as doubles before the cast.
			System.Int64 arg1 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
			System.Int64 arg2 = (System.Int64)LuaDLL.luaL_checknumber(L, 3);
			LogicUtils.RenderRotateToPos(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalPosition(IntPtr L)
	{
		try
		{
			// The overload is chosen only by how many arguments there are, not by their types.
			int count = LuaDLL.lua_gettop(L);

			// Two arguments call the (Transform, long) form. For example, SetLocalPosition(t, 7.8)
			// passes 7.
			if (count == 2)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				System.Int64 arg1 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
				LogicUtils.SetLocalPosition(arg0, arg1);
				return 0;
			}
			else if (count == 4)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				System.Int64 arg1 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Transform arg2 = ToLua.CheckTransform(L, 3);
				System.Int64 arg3 = (System.Int64)LuaDLL.luaL_checknumber(L, 4);
				LogicUtils.SetLocalPosition(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Any other count, such as three or five, ends here. luaL_throw raises a Lua error
				// with this message before any LogicUtils method has run.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LogicUtils.SetLocalPosition");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalScale(IntPtr L)
	{
		try
		{
			// Exactly two arguments: a Transform and an integer, truncated the same way as in
			// SetLocalPosition.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			System.Int64 arg1 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
			LogicUtils.SetLocalScale(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRotation(IntPtr L)
	{
		try
		{
			// The third argument is narrowed from double to float. That rounds to the nearest
			// float, so a value like 0.1 is not held exactly.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			System.Int64 arg1 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			LogicUtils.SetRotation(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetForward(IntPtr L)
	{
		try
		{
			// Same Transform-plus-Int64 shape as SetLocalScale, with the same truncation of
			// fractional input.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			System.Int64 arg1 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
			LogicUtils.SetForward(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCombineRotation(IntPtr L)
	{
		try
		{
			// Six arguments form two (Transform, long, float) groups. Each group is read the same
			// way as SetRotation's three arguments.
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			System.Int64 arg1 = (System.Int64)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.Transform arg3 = ToLua.CheckTransform(L, 4);
			System.Int64 arg4 = (System.Int64)LuaDLL.luaL_checknumber(L, 5);
			System.Single arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
			LogicUtils.SetCombineRotation(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEffect(IntPtr L)
	{
		try
		{
			// As in SetLocalPosition, the overload is picked by argument count alone.
			int count = LuaDLL.lua_gettop(L);

			// Six arguments select the form (int, GameObject, int, float, float, float).
			if (count == 6)
			{
				// The cast to int truncates toward zero, so 3.7 becomes 3.
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.GameObject arg1 = ToLua.CheckGameObject(L, 2);
				System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
				LogicUtils.SetEffect(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 7)
			{
				System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.GameObject arg1 = ToLua.CheckGameObject(L, 2);
				UnityEngine.Transform arg2 = ToLua.CheckTransform(L, 3);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				System.Single arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
				System.Single arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
				LogicUtils.SetEffect(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: LogicUtils.SetEffect");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetItemSpendNum(IntPtr L)
	{
		try
		{
			// Three arguments: a RectTransform, a UI Text and a float.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform arg0 = ToLua.CheckRectTransform(L, 1);
			// CheckObject<Text> checks that slot 2 holds a UnityEngine.UI.Text. The cast only
			// narrows the static type of the value it returns.
			UnityEngine.UI.Text arg1 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			LogicUtils.SetItemSpendNum(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSmartActiveAndLayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			// luaL_checkboolean requires a boolean in slot 2. Slot 3 is cast to int with
			// truncation.
			System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			LogicUtils.SetSmartActiveAndLayer(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateEmptyBound(IntPtr L)
	{
		try
		{
			// Four arguments are required but only two are read. Slots 3 and 4 line up with the
			// two out parameters and are never read, so the Lua caller must still supply four
			// values.
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			UnityEngine.Transform bound;
			UnityEngine.Transform rotation;
			// The returned GameObject is pushed first, then bound and rotation, giving three Lua
			// results in that order.
			UnityEngine.GameObject o = LogicUtils.CreateEmptyBound(arg0, arg1, out bound, out rotation);
			ToLua.PushGameObject(L, o);
			ToLua.Push(L, bound);
			ToLua.Push(L, rotation);
			return 3;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FetchEmptyBound(IntPtr L)
	{
		try
		{
			// Same argument layout as CreateEmptyBound: two inputs plus two unread slots that
			// match the out parameters.
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			UnityEngine.Transform bound;
			UnityEngine.Transform rotation;
			// Results come back as object, bound and rotation, in the same order as
			// CreateEmptyBound.
			UnityEngine.GameObject o = LogicUtils.FetchEmptyBound(arg0, arg1, out bound, out rotation);
			ToLua.PushGameObject(L, o);
			ToLua.Push(L, bound);
			ToLua.Push(L, rotation);
			return 3;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateEmptyObject(IntPtr L)
	{
		try
		{
			// One argument is required but none is read. The single slot lines up with the out
			// parameter rotation.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform rotation;
			// Returns two results: the created GameObject, then rotation.
			UnityEngine.GameObject o = LogicUtils.CreateEmptyObject(out rotation);
			ToLua.PushGameObject(L, o);
			ToLua.Push(L, rotation);
			return 2;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FetchEmptyObject(IntPtr L)
	{
		try
		{
			// Two arguments: one GameObject input plus one unread slot for the out rotation.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform rotation;
			UnityEngine.GameObject o = LogicUtils.FetchEmptyObject(arg0, out rotation);
			ToLua.PushGameObject(L, o);
			ToLua.Push(L, rotation);
			return 2;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateUnitBound(IntPtr L)
	{
		try
		{
			// Nine arguments: two inputs plus seven out parameters. Only slots 1 and 2 are read.
			ToLua.CheckArgsCount(L, 9);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			UnityEngine.Transform bound;
			UnityEngine.Transform rotation;
			UnityEngine.Transform shadow;
			UnityEngine.Transform shield;
			UnityEngine.Transform clickCircle;
			UnityEngine.Transform hpPos;
			UnityEngine.Transform fillCircle;
			// Eight results are pushed: the GameObject, then bound, rotation, shadow, shield,
			// clickCircle, hpPos and fillCircle. Lua code must unpack them in exactly this order.
			UnityEngine.GameObject o = LogicUtils.CreateUnitBound(arg0, arg1, out bound, out rotation, out shadow, out shield, out clickCircle, out hpPos, out fillCircle);
			ToLua.PushGameObject(L, o);
			ToLua.Push(L, bound);
			ToLua.Push(L, rotation);
			ToLua.Push(L, shadow);
			ToLua.Push(L, shield);
			ToLua.Push(L, clickCircle);
			ToLua.Push(L, hpPos);
			ToLua.Push(L, fillCircle);
			return 8;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FetchUnitBound(IntPtr L)
	{
		try
		{
			// Mirrors CreateUnitBound: nine arguments, of which only the first two are read.
			ToLua.CheckArgsCount(L, 9);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			UnityEngine.Transform bound;
			UnityEngine.Transform rotation;
			UnityEngine.Transform shadow;
			UnityEngine.Transform shield;
			UnityEngine.Transform clickCircle;
			UnityEngine.Transform hpPos;
			UnityEngine.Transform fillCircle;
			// The result order matches CreateUnitBound, so Lua code can unpack either call the
			// same way.
			UnityEngine.GameObject o = LogicUtils.FetchUnitBound(arg0, arg1, out bound, out rotation, out shadow, out shield, out clickCircle, out hpPos, out fillCircle);
			ToLua.PushGameObject(L, o);
			ToLua.Push(L, bound);
			ToLua.Push(L, rotation);
			ToLua.Push(L, shadow);
			ToLua.Push(L, shield);
			ToLua.Push(L, clickCircle);
			ToLua.Push(L, hpPos);
			ToLua.Push(L, fillCircle);
			return 8;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PushObject(IntPtr L)
	{
		try
		{
			// Two arguments: a GameObject and a Transform.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			System.Boolean o = LogicUtils.PushObject(arg0, arg1);
			// The bool from LogicUtils is pushed as a Lua boolean, giving one result.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PushSimpleObject(IntPtr L)
	{
		try
		{
			// Same shape and single boolean result as PushObject.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			System.Boolean o = LogicUtils.PushSimpleObject(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetShadow(IntPtr L)
	{
		try
		{
			// Eight arguments: a Transform, a Shader, then six floats in slots 3 through 8.
			ToLua.CheckArgsCount(L, 8);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Shader arg1 = ToLua.CheckShader(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			System.Single arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
			System.Single arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
			System.Single arg7 = (float)LuaDLL.luaL_checknumber(L, 8);
			// The Transform returned by LogicUtils.SetShadow is the single Lua result.
			UnityEngine.Transform o = LogicUtils.SetShadow(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIce(IntPtr L)
	{
		try
		{
			// Ten arguments: a Material, eight floats in slots 2 through 9, and an int in slot 10.
			// Slot 10 is truncated toward zero.
			ToLua.CheckArgsCount(L, 10);
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			System.Single arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
			System.Single arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
			System.Single arg7 = (float)LuaDLL.luaL_checknumber(L, 8);
			System.Single arg8 = (float)LuaDLL.luaL_checknumber(L, 9);
			System.Int32 arg9 = (int)LuaDLL.luaL_checknumber(L, 10);
			LogicUtils.SetIce(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CancelIce(IntPtr L)
	{
		try
		{
			// Two arguments: a Material and an int, with fractional input truncated.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 1);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			LogicUtils.CancelIce(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBrightness(IntPtr L)
	{
		try
		{
			// Two arguments: a GameObject and a float, narrowed from double.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			LogicUtils.SetBrightness(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowMesh(IntPtr L)
	{
		try
		{
			// Two arguments: a GameObject and a Lua boolean.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 2);
			LogicUtils.ShowMesh(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTextWidth(IntPtr L)
	{
		try
		{
			// One argument, which CheckObject<Text> requires to be a UnityEngine.UI.Text.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
			System.Single o = LogicUtils.GetTextWidth(arg0);
			// The float width is pushed as a Lua number. Widening float to double keeps the value
			// exactly.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindAnimator(IntPtr L)
	{
		try
		{
			// Two arguments: a Transform and a string read by CheckString.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// The Animator from LogicUtils is pushed as the single result.
			UnityEngine.Animator o = LogicUtils.FindAnimator(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindComponentName(IntPtr L)
	{
		try
		{
			// Three arguments: a Transform, a string and a type.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// CheckMonoType reads a System.Type object from slot 3. The Component found is pushed
			// as the single result.
			System.Type arg2 = ToLua.CheckMonoType(L, 3);
			UnityEngine.Component o = LogicUtils.FindComponentName(arg0, arg1, arg2);
			ToLua.Push(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetChildActive(IntPtr L)
	{
		try
		{
			// Three arguments: a Transform, a string and a boolean.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			System.Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
			LogicUtils.SetChildActive(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BaseInitShadow(IntPtr L)
	{
		try
		{
			// Twelve arguments: nine inputs plus three out Transforms. Slots 10 to 12 are not
			// read.
			ToLua.CheckArgsCount(L, 12);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Material arg1 = ToLua.CheckMaterial(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			System.Single arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
			System.Single arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
			System.Single arg7 = (float)LuaDLL.luaL_checknumber(L, 8);
			System.Single arg8 = (float)LuaDLL.luaL_checknumber(L, 9);
			UnityEngine.Transform arg9;
			UnityEngine.Transform arg10;
			UnityEngine.Transform arg11;
			// The method returns nothing, so the three out Transforms, pushed in order, are the
			// only results.
			LogicUtils.BaseInitShadow(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, out arg9, out arg10, out arg11);
			ToLua.Push(L, arg9);
			ToLua.Push(L, arg10);
			ToLua.Push(L, arg11);
			return 3;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEntityRotate(IntPtr L)
	{
		try
		{
			// Two arguments: a Transform and a quaternion.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			// The quaternion is converted by ToQuaternion rather than by a Check helper like the
			// other slots.
			UnityEngine.Quaternion arg1 = ToLua.ToQuaternion(L, 2);
			LogicUtils.SetEntityRotate(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalEulerAnglesZeroX(IntPtr L)
	{
		try
		{
			// Exactly one argument, a Transform. The Y and Z variants below have the same shape.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			LogicUtils.SetLocalEulerAnglesZeroX(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalEulerAnglesZeroY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			LogicUtils.SetLocalEulerAnglesZeroY(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLocalEulerAnglesZeroZ(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			LogicUtils.SetLocalEulerAnglesZeroZ(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildSpineVerticesModelInPool(IntPtr L)
	{
		try
		{
			// Nine arguments: three inputs plus six out values. Nothing from slot 4 onward is
			// read.
			ToLua.CheckArgsCount(L, 9);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			// CheckNumberArray converts the Lua array in slot 2 into an int[].
			System.Int32[] arg1 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			UnityEngine.Texture arg2 = ToLua.CheckTexture(L, 3);
			UnityEngine.MeshRenderer arg4;
			UnityEngine.Transform arg5;
			UnityEngine.MeshFilter arg6;
			VerticesAnimation arg7;
			UnityEngine.Mesh arg8;
			UnityEngine.Material arg9;
			// The six out values come back as six results in order: renderer, transform, filter,
			// animation, mesh and material.
			LogicUtils.BuildSpineVerticesModelInPool(arg0, arg1, arg2, out arg4, out arg5, out arg6, out arg7, out arg8, out arg9);
			ToLua.Push(L, arg4);
			ToLua.Push(L, arg5);
			// MeshFilter and Mesh are pushed through PushSealed and VerticesAnimation through
			// PushObject, while the renderer, transform and material use Push.
			ToLua.PushSealed(L, arg6);
			ToLua.PushObject(L, arg7);
			ToLua.PushSealed(L, arg8);
			ToLua.Push(L, arg9);
			return 6;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildSpineVerticesModel(IntPtr L)
	{
		try
		{
			// Eleven arguments: five inputs plus six out values. Slot 3 is a Mesh and slot 5 a
			// string array from CheckStringArray.
			ToLua.CheckArgsCount(L, 11);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32[] arg1 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			UnityEngine.Mesh arg2 = ToLua.CheckMesh(L, 3);
			UnityEngine.Texture arg3 = ToLua.CheckTexture(L, 4);
			System.String[] arg4 = ToLua.CheckStringArray(L, 5);
			UnityEngine.MeshRenderer arg6;
			UnityEngine.Transform arg7;
			UnityEngine.MeshFilter arg8;
			VerticesAnimation arg9;
			UnityEngine.Mesh arg10;
			UnityEngine.Material arg11;
			// Result order matches BuildSpineVerticesModelInPool, so Lua can treat both the same
			// way.
			LogicUtils.BuildSpineVerticesModel(arg0, arg1, arg2, arg3, arg4, out arg6, out arg7, out arg8, out arg9, out arg10, out arg11);
			ToLua.Push(L, arg6);
			ToLua.Push(L, arg7);
			ToLua.PushSealed(L, arg8);
			ToLua.PushObject(L, arg9);
			ToLua.PushSealed(L, arg10);
			ToLua.Push(L, arg11);
			return 6;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildSpineVerticesModelInPoolEx(IntPtr L)
	{
		try
		{
			// Nine arguments: four inputs plus five out values. The Material is an input in slot 4
			// here, so no material is returned.
			ToLua.CheckArgsCount(L, 9);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32[] arg1 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			UnityEngine.Texture arg2 = ToLua.CheckTexture(L, 3);
			UnityEngine.Material arg3 = ToLua.CheckMaterial(L, 4);
			UnityEngine.MeshRenderer arg4;
			UnityEngine.Transform arg5;
			UnityEngine.MeshFilter arg6;
			VerticesAnimation arg7;
			UnityEngine.Mesh arg8;
			// Five results: renderer, transform, filter, animation and mesh.
			LogicUtils.BuildSpineVerticesModelInPoolEx(arg0, arg1, arg2, arg3, out arg4, out arg5, out arg6, out arg7, out arg8);
			ToLua.Push(L, arg4);
			ToLua.Push(L, arg5);
			ToLua.PushSealed(L, arg6);
			ToLua.PushObject(L, arg7);
			ToLua.PushSealed(L, arg8);
			return 5;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildSpineVerticesModelEx(IntPtr L)
	{
		try
		{
			// Eleven arguments: six inputs, ending with a Material in slot 6, plus five out
			// values.
			ToLua.CheckArgsCount(L, 11);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32[] arg1 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			UnityEngine.Mesh arg2 = ToLua.CheckMesh(L, 3);
			UnityEngine.Texture arg3 = ToLua.CheckTexture(L, 4);
			System.String[] arg4 = ToLua.CheckStringArray(L, 5);
			UnityEngine.Material arg5 = ToLua.CheckMaterial(L, 6);
			UnityEngine.MeshRenderer arg6;
			UnityEngine.Transform arg7;
			UnityEngine.MeshFilter arg8;
			VerticesAnimation arg9;
			UnityEngine.Mesh arg10;
			// Like the pooled Ex variant, this returns five results with no material.
			LogicUtils.BuildSpineVerticesModelEx(arg0, arg1, arg2, arg3, arg4, arg5, out arg6, out arg7, out arg8, out arg9, out arg10);
			ToLua.Push(L, arg6);
			ToLua.Push(L, arg7);
			ToLua.PushSealed(L, arg8);
			ToLua.PushObject(L, arg9);
			ToLua.PushSealed(L, arg10);
			return 5;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildSpineModelInPool(IntPtr L)
	{
		try
		{
			// Eight arguments: three inputs plus five out values.
			ToLua.CheckArgsCount(L, 8);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32[] arg1 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			UnityEngine.Texture arg2 = ToLua.CheckTexture(L, 3);
			UnityEngine.MeshRenderer arg4;
			UnityEngine.Transform arg5;
			Spine.Unity.SkeletonAnimation arg6;
			Spine.SpineAnimationState arg7;
			UnityEngine.Material arg8;
			// Five results: renderer, transform, SkeletonAnimation, SpineAnimationState and
			// material. The animation state goes through PushObject and the rest through Push.
			LogicUtils.BuildSpineModelInPool(arg0, arg1, arg2, out arg4, out arg5, out arg6, out arg7, out arg8);
			ToLua.Push(L, arg4);
			ToLua.Push(L, arg5);
			ToLua.Push(L, arg6);
			ToLua.PushObject(L, arg7);
			ToLua.Push(L, arg8);
			return 5;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildSpineModel(IntPtr L)
	{
		try
		{
			// Eleven arguments: six inputs (GameObject, int array, two TextAssets, Texture,
			// Shader) plus five out values.
			ToLua.CheckArgsCount(L, 11);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32[] arg1 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			UnityEngine.TextAsset arg2 = ToLua.CheckTextAsset(L, 3);
			UnityEngine.TextAsset arg3 = ToLua.CheckTextAsset(L, 4);
			UnityEngine.Texture arg4 = ToLua.CheckTexture(L, 5);
			UnityEngine.Shader arg5 = ToLua.CheckShader(L, 6);
			UnityEngine.MeshRenderer arg6;
			UnityEngine.Transform arg7;
			Spine.Unity.SkeletonAnimation arg8;
			Spine.SpineAnimationState arg9;
			UnityEngine.Material arg10;
			// Returns the same five results, in the same order, as BuildSpineModelInPool.
			LogicUtils.BuildSpineModel(arg0, arg1, arg2, arg3, arg4, arg5, out arg6, out arg7, out arg8, out arg9, out arg10);
			ToLua.Push(L, arg6);
			ToLua.Push(L, arg7);
			ToLua.Push(L, arg8);
			ToLua.PushObject(L, arg9);
			ToLua.Push(L, arg10);
			return 5;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuildMainUISpineModel(IntPtr L)
	{
		try
		{
			// Twelve arguments: the BuildSpineModel inputs plus a string in slot 7, then five
			// unread out slots.
			ToLua.CheckArgsCount(L, 12);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32[] arg1 = ToLua.CheckNumberArray<System.Int32>(L, 2);
			UnityEngine.TextAsset arg2 = ToLua.CheckTextAsset(L, 3);
			UnityEngine.TextAsset arg3 = ToLua.CheckTextAsset(L, 4);
			UnityEngine.Texture arg4 = ToLua.CheckTexture(L, 5);
			UnityEngine.Shader arg5 = ToLua.CheckShader(L, 6);
			System.String arg6 = ToLua.CheckString(L, 7);
			UnityEngine.MeshRenderer arg7;
			UnityEngine.Transform arg8;
			Spine.Unity.SkeletonAnimation arg9;
			Spine.SpineAnimationState arg10;
			UnityEngine.Material arg11;
			// The five results follow the same order as BuildSpineModel.
			LogicUtils.BuildMainUISpineModel(arg0, arg1, arg2, arg3, arg4, arg5, arg6, out arg7, out arg8, out arg9, out arg10, out arg11);
			ToLua.Push(L, arg7);
			ToLua.Push(L, arg8);
			ToLua.Push(L, arg9);
			ToLua.PushObject(L, arg10);
			ToLua.Push(L, arg11);
			return 5;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowDieEffectEx(IntPtr L)
	{
		try
		{
			// Four arguments: a Transform, a GameObject, a float and an int truncated toward zero.
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.GameObject arg1 = ToLua.CheckGameObject(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			LogicUtils.ShowDieEffectEx(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowEnterEffect(IntPtr L)
	{
		try
		{
			// Six arguments: a GameObject, three floats, a boolean in slot 5 and an int in slot 6.
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Boolean arg4 = LuaDLL.luaL_checkboolean(L, 5);
			System.Int32 arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			LogicUtils.ShowEnterEffect(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpriteRenderer(IntPtr L)
	{
		try
		{
			// Three arguments: a Transform, a string and a Sprite.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// CheckObject with typeof(Sprite) checks that slot 3 holds a Sprite. The cast then
			// narrows the static type.
			UnityEngine.Sprite arg2 = (UnityEngine.Sprite)ToLua.CheckObject(L, 3, typeof(UnityEngine.Sprite));
			LogicUtils.SetSpriteRenderer(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetNodeSprite(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			// Same argument checks as SetSpriteRenderer.
			UnityEngine.Sprite arg2 = (UnityEngine.Sprite)ToLua.CheckObject(L, 3, typeof(UnityEngine.Sprite));
			LogicUtils.SetNodeSprite(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEffectSortingOrder(IntPtr L)
	{
		try
		{
			// Two arguments: a GameObject and an int, with fractional input truncated, so 2.9 sets
			// 2.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			LogicUtils.SetEffectSortingOrder(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddEffectSortingOrder(IntPtr L)
	{
		try
		{
			// Same argument shape as SetEffectSortingOrder; the value is passed on unchanged apart
			// from truncation.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			LogicUtils.AddEffectSortingOrder(arg0, arg1);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAtkEntityRotate(IntPtr L)
	{
		try
		{
			// Five arguments: a Transform followed by four floats.
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			LogicUtils.SetAtkEntityRotate(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetAtkEntityForward(IntPtr L)
	{
		try
		{
			// Four arguments: a Transform followed by three floats.
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			LogicUtils.SetAtkEntityForward(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowMonsterLineTerminusEffect(IntPtr L)
	{
		try
		{
			// Two arguments: a GameObject and a Transform.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			// The GameObject returned by LogicUtils is pushed as the single result.
			UnityEngine.GameObject o = LogicUtils.ShowMonsterLineTerminusEffect(arg0, arg1);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetIcon(IntPtr L)
	{
		try
		{
			// Three arguments: a GameObject, a Sprite in slot 2 and a string in slot 3.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Sprite arg1 = (UnityEngine.Sprite)ToLua.CheckObject(L, 2, typeof(UnityEngine.Sprite));
			string arg2 = ToLua.CheckString(L, 3);
			LogicUtils.SetIcon(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowHitCommon(IntPtr L)
	{
		try
		{
			// Seven arguments, in the same layout as the seven-argument SetEffect form: int,
			// GameObject, Transform, int and three floats.
			ToLua.CheckArgsCount(L, 7);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			UnityEngine.GameObject arg1 = ToLua.CheckGameObject(L, 2);
			UnityEngine.Transform arg2 = ToLua.CheckTransform(L, 3);
			System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			System.Single arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
			System.Single arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
			// Unlike SetEffect, this returns the GameObject from LogicUtils as one Lua result.
			UnityEngine.GameObject o = LogicUtils.ShowHitCommon(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			ToLua.PushGameObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpineAnimationByName(IntPtr L)
	{
		try
		{
			// Five arguments: an animation state, a float, an int, a string and a boolean.
			ToLua.CheckArgsCount(L, 5);
			// CheckObject<SpineAnimationState> checks the type of slot 1. The cast then narrows
			// the static type.
			Spine.SpineAnimationState arg0 = (Spine.SpineAnimationState)ToLua.CheckObject<Spine.SpineAnimationState>(L, 1);
			System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			string arg3 = ToLua.CheckString(L, 4);
			System.Boolean arg4 = LuaDLL.luaL_checkboolean(L, 5);
			LogicUtils.SetSpineAnimationByName(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDefaultInvariantCulture(IntPtr L)
	{
		try
		{
			// Takes no arguments and returns no results, like ResetData.
			ToLua.CheckArgsCount(L, 0);
			LogicUtils.SetDefaultInvariantCulture();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}

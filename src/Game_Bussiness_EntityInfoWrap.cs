/*
 * Exposes the fields of Game.Bussiness.EntityInfo to Lua through ToLua, so Lua scripts can create
 * the object with New() and then read or assign its fields by name. Register is called with a
 * LuaState to bind each field name to one getter and one setter callback. Lua invokes those
 * callbacks on field access. Each callback takes the EntityInfo from stack slot 1, converts
 * between the Lua value and the field's C# type, and returns how many values it left on the stack.
 * Every callback catches its exceptions and hands them back to Lua as a Lua error, so a failed
 * read or write does not unwind past the native boundary.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Holds only static callbacks and keeps no state of its own; the EntityInfo being read or written
/// always arrives on the Lua stack.
/// </summary>
public class Game_Bussiness_EntityInfoWrap
{
	/// <summary>
	/// Must run once on a LuaState before Lua code touches EntityInfo, because the name-to-callback
	/// table is built only between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the class definition with System.Object as the base type, so only the members
		// listed below are reachable from Lua.
		L.BeginClass(typeof(Game.Bussiness.EntityInfo), typeof(System.Object), null);
		// Binds EntityInfo.New in Lua to the constructor callback, so a Lua call such as
		// EntityInfo.New() lands in _CreateGame_Bussiness_EntityInfo.
		L.RegFunction("New", _CreateGame_Bussiness_EntityInfo);
		// Maps Lua's tostring to ToLua's shared op_ToString, so printing the object in Lua shows
		// its C# ToString text.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a field name with a getter and a setter; reading info.mainTex in Lua
		// calls get_mainTex, and assigning it calls set_mainTex.
		L.RegVar("mainTex", get_mainTex, set_mainTex);
		L.RegVar("rimTex", get_rimTex, set_rimTex);
		L.RegVar("exInfo1", get_exInfo1, set_exInfo1);
		L.RegVar("exInfo2", get_exInfo2, set_exInfo2);
		L.RegVar("exInfo3", get_exInfo3, set_exInfo3);
		L.RegVar("vecAnim", get_vecAnim, set_vecAnim);
		L.RegVar("sprite", get_sprite, set_sprite);
		L.RegVar("spineTexture", get_spineTexture, set_spineTexture);
		L.RegVar("atlasData", get_atlasData, set_atlasData);
		L.RegVar("skeletonData", get_skeletonData, set_skeletonData);
		L.RegVar("vecAnimNames", get_vecAnimNames, set_vecAnimNames);
		L.RegVar("vecAnimFrames", get_vecAnimFrames, set_vecAnimFrames);
		L.RegVar("vecSpineMesh", get_vecSpineMesh, set_vecSpineMesh);
		L.RegVar("skins", get_skins, set_skins);
		L.RegVar("maskTexture", get_maskTexture, set_maskTexture);
		L.RegVar("battleMat", get_battleMat, set_battleMat);
		L.RegVar("UIMaterial", get_UIMaterial, set_UIMaterial);
		L.RegVar("effectsId", get_effectsId, set_effectsId);
		L.RegVar("bone", get_bone, set_bone);
		L.RegVar("gpuBaseObject", get_gpuBaseObject, set_gpuBaseObject);
		L.RegVar("gpuMesh", get_gpuMesh, set_gpuMesh);
		L.RegVar("gpuMat", get_gpuMat, set_gpuMat);
		L.RegVar("gpuFrames", get_gpuFrames, set_gpuFrames);
		// Closes the class definition; any RegVar or RegFunction issued after this point would not
		// belong to EntityInfo.
		L.EndClass();
	}
	
	/// <summary>
	/// Constructor callback: accepts only the empty argument list and returns the new EntityInfo as
	/// the single Lua result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Bussiness_EntityInfo(System.IntPtr L)
	{
		try 
		{
			// lua_gettop gives the number of values Lua passed, which is the argument count for
			// this call.
			int count = LuaDLL.lua_gettop(L);
			
			// Only the zero-argument form is supported: EntityInfo.New() has count 0 and builds an
			// object, while EntityInfo.New(5) has count 1 and falls through to the error.
			if (count == 0)
			{
				Game.Bussiness.EntityInfo obj = new Game.Bussiness.EntityInfo();
				// Pushing the object as userdata makes it the value Lua receives from New, and the
				// return of 1 tells Lua that one result is on the stack.
				ToLua.PushObject(L, obj);
				return 1;
			}
			
			// Raises a Lua error naming the constructor when any arguments are supplied, rather
			// than silently ignoring them.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Bussiness.EntityInfo.New");
		}
		catch(Exception e)
		{
			// Converts any exception thrown while building or pushing the object into a Lua error,
			// so it surfaces in the calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	
	/// <summary>
	/// Getter pattern shared by every get_ method below: read the EntityInfo from slot 1, push one
	/// field value, and return 1 so Lua sees one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mainTex(System.IntPtr L)
	{
		// o is declared before the try block so the catch block can pass it on; if the failure
		// happened because slot 1 held nil, o is still null there.
		object o = null;
		
		try
		{
			// Slot 1 holds the receiver of the field access, for example info in the Lua
			// expression info.mainTex.
			o = ToLua.ToObject(L, 1);
			// If slot 1 is nil the cast still succeeds with null, and the field read on the next
			// line throws; that exception is what reaches the catch block.
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string ret = obj.mainTex;
			// Strings go to Lua as native Lua strings, so Lua code can compare and concatenate the
			// result directly.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// The message passed here describes indexing a nil value, which matches the case where
			// o is null; the exception object e is passed as well.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainTex on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rimTex(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string ret = obj.rimTex;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rimTex on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_exInfo1(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string ret = obj.exInfo1;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo1 on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_exInfo2(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string ret = obj.exInfo2;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo2 on a nil value");
		}
	}
	
	/// <summary>
	/// exInfo3 is the one int field, so its getter pushes a Lua integer rather than a string or
	/// object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_exInfo3(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			int ret = obj.exInfo3;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo3 on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vecAnim(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Object ret = obj.vecAnim;
			// The Unity object is pushed through the general ToLua.Push path, which resolves the
			// Lua-side type for the Unity object it is given.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecAnim on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sprite(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			bool ret = obj.sprite;
			// sprite is a bool field and arrives in Lua as a true or false value rather than as a
			// number.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sprite on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineTexture(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Texture ret = obj.spineTexture;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineTexture on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_atlasData(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.TextAsset ret = obj.atlasData;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasData on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_skeletonData(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.TextAsset ret = obj.skeletonData;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skeletonData on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vecAnimNames(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// Arrays are pushed with ToLua.Push as well; the returned value is whatever the field
			// currently holds, including null.
			string[] ret = obj.vecAnimNames;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecAnimNames on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vecAnimFrames(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			int[] ret = obj.vecAnimFrames;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecAnimFrames on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vecSpineMesh(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Mesh ret = obj.vecSpineMesh;
			// The Mesh fields use PushSealed, the ToLua push used here for values handled as
			// exactly their declared type, unlike the Texture and Material fields, which use Push.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecSpineMesh on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_skins(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			System.Collections.Generic.Dictionary<int, UnityEngine.Texture> ret = obj.skins;
			// The Dictionary and List fields also use PushSealed, so Lua receives them as the C#
			// collection types declared on EntityInfo.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skins on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maskTexture(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Texture ret = obj.maskTexture;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maskTexture on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_battleMat(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Material ret = obj.battleMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battleMat on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UIMaterial(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Material ret = obj.UIMaterial;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIMaterial on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_effectsId(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			System.Collections.Generic.List<int> ret = obj.effectsId;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectsId on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bone(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string ret = obj.bone;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bone on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_gpuBaseObject(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.GameObject ret = obj.gpuBaseObject;
			// The GameObject field uses ToLua's dedicated PushGameObject routine instead of the
			// general Push.
			ToLua.PushGameObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuBaseObject on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_gpuMesh(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Mesh ret = obj.gpuMesh;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuMesh on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_gpuMat(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Material ret = obj.gpuMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuMat on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_gpuFrames(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// The gpuFrames map has string keys and FrameStartEnd values; Lua gets that dictionary
			// type as declared.
			System.Collections.Generic.Dictionary<string, Game.Bussiness.FrameStartEnd> ret = obj.gpuFrames;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuFrames on a nil value");
		}
	}
	
	/// <summary>
	/// Setter pattern shared by every set_ method below: slot 1 is the EntityInfo and slot 2 is the
	/// assigned value, so info.mainTex = "a" arrives with info at 1 and "a" at 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mainTex(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// CheckString validates slot 2 as a string before the field is touched, so a bad value
			// raises a Lua error and leaves mainTex unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			obj.mainTex = arg0;
			// Returning 0 tells Lua that the assignment produces no results.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainTex on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rimTex(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// rimTex, exInfo1, exInfo2 and bone use the same string check, so all of them reject
			// the same kinds of Lua values.
			string arg0 = ToLua.CheckString(L, 2);
			obj.rimTex = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rimTex on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_exInfo1(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.exInfo1 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo1 on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_exInfo2(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.exInfo2 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo2 on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_exInfo3(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// Lua numbers come in as double and the cast to int truncates toward zero: assigning
			// 3.7 stores 3, and assigning -2.5 stores -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.exInfo3 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo3 on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_vecAnim(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// The value in slot 2 must be a Unity object; the explicit cast then gives it the
			// field's declared type.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 2);
			obj.vecAnim = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecAnim on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sprite(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// luaL_checkboolean requires a Lua boolean in slot 2, so the assignment fails with an
			// error instead of coercing another type.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.sprite = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sprite on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineTexture(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// The texture, text asset, mesh, material and GameObject setters each use ToLua's
			// type-specific check for slot 2, so an object of another Unity type is refused before
			// assignment.
			UnityEngine.Texture arg0 = ToLua.CheckTexture(L, 2);
			obj.spineTexture = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineTexture on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_atlasData(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 2);
			obj.atlasData = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index atlasData on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_skeletonData(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.TextAsset arg0 = ToLua.CheckTextAsset(L, 2);
			obj.skeletonData = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skeletonData on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_vecAnimNames(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// CheckStringArray turns the Lua value in slot 2 into a string[] that becomes the new
			// vecAnimNames, replacing the previous array reference.
			string[] arg0 = ToLua.CheckStringArray(L, 2);
			obj.vecAnimNames = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecAnimNames on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_vecAnimFrames(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// CheckNumberArray with int as its type argument produces the int[] stored as
			// vecAnimFrames.
			int[] arg0 = ToLua.CheckNumberArray<int>(L, 2);
			obj.vecAnimFrames = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecAnimFrames on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_vecSpineMesh(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Mesh arg0 = ToLua.CheckMesh(L, 2);
			obj.vecSpineMesh = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vecSpineMesh on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_skins(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// The typed CheckObject call ensures slot 2 holds a Dictionary with int keys and
			// Texture values; the cast only narrows the returned object to that type.
			System.Collections.Generic.Dictionary<int, UnityEngine.Texture> arg0 = (System.Collections.Generic.Dictionary<int, UnityEngine.Texture>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int, UnityEngine.Texture>));
			obj.skins = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// The same nil-index message is used for setters, because the failure that triggers it
			// is on the receiver in slot 1, not on the assigned value.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index skins on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_maskTexture(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Texture arg0 = ToLua.CheckTexture(L, 2);
			obj.maskTexture = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maskTexture on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_battleMat(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.battleMat = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index battleMat on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_UIMaterial(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.UIMaterial = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UIMaterial on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_effectsId(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// effectsId is checked against List of int, so Lua must pass a C# list object; a plain
			// Lua table does not match this type check.
			System.Collections.Generic.List<int> arg0 = (System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			obj.effectsId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index effectsId on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bone(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.bone = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index bone on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_gpuBaseObject(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// CheckGameObject validates slot 2 as a GameObject before gpuBaseObject is replaced.
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 2);
			obj.gpuBaseObject = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuBaseObject on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_gpuMesh(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// gpuMesh uses the same Mesh check as vecSpineMesh, so both fields accept the same
			// values from Lua.
			UnityEngine.Mesh arg0 = ToLua.CheckMesh(L, 2);
			obj.gpuMesh = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuMesh on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_gpuMat(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// gpuMat, battleMat and UIMaterial share the Material check, so each accepts the same
			// kinds of Lua values.
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.gpuMat = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuMat on a nil value");
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_gpuFrames(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Bussiness.EntityInfo obj = (Game.Bussiness.EntityInfo)o;
			// The typed check requires the exact Dictionary with string keys and FrameStartEnd
			// values that the gpuFrames field declares; any other dictionary type is refused.
			System.Collections.Generic.Dictionary<string, Game.Bussiness.FrameStartEnd> arg0 = (System.Collections.Generic.Dictionary<string, Game.Bussiness.FrameStartEnd>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, Game.Bussiness.FrameStartEnd>));
			obj.gpuFrames = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// The error message names gpuFrames, which lets Lua stack traces tell this setter's
			// failures apart from those of the other fields.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index gpuFrames on a nil value");
		}
	}
}

/*
 * Exposes Spine's Skeleton class to Lua through ToLua. Register opens a class table for Skeleton,
 * binds each static callback below to a Lua-visible name, then closes the table. Lua later invokes
 * those callbacks with the raw Lua state. Each callback reads its arguments by stack position,
 * with the skeleton at index 1, calls the matching Skeleton member, pushes any results and returns
 * how many values it pushed. Overloaded members choose a branch by argument count and runtime
 * types, and every callback catches .NET exceptions and hands them to ToLua as Lua errors.
 */
using System;
using LuaInterface;
using Spine;

public class Spine_SkeletonWrap
{
	/// <summary>
	/// Must run while the given LuaState is registering classes; every RegFunction and RegVar call
	/// has to sit between BeginClass and EndClass so the names land in the Skeleton table.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Registers Skeleton with plain object as its base type, so Lua sees no inherited members
		// beyond what ToLua gives object.
		L.BeginClass(typeof(Skeleton), typeof(object));
		L.RegFunction("UpdateCache", UpdateCache);
		L.RegFunction("UpdateWorldTransform", UpdateWorldTransform);
		L.RegFunction("SetToSetupPose", SetToSetupPose);
		L.RegFunction("SetBonesToSetupPose", SetBonesToSetupPose);
		L.RegFunction("SetSlotsToSetupPose", SetSlotsToSetupPose);
		L.RegFunction("FindBone", FindBone);
		L.RegFunction("FindSlot", FindSlot);
		L.RegFunction("SetSkin", SetSkin);
		L.RegFunction("GetAttachment", GetAttachment);
		L.RegFunction("SetAttachment", SetAttachment);
		L.RegFunction("FindIkConstraint", FindIkConstraint);
		L.RegFunction("FindTransformConstraint", FindTransformConstraint);
		L.RegFunction("FindPathConstraint", FindPathConstraint);
		L.RegFunction("GetBounds", GetBounds);
		// Lua constructs skeletons through Skeleton.New(...), which dispatches to the
		// overload-resolving constructor callback below.
		L.RegFunction("New", _CreateSpine_Skeleton);
		// Lets Lua's tostring() on a skeleton go through ToLua's shared conversion instead of
		// printing a raw userdata.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A null setter makes the field read-only from Lua; only Skin, the four colour channels,
		// the position and the two scale values get setters.
		L.RegVar("Data", get_Data, null);
		L.RegVar("Bones", get_Bones, null);
		L.RegVar("UpdateCacheList", get_UpdateCacheList, null);
		L.RegVar("Slots", get_Slots, null);
		L.RegVar("DrawOrder", get_DrawOrder, null);
		L.RegVar("IkConstraints", get_IkConstraints, null);
		L.RegVar("PathConstraints", get_PathConstraints, null);
		L.RegVar("TransformConstraints", get_TransformConstraints, null);
		L.RegVar("Skin", get_Skin, set_Skin);
		L.RegVar("R", get_R, set_R);
		L.RegVar("G", get_G, set_G);
		L.RegVar("B", get_B, set_B);
		L.RegVar("A", get_A, set_A);
		L.RegVar("X", get_X, set_X);
		L.RegVar("Y", get_Y, set_Y);
		L.RegVar("ScaleX", get_ScaleX, set_ScaleX);
		L.RegVar("ScaleY", get_ScaleY, set_ScaleY);
		L.RegVar("RootBone", get_RootBone, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as callable from native code, which ahead-of-time
	/// compiled runtimes need before native code can call the static method; it takes the Lua state
	/// and returns the number of results left on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSpine_Skeleton(IntPtr L)
	{
		try
		{
			// The stack height equals the number of arguments passed to New, since nothing has
			// been pushed yet.
			int num = LuaDLL.lua_gettop(L);
			// The SkeletonData check comes first, so a single SkeletonData argument builds a fresh
			// skeleton from that data.
			if (num == 1 && TypeChecker.CheckTypes<SkeletonData>(L, 1))
			{
				Skeleton obj = new Skeleton((SkeletonData)ToLua.ToObject(L, 1));
				ToLua.PushObject(L, obj);
				return 1;
			}
			// A single Skeleton argument goes to the copying constructor that takes another
			// Skeleton.
			if (num == 1 && TypeChecker.CheckTypes<Skeleton>(L, 1))
			{
				Skeleton obj2 = new Skeleton((Skeleton)ToLua.ToObject(L, 1));
				ToLua.PushObject(L, obj2);
				return 1;
			}
			// Reached for zero arguments, more than one, or one of any other type; the error is
			// raised in Lua rather than returned as nil.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.Skeleton.New");
		}
		catch (Exception e)
		{
			// Converts any .NET exception from the constructors or the marshalling into a Lua
			// error, so no managed exception unwinds through the native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateCache(IntPtr L)
	{
		try
		{
			// The count includes the skeleton itself, so UpdateCache takes exactly one argument;
			// any other count fails before the skeleton is touched.
			ToLua.CheckArgsCount(L, 1);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			skeleton.UpdateCache();
			// Returning 0 tells Lua the call produced no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateWorldTransform(IntPtr L)
	{
		try
		{
			// UpdateWorldTransform is overloaded, so the branch is chosen purely by argument
			// count: one argument updates from the skeleton alone, two pass the second as a parent
			// Bone.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1)
			{
				Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
				skeleton.UpdateWorldTransform();
				return 0;
			}
			if (num == 2)
			{
				Skeleton skeleton2 = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
				// CheckObject fails with a Lua-side error if argument 2 is not a Bone, so a wrong
				// type in the two-argument form does not reach the Spine call.
				Bone parent = (Bone)ToLua.CheckObject<Bone>(L, 2);
				skeleton2.UpdateWorldTransform(parent);
				return 0;
			}
			// Any count other than one or two lands here.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Skeleton.UpdateWorldTransform");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetToSetupPose(IntPtr L)
	{
		try
		{
			// SetToSetupPose, SetBonesToSetupPose and SetSlotsToSetupPose share this shape:
			// exactly one argument, the skeleton, and no return values.
			ToLua.CheckArgsCount(L, 1);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			skeleton.SetToSetupPose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetBonesToSetupPose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			skeleton.SetBonesToSetupPose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSlotsToSetupPose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			skeleton.SetSlotsToSetupPose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindBone(IntPtr L)
	{
		try
		{
			// Two arguments: the skeleton and a name that must be a Lua string or CheckString
			// raises an error.
			ToLua.CheckArgsCount(L, 2);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			string boneName = ToLua.CheckString(L, 2);
			Bone obj = skeleton.FindBone(boneName);
			// Whatever FindBone returns is pushed as the single result, so Lua receives the lookup
			// outcome unchanged.
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindSlot(IntPtr L)
	{
		try
		{
			// Same pattern as FindBone, keyed by slot name.
			ToLua.CheckArgsCount(L, 2);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			string slotName = ToLua.CheckString(L, 2);
			Slot obj = skeleton.FindSlot(slotName);
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetSkin(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// Both overloads take two arguments, so the type of argument 2 decides: a string is
			// tried first and looks the skin up by name.
			if (num == 2 && TypeChecker.CheckTypes<string>(L, 2))
			{
				Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
				// ToString is used instead of CheckString because the type was already confirmed
				// by TypeChecker.
				string skinName = ToLua.ToString(L, 2);
				skeleton.SetSkin(skinName);
				return 0;
			}
			// Otherwise a Skin object is applied directly; anything else falls through to the
			// error below.
			if (num == 2 && TypeChecker.CheckTypes<Skin>(L, 2))
			{
				Skeleton skeleton2 = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
				Skin skin = (Skin)ToLua.ToObject(L, 2);
				skeleton2.SetSkin(skin);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Skeleton.SetSkin");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAttachment(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// CheckTypes<string, string> starting at index 2 tests arguments 2 and 3 together, so
			// this branch needs a slot name and an attachment name.
			if (num == 3 && TypeChecker.CheckTypes<string, string>(L, 2))
			{
				Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
				string slotName = ToLua.ToString(L, 2);
				string attachmentName = ToLua.ToString(L, 3);
				Attachment obj = skeleton.GetAttachment(slotName, attachmentName);
				ToLua.PushObject(L, obj);
				return 1;
			}
			// The second overload addresses the slot by index instead of name; it is tested only
			// after the string-string form fails.
			if (num == 3 && TypeChecker.CheckTypes<int, string>(L, 2))
			{
				Skeleton skeleton2 = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
				// The Lua number is cast to int, which truncates toward zero: an index of 2.7
				// becomes 2.
				int slotIndex = (int)LuaDLL.lua_tonumber(L, 2);
				string attachmentName2 = ToLua.ToString(L, 3);
				Attachment obj2 = skeleton2.GetAttachment(slotIndex, attachmentName2);
				ToLua.PushObject(L, obj2);
				return 1;
			}
			// Reached when the count is not three or neither type pattern matches.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: Spine.Skeleton.GetAttachment");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetAttachment(IntPtr L)
	{
		try
		{
			// Only the name-based form is bound here, so exactly three arguments are required and
			// both names must be strings.
			ToLua.CheckArgsCount(L, 3);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			string slotName = ToLua.CheckString(L, 2);
			string attachmentName = ToLua.CheckString(L, 3);
			skeleton.SetAttachment(slotName, attachmentName);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindIkConstraint(IntPtr L)
	{
		try
		{
			// FindIkConstraint, FindTransformConstraint and FindPathConstraint all take the
			// skeleton plus a constraint name and push one result.
			ToLua.CheckArgsCount(L, 2);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			string constraintName = ToLua.CheckString(L, 2);
			IkConstraint obj = skeleton.FindIkConstraint(constraintName);
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindTransformConstraint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			string constraintName = ToLua.CheckString(L, 2);
			TransformConstraint obj = skeleton.FindTransformConstraint(constraintName);
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FindPathConstraint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			string constraintName = ToLua.CheckString(L, 2);
			PathConstraint obj = skeleton.FindPathConstraint(constraintName);
			ToLua.PushObject(L, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetBounds(IntPtr L)
	{
		try
		{
			// Six arguments are required to call GetBounds from Lua, but only the skeleton at
			// index 1 and the array at index 6 are read; indexes 2 to 5 line up with the four out
			// parameters and are not read.
			ToLua.CheckArgsCount(L, 6);
			Skeleton skeleton = (Skeleton)ToLua.CheckObject<Skeleton>(L, 1);
			float x;
			float y;
			float width;
			float height;
			// Argument 6 must be convertible to a float array; Spine receives it by ref and may
			// return a different array.
			float[] nums = ToLua.CheckNumberArray<float>(L, 6);
			// The four outputs are declared unassigned because GetBounds fills them through out
			// parameters.
			skeleton.GetBounds(out x, out y, out width, out height, ref nums);
			LuaDLL.lua_pushnumber(L, x);
			LuaDLL.lua_pushnumber(L, y);
			LuaDLL.lua_pushnumber(L, width);
			LuaDLL.lua_pushnumber(L, height);
			// The array pushed back is whatever GetBounds left in nums after the call, not
			// necessarily the one passed in.
			ToLua.Push(L, nums);
			// Lua gets five values in order: x, y, width, height, then the array.
			return 5;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Data(IntPtr L)
	{
		// Declared before the try so the catch can pass along whatever was read from index 1,
		// including null when the receiver was nil.
		object obj = null;
		try
		{
			// Property getters use ToObject without a type check; a nil receiver makes the cast
			// and member access throw, which the catch reports.
			obj = ToLua.ToObject(L, 1);
			SkeletonData data = ((Skeleton)obj).Data;
			ToLua.PushObject(L, data);
			return 1;
		}
		catch (Exception e)
		{
			// The extra object and message let ToLua produce an indexing error naming the property
			// when the receiver was nil.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Data on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Bones(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// The ExposedList itself is pushed as one userdata value, not expanded into a Lua
			// table.
			ExposedList<Bone> bones = ((Skeleton)obj).Bones;
			ToLua.PushObject(L, bones);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Bones on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UpdateCacheList(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// UpdateCacheList, Slots, DrawOrder and the three constraint lists are exposed the
			// same way, each read-only at the field level.
			ExposedList<IUpdatable> updateCacheList = ((Skeleton)obj).UpdateCacheList;
			ToLua.PushObject(L, updateCacheList);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index UpdateCacheList on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Slots(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ExposedList<Slot> slots = ((Skeleton)obj).Slots;
			ToLua.PushObject(L, slots);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Slots on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DrawOrder(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ExposedList<Slot> drawOrder = ((Skeleton)obj).DrawOrder;
			ToLua.PushObject(L, drawOrder);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index DrawOrder on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_IkConstraints(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ExposedList<IkConstraint> ikConstraints = ((Skeleton)obj).IkConstraints;
			ToLua.PushObject(L, ikConstraints);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index IkConstraints on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_PathConstraints(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ExposedList<PathConstraint> pathConstraints = ((Skeleton)obj).PathConstraints;
			ToLua.PushObject(L, pathConstraints);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index PathConstraints on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TransformConstraints(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			ExposedList<TransformConstraint> transformConstraints = ((Skeleton)obj).TransformConstraints;
			ToLua.PushObject(L, transformConstraints);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index TransformConstraints on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Skin(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Getting Skin is plain property access; the SetSkin method is the path that accepts a
			// name.
			Skin skin = ((Skeleton)obj).Skin;
			ToLua.PushObject(L, skin);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Skin on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_R(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Colour, position and scale are floats widened to Lua numbers on push, so reading
			// them loses no precision.
			float r = ((Skeleton)obj).R;
			LuaDLL.lua_pushnumber(L, r);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index R on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_G(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float g = ((Skeleton)obj).G;
			LuaDLL.lua_pushnumber(L, g);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index G on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_B(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float b = ((Skeleton)obj).B;
			LuaDLL.lua_pushnumber(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index B on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_A(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float a = ((Skeleton)obj).A;
			LuaDLL.lua_pushnumber(L, a);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index A on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_X(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float x = ((Skeleton)obj).X;
			LuaDLL.lua_pushnumber(L, x);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index X on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Y(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float y = ((Skeleton)obj).Y;
			LuaDLL.lua_pushnumber(L, y);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScaleX(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float scaleX = ((Skeleton)obj).ScaleX;
			LuaDLL.lua_pushnumber(L, scaleX);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ScaleX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScaleY(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float scaleY = ((Skeleton)obj).ScaleY;
			LuaDLL.lua_pushnumber(L, scaleY);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ScaleY on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RootBone(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// RootBone is read-only from Lua and pushed like any other object.
			Bone rootBone = ((Skeleton)obj).RootBone;
			ToLua.PushObject(L, rootBone);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index RootBone on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Skin(IntPtr L)
	{
		object obj = null;
		try
		{
			// Setters take the receiver at index 1 and the new value at index 2, matching how
			// ToLua calls a field assignment.
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			// Unlike the getters, the value is type-checked; assigning a non-Skin raises an error
			// before the property is touched.
			Skin skin = (Skin)ToLua.CheckObject<Skin>(L, 2);
			skeleton.Skin = skin;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Skin on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_R(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			// luaL_checknumber errors on a non-number; the double is then narrowed to float, so
			// 0.1 is stored as the nearest float rather than exactly.
			float r = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.R = r;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index R on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_G(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			// Same check and narrowing as set_R; no range is enforced here, so values outside 0 to
			// 1 reach the skeleton as given.
			float g = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.G = g;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index G on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_B(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			float b = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.B = b;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index B on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_A(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			float a = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.A = a;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index A on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_X(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			// Position setters follow the same pattern; the new X is just stored by this call.
			float x = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.X = x;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index X on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_Y(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			float y = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.Y = y;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index Y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ScaleX(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			// Scale values are stored as given, including zero or negative numbers, since nothing
			// here limits them.
			float scaleX = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.ScaleX = scaleX;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ScaleX on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ScaleY(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Skeleton skeleton = (Skeleton)obj;
			// Last of the setters, identical in shape; the catch reports a nil receiver with the
			// ScaleY message.
			float scaleY = (float)LuaDLL.luaL_checknumber(L, 2);
			skeleton.ScaleY = scaleY;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ScaleY on a nil value");
		}
	}
}

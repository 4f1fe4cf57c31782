/*
 * Registers Lua bindings for two JetBrains annotation flag enums and for JsonTableConverter. Each
 * enum wrapper exposes the enum's members as read-only values plus an IntToEnum converter. It also
 * installs check and push hooks, so generic tolua code can move values of that enum between Lua
 * and C#. The JsonTableConverter wrapper offers a no-argument constructor and the static Parse.
 */
using System;
using LuaInterface;
using Object = UnityEngine.Object;
using UnityEngine;





public class JetBrains_Annotations_ImplicitUseKindFlagsWrap
{
	public static void Register(LuaState L)
	{
		// BeginEnum and EndEnum bracket the enum's registration. Each RegVar with a null setter
		// makes a member readable but not assignable from Lua.
		L.BeginEnum(typeof(JetBrains.Annotations.ImplicitUseKindFlags));
		L.RegVar("Default", get_Default, null);
		L.RegVar("Access", get_Access, null);
		L.RegVar("Assign", get_Assign, null);
		L.RegVar("InstantiatedWithFixedConstructorSignature", get_InstantiatedWithFixedConstructorSignature, null);
		L.RegVar("InstantiatedNoFixedConstructorSignature", get_InstantiatedNoFixedConstructorSignature, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks let generic tolua code dispatch to this wrapper's CheckType and Push
		// whenever it handles this particular enum type.
		TypeTraits<JetBrains.Annotations.ImplicitUseKindFlags>.Check = CheckType;
		StackTraits<JetBrains.Annotations.ImplicitUseKindFlags>.Push = Push;
	}

	static void Push(IntPtr L, JetBrains.Annotations.ImplicitUseKindFlags arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// Delegates to TypeChecker.CheckEnumType with this enum's Type, so the check is specific
		// to this enum rather than to enums in general.
		return TypeChecker.CheckEnumType(typeof(JetBrains.Annotations.ImplicitUseKindFlags), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Default(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseKindFlags.Default);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Access(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseKindFlags.Access);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Assign(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseKindFlags.Assign);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InstantiatedWithFixedConstructorSignature(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseKindFlags.InstantiatedWithFixedConstructorSignature);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InstantiatedNoFixedConstructorSignature(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber does not raise on bad input and yields 0 for a non-number. The enum cast
		// accepts any numeric value, so combined or undefined flag values pass through without
		// validation.
		JetBrains.Annotations.ImplicitUseKindFlags arg0 = (JetBrains.Annotations.ImplicitUseKindFlags)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}

public class JetBrains_Annotations_ImplicitUseTargetFlagsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(JetBrains.Annotations.ImplicitUseTargetFlags));
		L.RegVar("Default", get_Default, null);
		L.RegVar("Itself", get_Itself, null);
		L.RegVar("Members", get_Members, null);
		L.RegVar("WithMembers", get_WithMembers, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<JetBrains.Annotations.ImplicitUseTargetFlags>.Check = CheckType;
		StackTraits<JetBrains.Annotations.ImplicitUseTargetFlags>.Push = Push;
	}

	static void Push(IntPtr L, JetBrains.Annotations.ImplicitUseTargetFlags arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(JetBrains.Annotations.ImplicitUseTargetFlags), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Default(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseTargetFlags.Default);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Itself(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseTargetFlags.Itself);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Members(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseTargetFlags.Members);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WithMembers(IntPtr L)
	{
		ToLua.Push(L, JetBrains.Annotations.ImplicitUseTargetFlags.WithMembers);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Same unchecked conversion as the other IntToEnum: a non-number becomes 0, and any number
		// is cast as it is.
		JetBrains.Annotations.ImplicitUseTargetFlags arg0 = (JetBrains.Annotations.ImplicitUseTargetFlags)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}

public class JsonTableConverterWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(JsonTableConverter), typeof(System.Object));
		L.RegFunction("Parse", Parse);
		L.RegFunction("New", _CreateJsonTableConverter);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateJsonTableConverter(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs; passing any argument raises the error
			// below.
			if (count == 0)
			{
				JsonTableConverter obj = new JsonTableConverter();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: JsonTableConverter.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Parse(IntPtr L)
	{
		try
		{
			// Parse is static, so it expects no arguments at all. Calling it with a colon passes
			// the class table as an argument and fails this check.
			ToLua.CheckArgsCount(L, 0);
			JsonTableConverter.Parse();
			// Returns 0 because Parse yields nothing to Lua.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}

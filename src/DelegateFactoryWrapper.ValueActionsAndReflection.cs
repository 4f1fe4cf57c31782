/*
 * Turns Lua functions into typed .NET delegates, with a group of members for each delegate type,
 * and checks and pushes those delegates on the Lua side. A factory method takes a LuaFunction, a
 * LuaTable and a bool. If the function is null, it returns a stub that returns a fixed default.
 * Otherwise it wraps the function in a matching _Event handler object and returns that handler's
 * Call or CallWithSelf method as the delegate. Check_ methods pass the exact delegate type to
 * TypeChecker.CheckDelegateType, and Push_ methods hand a delegate to ToLua.Push. The factories
 * share no state, and each call with a non-null function builds a fresh handler.
 */
using System;
using LuaInterface;
using System.Reflection;

public partial class DelegateFactoryWrapper
{
	/// <summary>
	/// Builds an ExecuteEvents.EventFunction&lt;ISubmitHandler&gt;, a callback taking (handler,
	/// event data) with no return value. flag picks the binding. When false, only func goes to the
	/// handler's constructor and Call is bound, so self is never read and may be null. When true,
	/// self is passed to the constructor too and CallWithSelf is bound.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler(LuaFunction func, LuaTable self, bool flag)
	{
		// A null func yields a do-nothing delegate instead of null, so callers can invoke the
		// result without a null check. On this path self and flag are never inspected.
		if (func == null)
		{
			return delegate(UnityEngine.EventSystems.ISubmitHandler param0,UnityEngine.EventSystems.BaseEventData param1)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler_Event handler = new DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler_Event(func);
			 // Method-group conversion makes the handler instance the delegate's Target, so the
			 // handler and the LuaFunction it holds stay reachable for as long as the delegate is
			 // held.
			 UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler> result = handler.Call;
			// Stores on the handler the MethodInfo the delegate points to, here Call. The value is
			// read from result, so this line must follow the conversion above.
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler_Event handler = new DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler_Event(func, self);
			 // Same steps as the false branch, but the delegate targets CallWithSelf, so
			 // handler.method records CallWithSelf rather than Call.
			 UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Passes the closed type EventFunction&lt;ISubmitHandler&gt;, the Lua state L and the stack
	/// position pos to TypeChecker.CheckDelegateType. The answer comes from that helper alone.
	/// </summary>
	bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler>), L, pos);
	}
	/// <summary>
	/// The as-cast is an upcast to System.Delegate, so o reaches the Delegate overload of
	/// ToLua.Push unchanged, and a null o stays null.
	/// </summary>
	void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Same construction for EventFunction&lt;ICancelHandler&gt;. Only the handler class and
	/// delegate type differ from the ISubmitHandler factory above, so a change to the pattern has
	/// to be repeated in both.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub's parameter list must match the delegate signature exactly,
			// (ICancelHandler, BaseEventData), for the anonymous method to convert to the return
			// type.
			return delegate(UnityEngine.EventSystems.ICancelHandler param0,UnityEngine.EventSystems.BaseEventData param1)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler_Event handler = new DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler_Event(func);
			 UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler_Event handler = new DelegateFactoryWrapper.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler_Event(func, self);
			 UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler>), L, pos);
	}
	void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Factory for UnityAction&lt;int&gt;. With func null, invoking the result with any int, such
	/// as 5, does nothing. Otherwise the call goes to the handler's Call or CallWithSelf method,
	/// depending on flag.
	/// </summary>
	public UnityEngine.Events.UnityAction<System.Int32> UnityEngine_Events_UnityAction_int(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(int param0)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_int_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_int_Event(func);
			 UnityEngine.Events.UnityAction<System.Int32> result = handler.Call;
			// As in the other factories, the MethodInfo is captured only after the delegate
			// exists, because it is taken from result.Method.
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_int_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_int_Event(func, self);
			 UnityEngine.Events.UnityAction<System.Int32> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_UnityEngine_Events_UnityAction_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<System.Int32>), L, pos);
	}
	void Push_UnityEngine_Events_UnityAction_int(IntPtr L, UnityEngine.Events.UnityAction<System.Int32> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// UnityAction&lt;bool&gt; factory. Its null-func stub ignores both true and false and returns
	/// nothing. The flag branches are identical in shape to the int factory above.
	/// </summary>
	public UnityEngine.Events.UnityAction<System.Boolean> UnityEngine_Events_UnityAction_bool(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(bool param0)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_bool_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_bool_Event(func);
			 UnityEngine.Events.UnityAction<System.Boolean> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_bool_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_bool_Event(func, self);
			 UnityEngine.Events.UnityAction<System.Boolean> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_UnityEngine_Events_UnityAction_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<System.Boolean>), L, pos);
	}
	void Push_UnityEngine_Events_UnityAction_bool(IntPtr L, UnityEngine.Events.UnityAction<System.Boolean> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Builds a System.Reflection.MemberFilter, the (member, criteria) predicate that
	/// Type.FindMembers applies to each candidate member. The null-func stub returns false, so a
	/// FindMembers search filtered by it matches no members.
	/// </summary>
	public System.Reflection.MemberFilter System_Reflection_MemberFilter(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.Reflection.MemberInfo param0,System.Object param1)
			{
				return false;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Reflection_MemberFilter_Event handler = new DelegateFactoryWrapper.System_Reflection_MemberFilter_Event(func);
			 System.Reflection.MemberFilter result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Reflection_MemberFilter_Event handler = new DelegateFactoryWrapper.System_Reflection_MemberFilter_Event(func, self);
			 System.Reflection.MemberFilter result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Uses the non-generic MemberFilter type, so only that exact delegate type is handed to the
	/// checker.
	/// </summary>
	bool Check_System_Reflection_MemberFilter(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Reflection.MemberFilter), L, pos);
	}
	void Push_System_Reflection_MemberFilter(IntPtr L, System.Reflection.MemberFilter o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// TypeFilter has the same (item, criteria) to bool shape and is the filter taken by
	/// Type.FindInterfaces. The stub returns false for every Type, so FindInterfaces with it yields
	/// an empty array.
	/// </summary>
	public System.Reflection.TypeFilter System_Reflection_TypeFilter(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.Type param0,System.Object param1)
			{
				return false;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Reflection_TypeFilter_Event handler = new DelegateFactoryWrapper.System_Reflection_TypeFilter_Event(func);
			 System.Reflection.TypeFilter result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Reflection_TypeFilter_Event handler = new DelegateFactoryWrapper.System_Reflection_TypeFilter_Event(func, self);
			 System.Reflection.TypeFilter result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Reflection_TypeFilter(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Reflection.TypeFilter), L, pos);
	}
	void Push_System_Reflection_TypeFilter(IntPtr L, System.Reflection.TypeFilter o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Func&lt;AssemblyName, Assembly&gt; has the shape of the assembly resolver argument of the
	/// Type.GetType overloads. The null-func stub returns null for any AssemblyName, including
	/// null.
	/// </summary>
	public System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly> System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.Reflection.AssemblyName param0)
			{
				// null is the default for the reference return type Assembly, which matches the
				// zero-style defaults the other stubs return.
				return null;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly_Event handler = new DelegateFactoryWrapper.System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly_Event(func);
			 System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly_Event handler = new DelegateFactoryWrapper.System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly_Event(func, self);
			 System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly>), L, pos);
	}
	void Push_System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly(IntPtr L, System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Func&lt;Assembly, string, bool, Type&gt; has the shape of Type.GetType's type resolver
	/// (assembly, type name, bool). The stub returns null whatever it receives, including a null
	/// assembly.
	/// </summary>
	public System.Func<System.Reflection.Assembly, System.String, System.Boolean, System.Type> System_Func_System_Reflection_Assembly_string_bool_System_Type(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.Reflection.Assembly param0,System.String param1,System.Boolean param2)
			{
				return null;
			};
		}

		if (flag == false)
		{
			// The handler class is chosen per delegate type. Pairing this factory with another
			// type's _Event class would fail to compile at the Call binding, because the method
			// signatures would not match.
			DelegateFactoryWrapper.System_Func_System_Reflection_Assembly_string_bool_System_Type_Event handler = new DelegateFactoryWrapper.System_Func_System_Reflection_Assembly_string_bool_System_Type_Event(func);
			 System.Func<System.Reflection.Assembly, System.String, System.Boolean, System.Type> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Func_System_Reflection_Assembly_string_bool_System_Type_Event handler = new DelegateFactoryWrapper.System_Func_System_Reflection_Assembly_string_bool_System_Type_Event(func, self);
			 System.Func<System.Reflection.Assembly, System.String, System.Boolean, System.Type> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Func_System_Reflection_Assembly_string_bool_System_Type(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<System.Reflection.Assembly, System.String, System.Boolean, System.Type>), L, pos);
	}
	void Push_System_Func_System_Reflection_Assembly_string_bool_System_Type(IntPtr L, System.Func<System.Reflection.Assembly, System.String, System.Boolean, System.Type> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// InputField.OnValidateInput receives the text, an int position and the typed char and returns
	/// a char. With func null, the stub returns '\0' for every input, so ("ab", 2, 'c') gives '\0'
	/// rather than 'c'.
	/// </summary>
	public UnityEngine.UI.InputField.OnValidateInput UnityEngine_UI_InputField_OnValidateInput(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.String param0,System.Int32 param1,System.Char param2)
			{
				// '\0' is default(char), the same zero-value choice the other stubs make for their
				// return types.
				return '\0';
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_UI_InputField_OnValidateInput_Event handler = new DelegateFactoryWrapper.UnityEngine_UI_InputField_OnValidateInput_Event(func);
			 UnityEngine.UI.InputField.OnValidateInput result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_UI_InputField_OnValidateInput_Event handler = new DelegateFactoryWrapper.UnityEngine_UI_InputField_OnValidateInput_Event(func, self);
			 UnityEngine.UI.InputField.OnValidateInput result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Nested delegate types are named through their enclosing class in typeof, here
	/// InputField.OnValidateInput.
	/// </summary>
	bool Check_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.UI.InputField.OnValidateInput), L, pos);
	}
	void Push_UnityEngine_UI_InputField_OnValidateInput(IntPtr L, UnityEngine.UI.InputField.OnValidateInput o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// UnityAction&lt;string&gt; factory. The stub accepts any string, null or empty included, and
	/// does nothing. A non-null func is bound through Call or CallWithSelf by flag.
	/// </summary>
	public UnityEngine.Events.UnityAction<System.String> UnityEngine_Events_UnityAction_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(string param0)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_string_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_string_Event(func);
			 UnityEngine.Events.UnityAction<System.String> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_string_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_string_Event(func, self);
			 UnityEngine.Events.UnityAction<System.String> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_UnityEngine_Events_UnityAction_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<System.String>), L, pos);
	}
	void Push_UnityEngine_Events_UnityAction_string(IntPtr L, UnityEngine.Events.UnityAction<System.String> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Func&lt;ILayoutElement, float&gt; maps a layout element to a number. The null-func stub
	/// returns 0f for any element, including null, so every element reads as zero through it.
	/// </summary>
	public System.Func<UnityEngine.UI.ILayoutElement, System.Single> System_Func_UnityEngine_UI_ILayoutElement_float(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(UnityEngine.UI.ILayoutElement param0)
			{
				// 0f is default(float).
				return 0f;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Func_UnityEngine_UI_ILayoutElement_float_Event handler = new DelegateFactoryWrapper.System_Func_UnityEngine_UI_ILayoutElement_float_Event(func);
			 System.Func<UnityEngine.UI.ILayoutElement, System.Single> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Func_UnityEngine_UI_ILayoutElement_float_Event handler = new DelegateFactoryWrapper.System_Func_UnityEngine_UI_ILayoutElement_float_Event(func, self);
			 System.Func<UnityEngine.UI.ILayoutElement, System.Single> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Func_UnityEngine_UI_ILayoutElement_float(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<UnityEngine.UI.ILayoutElement, System.Single>), L, pos);
	}
	void Push_System_Func_UnityEngine_UI_ILayoutElement_float(IntPtr L, System.Func<UnityEngine.UI.ILayoutElement, System.Single> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// UnityAction&lt;float&gt; factory. It follows the same three-way choice: stub on null func,
	/// Call when flag is false, CallWithSelf when flag is true.
	/// </summary>
	public UnityEngine.Events.UnityAction<System.Single> UnityEngine_Events_UnityAction_float(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(float param0)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_float_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_float_Event(func);
			 UnityEngine.Events.UnityAction<System.Single> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_float_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_float_Event(func, self);
			 UnityEngine.Events.UnityAction<System.Single> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_UnityEngine_Events_UnityAction_float(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<System.Single>), L, pos);
	}
	void Push_UnityEngine_Events_UnityAction_float(IntPtr L, UnityEngine.Events.UnityAction<System.Single> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// UnityAction&lt;Vector2&gt; factory. Vector2 is a struct, so each invocation receives its own
	/// copy of the value, and the stub ignores it.
	/// </summary>
	public UnityEngine.Events.UnityAction<UnityEngine.Vector2> UnityEngine_Events_UnityAction_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(UnityEngine.Vector2 param0)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event(func);
			 UnityEngine.Events.UnityAction<UnityEngine.Vector2> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event handler = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event(func, self);
			 UnityEngine.Events.UnityAction<UnityEngine.Vector2> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L, int pos)
	{
		// typeof of a generic delegate over a struct yields a distinct closed type, so
		// UnityAction<Vector2> is checked separately from UnityAction<float>.
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.Vector2>), L, pos);
	}
	void Push_UnityEngine_Events_UnityAction_UnityEngine_Vector2(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.Vector2> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Predicate&lt;string&gt; factory. The stub returns false for every string, so
	/// List&lt;string&gt;.Find with it returns null and FindIndex returns -1.
	/// </summary>
	public System.Predicate<System.String> System_Predicate_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(string param0)
			{
				return false;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Predicate_string_Event handler = new DelegateFactoryWrapper.System_Predicate_string_Event(func);
			 System.Predicate<System.String> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Predicate_string_Event handler = new DelegateFactoryWrapper.System_Predicate_string_Event(func, self);
			 System.Predicate<System.String> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Predicate_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<System.String>), L, pos);
	}
	void Push_System_Predicate_string(IntPtr L, System.Predicate<System.String> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Comparison&lt;string&gt; factory. The stub returns 0 for every pair, so a sort using it
	/// treats all strings as equal. List.Sort is not stable, so the order after such a sort need
	/// not match the input order.
	/// </summary>
	public System.Comparison<System.String> System_Comparison_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.String param0,System.String param1)
			{
				return 0;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Comparison_string_Event handler = new DelegateFactoryWrapper.System_Comparison_string_Event(func);
			 System.Comparison<System.String> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Comparison_string_Event handler = new DelegateFactoryWrapper.System_Comparison_string_Event(func, self);
			 System.Comparison<System.String> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Comparison_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<System.String>), L, pos);
	}
	void Push_System_Comparison_string(IntPtr L, System.Comparison<System.String> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Predicate&lt;object&gt; factory. Its stub rejects any object, null included, so RemoveAll
	/// with it removes nothing and returns 0.
	/// </summary>
	public System.Predicate<System.Object> System_Predicate_object(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.Object param0)
			{
				return false;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Predicate_object_Event handler = new DelegateFactoryWrapper.System_Predicate_object_Event(func);
			 System.Predicate<System.Object> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Predicate_object_Event handler = new DelegateFactoryWrapper.System_Predicate_object_Event(func, self);
			 System.Predicate<System.Object> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Predicate_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<System.Object>), L, pos);
	}
	void Push_System_Predicate_object(IntPtr L, System.Predicate<System.Object> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Action&lt;object&gt; factory. The null-func stub discards its argument, which makes invoking
	/// the result a no-op.
	/// </summary>
	public System.Action<System.Object> System_Action_object(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.Object param0)
			{
				return;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Action_object_Event handler = new DelegateFactoryWrapper.System_Action_object_Event(func);
			 System.Action<System.Object> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Action_object_Event handler = new DelegateFactoryWrapper.System_Action_object_Event(func, self);
			 System.Action<System.Object> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Action_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<System.Object>), L, pos);
	}
	void Push_System_Action_object(IntPtr L, System.Action<System.Object> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Comparison&lt;object&gt; factory. Like the string version, the stub reports every pair as
	/// equal by returning 0.
	/// </summary>
	public System.Comparison<System.Object> System_Comparison_object(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(System.Object param0,System.Object param1)
			{
				return 0;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Comparison_object_Event handler = new DelegateFactoryWrapper.System_Comparison_object_Event(func);
			 System.Comparison<System.Object> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Comparison_object_Event handler = new DelegateFactoryWrapper.System_Comparison_object_Event(func, self);
			 System.Comparison<System.Object> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	bool Check_System_Comparison_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<System.Object>), L, pos);
	}
	void Push_System_Comparison_object(IntPtr L, System.Comparison<System.Object> o)
	{
		ToLua.Push(L, o as System.Delegate);
	}
	/// <summary>
	/// Predicate&lt;UILineInfo&gt; factory. UILineInfo is a struct, so the stub and the handler
	/// each receive a copy. The stub returns false, so Exists on a List&lt;UILineInfo&gt; with it
	/// yields false.
	/// </summary>
	public System.Predicate<UnityEngine.UILineInfo> System_Predicate_UnityEngine_UILineInfo(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate(UnityEngine.UILineInfo param0)
			{
				return false;
			};
		}

		if (flag == false)
		{
			DelegateFactoryWrapper.System_Predicate_UnityEngine_UILineInfo_Event handler = new DelegateFactoryWrapper.System_Predicate_UnityEngine_UILineInfo_Event(func);
			 System.Predicate<UnityEngine.UILineInfo> result = handler.Call;
			handler.method = result.Method;
			return result;
		}
		else
		{
			DelegateFactoryWrapper.System_Predicate_UnityEngine_UILineInfo_Event handler = new DelegateFactoryWrapper.System_Predicate_UnityEngine_UILineInfo_Event(func, self);
			 System.Predicate<UnityEngine.UILineInfo> result = handler.CallWithSelf;
			handler.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Checks against Predicate&lt;UILineInfo&gt; by passing that closed type, L and pos to
	/// TypeChecker.CheckDelegateType.
	/// </summary>
	bool Check_System_Predicate_UnityEngine_UILineInfo(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<UnityEngine.UILineInfo>), L, pos);
	}
}

/*
 * Adapts Lua functions to the delegate signatures the program uses. Each nested class holds a
 * LuaFunction and, optionally, a LuaTable. Its Call and CallWithSelf methods take exactly the
 * parameters of one delegate type, so a real delegate of that type can be bound to either method.
 * Void methods go through func.Call, and methods with a result go through func.Invoke, whose last
 * type argument is the result type. The holders share no state with each other: each reaches its
 * function and table only through the func and self members it inherits from LuaDelegate. The
 * static dict and factory are the only state shared at class level, and none of the nested classes
 * touches them.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// What the factories of DelegateFactoryWrapper hand out: the table Register fills (delegate type to
/// creator), the instance whose creators it registers, and one LuaDelegate holder per delegate type.
/// A holder's Call runs the Lua function with the delegate's arguments; CallWithSelf passes the self
/// table first, as a method call on it. A value the delegate returns is read from the function's
/// first result.
/// </summary>
public partial class DelegateFactoryWrapper
{
	/// <summary>
	/// Static, so one table serves the whole process and every DelegateFactoryWrapper instance, and
	/// it starts empty when the class initializes. Keys compare Type objects by equality, so closed
	/// generics such as Action&lt;int&gt; and Action&lt;uint&gt; are separate keys. Dictionary.Add
	/// throws ArgumentException on a second entry for the same Type, while assigning through the
	/// indexer replaces the earlier creator, so the way entries are added decides what a repeated
	/// registration does.
	/// </summary>
	public static Dictionary<Type, DelegateCreate> dict = new Dictionary<Type, DelegateCreate>();
	/// <summary>
	/// Private and static: created once during type initialization and reachable only from code
	/// inside DelegateFactoryWrapper, including its other partial parts. Static initializers in one
	/// part run in the order written, so dict already exists when this object is constructed.
	/// </summary>
	static DelegateFactoryWrapper factory = new DelegateFactoryWrapper();

	/// <summary>
	/// Holder for a parameterless void delegate. Call passes no values to Lua, and CallWithSelf
	/// passes only the table.
	/// </summary>
	public class System_Action_Event : LuaDelegate
	{
		/// <summary>
		/// Gives the base no table. Call needs nothing more, but CallWithSelf reads self, which
		/// only the two-argument constructor hands to the base.
		/// </summary>
		public System_Action_Event(LuaFunction func) : base(func) { }
		/// <summary>
		/// Passes both references to the base. The table then becomes the first Lua argument of
		/// every CallWithSelf made on this holder.
		/// </summary>
		public System_Action_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		/// <summary>
		/// The non-generic Call has no type arguments, so zero values go to Lua and any value the
		/// function returns is ignored.
		/// </summary>
		public void Call() { func.Call(); }
		/// <summary>
		/// Call&lt;LuaTable&gt; sends exactly one value, the table. This matches a Lua function
		/// written with a colon and no further parameters, which receives the table as its implicit
		/// self.
		/// </summary>
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// Same zero-argument void layout as System_Action_Event, in its own class. Delegate types with
	/// equal signatures are not convertible to each other in .NET, so a UnityAction must be created
	/// over a method of matching shape directly.
	/// </summary>
	public class UnityEngine_Events_UnityAction_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call() { func.Call(); }
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// One int in, bool out. Call(5) hands 5 to Lua and returns the Lua value converted to bool,
	/// the last type argument of Invoke&lt;int, bool&gt;.
	/// </summary>
	public class System_Predicate_int_Event : LuaDelegate
	{
		public System_Predicate_int_Event(LuaFunction func) : base(func) { }
		public System_Predicate_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(int param0) { return func.Invoke<int, bool>(param0); }
		/// <summary>
		/// The type list gains LuaTable at the front. Invoke&lt;LuaTable, int, bool&gt; means two
		/// inputs, self then param0, plus a bool result.
		/// </summary>
		public bool CallWithSelf(int param0) { return func.Invoke<LuaTable, int, bool>(self, param0); }
	}

	/// <summary>
	/// Void counterpart of the predicate above. Call&lt;int&gt; forwards the int and reads nothing
	/// back.
	/// </summary>
	public class System_Action_int_Event : LuaDelegate
	{
		public System_Action_int_Event(LuaFunction func) : base(func) { }
		public System_Action_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0) { func.Call<int>(param0); }
		public void CallWithSelf(int param0) { func.Call<LuaTable, int>(self, param0); }
	}

	/// <summary>
	/// When this holder backs a Comparison&lt;int&gt;, the sign of the returned int sets the order.
	/// Negative puts param0 first, zero marks a tie, and positive puts param1 first, so the Lua
	/// function must give consistent signs for a sort to be stable and correct.
	/// </summary>
	public class System_Comparison_int_Event : LuaDelegate
	{
		public System_Comparison_int_Event(LuaFunction func) : base(func) { }
		public System_Comparison_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		/// <summary>
		/// In Invoke&lt;int, int, int&gt;, the first two type arguments are inputs and the third is
		/// the result. For example, Call(3, 8) sends 3 then 8 and returns the Lua int, such as -1
		/// to place 3 first.
		/// </summary>
		public int Call(int param0, int param1) { return func.Invoke<int, int, int>(param0, param1); }
		/// <summary>
		/// Four type arguments here: LuaTable, int and int are inputs and the last int is the
		/// result, so Lua receives three values.
		/// </summary>
		public int CallWithSelf(int param0, int param1) { return func.Invoke<LuaTable, int, int, int>(self, param0, param1); }
	}

	/// <summary>
	/// One int in, one int out. The result type sits last, so Invoke&lt;int, int&gt; reads as input
	/// then output, and Call(4) returns whatever int Lua produces for 4.
	/// </summary>
	public class System_Func_int_int_Event : LuaDelegate
	{
		public System_Func_int_int_Event(LuaFunction func) : base(func) { }
		public System_Func_int_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call(int param0) { return func.Invoke<int, int>(param0); }
		public int CallWithSelf(int param0) { return func.Invoke<LuaTable, int, int>(self, param0); }
	}

	/// <summary>
	/// Takes a LoopListView and an int and returns a LoopListViewItem. The Lua value is read as
	/// LoopListViewItem because that type fills the last slot of Invoke&lt;LoopListView, int,
	/// LoopListViewItem&gt;.
	/// </summary>
	public class System_Func_LoopListView_int_LoopListViewItem_Event : LuaDelegate
	{
		public System_Func_LoopListView_int_LoopListViewItem_Event(LuaFunction func) : base(func) { }
		public System_Func_LoopListView_int_LoopListViewItem_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		/// <summary>
		/// Argument order reaches Lua unchanged: the LoopListView is the first Lua parameter and
		/// the int the second.
		/// </summary>
		public LoopListViewItem Call(LoopListView param0, int param1) { return func.Invoke<LoopListView, int, LoopListViewItem>(param0, param1); }
		/// <summary>
		/// With self in front, the LoopListView moves to the second Lua parameter and the int to
		/// the third.
		/// </summary>
		public LoopListViewItem CallWithSelf(LoopListView param0, int param1) { return func.Invoke<LuaTable, LoopListView, int, LoopListViewItem>(self, param0, param1); }
	}

	/// <summary>
	/// Void two-argument form. The LoopListView goes first and the LoopListViewItem second, and
	/// nothing is read back.
	/// </summary>
	public class System_Action_LoopListView_LoopListViewItem_Event : LuaDelegate
	{
		public System_Action_LoopListView_LoopListViewItem_Event(LuaFunction func) : base(func) { }
		public System_Action_LoopListView_LoopListViewItem_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(LoopListView param0, LoopListViewItem param1) { func.Call<LoopListView, LoopListViewItem>(param0, param1); }
		public void CallWithSelf(LoopListView param0, LoopListViewItem param1) { func.Call<LuaTable, LoopListView, LoopListViewItem>(self, param0, param1); }
	}

	/// <summary>
	/// Forwards a single PointerEventData object to Lua, with no result.
	/// </summary>
	public class System_Action_UnityEngine_EventSystems_PointerEventData_Event : LuaDelegate
	{
		public System_Action_UnityEngine_EventSystems_PointerEventData_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_EventSystems_PointerEventData_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.PointerEventData param0) { func.Call<UnityEngine.EventSystems.PointerEventData>(param0); }
		public void CallWithSelf(UnityEngine.EventSystems.PointerEventData param0) { func.Call<LuaTable, UnityEngine.EventSystems.PointerEventData>(self, param0); }
	}

	/// <summary>
	/// Zero-argument void shape again, in a separate class so a DG.Tweening TweenCallback can be
	/// bound to its methods.
	/// </summary>
	public class DG_Tweening_TweenCallback_Event : LuaDelegate
	{
		public DG_Tweening_TweenCallback_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_TweenCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call() { func.Call(); }
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// Getter shape: no input and one float result, so Invoke&lt;float&gt; lists only the result
	/// type. CallWithSelf adds the table as the single input.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_float_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_float_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		/// <summary>
		/// Invoke&lt;float&gt;() sends nothing and returns the Lua value read as float.
		/// </summary>
		public float Call() { return func.Invoke<float>(); }
		public float CallWithSelf() { return func.Invoke<LuaTable, float>(self); }
	}

	/// <summary>
	/// Mirror of the float getter: one float goes in and no result is read.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_float_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_float_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		/// <summary>
		/// Call&lt;float&gt; has one type argument and no result slot, which is what separates a
		/// setter from a getter in this pattern.
		/// </summary>
		public void Call(float param0) { func.Call<float>(param0); }
		public void CallWithSelf(float param0) { func.Call<LuaTable, float>(self, param0); }
	}

	/// <summary>
	/// Double getter. Like the float one, but the result slot of Invoke&lt;double&gt; is double, so
	/// the full double precision of the Lua value is kept when it converts.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_double_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_double_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public double Call() { return func.Invoke<double>(); }
		public double CallWithSelf() { return func.Invoke<LuaTable, double>(self); }
	}

	/// <summary>
	/// Double setter: forwards one double and reads nothing back.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_double_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_double_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(double param0) { func.Call<double>(param0); }
		public void CallWithSelf(double param0) { func.Call<LuaTable, double>(self, param0); }
	}

	/// <summary>
	/// Int getter: Invoke&lt;int&gt;() with an empty input list. CallWithSelf sends only self and
	/// still reads the result as int.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_int_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call() { return func.Invoke<int>(); }
		public int CallWithSelf() { return func.Invoke<LuaTable, int>(self); }
	}

	/// <summary>
	/// Int setter. Its body matches System_Action_int_Event; only the class, and so the delegate
	/// type built over it, differs.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_int_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0) { func.Call<int>(param0); }
		public void CallWithSelf(int param0) { func.Call<LuaTable, int>(self, param0); }
	}

	/// <summary>
	/// Getter whose result slot is uint. The declared return type and Invoke's last type argument
	/// must stay equal for the method to compile, so changing one means changing both.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_uint_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_uint_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public uint Call() { return func.Invoke<uint>(); }
		public uint CallWithSelf() { return func.Invoke<LuaTable, uint>(self); }
	}

	/// <summary>
	/// Uint setter: one unsigned value forwarded, no result.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_uint_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_uint_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(uint param0) { func.Call<uint>(param0); }
		public void CallWithSelf(uint param0) { func.Call<LuaTable, uint>(self, param0); }
	}

	/// <summary>
	/// Long getter: the 64-bit result is read through Invoke&lt;long&gt;.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_long_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_long_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public long Call() { return func.Invoke<long>(); }
		public long CallWithSelf() { return func.Invoke<LuaTable, long>(self); }
	}

	/// <summary>
	/// Long setter: one 64-bit value forwarded as the only Lua argument, or the second when self is
	/// present.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_long_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_long_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(long param0) { func.Call<long>(param0); }
		public void CallWithSelf(long param0) { func.Call<LuaTable, long>(self, param0); }
	}

	/// <summary>
	/// Ulong getter: same pattern with an unsigned 64-bit result type.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_ulong_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_ulong_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public ulong Call() { return func.Invoke<ulong>(); }
		public ulong CallWithSelf() { return func.Invoke<LuaTable, ulong>(self); }
	}

	/// <summary>
	/// Ulong setter: one unsigned 64-bit value forwarded, nothing read back.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_ulong_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_ulong_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(ulong param0) { func.Call<ulong>(param0); }
		public void CallWithSelf(ulong param0) { func.Call<LuaTable, ulong>(self, param0); }
	}

	/// <summary>
	/// String getter: no input, and the Lua result is read as string.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_string_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public string Call() { return func.Invoke<string>(); }
		public string CallWithSelf() { return func.Invoke<LuaTable, string>(self); }
	}

	/// <summary>
	/// String setter: passes the string reference as the single argument.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_string_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(string param0) { func.Call<string>(param0); }
		public void CallWithSelf(string param0) { func.Call<LuaTable, string>(self, param0); }
	}

	/// <summary>
	/// Vector2 getter. Vector2 is a struct, so the value returned by Call is the caller's own copy.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Vector2 Call() { return func.Invoke<UnityEngine.Vector2>(); }
		public UnityEngine.Vector2 CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.Vector2>(self); }
	}

	/// <summary>
	/// Vector2 setter: the struct is passed by value, so param0 is already a copy when it reaches
	/// this method.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector2 param0) { func.Call<UnityEngine.Vector2>(param0); }
		public void CallWithSelf(UnityEngine.Vector2 param0) { func.Call<LuaTable, UnityEngine.Vector2>(self, param0); }
	}

	/// <summary>
	/// Vector3 getter: Invoke&lt;UnityEngine.Vector3&gt; reads the Lua result as a Vector3 struct.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Vector3 Call() { return func.Invoke<UnityEngine.Vector3>(); }
		public UnityEngine.Vector3 CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.Vector3>(self); }
	}

	/// <summary>
	/// Vector3 setter: one struct argument and no result.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector3 param0) { func.Call<UnityEngine.Vector3>(param0); }
		public void CallWithSelf(UnityEngine.Vector3 param0) { func.Call<LuaTable, UnityEngine.Vector3>(self, param0); }
	}

	/// <summary>
	/// Vector4 getter: same struct-returning pattern as the Vector2 and Vector3 getters.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Vector4 Call() { return func.Invoke<UnityEngine.Vector4>(); }
		public UnityEngine.Vector4 CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.Vector4>(self); }
	}

	/// <summary>
	/// Vector4 setter: forwards the Vector4 copy it was given.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector4 param0) { func.Call<UnityEngine.Vector4>(param0); }
		public void CallWithSelf(UnityEngine.Vector4 param0) { func.Call<LuaTable, UnityEngine.Vector4>(self, param0); }
	}

	/// <summary>
	/// Quaternion getter: the result is read as a UnityEngine.Quaternion struct.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Quaternion Call() { return func.Invoke<UnityEngine.Quaternion>(); }
		public UnityEngine.Quaternion CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.Quaternion>(self); }
	}

	/// <summary>
	/// Quaternion setter: one Quaternion passed to Lua, nothing read back.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Quaternion param0) { func.Call<UnityEngine.Quaternion>(param0); }
		public void CallWithSelf(UnityEngine.Quaternion param0) { func.Call<LuaTable, UnityEngine.Quaternion>(self, param0); }
	}

	/// <summary>
	/// Color getter: no input, with a UnityEngine.Color struct result.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_Color_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Color Call() { return func.Invoke<UnityEngine.Color>(); }
		public UnityEngine.Color CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.Color>(self); }
	}

	/// <summary>
	/// Color setter: forwards the Color value.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_Color_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Color param0) { func.Call<UnityEngine.Color>(param0); }
		public void CallWithSelf(UnityEngine.Color param0) { func.Call<LuaTable, UnityEngine.Color>(self, param0); }
	}

	/// <summary>
	/// Rect getter: the result is read as a UnityEngine.Rect struct.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Rect Call() { return func.Invoke<UnityEngine.Rect>(); }
		public UnityEngine.Rect CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.Rect>(self); }
	}

	/// <summary>
	/// Rect setter: one Rect argument and no result.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Rect param0) { func.Call<UnityEngine.Rect>(param0); }
		public void CallWithSelf(UnityEngine.Rect param0) { func.Call<LuaTable, UnityEngine.Rect>(self, param0); }
	}

	/// <summary>
	/// RectOffset getter. RectOffset is a class, so Call returns a reference rather than a copy.
	/// </summary>
	public class DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.RectOffset Call() { return func.Invoke<UnityEngine.RectOffset>(); }
		public UnityEngine.RectOffset CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.RectOffset>(self); }
	}

	/// <summary>
	/// RectOffset setter: forwards the RectOffset reference it receives.
	/// </summary>
	public class DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event : LuaDelegate
	{
		public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.RectOffset param0) { func.Call<UnityEngine.RectOffset>(param0); }
		public void CallWithSelf(UnityEngine.RectOffset param0) { func.Call<LuaTable, UnityEngine.RectOffset>(self, param0); }
	}

	/// <summary>
	/// TweenCallback with one int. Same body as System_Action_int_Event, kept as its own type so
	/// each delegate type has a matching holder.
	/// </summary>
	public class DG_Tweening_TweenCallback_int_Event : LuaDelegate
	{
		public DG_Tweening_TweenCallback_int_Event(LuaFunction func) : base(func) { }
		public DG_Tweening_TweenCallback_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0) { func.Call<int>(param0); }
		public void CallWithSelf(int param0) { func.Call<LuaTable, int>(self, param0); }
	}

	/// <summary>
	/// Receives the Camera that the callback reports: one argument, no result.
	/// </summary>
	public class UnityEngine_Camera_CameraCallback_Event : LuaDelegate
	{
		public UnityEngine_Camera_CameraCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Camera_CameraCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Camera param0) { func.Call<UnityEngine.Camera>(param0); }
		public void CallWithSelf(UnityEngine.Camera param0) { func.Call<LuaTable, UnityEngine.Camera>(self, param0); }
	}

	/// <summary>
	/// Forwards one RectTransform; nothing is read back.
	/// </summary>
	public class UnityEngine_RectTransform_ReapplyDrivenProperties_Event : LuaDelegate
	{
		public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func) : base(func) { }
		public UnityEngine_RectTransform_ReapplyDrivenProperties_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.RectTransform param0) { func.Call<UnityEngine.RectTransform>(param0); }
		public void CallWithSelf(UnityEngine.RectTransform param0) { func.Call<LuaTable, UnityEngine.RectTransform>(self, param0); }
	}

	/// <summary>
	/// A string goes in and a UnityEngine.Object comes out. The Lua value is read as
	/// UnityEngine.Object, the last type argument of Invoke.
	/// </summary>
	public class System_Func_string_UnityEngine_Object_Event : LuaDelegate
	{
		public System_Func_string_UnityEngine_Object_Event(LuaFunction func) : base(func) { }
		public System_Func_string_UnityEngine_Object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Object Call(string param0) { return func.Invoke<string, UnityEngine.Object>(param0); }
		public UnityEngine.Object CallWithSelf(string param0) { return func.Invoke<LuaTable, string, UnityEngine.Object>(self, param0); }
	}

	/// <summary>
	/// Both type arguments of Invoke&lt;string, string&gt; are string, so only position separates
	/// them: the first is the input and the second the result.
	/// </summary>
	public class System_Func_string_string_Event : LuaDelegate
	{
		public System_Func_string_string_Event(LuaFunction func) : base(func) { }
		public System_Func_string_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public string Call(string param0) { return func.Invoke<string, string>(param0); }
		public string CallWithSelf(string param0) { return func.Invoke<LuaTable, string, string>(self, param0); }
	}

	/// <summary>
	/// Parameterless void shape, identical in body to System_Action_Event.
	/// </summary>
	public class UnityEngine_Canvas_WillRenderCanvases_Event : LuaDelegate
	{
		public UnityEngine_Canvas_WillRenderCanvases_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Canvas_WillRenderCanvases_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call() { func.Call(); }
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// Three arguments of types string, bool and string, passed in that order. CallWithSelf shifts
	/// them to the second, third and fourth Lua positions behind the table.
	/// </summary>
	public class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaDelegate
	{
		public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(string param0, bool param1, string param2) { func.Call<string, bool, string>(param0, param1, param2); }
		public void CallWithSelf(string param0, bool param1, string param2) { func.Call<LuaTable, string, bool, string>(self, param0, param1, param2); }
	}

	/// <summary>
	/// Another parameterless void holder: Call sends nothing, and CallWithSelf sends only the
	/// table.
	/// </summary>
	public class UnityEngine_Application_LowMemoryCallback_Event : LuaDelegate
	{
		public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call() { func.Call(); }
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// Forwards two strings and a UnityEngine.LogType in delegate order. The enum is the third Lua
	/// argument, or the fourth after self.
	/// </summary>
	public class UnityEngine_Application_LogCallback_Event : LuaDelegate
	{
		public UnityEngine_Application_LogCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Application_LogCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(string param0, string param1, UnityEngine.LogType param2) { func.Call<string, string, UnityEngine.LogType>(param0, param1, param2); }
		public void CallWithSelf(string param0, string param1, UnityEngine.LogType param2) { func.Call<LuaTable, string, string, UnityEngine.LogType>(self, param0, param1, param2); }
	}

	/// <summary>
	/// One bool in, nothing out.
	/// </summary>
	public class System_Action_bool_Event : LuaDelegate
	{
		public System_Action_bool_Event(LuaFunction func) : base(func) { }
		public System_Action_bool_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(bool param0) { func.Call<bool>(param0); }
		public void CallWithSelf(bool param0) { func.Call<LuaTable, bool>(self, param0); }
	}

	/// <summary>
	/// One string in, nothing out.
	/// </summary>
	public class System_Action_string_Event : LuaDelegate
	{
		public System_Action_string_Event(LuaFunction func) : base(func) { }
		public System_Action_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(string param0) { func.Call<string>(param0); }
		public void CallWithSelf(string param0) { func.Call<LuaTable, string>(self, param0); }
	}

	/// <summary>
	/// No input, bool out. Invoke&lt;bool&gt;() is the whole call, and CallWithSelf turns it into
	/// Invoke&lt;LuaTable, bool&gt;(self).
	/// </summary>
	public class System_Func_bool_Event : LuaDelegate
	{
		public System_Func_bool_Event(LuaFunction func) : base(func) { }
		public System_Func_bool_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call() { return func.Invoke<bool>(); }
		public bool CallWithSelf() { return func.Invoke<LuaTable, bool>(self); }
	}

	/// <summary>
	/// The float[] travels as one argument rather than one Lua value per element, so the Lua
	/// function declares a single parameter for the whole buffer.
	/// </summary>
	public class UnityEngine_AudioClip_PCMReaderCallback_Event : LuaDelegate
	{
		public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(float[] param0) { func.Call<float[]>(param0); }
		public void CallWithSelf(float[] param0) { func.Call<LuaTable, float[]>(self, param0); }
	}

	/// <summary>
	/// One int in, nothing back. Its body equals System_Action_int_Event.
	/// </summary>
	public class UnityEngine_AudioClip_PCMSetPositionCallback_Event : LuaDelegate
	{
		public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0) { func.Call<int>(param0); }
		public void CallWithSelf(int param0) { func.Call<LuaTable, int>(self, param0); }
	}

	/// <summary>
	/// Forwards one UnityEngine.AsyncOperation with no result.
	/// </summary>
	public class System_Action_UnityEngine_AsyncOperation_Event : LuaDelegate
	{
		public System_Action_UnityEngine_AsyncOperation_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_AsyncOperation_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.AsyncOperation param0) { func.Call<UnityEngine.AsyncOperation>(param0); }
		public void CallWithSelf(UnityEngine.AsyncOperation param0) { func.Call<LuaTable, UnityEngine.AsyncOperation>(self, param0); }
	}

	/// <summary>
	/// Two ints in order: Call(1, 2) gives Lua 1 then 2, and CallWithSelf gives self, 1, 2.
	/// </summary>
	public class System_Action_int_int_Event : LuaDelegate
	{
		public System_Action_int_int_Event(LuaFunction func) : base(func) { }
		public System_Action_int_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0, int param1) { func.Call<int, int>(param0, param1); }
		public void CallWithSelf(int param0, int param1) { func.Call<LuaTable, int, int>(self, param0, param1); }
	}

	/// <summary>
	/// An int followed by a string. The order of the Call&lt;int, string&gt; type arguments matches
	/// the parameter order.
	/// </summary>
	public class System_Action_int_string_Event : LuaDelegate
	{
		public System_Action_int_string_Event(LuaFunction func) : base(func) { }
		public System_Action_int_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0, string param1) { func.Call<int, string>(param0, param1); }
		public void CallWithSelf(int param0, string param1) { func.Call<LuaTable, int, string>(self, param0, param1); }
	}

	/// <summary>
	/// CullingGroupEvent is a struct, so param0 is a by-value copy when it is forwarded.
	/// </summary>
	public class UnityEngine_CullingGroup_StateChanged_Event : LuaDelegate
	{
		public UnityEngine_CullingGroup_StateChanged_Event(LuaFunction func) : base(func) { }
		public UnityEngine_CullingGroup_StateChanged_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.CullingGroupEvent param0) { func.Call<UnityEngine.CullingGroupEvent>(param0); }
		public void CallWithSelf(UnityEngine.CullingGroupEvent param0) { func.Call<LuaTable, UnityEngine.CullingGroupEvent>(self, param0); }
	}

	/// <summary>
	/// Parameterless void holder with the same body as System_Action_Event.
	/// </summary>
	public class UnityEngine_Display_DisplaysUpdatedDelegate_Event : LuaDelegate
	{
		public UnityEngine_Display_DisplaysUpdatedDelegate_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Display_DisplaysUpdatedDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call() { func.Call(); }
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// Forwards one UnityEngine.SortingLayer struct, passed by value.
	/// </summary>
	public class UnityEngine_SortingLayer_LayerCallback_Event : LuaDelegate
	{
		public UnityEngine_SortingLayer_LayerCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_SortingLayer_LayerCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.SortingLayer param0) { func.Call<UnityEngine.SortingLayer>(param0); }
		public void CallWithSelf(UnityEngine.SortingLayer param0) { func.Call<LuaTable, UnityEngine.SortingLayer>(self, param0); }
	}

	/// <summary>
	/// One SpriteRenderer reference in, nothing out.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.SpriteRenderer param0) { func.Call<UnityEngine.SpriteRenderer>(param0); }
		public void CallWithSelf(UnityEngine.SpriteRenderer param0) { func.Call<LuaTable, UnityEngine.SpriteRenderer>(self, param0); }
	}

	/// <summary>
	/// Scene first and LoadSceneMode second. The enum is the second Lua argument, or the third when
	/// self is prepended.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.SceneManagement.Scene param0, UnityEngine.SceneManagement.LoadSceneMode param1) { func.Call<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>(param0, param1); }
		public void CallWithSelf(UnityEngine.SceneManagement.Scene param0, UnityEngine.SceneManagement.LoadSceneMode param1) { func.Call<LuaTable, UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>(self, param0, param1); }
	}

	/// <summary>
	/// One Scene struct forwarded, nothing read back.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.SceneManagement.Scene param0) { func.Call<UnityEngine.SceneManagement.Scene>(param0); }
		public void CallWithSelf(UnityEngine.SceneManagement.Scene param0) { func.Call<LuaTable, UnityEngine.SceneManagement.Scene>(self, param0); }
	}

	/// <summary>
	/// Two values of the same Scene type, so only position tells the Lua function which is which:
	/// param0 arrives first.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.SceneManagement.Scene param0, UnityEngine.SceneManagement.Scene param1) { func.Call<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>(param0, param1); }
		public void CallWithSelf(UnityEngine.SceneManagement.Scene param0, UnityEngine.SceneManagement.Scene param1) { func.Call<LuaTable, UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>(self, param0, param1); }
	}

	/// <summary>
	/// One bool in, nothing out. Same body as System_Action_bool_Event.
	/// </summary>
	public class UnityEngine_AudioSettings_AudioConfigurationChangeHandler_Event : LuaDelegate
	{
		public UnityEngine_AudioSettings_AudioConfigurationChangeHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_AudioSettings_AudioConfigurationChangeHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(bool param0) { func.Call<bool>(param0); }
		public void CallWithSelf(bool param0) { func.Call<LuaTable, bool>(self, param0); }
	}

	/// <summary>
	/// Parameterless void holder.
	/// </summary>
	public class UnityEngine_Font_FontTextureRebuildCallback_Event : LuaDelegate
	{
		public UnityEngine_Font_FontTextureRebuildCallback_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Font_FontTextureRebuildCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call() { func.Call(); }
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// Forwards one UnityEngine.Font reference.
	/// </summary>
	public class System_Action_UnityEngine_Font_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Font_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Font_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Font param0) { func.Call<UnityEngine.Font>(param0); }
		public void CallWithSelf(UnityEngine.Font param0) { func.Call<LuaTable, UnityEngine.Font>(self, param0); }
	}

	/// <summary>
	/// Forwards one BaseEventData object with no result.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.BaseEventData param0) { func.Call<UnityEngine.EventSystems.BaseEventData>(param0); }
		public void CallWithSelf(UnityEngine.EventSystems.BaseEventData param0) { func.Call<LuaTable, UnityEngine.EventSystems.BaseEventData>(self, param0); }
	}

	/// <summary>
	/// Handler and event data in that order: the IPointerEnterHandler is the first Lua argument and
	/// the BaseEventData the second. This layout repeats in each EventFunction holder that follows,
	/// with only the handler interface changing.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IPointerEnterHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IPointerEnterHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same two-argument layout as the IPointerEnterHandler holder, with IPointerExitHandler in the
	/// first position.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IPointerExitHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IPointerExitHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IPointerExitHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IPointerDownHandler first and BaseEventData second.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IPointerDownHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IPointerDownHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IPointerUpHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IPointerUpHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IPointerUpHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IPointerClickHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IPointerClickHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IPointerClickHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IInitializePotentialDragHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IInitializePotentialDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IInitializePotentialDragHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IInitializePotentialDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IInitializePotentialDragHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IBeginDragHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IBeginDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IBeginDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IBeginDragHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IDragHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IEndDragHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IEndDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IEndDragHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IEndDragHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IEndDragHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IDropHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IDropHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IDropHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IDropHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IDropHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IScrollHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IScrollHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IScrollHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IScrollHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IScrollHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IUpdateSelectedHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IUpdateSelectedHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IUpdateSelectedHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IUpdateSelectedHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IUpdateSelectedHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with ISelectHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.ISelectHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.ISelectHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.ISelectHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.ISelectHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IDeselectHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IDeselectHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IDeselectHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IDeselectHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IDeselectHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with IMoveHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.IMoveHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.IMoveHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.IMoveHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.IMoveHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with ISubmitHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.ISubmitHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.ISubmitHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.ISubmitHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.ISubmitHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// Same layout, with ICancelHandler first.
	/// </summary>
	public class UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler_Event : LuaDelegate
	{
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler_Event(LuaFunction func) : base(func) { }
		public UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.ICancelHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<UnityEngine.EventSystems.ICancelHandler, UnityEngine.EventSystems.BaseEventData>(param0, param1); }
		public void CallWithSelf(UnityEngine.EventSystems.ICancelHandler param0, UnityEngine.EventSystems.BaseEventData param1) { func.Call<LuaTable, UnityEngine.EventSystems.ICancelHandler, UnityEngine.EventSystems.BaseEventData>(self, param0, param1); }
	}

	/// <summary>
	/// One int in, nothing out, as a UnityAction&lt;int&gt;.
	/// </summary>
	public class UnityEngine_Events_UnityAction_int_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_int_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0) { func.Call<int>(param0); }
		public void CallWithSelf(int param0) { func.Call<LuaTable, int>(self, param0); }
	}

	/// <summary>
	/// One bool in, nothing out, as a UnityAction&lt;bool&gt;.
	/// </summary>
	public class UnityEngine_Events_UnityAction_bool_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_bool_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_bool_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(bool param0) { func.Call<bool>(param0); }
		public void CallWithSelf(bool param0) { func.Call<LuaTable, bool>(self, param0); }
	}

	/// <summary>
	/// A MemberInfo and an object go in, and a bool comes out. The second argument is typed object,
	/// so whatever runtime value the caller passed is what Lua receives.
	/// </summary>
	public class System_Reflection_MemberFilter_Event : LuaDelegate
	{
		public System_Reflection_MemberFilter_Event(LuaFunction func) : base(func) { }
		public System_Reflection_MemberFilter_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(System.Reflection.MemberInfo param0, object param1) { return func.Invoke<System.Reflection.MemberInfo, object, bool>(param0, param1); }
		public bool CallWithSelf(System.Reflection.MemberInfo param0, object param1) { return func.Invoke<LuaTable, System.Reflection.MemberInfo, object, bool>(self, param0, param1); }
	}

	/// <summary>
	/// A Type and an object go in, and a bool comes out. Same layout as the MemberFilter holder,
	/// with System.Type first.
	/// </summary>
	public class System_Reflection_TypeFilter_Event : LuaDelegate
	{
		public System_Reflection_TypeFilter_Event(LuaFunction func) : base(func) { }
		public System_Reflection_TypeFilter_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(System.Type param0, object param1) { return func.Invoke<System.Type, object, bool>(param0, param1); }
		public bool CallWithSelf(System.Type param0, object param1) { return func.Invoke<LuaTable, System.Type, object, bool>(self, param0, param1); }
	}

	/// <summary>
	/// An AssemblyName goes in and an Assembly is read back, the last type argument of Invoke.
	/// </summary>
	public class System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly_Event : LuaDelegate
	{
		public System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly_Event(LuaFunction func) : base(func) { }
		public System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public System.Reflection.Assembly Call(System.Reflection.AssemblyName param0) { return func.Invoke<System.Reflection.AssemblyName, System.Reflection.Assembly>(param0); }
		public System.Reflection.Assembly CallWithSelf(System.Reflection.AssemblyName param0) { return func.Invoke<LuaTable, System.Reflection.AssemblyName, System.Reflection.Assembly>(self, param0); }
	}

	/// <summary>
	/// Three inputs (Assembly, string, bool) and a Type result. With self, Invoke takes five type
	/// arguments: four inputs followed by the Type result.
	/// </summary>
	public class System_Func_System_Reflection_Assembly_string_bool_System_Type_Event : LuaDelegate
	{
		public System_Func_System_Reflection_Assembly_string_bool_System_Type_Event(LuaFunction func) : base(func) { }
		public System_Func_System_Reflection_Assembly_string_bool_System_Type_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public System.Type Call(System.Reflection.Assembly param0, string param1, bool param2) { return func.Invoke<System.Reflection.Assembly, string, bool, System.Type>(param0, param1, param2); }
		public System.Type CallWithSelf(System.Reflection.Assembly param0, string param1, bool param2) { return func.Invoke<LuaTable, System.Reflection.Assembly, string, bool, System.Type>(self, param0, param1, param2); }
	}

	/// <summary>
	/// A string, an int and a char go in, and a char comes back. Invoke&lt;string, int, char,
	/// char&gt; has two char slots: the third is an input and the fourth the result.
	/// </summary>
	public class UnityEngine_UI_InputField_OnValidateInput_Event : LuaDelegate
	{
		public UnityEngine_UI_InputField_OnValidateInput_Event(LuaFunction func) : base(func) { }
		public UnityEngine_UI_InputField_OnValidateInput_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public char Call(string param0, int param1, char param2) { return func.Invoke<string, int, char, char>(param0, param1, param2); }
		public char CallWithSelf(string param0, int param1, char param2) { return func.Invoke<LuaTable, string, int, char, char>(self, param0, param1, param2); }
	}

	/// <summary>
	/// One string in, nothing out, as a UnityAction&lt;string&gt;.
	/// </summary>
	public class UnityEngine_Events_UnityAction_string_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_string_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(string param0) { func.Call<string>(param0); }
		public void CallWithSelf(string param0) { func.Call<LuaTable, string>(self, param0); }
	}

	/// <summary>
	/// An ILayoutElement goes in and a float is read back.
	/// </summary>
	public class System_Func_UnityEngine_UI_ILayoutElement_float_Event : LuaDelegate
	{
		public System_Func_UnityEngine_UI_ILayoutElement_float_Event(LuaFunction func) : base(func) { }
		public System_Func_UnityEngine_UI_ILayoutElement_float_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public float Call(UnityEngine.UI.ILayoutElement param0) { return func.Invoke<UnityEngine.UI.ILayoutElement, float>(param0); }
		public float CallWithSelf(UnityEngine.UI.ILayoutElement param0) { return func.Invoke<LuaTable, UnityEngine.UI.ILayoutElement, float>(self, param0); }
	}

	/// <summary>
	/// One float in, nothing out.
	/// </summary>
	public class UnityEngine_Events_UnityAction_float_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_float_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_float_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(float param0) { func.Call<float>(param0); }
		public void CallWithSelf(float param0) { func.Call<LuaTable, float>(self, param0); }
	}

	/// <summary>
	/// One Vector2 struct in, passed by value, nothing out.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector2 param0) { func.Call<UnityEngine.Vector2>(param0); }
		public void CallWithSelf(UnityEngine.Vector2 param0) { func.Call<LuaTable, UnityEngine.Vector2>(self, param0); }
	}

	/// <summary>
	/// One string in, bool out.
	/// </summary>
	public class System_Predicate_string_Event : LuaDelegate
	{
		public System_Predicate_string_Event(LuaFunction func) : base(func) { }
		public System_Predicate_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(string param0) { return func.Invoke<string, bool>(param0); }
		public bool CallWithSelf(string param0) { return func.Invoke<LuaTable, string, bool>(self, param0); }
	}

	/// <summary>
	/// Two strings in, int out, read by sign when used as a comparison. For example, Lua returning
	/// 0 for two equal strings leaves them as ties.
	/// </summary>
	public class System_Comparison_string_Event : LuaDelegate
	{
		public System_Comparison_string_Event(LuaFunction func) : base(func) { }
		public System_Comparison_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call(string param0, string param1) { return func.Invoke<string, string, int>(param0, param1); }
		public int CallWithSelf(string param0, string param1) { return func.Invoke<LuaTable, string, string, int>(self, param0, param1); }
	}

	/// <summary>
	/// One object in, bool out; the argument keeps whatever runtime type the caller supplied.
	/// </summary>
	public class System_Predicate_object_Event : LuaDelegate
	{
		public System_Predicate_object_Event(LuaFunction func) : base(func) { }
		public System_Predicate_object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(object param0) { return func.Invoke<object, bool>(param0); }
		public bool CallWithSelf(object param0) { return func.Invoke<LuaTable, object, bool>(self, param0); }
	}

	/// <summary>
	/// One object in, nothing out.
	/// </summary>
	public class System_Action_object_Event : LuaDelegate
	{
		public System_Action_object_Event(LuaFunction func) : base(func) { }
		public System_Action_object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(object param0) { func.Call<object>(param0); }
		public void CallWithSelf(object param0) { func.Call<LuaTable, object>(self, param0); }
	}

	/// <summary>
	/// Two objects in, int out. Invoke&lt;object, object, int&gt; takes two inputs and the int
	/// result.
	/// </summary>
	public class System_Comparison_object_Event : LuaDelegate
	{
		public System_Comparison_object_Event(LuaFunction func) : base(func) { }
		public System_Comparison_object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call(object param0, object param1) { return func.Invoke<object, object, int>(param0, param1); }
		public int CallWithSelf(object param0, object param1) { return func.Invoke<LuaTable, object, object, int>(self, param0, param1); }
	}

	/// <summary>
	/// UILineInfo is a struct, so the value tested by the Lua predicate is a copy of the caller's
	/// element.
	/// </summary>
	public class System_Predicate_UnityEngine_UILineInfo_Event : LuaDelegate
	{
		public System_Predicate_UnityEngine_UILineInfo_Event(LuaFunction func) : base(func) { }
		public System_Predicate_UnityEngine_UILineInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(UnityEngine.UILineInfo param0) { return func.Invoke<UnityEngine.UILineInfo, bool>(param0); }
		public bool CallWithSelf(UnityEngine.UILineInfo param0) { return func.Invoke<LuaTable, UnityEngine.UILineInfo, bool>(self, param0); }
	}

	/// <summary>
	/// One UILineInfo copy forwarded, nothing read back.
	/// </summary>
	public class System_Action_UnityEngine_UILineInfo_Event : LuaDelegate
	{
		public System_Action_UnityEngine_UILineInfo_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_UILineInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.UILineInfo param0) { func.Call<UnityEngine.UILineInfo>(param0); }
		public void CallWithSelf(UnityEngine.UILineInfo param0) { func.Call<LuaTable, UnityEngine.UILineInfo>(self, param0); }
	}

	/// <summary>
	/// Two UILineInfo values in, int out, ordered by the sign of the result.
	/// </summary>
	public class System_Comparison_UnityEngine_UILineInfo_Event : LuaDelegate
	{
		public System_Comparison_UnityEngine_UILineInfo_Event(LuaFunction func) : base(func) { }
		public System_Comparison_UnityEngine_UILineInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call(UnityEngine.UILineInfo param0, UnityEngine.UILineInfo param1) { return func.Invoke<UnityEngine.UILineInfo, UnityEngine.UILineInfo, int>(param0, param1); }
		public int CallWithSelf(UnityEngine.UILineInfo param0, UnityEngine.UILineInfo param1) { return func.Invoke<LuaTable, UnityEngine.UILineInfo, UnityEngine.UILineInfo, int>(self, param0, param1); }
	}

	/// <summary>
	/// Predicate over a UICharInfo struct copy: one input, bool out.
	/// </summary>
	public class System_Predicate_UnityEngine_UICharInfo_Event : LuaDelegate
	{
		public System_Predicate_UnityEngine_UICharInfo_Event(LuaFunction func) : base(func) { }
		public System_Predicate_UnityEngine_UICharInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(UnityEngine.UICharInfo param0) { return func.Invoke<UnityEngine.UICharInfo, bool>(param0); }
		public bool CallWithSelf(UnityEngine.UICharInfo param0) { return func.Invoke<LuaTable, UnityEngine.UICharInfo, bool>(self, param0); }
	}

	/// <summary>
	/// One UICharInfo forwarded, nothing read back.
	/// </summary>
	public class System_Action_UnityEngine_UICharInfo_Event : LuaDelegate
	{
		public System_Action_UnityEngine_UICharInfo_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_UICharInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.UICharInfo param0) { func.Call<UnityEngine.UICharInfo>(param0); }
		public void CallWithSelf(UnityEngine.UICharInfo param0) { func.Call<LuaTable, UnityEngine.UICharInfo>(self, param0); }
	}

	/// <summary>
	/// Two UICharInfo values in, int out.
	/// </summary>
	public class System_Comparison_UnityEngine_UICharInfo_Event : LuaDelegate
	{
		public System_Comparison_UnityEngine_UICharInfo_Event(LuaFunction func) : base(func) { }
		public System_Comparison_UnityEngine_UICharInfo_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call(UnityEngine.UICharInfo param0, UnityEngine.UICharInfo param1) { return func.Invoke<UnityEngine.UICharInfo, UnityEngine.UICharInfo, int>(param0, param1); }
		public int CallWithSelf(UnityEngine.UICharInfo param0, UnityEngine.UICharInfo param1) { return func.Invoke<LuaTable, UnityEngine.UICharInfo, UnityEngine.UICharInfo, int>(self, param0, param1); }
	}

	/// <summary>
	/// EventTrigger.Entry is a class, so the Lua predicate receives a reference to the caller's
	/// entry rather than a copy.
	/// </summary>
	public class System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry_Event : LuaDelegate
	{
		public System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry_Event(LuaFunction func) : base(func) { }
		public System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(UnityEngine.EventSystems.EventTrigger.Entry param0) { return func.Invoke<UnityEngine.EventSystems.EventTrigger.Entry, bool>(param0); }
		public bool CallWithSelf(UnityEngine.EventSystems.EventTrigger.Entry param0) { return func.Invoke<LuaTable, UnityEngine.EventSystems.EventTrigger.Entry, bool>(self, param0); }
	}

	/// <summary>
	/// One EventTrigger.Entry reference forwarded, no result.
	/// </summary>
	public class System_Action_UnityEngine_EventSystems_EventTrigger_Entry_Event : LuaDelegate
	{
		public System_Action_UnityEngine_EventSystems_EventTrigger_Entry_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_EventSystems_EventTrigger_Entry_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.EventTrigger.Entry param0) { func.Call<UnityEngine.EventSystems.EventTrigger.Entry>(param0); }
		public void CallWithSelf(UnityEngine.EventSystems.EventTrigger.Entry param0) { func.Call<LuaTable, UnityEngine.EventSystems.EventTrigger.Entry>(self, param0); }
	}

	/// <summary>
	/// Two EventTrigger.Entry references in, int out.
	/// </summary>
	public class System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry_Event : LuaDelegate
	{
		public System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry_Event(LuaFunction func) : base(func) { }
		public System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call(UnityEngine.EventSystems.EventTrigger.Entry param0, UnityEngine.EventSystems.EventTrigger.Entry param1) { return func.Invoke<UnityEngine.EventSystems.EventTrigger.Entry, UnityEngine.EventSystems.EventTrigger.Entry, int>(param0, param1); }
		public int CallWithSelf(UnityEngine.EventSystems.EventTrigger.Entry param0, UnityEngine.EventSystems.EventTrigger.Entry param1) { return func.Invoke<LuaTable, UnityEngine.EventSystems.EventTrigger.Entry, UnityEngine.EventSystems.EventTrigger.Entry, int>(self, param0, param1); }
	}

	/// <summary>
	/// One Camera in, bool out.
	/// </summary>
	public class System_Predicate_UnityEngine_Camera_Event : LuaDelegate
	{
		public System_Predicate_UnityEngine_Camera_Event(LuaFunction func) : base(func) { }
		public System_Predicate_UnityEngine_Camera_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(UnityEngine.Camera param0) { return func.Invoke<UnityEngine.Camera, bool>(param0); }
		public bool CallWithSelf(UnityEngine.Camera param0) { return func.Invoke<LuaTable, UnityEngine.Camera, bool>(self, param0); }
	}

	/// <summary>
	/// One Camera in, nothing out. Same body as UnityEngine_Camera_CameraCallback_Event.
	/// </summary>
	public class System_Action_UnityEngine_Camera_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Camera_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Camera_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Camera param0) { func.Call<UnityEngine.Camera>(param0); }
		public void CallWithSelf(UnityEngine.Camera param0) { func.Call<LuaTable, UnityEngine.Camera>(self, param0); }
	}

	/// <summary>
	/// Two Camera references in, int out, with param0 passed first.
	/// </summary>
	public class System_Comparison_UnityEngine_Camera_Event : LuaDelegate
	{
		public System_Comparison_UnityEngine_Camera_Event(LuaFunction func) : base(func) { }
		public System_Comparison_UnityEngine_Camera_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public int Call(UnityEngine.Camera param0, UnityEngine.Camera param1) { return func.Invoke<UnityEngine.Camera, UnityEngine.Camera, int>(param0, param1); }
		public int CallWithSelf(UnityEngine.Camera param0, UnityEngine.Camera param1) { return func.Invoke<LuaTable, UnityEngine.Camera, UnityEngine.Camera, int>(self, param0, param1); }
	}

	/// <summary>
	/// One uint in, nothing out. Same body as DG_Tweening_Core_DOSetter_uint_Event.
	/// </summary>
	public class System_Action_uint_Event : LuaDelegate
	{
		public System_Action_uint_Event(LuaFunction func) : base(func) { }
		public System_Action_uint_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(uint param0) { func.Call<uint>(param0); }
		public void CallWithSelf(uint param0) { func.Call<LuaTable, uint>(self, param0); }
	}

	/// <summary>
	/// One double in, nothing out. Same body as the double setter holder.
	/// </summary>
	public class System_Action_double_Event : LuaDelegate
	{
		public System_Action_double_Event(LuaFunction func) : base(func) { }
		public System_Action_double_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(double param0) { func.Call<double>(param0); }
		public void CallWithSelf(double param0) { func.Call<LuaTable, double>(self, param0); }
	}

	/// <summary>
	/// One float in, nothing out. Same body as the float setter holder.
	/// </summary>
	public class System_Action_float_Event : LuaDelegate
	{
		public System_Action_float_Event(LuaFunction func) : base(func) { }
		public System_Action_float_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(float param0) { func.Call<float>(param0); }
		public void CallWithSelf(float param0) { func.Call<LuaTable, float>(self, param0); }
	}

	/// <summary>
	/// One long in, nothing out.
	/// </summary>
	public class System_Action_long_Event : LuaDelegate
	{
		public System_Action_long_Event(LuaFunction func) : base(func) { }
		public System_Action_long_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(long param0) { func.Call<long>(param0); }
		public void CallWithSelf(long param0) { func.Call<LuaTable, long>(self, param0); }
	}

	/// <summary>
	/// One ulong in, nothing out.
	/// </summary>
	public class System_Action_ulong_Event : LuaDelegate
	{
		public System_Action_ulong_Event(LuaFunction func) : base(func) { }
		public System_Action_ulong_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(ulong param0) { func.Call<ulong>(param0); }
		public void CallWithSelf(ulong param0) { func.Call<LuaTable, ulong>(self, param0); }
	}

	/// <summary>
	/// One Quaternion struct in, nothing out. Matches the Quaternion setter holder.
	/// </summary>
	public class System_Action_UnityEngine_Quaternion_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Quaternion_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Quaternion_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Quaternion param0) { func.Call<UnityEngine.Quaternion>(param0); }
		public void CallWithSelf(UnityEngine.Quaternion param0) { func.Call<LuaTable, UnityEngine.Quaternion>(self, param0); }
	}

	/// <summary>
	/// One Vector2 in, nothing out. Same body as
	/// UnityEngine_Events_UnityAction_UnityEngine_Vector2_Event.
	/// </summary>
	public class System_Action_UnityEngine_Vector2_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Vector2_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Vector2_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector2 param0) { func.Call<UnityEngine.Vector2>(param0); }
		public void CallWithSelf(UnityEngine.Vector2 param0) { func.Call<LuaTable, UnityEngine.Vector2>(self, param0); }
	}

	/// <summary>
	/// One Vector3 in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_Vector3_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Vector3_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Vector3_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector3 param0) { func.Call<UnityEngine.Vector3>(param0); }
		public void CallWithSelf(UnityEngine.Vector3 param0) { func.Call<LuaTable, UnityEngine.Vector3>(self, param0); }
	}

	/// <summary>
	/// One Vector4 in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_Vector4_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Vector4_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Vector4_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector4 param0) { func.Call<UnityEngine.Vector4>(param0); }
		public void CallWithSelf(UnityEngine.Vector4 param0) { func.Call<LuaTable, UnityEngine.Vector4>(self, param0); }
	}

	/// <summary>
	/// One Color in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_Color_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Color_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Color_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Color param0) { func.Call<UnityEngine.Color>(param0); }
		public void CallWithSelf(UnityEngine.Color param0) { func.Call<LuaTable, UnityEngine.Color>(self, param0); }
	}

	/// <summary>
	/// One Rect in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_Rect_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Rect_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Rect_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Rect param0) { func.Call<UnityEngine.Rect>(param0); }
		public void CallWithSelf(UnityEngine.Rect param0) { func.Call<LuaTable, UnityEngine.Rect>(self, param0); }
	}

	/// <summary>
	/// One RectOffset reference in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_RectOffset_Event : LuaDelegate
	{
		public System_Action_UnityEngine_RectOffset_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_RectOffset_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.RectOffset param0) { func.Call<UnityEngine.RectOffset>(param0); }
		public void CallWithSelf(UnityEngine.RectOffset param0) { func.Call<LuaTable, UnityEngine.RectOffset>(self, param0); }
	}

	/// <summary>
	/// Forwards one EraserImageCS argument, no result.
	/// </summary>
	public class System_Action_EraserImageCS_Event : LuaDelegate
	{
		public System_Action_EraserImageCS_Event(LuaFunction func) : base(func) { }
		public System_Action_EraserImageCS_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(EraserImageCS param0) { func.Call<EraserImageCS>(param0); }
		public void CallWithSelf(EraserImageCS param0) { func.Call<LuaTable, EraserImageCS>(self, param0); }
	}

	/// <summary>
	/// One UnityEngine.UI.Image reference in, nothing out.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_UI_Image_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_UI_Image_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_UI_Image_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.UI.Image param0) { func.Call<UnityEngine.UI.Image>(param0); }
		public void CallWithSelf(UnityEngine.UI.Image param0) { func.Call<LuaTable, UnityEngine.UI.Image>(self, param0); }
	}

	/// <summary>
	/// One UnityEngine.UI.RawImage reference in, nothing out.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.UI.RawImage param0) { func.Call<UnityEngine.UI.RawImage>(param0); }
		public void CallWithSelf(UnityEngine.UI.RawImage param0) { func.Call<LuaTable, UnityEngine.UI.RawImage>(self, param0); }
	}

	/// <summary>
	/// One Spine.TrackEntry in, nothing out.
	/// </summary>
	public class UnityEngine_Events_UnityAction_Spine_TrackEntry_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_Spine_TrackEntry_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_Spine_TrackEntry_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.TrackEntry param0) { func.Call<Spine.TrackEntry>(param0); }
		public void CallWithSelf(Spine.TrackEntry param0) { func.Call<LuaTable, Spine.TrackEntry>(self, param0); }
	}

	/// <summary>
	/// A Spine.TrackEntry then a Spine.Event. The class name ends in Event_Event because the second
	/// parameter type is itself named Event.
	/// </summary>
	public class UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.TrackEntry param0, Spine.Event param1) { func.Call<Spine.TrackEntry, Spine.Event>(param0, param1); }
		public void CallWithSelf(Spine.TrackEntry param0, Spine.Event param1) { func.Call<LuaTable, Spine.TrackEntry, Spine.Event>(self, param0, param1); }
	}

	/// <summary>
	/// Same body as UnityEngine_Events_UnityAction_Spine_TrackEntry_Event, for a different delegate
	/// type.
	/// </summary>
	public class Spine_SpineAnimationState_TrackEntryDelegate_Event : LuaDelegate
	{
		public Spine_SpineAnimationState_TrackEntryDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_SpineAnimationState_TrackEntryDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.TrackEntry param0) { func.Call<Spine.TrackEntry>(param0); }
		public void CallWithSelf(Spine.TrackEntry param0) { func.Call<LuaTable, Spine.TrackEntry>(self, param0); }
	}

	/// <summary>
	/// Same body as the TrackEntry plus Spine.Event UnityAction holder above.
	/// </summary>
	public class Spine_SpineAnimationState_TrackEntryEventDelegate_Event : LuaDelegate
	{
		public Spine_SpineAnimationState_TrackEntryEventDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_SpineAnimationState_TrackEntryEventDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.TrackEntry param0, Spine.Event param1) { func.Call<Spine.TrackEntry, Spine.Event>(param0, param1); }
		public void CallWithSelf(Spine.TrackEntry param0, Spine.Event param1) { func.Call<LuaTable, Spine.TrackEntry, Spine.Event>(self, param0, param1); }
	}

	/// <summary>
	/// A SpineAtlasAsset goes in and a Spine.TextureLoader is read back as the Invoke result.
	/// </summary>
	public class System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader_Event : LuaDelegate
	{
		public System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader_Event(LuaFunction func) : base(func) { }
		public System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public Spine.TextureLoader Call(Spine.Unity.SpineAtlasAsset param0) { return func.Invoke<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>(param0); }
		public Spine.TextureLoader CallWithSelf(Spine.Unity.SpineAtlasAsset param0) { return func.Invoke<LuaTable, Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>(self, param0); }
	}

	/// <summary>
	/// One ISkeletonAnimation in, nothing out.
	/// </summary>
	public class Spine_Unity_ISkeletonAnimationDelegate_Event : LuaDelegate
	{
		public Spine_Unity_ISkeletonAnimationDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_ISkeletonAnimationDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.Unity.ISkeletonAnimation param0) { func.Call<Spine.Unity.ISkeletonAnimation>(param0); }
		public void CallWithSelf(Spine.Unity.ISkeletonAnimation param0) { func.Call<LuaTable, Spine.Unity.ISkeletonAnimation>(self, param0); }
	}

	/// <summary>
	/// Same one-argument ISkeletonAnimation layout as the previous holder, under another delegate
	/// type.
	/// </summary>
	public class Spine_Unity_UpdateBonesDelegate_Event : LuaDelegate
	{
		public Spine_Unity_UpdateBonesDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_UpdateBonesDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.Unity.ISkeletonAnimation param0) { func.Call<Spine.Unity.ISkeletonAnimation>(param0); }
		public void CallWithSelf(Spine.Unity.ISkeletonAnimation param0) { func.Call<LuaTable, Spine.Unity.ISkeletonAnimation>(self, param0); }
	}

	/// <summary>
	/// One SkeletonRendererInstruction in, nothing out.
	/// </summary>
	public class Spine_Unity_SkeletonRenderer_InstructionDelegate_Event : LuaDelegate
	{
		public Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.Unity.SkeletonRendererInstruction param0) { func.Call<Spine.Unity.SkeletonRendererInstruction>(param0); }
		public void CallWithSelf(Spine.Unity.SkeletonRendererInstruction param0) { func.Call<LuaTable, Spine.Unity.SkeletonRendererInstruction>(self, param0); }
	}

	/// <summary>
	/// One MeshGeneratorBuffers value in, nothing out.
	/// </summary>
	public class Spine_Unity_MeshGeneratorDelegate_Event : LuaDelegate
	{
		public Spine_Unity_MeshGeneratorDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_MeshGeneratorDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.Unity.MeshGeneratorBuffers param0) { func.Call<Spine.Unity.MeshGeneratorBuffers>(param0); }
		public void CallWithSelf(Spine.Unity.MeshGeneratorBuffers param0) { func.Call<LuaTable, Spine.Unity.MeshGeneratorBuffers>(self, param0); }
	}

	/// <summary>
	/// One SkeletonRenderer reference in, nothing out.
	/// </summary>
	public class Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event : LuaDelegate
	{
		public Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.Unity.SkeletonRenderer param0) { func.Call<Spine.Unity.SkeletonRenderer>(param0); }
		public void CallWithSelf(Spine.Unity.SkeletonRenderer param0) { func.Call<LuaTable, Spine.Unity.SkeletonRenderer>(self, param0); }
	}

	/// <summary>
	/// One string in, bool out. Same body as System_Predicate_string_Event.
	/// </summary>
	public class System_Func_string_bool_Event : LuaDelegate
	{
		public System_Func_string_bool_Event(LuaFunction func) : base(func) { }
		public System_Func_string_bool_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public bool Call(string param0) { return func.Invoke<string, bool>(param0); }
		public bool CallWithSelf(string param0) { return func.Invoke<LuaTable, string, bool>(self, param0); }
	}

	/// <summary>
	/// A Mesh, a Material and a Texture go in that order, and nothing comes back.
	/// </summary>
	public class Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle_Event : LuaDelegate
	{
		public Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Mesh param0, UnityEngine.Material param1, UnityEngine.Texture param2) { func.Call<UnityEngine.Mesh, UnityEngine.Material, UnityEngine.Texture>(param0, param1, param2); }
		public void CallWithSelf(UnityEngine.Mesh param0, UnityEngine.Material param1, UnityEngine.Texture param2) { func.Call<LuaTable, UnityEngine.Mesh, UnityEngine.Material, UnityEngine.Texture>(self, param0, param1, param2); }
	}

	/// <summary>
	/// An int followed by three arrays, each passed as a single argument. Call sends four values
	/// and CallWithSelf five.
	/// </summary>
	public class Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple_Event : LuaDelegate
	{
		public Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0, UnityEngine.Mesh[] param1, UnityEngine.Material[] param2, UnityEngine.Texture[] param3) { func.Call<int, UnityEngine.Mesh[], UnityEngine.Material[], UnityEngine.Texture[]>(param0, param1, param2, param3); }
		public void CallWithSelf(int param0, UnityEngine.Mesh[] param1, UnityEngine.Material[] param2, UnityEngine.Texture[] param3) { func.Call<LuaTable, int, UnityEngine.Mesh[], UnityEngine.Material[], UnityEngine.Texture[]>(self, param0, param1, param2, param3); }
	}

	/// <summary>
	/// One SkeletonGraphic reference in, nothing out.
	/// </summary>
	public class Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event : LuaDelegate
	{
		public Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.Unity.SkeletonGraphic param0) { func.Call<Spine.Unity.SkeletonGraphic>(param0); }
		public void CallWithSelf(Spine.Unity.SkeletonGraphic param0) { func.Call<LuaTable, Spine.Unity.SkeletonGraphic>(self, param0); }
	}

	/// <summary>
	/// One SkeletonRendererInstruction in. Same body as the SkeletonRenderer instruction holder.
	/// </summary>
	public class Spine_Unity_SkeletonGraphic_InstructionDelegate_Event : LuaDelegate
	{
		public Spine_Unity_SkeletonGraphic_InstructionDelegate_Event(LuaFunction func) : base(func) { }
		public Spine_Unity_SkeletonGraphic_InstructionDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Spine.Unity.SkeletonRendererInstruction param0) { func.Call<Spine.Unity.SkeletonRendererInstruction>(param0); }
		public void CallWithSelf(Spine.Unity.SkeletonRendererInstruction param0) { func.Call<LuaTable, Spine.Unity.SkeletonRendererInstruction>(self, param0); }
	}

	/// <summary>
	/// One Material reference in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_Material_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Material_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Material_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Material param0) { func.Call<UnityEngine.Material>(param0); }
		public void CallWithSelf(UnityEngine.Material param0) { func.Call<LuaTable, UnityEngine.Material>(self, param0); }
	}

	/// <summary>
	/// Same body as System_Action_UnityEngine_EventSystems_PointerEventData_Event, bound as a
	/// UnityAction instead of an Action.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.EventSystems.PointerEventData param0) { func.Call<UnityEngine.EventSystems.PointerEventData>(param0); }
		public void CallWithSelf(UnityEngine.EventSystems.PointerEventData param0) { func.Call<LuaTable, UnityEngine.EventSystems.PointerEventData>(self, param0); }
	}

	/// <summary>
	/// One GameObject in, nothing out.
	/// </summary>
	public class UnityEngine_Events_UnityAction_UnityEngine_GameObject_Event : LuaDelegate
	{
		public UnityEngine_Events_UnityAction_UnityEngine_GameObject_Event(LuaFunction func) : base(func) { }
		public UnityEngine_Events_UnityAction_UnityEngine_GameObject_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.GameObject param0) { func.Call<UnityEngine.GameObject>(param0); }
		public void CallWithSelf(UnityEngine.GameObject param0) { func.Call<LuaTable, UnityEngine.GameObject>(self, param0); }
	}

	/// <summary>
	/// An int then two strings, forwarded in that order with no result.
	/// </summary>
	public class System_Action_int_string_string_Event : LuaDelegate
	{
		public System_Action_int_string_string_Event(LuaFunction func) : base(func) { }
		public System_Action_int_string_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0, string param1, string param2) { func.Call<int, string, string>(param0, param1, param2); }
		public void CallWithSelf(int param0, string param1, string param2) { func.Call<LuaTable, int, string, string>(self, param0, param1, param2); }
	}

	/// <summary>
	/// Like the int-string-string holder, with a trailing bool. CallWithSelf passes five values.
	/// </summary>
	public class System_Action_int_string_string_bool_Event : LuaDelegate
	{
		public System_Action_int_string_string_bool_Event(LuaFunction func) : base(func) { }
		public System_Action_int_string_string_bool_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(int param0, string param1, string param2, bool param3) { func.Call<int, string, string, bool>(param0, param1, param2, param3); }
		public void CallWithSelf(int param0, string param1, string param2, bool param3) { func.Call<LuaTable, int, string, string, bool>(self, param0, param1, param2, param3); }
	}

	/// <summary>
	/// One int goes in, and the Lua value is read back typed as object, so no conversion to a
	/// narrower type is asked for.
	/// </summary>
	public class LPoolDataAction_Event : LuaDelegate
	{
		public LPoolDataAction_Event(LuaFunction func) : base(func) { }
		public LPoolDataAction_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public object Call(int param0) { return func.Invoke<int, object>(param0); }
		public object CallWithSelf(int param0) { return func.Invoke<LuaTable, int, object>(self, param0); }
	}

	/// <summary>
	/// One GameObject in, nothing out. Same body as the UnityAction GameObject holder.
	/// </summary>
	public class System_Action_UnityEngine_GameObject_Event : LuaDelegate
	{
		public System_Action_UnityEngine_GameObject_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_GameObject_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.GameObject param0) { func.Call<UnityEngine.GameObject>(param0); }
		public void CallWithSelf(UnityEngine.GameObject param0) { func.Call<LuaTable, UnityEngine.GameObject>(self, param0); }
	}

	/// <summary>
	/// A LoopListViewItem then an object, with no result.
	/// </summary>
	public class System_Action_LoopListViewItem_object_Event : LuaDelegate
	{
		public System_Action_LoopListViewItem_object_Event(LuaFunction func) : base(func) { }
		public System_Action_LoopListViewItem_object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(LoopListViewItem param0, object param1) { func.Call<LoopListViewItem, object>(param0, param1); }
		public void CallWithSelf(LoopListViewItem param0, object param1) { func.Call<LuaTable, LoopListViewItem, object>(self, param0, param1); }
	}

	/// <summary>
	/// One UnityEngine.UI.VertexHelper in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_UI_VertexHelper_Event : LuaDelegate
	{
		public System_Action_UnityEngine_UI_VertexHelper_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_UI_VertexHelper_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.UI.VertexHelper param0) { func.Call<UnityEngine.UI.VertexHelper>(param0); }
		public void CallWithSelf(UnityEngine.UI.VertexHelper param0) { func.Call<LuaTable, UnityEngine.UI.VertexHelper>(self, param0); }
	}

	/// <summary>
	/// Two bools then two ints in delegate order: Call(true, false, 10, 20) gives Lua true, false,
	/// 10, 20.
	/// </summary>
	public class AndroidNotchAgent_UpdateNotchCallBack_Event : LuaDelegate
	{
		public AndroidNotchAgent_UpdateNotchCallBack_Event(LuaFunction func) : base(func) { }
		public AndroidNotchAgent_UpdateNotchCallBack_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(bool param0, bool param1, int param2, int param3) { func.Call<bool, bool, int, int>(param0, param1, param2, param3); }
		public void CallWithSelf(bool param0, bool param1, int param2, int param3) { func.Call<LuaTable, bool, bool, int, int>(self, param0, param1, param2, param3); }
	}

	/// <summary>
	/// Two strings in order, no result.
	/// </summary>
	public class System_Action_string_string_Event : LuaDelegate
	{
		public System_Action_string_string_Event(LuaFunction func) : base(func) { }
		public System_Action_string_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(string param0, string param1) { func.Call<string, string>(param0, param1); }
		public void CallWithSelf(string param0, string param1) { func.Call<LuaTable, string, string>(self, param0, param1); }
	}

	/// <summary>
	/// Two longs in order, no result.
	/// </summary>
	public class System_Action_long_long_Event : LuaDelegate
	{
		public System_Action_long_long_Event(LuaFunction func) : base(func) { }
		public System_Action_long_long_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(long param0, long param1) { func.Call<long, long>(param0, param1); }
		public void CallWithSelf(long param0, long param1) { func.Call<LuaTable, long, long>(self, param0, param1); }
	}

	/// <summary>
	/// Two floats in order, no result.
	/// </summary>
	public class System_Action_float_float_Event : LuaDelegate
	{
		public System_Action_float_float_Event(LuaFunction func) : base(func) { }
		public System_Action_float_float_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(float param0, float param1) { func.Call<float, float>(param0, param1); }
		public void CallWithSelf(float param0, float param1) { func.Call<LuaTable, float, float>(self, param0, param1); }
	}

	/// <summary>
	/// A Color struct then an object, no result.
	/// </summary>
	public class System_Action_UnityEngine_Color_object_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Color_object_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Color_object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Color param0, object param1) { func.Call<UnityEngine.Color, object>(param0, param1); }
		public void CallWithSelf(UnityEngine.Color param0, object param1) { func.Call<LuaTable, UnityEngine.Color, object>(self, param0, param1); }
	}

	/// <summary>
	/// One LTEvent in, nothing out.
	/// </summary>
	public class System_Action_LTEvent_Event : LuaDelegate
	{
		public System_Action_LTEvent_Event(LuaFunction func) : base(func) { }
		public System_Action_LTEvent_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(LTEvent param0) { func.Call<LTEvent>(param0); }
		public void CallWithSelf(LTEvent param0) { func.Call<LuaTable, LTEvent>(self, param0); }
	}

	/// <summary>
	/// No input and a Vector3 result, the same call shape as the Vector3 getter holder.
	/// </summary>
	public class LTDescr_EaseTypeDelegate_Event : LuaDelegate
	{
		public LTDescr_EaseTypeDelegate_Event(LuaFunction func) : base(func) { }
		public LTDescr_EaseTypeDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public UnityEngine.Vector3 Call() { return func.Invoke<UnityEngine.Vector3>(); }
		public UnityEngine.Vector3 CallWithSelf() { return func.Invoke<LuaTable, UnityEngine.Vector3>(self); }
	}

	/// <summary>
	/// Parameterless void holder.
	/// </summary>
	public class LTDescr_ActionMethodDelegate_Event : LuaDelegate
	{
		public LTDescr_ActionMethodDelegate_Event(LuaFunction func) : base(func) { }
		public LTDescr_ActionMethodDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call() { func.Call(); }
		public void CallWithSelf() { func.Call<LuaTable>(self); }
	}

	/// <summary>
	/// A float then an object, no result.
	/// </summary>
	public class System_Action_float_object_Event : LuaDelegate
	{
		public System_Action_float_object_Event(LuaFunction func) : base(func) { }
		public System_Action_float_object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(float param0, object param1) { func.Call<float, object>(param0, param1); }
		public void CallWithSelf(float param0, object param1) { func.Call<LuaTable, float, object>(self, param0, param1); }
	}

	/// <summary>
	/// A Vector3 then an object, no result.
	/// </summary>
	public class System_Action_UnityEngine_Vector3_object_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Vector3_object_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Vector3_object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Vector3 param0, object param1) { func.Call<UnityEngine.Vector3, object>(param0, param1); }
		public void CallWithSelf(UnityEngine.Vector3 param0, object param1) { func.Call<LuaTable, UnityEngine.Vector3, object>(self, param0, param1); }
	}

	/// <summary>
	/// A bool then an int, forwarded in that order with no result.
	/// </summary>
	public class Mopsicus_Plugins_MobileInput_ShowDelegate_Event : LuaDelegate
	{
		public Mopsicus_Plugins_MobileInput_ShowDelegate_Event(LuaFunction func) : base(func) { }
		public Mopsicus_Plugins_MobileInput_ShowDelegate_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(bool param0, int param1) { func.Call<bool, int>(param0, param1); }
		public void CallWithSelf(bool param0, int param1) { func.Call<LuaTable, bool, int>(self, param0, param1); }
	}

	/// <summary>
	/// One gcloud_voice.VoiceAction in, nothing out.
	/// </summary>
	public class System_Action_gcloud_voice_VoiceAction_Event : LuaDelegate
	{
		public System_Action_gcloud_voice_VoiceAction_Event(LuaFunction func) : base(func) { }
		public System_Action_gcloud_voice_VoiceAction_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(gcloud_voice.VoiceAction param0) { func.Call<gcloud_voice.VoiceAction>(param0); }
		public void CallWithSelf(gcloud_voice.VoiceAction param0) { func.Call<LuaTable, gcloud_voice.VoiceAction>(self, param0); }
	}

	/// <summary>
	/// One Game.Logic.LoadTask in, nothing out.
	/// </summary>
	public class System_Action_Game_Logic_LoadTask_Event : LuaDelegate
	{
		public System_Action_Game_Logic_LoadTask_Event(LuaFunction func) : base(func) { }
		public System_Action_Game_Logic_LoadTask_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Game.Logic.LoadTask param0) { func.Call<Game.Logic.LoadTask>(param0); }
		public void CallWithSelf(Game.Logic.LoadTask param0) { func.Call<LuaTable, Game.Logic.LoadTask>(self, param0); }
	}

	/// <summary>
	/// A Game.Logic.WebRequestInfo then a string, no result.
	/// </summary>
	public class System_Action_Game_Logic_WebRequestInfo_string_Event : LuaDelegate
	{
		public System_Action_Game_Logic_WebRequestInfo_string_Event(LuaFunction func) : base(func) { }
		public System_Action_Game_Logic_WebRequestInfo_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Game.Logic.WebRequestInfo param0, string param1) { func.Call<Game.Logic.WebRequestInfo, string>(param0, param1); }
		public void CallWithSelf(Game.Logic.WebRequestInfo param0, string param1) { func.Call<LuaTable, Game.Logic.WebRequestInfo, string>(self, param0, param1); }
	}

	/// <summary>
	/// A Game.Logic.VersionAsset then a string, no result.
	/// </summary>
	public class System_Action_Game_Logic_VersionAsset_string_Event : LuaDelegate
	{
		public System_Action_Game_Logic_VersionAsset_string_Event(LuaFunction func) : base(func) { }
		public System_Action_Game_Logic_VersionAsset_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(Game.Logic.VersionAsset param0, string param1) { func.Call<Game.Logic.VersionAsset, string>(param0, param1); }
		public void CallWithSelf(Game.Logic.VersionAsset param0, string param1) { func.Call<LuaTable, Game.Logic.VersionAsset, string>(self, param0, param1); }
	}

	/// <summary>
	/// One UnityEngine.Object in, nothing out.
	/// </summary>
	public class System_Action_UnityEngine_Object_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Object_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Object_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Object param0) { func.Call<UnityEngine.Object>(param0); }
		public void CallWithSelf(UnityEngine.Object param0) { func.Call<LuaTable, UnityEngine.Object>(self, param0); }
	}

	/// <summary>
	/// A UnityEngine.Object then a string; CallWithSelf passes three values, starting with the
	/// table.
	/// </summary>
	public class System_Action_UnityEngine_Object_string_Event : LuaDelegate
	{
		public System_Action_UnityEngine_Object_string_Event(LuaFunction func) : base(func) { }
		public System_Action_UnityEngine_Object_string_Event(LuaFunction func, LuaTable self) : base(func, self) { }
		public void Call(UnityEngine.Object param0, string param1) { func.Call<UnityEngine.Object, string>(param0, param1); }
		public void CallWithSelf(UnityEngine.Object param0, string param1) { func.Call<LuaTable, UnityEngine.Object, string>(self, param0, param1); }
	}
}

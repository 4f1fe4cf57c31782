/*
 * Turns Lua functions into DOTween getter and setter delegates for ulong, string, Vector2,
 * Vector3, Vector4, Quaternion, Color, Rect and RectOffset. It also supplies helpers that test a
 * Lua stack slot against each delegate type and push such a delegate back onto the Lua stack.
 * Every factory takes the same path. A null function yields an inert delegate; otherwise a
 * per-type Event object wraps the function, and the flag chooses whether the delegate is bound to
 * Call or to CallWithSelf. Before the delegate is returned, its MethodInfo is written back into
 * that Event object.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Playables;

using Object = UnityEngine.Object;

public partial class DelegateFactoryWrapper
{
	/// <summary>
	/// Builds a DOSetter&lt;ulong&gt; whose calls are routed through a wrapper object holding func.
	/// The self table is read only when flag is true, so with flag false any table, including null,
	/// may be passed.
	/// </summary>
	public DG.Tweening.Core.DOSetter<System.UInt64> DG_Tweening_Core_DOSetter_ulong(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// Even without a Lua function the caller still receives a callable delegate. The returned
		// anonymous method ignores its ulong argument, so every value written through it is
		// dropped.
		if (func == null)
		{
			return delegate (System.UInt64 param0)
			{
				return;
			} ;
		}
		
		// With flag false the wrapper is constructed from func alone and the delegate is bound to
		// its Call method. With flag true the wrapper also receives self, and the delegate is
		// bound to CallWithSelf.
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_ulong_Event target = new DG_Tweening_Core_DOSetter_ulong_Event(func);
			DG.Tweening.Core.DOSetter<System.UInt64> result = new DG.Tweening.Core.DOSetter<System.UInt64>(target.Call);
			// result.Method exists only once the delegate has been constructed, so the wrapper can
			// learn which method it is bound to only after that step. Here that method is Call.
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_ulong_Event target = new DG_Tweening_Core_DOSetter_ulong_Event(func, self);
			DG.Tweening.Core.DOSetter<System.UInt64> result = new DG.Tweening.Core.DOSetter<System.UInt64>(target.CallWithSelf);
			// Same back-reference as in the other branch, but here it points at CallWithSelf, so
			// the stored method always matches the branch taken.
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Returns whatever CheckDelegateType reports for the Lua value at stack index pos in state L,
	/// tested against DOSetter&lt;ulong&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOSetter_ulong(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.UInt64>), L, pos);
	}
	
	/// <summary>
	/// Sends the ulong setter to Lua through ToLua.Push. Together with the Check method above, this
	/// lets the delegate type be both tested on the stack and pushed onto it.
	/// </summary>
	private void Push_DG_Tweening_Core_DOSetter_ulong(IntPtr L, DG.Tweening.Core.DOSetter<System.UInt64> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Getter counterpart for strings. The delegate takes no arguments and returns whatever the
	/// wrapper's Call or CallWithSelf produces.
	/// </summary>
	public DG.Tweening.Core.DOGetter<System.String> DG_Tweening_Core_DOGetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		// Because string is a reference type, the fallback getter returns null on every call, so
		// code reading through it must accept a null string.
		if (func == null)
		{
			return delegate ()
			{
				return null;
			} ;
		}
		
		// Same selection as the setters: only the true branch hands self to the wrapper.
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_string_Event target = new DG_Tweening_Core_DOGetter_string_Event(func);
			DG.Tweening.Core.DOGetter<System.String> result = new DG.Tweening.Core.DOGetter<System.String>(target.Call);
			// Records the Call method on the wrapper, following the same order as the ulong
			// setter: create the delegate first, then store its Method.
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_string_Event target = new DG_Tweening_Core_DOGetter_string_Event(func, self);
			DG.Tweening.Core.DOGetter<System.String> result = new DG.Tweening.Core.DOGetter<System.String>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Tests stack slot pos of L against DOGetter&lt;string&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOGetter_string(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.String>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOGetter_string(IntPtr L, DG.Tweening.Core.DOGetter<System.String> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// String setter. It is built exactly like the ulong setter, with the string passed to the
	/// wrapper's Call or CallWithSelf.
	/// </summary>
	public DG.Tweening.Core.DOSetter<System.String> DG_Tweening_Core_DOSetter_string(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The no-op setter drops each string it receives, null included.
			return delegate (System.String param0)
			{
				return;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_string_Event target = new DG_Tweening_Core_DOSetter_string_Event(func);
			DG.Tweening.Core.DOSetter<System.String> result = new DG.Tweening.Core.DOSetter<System.String>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			// Only in this branch does self reach the wrapper.
			DG_Tweening_Core_DOSetter_string_Event target = new DG_Tweening_Core_DOSetter_string_Event(func, self);
			DG.Tweening.Core.DOSetter<System.String> result = new DG.Tweening.Core.DOSetter<System.String>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOSetter_string(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.String>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOSetter_string(IntPtr L, DG.Tweening.Core.DOSetter<System.String> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Vector2 getter. Vector2 is a struct, so the fallback below cannot return null and falls back
	/// to a default value instead.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Vector2> DG_Tweening_Core_DOGetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// default(Vector2) is (0, 0), so every call to the fallback getter yields the origin.
			return delegate ()
			{
				return default(UnityEngine.Vector2);
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(target.Call);
			// Stores the Call method on the wrapper once the delegate exists.
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector2_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector2>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector2> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Vector2 setter, following the same null, flag and back-reference steps as the other setters.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Vector2> DG_Tweening_Core_DOSetter_UnityEngine_Vector2(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Discards the incoming Vector2 when there is no Lua function.
			return delegate (UnityEngine.Vector2 param0)
			{
				return;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector2_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector2> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector2>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Tests stack slot pos of L against DOSetter&lt;Vector2&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector2> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Vector3 getter. A null func falls back to a zero vector instead of null.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Vector3> DG_Tweening_Core_DOGetter_UnityEngine_Vector3(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// default(Vector3) is (0, 0, 0).
			return delegate ()
			{
				return default(UnityEngine.Vector3);
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			// Flag true: the wrapper keeps self together with func, and the delegate calls
			// CallWithSelf.
			DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector3_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector3>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector3> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Vector3 setter; the incoming vector is passed to the wrapper's bound method.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Vector3> DG_Tweening_Core_DOSetter_UnityEngine_Vector3(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Without a Lua function, every Vector3 written is ignored.
			return delegate (UnityEngine.Vector3 param0)
			{
				return;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector3_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector3> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector3>(target.CallWithSelf);
			// Back-reference for the CallWithSelf branch.
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector3> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Vector4 getter, built on the same pattern as the other vector types.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Vector4> DG_Tweening_Core_DOGetter_UnityEngine_Vector4(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// default(Vector4) has all four components zero: (0, 0, 0, 0).
			return delegate ()
			{
				return default(UnityEngine.Vector4);
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Vector4_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOGetter<UnityEngine.Vector4>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Vector4> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Vector4 setter; the no-op fallback and both binding branches match the other setters.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Vector4> DG_Tweening_Core_DOSetter_UnityEngine_Vector4(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate (UnityEngine.Vector4 param0)
			{
				return;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Vector4_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector4> result = new DG.Tweening.Core.DOSetter<UnityEngine.Vector4>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Tests stack slot pos of L against DOSetter&lt;Vector4&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Vector4> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Quaternion getter. As with the vectors, a missing function gives a default struct rather
	/// than null.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// default(Quaternion) has x, y, z and w all equal to 0. That differs from the identity
			// rotation (0, 0, 0, 1), so the fallback does not yield "no rotation".
			return delegate ()
			{
				return default(UnityEngine.Quaternion);
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(target.Call);
			// Stores the Call method once the delegate has been built from target.Call.
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Quaternion_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Quaternion> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Quaternion setter; each rotation is handed to the wrapper's bound method.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Drops each incoming rotation when func is null.
			return delegate (UnityEngine.Quaternion param0)
			{
				return;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Quaternion_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> result = new DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Tests stack slot pos of L against DOSetter&lt;Quaternion&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Quaternion> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Color getter. A null func falls back to an all-zero Color.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Color> DG_Tweening_Core_DOGetter_UnityEngine_Color(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate ()
			{
				// default(Color) has r, g, b and a all 0, which is black with zero alpha, so it is
				// fully transparent.
				return default(UnityEngine.Color);
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Color> result = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			// With flag true, self travels with func into the wrapper and the delegate targets
			// CallWithSelf.
			DG_Tweening_Core_DOGetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Color_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Color> result = new DG.Tweening.Core.DOGetter<UnityEngine.Color>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Color(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Color(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Color> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Color setter. It follows the same steps as the other setters, so the flag decides whether
	/// self reaches the wrapper.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Color> DG_Tweening_Core_DOSetter_UnityEngine_Color(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Without a Lua function, each Color written is discarded.
			return delegate (UnityEngine.Color param0)
			{
				return;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Color> result = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Color_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Color_Event(func, self);
			DG.Tweening.Core.DOSetter<UnityEngine.Color> result = new DG.Tweening.Core.DOSetter<UnityEngine.Color>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Tests stack slot pos of L against DOSetter&lt;Color&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Color(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Color(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Color> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Rect getter. Rect is a struct, so the fallback returns a zero Rect rather than null.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.Rect> DG_Tweening_Core_DOGetter_UnityEngine_Rect(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			return delegate ()
			{
				// default(Rect) sits at position (0, 0) with width and height both 0.
				return default(UnityEngine.Rect);
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(target.Call);
			// Records the Call method on the wrapper; the delegate must exist before result.Method
			// can be read.
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_Rect_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOGetter<UnityEngine.Rect>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.Rect> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// Rect setter. The null, flag and back-reference steps are the same as for every other setter
	/// here.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.Rect> DG_Tweening_Core_DOSetter_UnityEngine_Rect(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Discards each incoming Rect when there is no Lua function.
			return delegate (UnityEngine.Rect param0)
			{
				return;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func);
			DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event target = new DG_Tweening_Core_DOSetter_UnityEngine_Rect_Event(func, self);
			// The CallWithSelf branch, where the wrapper was constructed with self as well as
			// func.
			DG.Tweening.Core.DOSetter<UnityEngine.Rect> result = new DG.Tweening.Core.DOSetter<UnityEngine.Rect>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Tests stack slot pos of L against DOSetter&lt;Rect&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>), L, pos);
	}
	
	private void Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.Rect> o)
	{
		LuaInterface.ToLua.Push(L, o);
	} 
	
	/// <summary>
	/// RectOffset getter. RectOffset is a class, so this getter behaves like the string one, not
	/// like the struct getters.
	/// </summary>
	public DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Returns null instead of a zero offset, so callers reading through the fallback must
			// handle a null RectOffset.
			return delegate ()
			{
				return null;
			} ;
		}
		
		if (!flag)
		{
			DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func);
			DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(target.Call);
			target.method = result.Method;
			return result;
		}
		else
		{
			// Flag true: self is stored with func, and the delegate calls CallWithSelf.
			DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event target = new DG_Tweening_Core_DOGetter_UnityEngine_RectOffset_Event(func, self);
			DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> result = new DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>(target.CallWithSelf);
			target.method = result.Method;
			return result;
		}
	}
	/// <summary>
	/// Tests stack slot pos of L against DOGetter&lt;RectOffset&gt;.
	/// </summary>
	private bool Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(IntPtr L, int pos)
	{ 
		return LuaInterface.TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>), L, pos);
	}
	
	/// <summary>
	/// Pushes the RectOffset getter onto the Lua stack of L through ToLua.Push.
	/// </summary>
	private void Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset(IntPtr L, DG.Tweening.Core.DOGetter<UnityEngine.RectOffset> o)
	{
		LuaInterface.ToLua.Push(L, o);
	}
}

/*
 * Turns Lua functions into typed .NET delegates and back for one list of delegate types, with
 * three members per type. The creator takes a LuaFunction, an optional LuaTable self and a flag,
 * builds a new per-type _Event object around them, binds a delegate to that object's Call or
 * CallWithSelf, stores the bound MethodInfo in the object's method field and returns the delegate.
 * The Check members ask TypeChecker whether the Lua value at a stack position fits the exact
 * delegate Type, and the Push members hand a delegate to ToLua.Push. No member keeps state between
 * calls, and every creator returns a non-null delegate.
 */
using System;
using LuaInterface;

/// <summary>
/// The creators, checks and pushers that Register lists but the other parts of this class do not
/// hold, in the same shape as theirs: a null func gives a delegate that does nothing (or returns the
/// default), flag false binds Call, flag true binds CallWithSelf with the self table.
/// </summary>
public partial class DelegateFactoryWrapper
{
	/// <summary>
	/// Each call builds its own event object, so two calls with the same func give delegates with
	/// different targets that are not equal under Delegate equality; removing a handler with -=
	/// works only with the very delegate this returned.
	/// </summary>
	public DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(LuaFunction func,LuaTable self,bool flag)
	{
		// The null test runs before flag is read, so a null func with flag true still gets the
		// no-op and self is never looked at.
		if(func == null)
		{
			// A setter with nothing behind it: the RectOffset it is given is dropped.
			return (UnityEngine.RectOffset param0)=>{};
		}

		// With flag false, self is not passed on even if it is non-null; only the one-argument
		// constructor runs.
		if(!flag)
		{
			// The delegate built below targets this object, so func stays reachable for as long as
			// the returned delegate does.
			DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event d = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func);
			// The method-group conversion binds Call on this instance; d1.Target is d.
			DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> d1 = d.Call;
			// d1.Method is the MethodInfo of Call here, so the event object records which of its
			// two methods the delegate was bound to.
			d.method = d1.Method;
			return d1;
		}
		else
		{
			// Trace for flag true, func f, self t: the object is built from f and t, bound to
			// CallWithSelf, its method field set to that MethodInfo, and the delegate returned.
			DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event d = new DG_Tweening_Core_DOSetter_UnityEngine_RectOffset_Event(func,self);
			DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// The Type is the closed generic DOSetter&lt;RectOffset&gt;, so setters for other value types
	/// are distinct Types with checks of their own.
	/// </summary>
	bool Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>), L, pos);
	}

	/// <summary>
	/// The delegate is handed to ToLua.Push as it is, typed as DOSetter&lt;RectOffset&gt;; nothing
	/// is wrapped or checked here.
	/// </summary>
	void Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset(IntPtr L, DG.Tweening.Core.DOSetter<UnityEngine.RectOffset> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// The same three-way choice for TweenCallback&lt;int&gt;: null func, plain Call, or
	/// CallWithSelf with self.
	/// </summary>
	public DG.Tweening.TweenCallback<int> DG_Tweening_TweenCallback_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The int argument is ignored and nothing happens.
			return (int param0)=>{};
		}

		if(!flag)
		{
			DG_Tweening_TweenCallback_int_Event d = new DG_Tweening_TweenCallback_int_Event(func);
			// Binds Call, whose signature must match TweenCallback<int> for this conversion to
			// compile.
			DG.Tweening.TweenCallback<int> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			DG_Tweening_TweenCallback_int_Event d = new DG_Tweening_TweenCallback_int_Event(func,self);
			// CallWithSelf must also match TweenCallback<int>; self is held by the object, not
			// passed as an argument.
			DG.Tweening.TweenCallback<int> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Returns TweenCallback&lt;int&gt; results straight from TypeChecker; a TweenCallback with no
	/// type argument is a different Type.
	/// </summary>
	bool Check_DG_Tweening_TweenCallback_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback<int>), L, pos);
	}

	void Push_DG_Tweening_TweenCallback_int(IntPtr L, DG.Tweening.TweenCallback<int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Camera callbacks: each call makes a fresh event object around func, or returns a no-op when
	/// func is null.
	/// </summary>
	public UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The camera passed in is ignored.
			return (UnityEngine.Camera param0)=>{};
		}

		if(!flag)
		{
			UnityEngine_Camera_CameraCallback_Event d = new UnityEngine_Camera_CameraCallback_Event(func);
			// The delegate calls Call on d with the Camera argument.
			UnityEngine.Camera.CameraCallback d1 = d.Call;
			// The method field is set before the delegate leaves this method, so the object never
			// escapes with it unset.
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_Camera_CameraCallback_Event d = new UnityEngine_Camera_CameraCallback_Event(func,self);
			UnityEngine.Camera.CameraCallback d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Checks against the nested Camera.CameraCallback type, not a general Action&lt;Camera&gt;, so
	/// a value typed as one of those matches only its own Type.
	/// </summary>
	bool Check_UnityEngine_Camera_CameraCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Camera.CameraCallback), L, pos);
	}

	void Push_UnityEngine_Camera_CameraCallback(IntPtr L, UnityEngine.Camera.CameraCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// RectTransform callbacks, same flow as the others.
	/// </summary>
	public UnityEngine.RectTransform.ReapplyDrivenProperties UnityEngine_RectTransform_ReapplyDrivenProperties(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The RectTransform argument is discarded.
			return (UnityEngine.RectTransform param0)=>{};
		}

		if(!flag)
		{
			UnityEngine_RectTransform_ReapplyDrivenProperties_Event d = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func);
			UnityEngine.RectTransform.ReapplyDrivenProperties d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			// flag true: func and self both go to the two-argument constructor.
			UnityEngine_RectTransform_ReapplyDrivenProperties_Event d = new UnityEngine_RectTransform_ReapplyDrivenProperties_Event(func,self);
			UnityEngine.RectTransform.ReapplyDrivenProperties d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, int pos)
	{
		// The Type compared against is RectTransform.ReapplyDrivenProperties exactly.
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), L, pos);
	}

	void Push_UnityEngine_RectTransform_ReapplyDrivenProperties(IntPtr L, UnityEngine.RectTransform.ReapplyDrivenProperties o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Func&lt;string, Object&gt;: unlike the action creators, the null case must still return a
	/// value.
	/// </summary>
	public System.Func<string, UnityEngine.Object> System_Func_string_UnityEngine_Object(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// default(UnityEngine.Object) is null, so a call through this delegate returns null
			// for any string.
			return (string param0)=>{return default(UnityEngine.Object);};
		}

		if(!flag)
		{
			System_Func_string_UnityEngine_Object_Event d = new System_Func_string_UnityEngine_Object_Event(func);
			// Call must return UnityEngine.Object for this binding to compile.
			System.Func<string, UnityEngine.Object> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Func_string_UnityEngine_Object_Event d = new System_Func_string_UnityEngine_Object_Event(func,self);
			System.Func<string, UnityEngine.Object> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Func&lt;string, Object&gt; and Func&lt;string, string&gt; are distinct closed types and are
	/// checked by separate members.
	/// </summary>
	bool Check_System_Func_string_UnityEngine_Object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<string, UnityEngine.Object>), L, pos);
	}

	void Push_System_Func_string_UnityEngine_Object(IntPtr L, System.Func<string, UnityEngine.Object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Func&lt;string, string&gt;: null func yields a function that maps every input to null.
	/// </summary>
	public System.Func<string, string> System_Func_string_string(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// default(string) is null, not an empty string.
			return (string param0)=>{return default(string);};
		}

		if(!flag)
		{
			System_Func_string_string_Event d = new System_Func_string_string_Event(func);
			// Binds Call, which must take and return a string.
			System.Func<string, string> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Func_string_string_Event d = new System_Func_string_string_Event(func,self);
			System.Func<string, string> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Func_string_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<string, string>), L, pos);
	}

	void Push_System_Func_string_string(IntPtr L, System.Func<string, string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Canvas callbacks take no arguments, so the no-op lambda has an empty parameter list.
	/// </summary>
	public UnityEngine.Canvas.WillRenderCanvases UnityEngine_Canvas_WillRenderCanvases(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// No parameters and nothing to return.
			return ()=>{};
		}

		if(!flag)
		{
			UnityEngine_Canvas_WillRenderCanvases_Event d = new UnityEngine_Canvas_WillRenderCanvases_Event(func);
			UnityEngine.Canvas.WillRenderCanvases d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_Canvas_WillRenderCanvases_Event d = new UnityEngine_Canvas_WillRenderCanvases_Event(func,self);
			// With flag true the parameterless delegate still reaches self through the event
			// object.
			UnityEngine.Canvas.WillRenderCanvases d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Canvas.WillRenderCanvases), L, pos);
	}

	void Push_UnityEngine_Canvas_WillRenderCanvases(IntPtr L, UnityEngine.Canvas.WillRenderCanvases o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Callback with three arguments (string, bool, string).
	/// </summary>
	public UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// All three arguments are dropped; the no-op's parameter list must match the
			// delegate's exactly for the lambda to convert.
			return (string param0,bool param1,string param2)=>{};
		}

		if(!flag)
		{
			UnityEngine_Application_AdvertisingIdentifierCallback_Event d = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
			// Call receives the three values in the same order as the delegate's parameters.
			UnityEngine.Application.AdvertisingIdentifierCallback d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_Application_AdvertisingIdentifierCallback_Event d = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func,self);
			UnityEngine.Application.AdvertisingIdentifierCallback d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), L, pos);
	}

	void Push_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L, UnityEngine.Application.AdvertisingIdentifierCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Low-memory callback with no arguments; same selection on func and flag.
	/// </summary>
	public UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Nothing runs when func is null.
			return ()=>{};
		}

		if(!flag)
		{
			UnityEngine_Application_LowMemoryCallback_Event d = new UnityEngine_Application_LowMemoryCallback_Event(func);
			UnityEngine.Application.LowMemoryCallback d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_Application_LowMemoryCallback_Event d = new UnityEngine_Application_LowMemoryCallback_Event(func,self);
			UnityEngine.Application.LowMemoryCallback d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Checked against Application.LowMemoryCallback only.
	/// </summary>
	bool Check_UnityEngine_Application_LowMemoryCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LowMemoryCallback), L, pos);
	}

	void Push_UnityEngine_Application_LowMemoryCallback(IntPtr L, UnityEngine.Application.LowMemoryCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Log callback with two strings and a LogType.
	/// </summary>
	public UnityEngine.Application.LogCallback UnityEngine_Application_LogCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The null case drops all three arguments.
			return (string param0,string param1,UnityEngine.LogType param2)=>{};
		}

		if(!flag)
		{
			UnityEngine_Application_LogCallback_Event d = new UnityEngine_Application_LogCallback_Event(func);
			// Call must accept (string, string, LogType) to bind here.
			UnityEngine.Application.LogCallback d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_Application_LogCallback_Event d = new UnityEngine_Application_LogCallback_Event(func,self);
			UnityEngine.Application.LogCallback d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Returns TypeChecker's answer for Application.LogCallback without change.
	/// </summary>
	bool Check_UnityEngine_Application_LogCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LogCallback), L, pos);
	}

	void Push_UnityEngine_Application_LogCallback(IntPtr L, UnityEngine.Application.LogCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;bool&gt;: one bool argument, no result.
	/// </summary>
	public System.Action<bool> System_Action_bool(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The bool is ignored.
			return (bool param0)=>{};
		}

		if(!flag)
		{
			System_Action_bool_Event d = new System_Action_bool_Event(func);
			// d.Call binds as Action<bool>.
			System.Action<bool> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_bool_Event d = new System_Action_bool_Event(func,self);
			System.Action<bool> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Action_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<bool>), L, pos);
	}

	void Push_System_Action_bool(IntPtr L, System.Action<bool> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;string&gt;, same shape as Action&lt;bool&gt; but with a string argument.
	/// </summary>
	public System.Action<string> System_Action_string(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The string is ignored, whether or not it is null.
			return (string param0)=>{};
		}

		if(!flag)
		{
			System_Action_string_Event d = new System_Action_string_Event(func);
			System.Action<string> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_string_Event d = new System_Action_string_Event(func,self);
			System.Action<string> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Action&lt;string&gt; is checked apart from Action&lt;bool&gt;; each closed generic has its
	/// own Check member.
	/// </summary>
	bool Check_System_Action_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<string>), L, pos);
	}

	void Push_System_Action_string(IntPtr L, System.Action<string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Func&lt;bool&gt;: the null case must return a bool.
	/// </summary>
	public System.Func<bool> System_Func_bool(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// default(bool) is false, so a null func yields a predicate that always answers false.
			return ()=>{return default(bool);};
		}

		if(!flag)
		{
			System_Func_bool_Event d = new System_Func_bool_Event(func);
			// Call here returns bool and takes no arguments.
			System.Func<bool> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Func_bool_Event d = new System_Func_bool_Event(func,self);
			System.Func<bool> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Func_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<bool>), L, pos);
	}

	void Push_System_Func_bool(IntPtr L, System.Func<bool> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// PCMReaderCallback: the delegate receives a float array.
	/// </summary>
	public UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The array is left as it was given; no element is written.
			return (float[] param0)=>{};
		}

		if(!flag)
		{
			UnityEngine_AudioClip_PCMReaderCallback_Event d = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
			// The array is passed to Call as a reference, not copied, by the delegate.
			UnityEngine.AudioClip.PCMReaderCallback d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_AudioClip_PCMReaderCallback_Event d = new UnityEngine_AudioClip_PCMReaderCallback_Event(func,self);
			UnityEngine.AudioClip.PCMReaderCallback d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMReaderCallback), L, pos);
	}

	void Push_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L, UnityEngine.AudioClip.PCMReaderCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// PCMSetPositionCallback receives one int.
	/// </summary>
	public UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The int is ignored.
			return (int param0)=>{};
		}

		if(!flag)
		{
			UnityEngine_AudioClip_PCMSetPositionCallback_Event d = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
			UnityEngine.AudioClip.PCMSetPositionCallback d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_AudioClip_PCMSetPositionCallback_Event d = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func,self);
			UnityEngine.AudioClip.PCMSetPositionCallback d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Checked against AudioClip.PCMSetPositionCallback exactly.
	/// </summary>
	bool Check_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), L, pos);
	}

	void Push_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L, UnityEngine.AudioClip.PCMSetPositionCallback o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;AsyncOperation&gt;: one argument, same selection on func and flag.
	/// </summary>
	public System.Action<UnityEngine.AsyncOperation> System_Action_UnityEngine_AsyncOperation(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The AsyncOperation is ignored.
			return (UnityEngine.AsyncOperation param0)=>{};
		}

		if(!flag)
		{
			System_Action_UnityEngine_AsyncOperation_Event d = new System_Action_UnityEngine_AsyncOperation_Event(func);
			System.Action<UnityEngine.AsyncOperation> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_UnityEngine_AsyncOperation_Event d = new System_Action_UnityEngine_AsyncOperation_Event(func,self);
			System.Action<UnityEngine.AsyncOperation> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Action_UnityEngine_AsyncOperation(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.AsyncOperation>), L, pos);
	}

	void Push_System_Action_UnityEngine_AsyncOperation(IntPtr L, System.Action<UnityEngine.AsyncOperation> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;int, int&gt;: two ints.
	/// </summary>
	public System.Action<int, int> System_Action_int_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Both ints are dropped.
			return (int param0,int param1)=>{};
		}

		if(!flag)
		{
			System_Action_int_int_Event d = new System_Action_int_int_Event(func);
			System.Action<int, int> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			// With flag true both ints still reach CallWithSelf as arguments; self comes from the
			// object.
			System_Action_int_int_Event d = new System_Action_int_int_Event(func,self);
			System.Action<int, int> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Action_int_int(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<int, int>), L, pos);
	}

	void Push_System_Action_int_int(IntPtr L, System.Action<int, int> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;int, string&gt;: an int then a string, in that order.
	/// </summary>
	public System.Action<int, string> System_Action_int_string(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Both arguments are ignored.
			return (int param0,string param1)=>{};
		}

		if(!flag)
		{
			System_Action_int_string_Event d = new System_Action_int_string_Event(func);
			System.Action<int, string> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_int_string_Event d = new System_Action_int_string_Event(func,self);
			System.Action<int, string> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Action&lt;int, string&gt; and Action&lt;int, int&gt; are separate Types with separate
	/// checks.
	/// </summary>
	bool Check_System_Action_int_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<int, string>), L, pos);
	}

	void Push_System_Action_int_string(IntPtr L, System.Action<int, string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// CullingGroup.StateChanged passes a CullingGroupEvent struct.
	/// </summary>
	public UnityEngine.CullingGroup.StateChanged UnityEngine_CullingGroup_StateChanged(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The struct argument is ignored.
			return (UnityEngine.CullingGroupEvent param0)=>{};
		}

		if(!flag)
		{
			UnityEngine_CullingGroup_StateChanged_Event d = new UnityEngine_CullingGroup_StateChanged_Event(func);
			// d.Call must take a CullingGroupEvent to bind here.
			UnityEngine.CullingGroup.StateChanged d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_CullingGroup_StateChanged_Event d = new UnityEngine_CullingGroup_StateChanged_Event(func,self);
			UnityEngine.CullingGroup.StateChanged d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_UnityEngine_CullingGroup_StateChanged(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.CullingGroup.StateChanged), L, pos);
	}

	void Push_UnityEngine_CullingGroup_StateChanged(IntPtr L, UnityEngine.CullingGroup.StateChanged o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Display callback with no arguments.
	/// </summary>
	public UnityEngine.Display.DisplaysUpdatedDelegate UnityEngine_Display_DisplaysUpdatedDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Nothing runs.
			return ()=>{};
		}

		if(!flag)
		{
			UnityEngine_Display_DisplaysUpdatedDelegate_Event d = new UnityEngine_Display_DisplaysUpdatedDelegate_Event(func);
			UnityEngine.Display.DisplaysUpdatedDelegate d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			UnityEngine_Display_DisplaysUpdatedDelegate_Event d = new UnityEngine_Display_DisplaysUpdatedDelegate_Event(func,self);
			UnityEngine.Display.DisplaysUpdatedDelegate d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Checked against Display.DisplaysUpdatedDelegate only.
	/// </summary>
	bool Check_UnityEngine_Display_DisplaysUpdatedDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Display.DisplaysUpdatedDelegate), L, pos);
	}

	void Push_UnityEngine_Display_DisplaysUpdatedDelegate(IntPtr L, UnityEngine.Display.DisplaysUpdatedDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// LTDescr.EaseTypeDelegate takes no arguments and returns a Vector3.
	/// </summary>
	public LTDescr.EaseTypeDelegate LTDescr_EaseTypeDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// default(Vector3) is (0, 0, 0), so a null func yields a function that always returns
			// the zero vector.
			return ()=>{return default(UnityEngine.Vector3);};
		}

		if(!flag)
		{
			LTDescr_EaseTypeDelegate_Event d = new LTDescr_EaseTypeDelegate_Event(func);
			// Call must return Vector3 and take nothing for this binding to compile.
			LTDescr.EaseTypeDelegate d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			LTDescr_EaseTypeDelegate_Event d = new LTDescr_EaseTypeDelegate_Event(func,self);
			LTDescr.EaseTypeDelegate d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_LTDescr_EaseTypeDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(LTDescr.EaseTypeDelegate), L, pos);
	}

	void Push_LTDescr_EaseTypeDelegate(IntPtr L, LTDescr.EaseTypeDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// LTDescr.ActionMethodDelegate takes no arguments and returns nothing.
	/// </summary>
	public LTDescr.ActionMethodDelegate LTDescr_ActionMethodDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Nothing runs.
			return ()=>{};
		}

		if(!flag)
		{
			LTDescr_ActionMethodDelegate_Event d = new LTDescr_ActionMethodDelegate_Event(func);
			LTDescr.ActionMethodDelegate d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			LTDescr_ActionMethodDelegate_Event d = new LTDescr_ActionMethodDelegate_Event(func,self);
			LTDescr.ActionMethodDelegate d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// The Type checked is the nested LTDescr.ActionMethodDelegate.
	/// </summary>
	bool Check_LTDescr_ActionMethodDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(LTDescr.ActionMethodDelegate), L, pos);
	}

	void Push_LTDescr_ActionMethodDelegate(IntPtr L, LTDescr.ActionMethodDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;float, object&gt;: a float and an object of any type.
	/// </summary>
	public System.Action<float, object> System_Action_float_object(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Both values are dropped; an object argument of null makes no difference.
			return (float param0,object param1)=>{};
		}

		if(!flag)
		{
			System_Action_float_object_Event d = new System_Action_float_object_Event(func);
			// Call binds with the same (float, object) order.
			System.Action<float, object> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_float_object_Event d = new System_Action_float_object_Event(func,self);
			System.Action<float, object> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Action_float_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<float, object>), L, pos);
	}

	void Push_System_Action_float_object(IntPtr L, System.Action<float, object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;Vector3, object&gt;: same shape as Action&lt;float, object&gt; with a Vector3
	/// first.
	/// </summary>
	public System.Action<UnityEngine.Vector3, object> System_Action_UnityEngine_Vector3_object(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The Vector3 and the object are ignored.
			return (UnityEngine.Vector3 param0,object param1)=>{};
		}

		if(!flag)
		{
			System_Action_UnityEngine_Vector3_object_Event d = new System_Action_UnityEngine_Vector3_object_Event(func);
			System.Action<UnityEngine.Vector3, object> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_UnityEngine_Vector3_object_Event d = new System_Action_UnityEngine_Vector3_object_Event(func,self);
			System.Action<UnityEngine.Vector3, object> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Distinct from Action&lt;float, object&gt;; each has its own check.
	/// </summary>
	bool Check_System_Action_UnityEngine_Vector3_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Vector3, object>), L, pos);
	}

	void Push_System_Action_UnityEngine_Vector3_object(IntPtr L, System.Action<UnityEngine.Vector3, object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// ShowDelegate takes a bool and an int.
	/// </summary>
	public Mopsicus.Plugins.MobileInput.ShowDelegate Mopsicus_Plugins_MobileInput_ShowDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Both arguments are ignored.
			return (bool param0,int param1)=>{};
		}

		if(!flag)
		{
			Mopsicus_Plugins_MobileInput_ShowDelegate_Event d = new Mopsicus_Plugins_MobileInput_ShowDelegate_Event(func);
			// d.Call binds to the (bool, int) delegate.
			Mopsicus.Plugins.MobileInput.ShowDelegate d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			Mopsicus_Plugins_MobileInput_ShowDelegate_Event d = new Mopsicus_Plugins_MobileInput_ShowDelegate_Event(func,self);
			Mopsicus.Plugins.MobileInput.ShowDelegate d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_Mopsicus_Plugins_MobileInput_ShowDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Mopsicus.Plugins.MobileInput.ShowDelegate), L, pos);
	}

	void Push_Mopsicus_Plugins_MobileInput_ShowDelegate(IntPtr L, Mopsicus.Plugins.MobileInput.ShowDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action over a VoiceAction value: one argument.
	/// </summary>
	public System.Action<gcloud_voice.VoiceAction> System_Action_gcloud_voice_VoiceAction(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The VoiceAction is ignored.
			return (gcloud_voice.VoiceAction param0)=>{};
		}

		if(!flag)
		{
			System_Action_gcloud_voice_VoiceAction_Event d = new System_Action_gcloud_voice_VoiceAction_Event(func);
			System.Action<gcloud_voice.VoiceAction> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_gcloud_voice_VoiceAction_Event d = new System_Action_gcloud_voice_VoiceAction_Event(func,self);
			System.Action<gcloud_voice.VoiceAction> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Checked against Action&lt;gcloud_voice.VoiceAction&gt; exactly.
	/// </summary>
	bool Check_System_Action_gcloud_voice_VoiceAction(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<gcloud_voice.VoiceAction>), L, pos);
	}

	void Push_System_Action_gcloud_voice_VoiceAction(IntPtr L, System.Action<gcloud_voice.VoiceAction> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;LoadTask&gt;: one LoadTask argument.
	/// </summary>
	public System.Action<Game.Logic.LoadTask> System_Action_Game_Logic_LoadTask(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The LoadTask is ignored.
			return (Game.Logic.LoadTask param0)=>{};
		}

		if(!flag)
		{
			System_Action_Game_Logic_LoadTask_Event d = new System_Action_Game_Logic_LoadTask_Event(func);
			// d.Call receives the LoadTask.
			System.Action<Game.Logic.LoadTask> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_Game_Logic_LoadTask_Event d = new System_Action_Game_Logic_LoadTask_Event(func,self);
			System.Action<Game.Logic.LoadTask> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Action_Game_Logic_LoadTask(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Game.Logic.LoadTask>), L, pos);
	}

	void Push_System_Action_Game_Logic_LoadTask(IntPtr L, System.Action<Game.Logic.LoadTask> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;WebRequestInfo, string&gt;: two arguments in this order.
	/// </summary>
	public System.Action<Game.Logic.WebRequestInfo, string> System_Action_Game_Logic_WebRequestInfo_string(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Both arguments are dropped.
			return (Game.Logic.WebRequestInfo param0,string param1)=>{};
		}

		if(!flag)
		{
			System_Action_Game_Logic_WebRequestInfo_string_Event d = new System_Action_Game_Logic_WebRequestInfo_string_Event(func);
			System.Action<Game.Logic.WebRequestInfo, string> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_Game_Logic_WebRequestInfo_string_Event d = new System_Action_Game_Logic_WebRequestInfo_string_Event(func,self);
			System.Action<Game.Logic.WebRequestInfo, string> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Checked against Action&lt;WebRequestInfo, string&gt;; an Action taking just a WebRequestInfo
	/// would be a different Type.
	/// </summary>
	bool Check_System_Action_Game_Logic_WebRequestInfo_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Game.Logic.WebRequestInfo, string>), L, pos);
	}

	void Push_System_Action_Game_Logic_WebRequestInfo_string(IntPtr L, System.Action<Game.Logic.WebRequestInfo, string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;VersionAsset, string&gt;, same shape as the WebRequestInfo one.
	/// </summary>
	public System.Action<Game.Logic.VersionAsset, string> System_Action_Game_Logic_VersionAsset_string(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Both arguments are dropped.
			return (Game.Logic.VersionAsset param0,string param1)=>{};
		}

		if(!flag)
		{
			System_Action_Game_Logic_VersionAsset_string_Event d = new System_Action_Game_Logic_VersionAsset_string_Event(func);
			System.Action<Game.Logic.VersionAsset, string> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_Game_Logic_VersionAsset_string_Event d = new System_Action_Game_Logic_VersionAsset_string_Event(func,self);
			System.Action<Game.Logic.VersionAsset, string> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Action_Game_Logic_VersionAsset_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Game.Logic.VersionAsset, string>), L, pos);
	}

	void Push_System_Action_Game_Logic_VersionAsset_string(IntPtr L, System.Action<Game.Logic.VersionAsset, string> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;UnityEngine.Object&gt;: one argument of the engine object type.
	/// </summary>
	public System.Action<UnityEngine.Object> System_Action_UnityEngine_Object(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The object is ignored.
			return (UnityEngine.Object param0)=>{};
		}

		if(!flag)
		{
			System_Action_UnityEngine_Object_Event d = new System_Action_UnityEngine_Object_Event(func);
			System.Action<UnityEngine.Object> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_UnityEngine_Object_Event d = new System_Action_UnityEngine_Object_Event(func,self);
			System.Action<UnityEngine.Object> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	/// <summary>
	/// Action&lt;UnityEngine.Object&gt; is checked apart from Action&lt;UnityEngine.Object,
	/// string&gt;.
	/// </summary>
	bool Check_System_Action_UnityEngine_Object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Object>), L, pos);
	}

	void Push_System_Action_UnityEngine_Object(IntPtr L, System.Action<UnityEngine.Object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Action&lt;Object, string&gt;: an engine object then a string.
	/// </summary>
	public System.Action<UnityEngine.Object, string> System_Action_UnityEngine_Object_string(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Both arguments are ignored.
			return (UnityEngine.Object param0,string param1)=>{};
		}

		if(!flag)
		{
			System_Action_UnityEngine_Object_string_Event d = new System_Action_UnityEngine_Object_string_Event(func);
			System.Action<UnityEngine.Object, string> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else
		{
			System_Action_UnityEngine_Object_string_Event d = new System_Action_UnityEngine_Object_string_Event(func,self);
			// With flag true, CallWithSelf receives both arguments while self comes from the
			// object built just above.
			System.Action<UnityEngine.Object, string> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}

	bool Check_System_Action_UnityEngine_Object_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Object, string>), L, pos);
	}

	/// <summary>
	/// Like every Push member here, forwards to ToLua.Push under the delegate's declared type and
	/// returns nothing.
	/// </summary>
	void Push_System_Action_UnityEngine_Object_string(IntPtr L, System.Action<UnityEngine.Object, string> o)
	{
		ToLua.Push(L, o);
	}
}

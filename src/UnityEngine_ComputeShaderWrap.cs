/*
 * Exposes UnityEngine.ComputeShader to Lua through ToLua. Register builds a Lua class table that
 * inherits from UnityEngine.Object and binds each static callback below under a method or property
 * name. When Lua calls one of these names, the callback reads its arguments from the Lua stack,
 * where slot 1 is always the shader instance. It picks an overload from the argument count and the
 * Lua types of the remaining slots, calls the matching Unity method, pushes any results and
 * returns how many values it pushed. A C# exception becomes a Lua error through toluaL_exception,
 * and a call that matches no overload is raised through luaL_throw.
 */
using System;
using LuaInterface;

public class UnityEngine_ComputeShaderWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call must sit between BeginClass and EndClass, because they add
	/// entries to the class table that BeginClass opened. Passing UnityEngine.Object as the base
	/// type lets Lua look up members this wrapper doesn't define in the base class's bindings.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.ComputeShader), typeof(UnityEngine.Object));
		L.RegFunction("FindKernel", new LuaCSFunction(FindKernel));
		L.RegFunction("HasKernel", new LuaCSFunction(HasKernel));
		L.RegFunction("SetFloat", new LuaCSFunction(SetFloat));
		L.RegFunction("SetInt", new LuaCSFunction(SetInt));
		L.RegFunction("SetVector", new LuaCSFunction(SetVector));
		L.RegFunction("SetMatrix", new LuaCSFunction(SetMatrix));
		L.RegFunction("SetVectorArray", new LuaCSFunction(SetVectorArray));
		L.RegFunction("SetMatrixArray", new LuaCSFunction(SetMatrixArray));
		L.RegFunction("SetTexture", new LuaCSFunction(SetTexture));
		L.RegFunction("SetTextureFromGlobal", new LuaCSFunction(SetTextureFromGlobal));
		L.RegFunction("SetBuffer", new LuaCSFunction(SetBuffer));
		L.RegFunction("GetKernelThreadGroupSizes", new LuaCSFunction(GetKernelThreadGroupSizes));
		L.RegFunction("Dispatch", new LuaCSFunction(Dispatch));
		L.RegFunction("EnableKeyword", new LuaCSFunction(EnableKeyword));
		L.RegFunction("DisableKeyword", new LuaCSFunction(DisableKeyword));
		L.RegFunction("IsKeywordEnabled", new LuaCSFunction(IsKeywordEnabled));
		L.RegFunction("SetKeyword", new LuaCSFunction(SetKeyword));
		L.RegFunction("IsSupported", new LuaCSFunction(IsSupported));
		L.RegFunction("SetFloats", new LuaCSFunction(SetFloats));
		L.RegFunction("SetInts", new LuaCSFunction(SetInts));
		L.RegFunction("SetBool", new LuaCSFunction(SetBool));
		L.RegFunction("SetConstantBuffer", new LuaCSFunction(SetConstantBuffer));
		L.RegFunction("DispatchIndirect", new LuaCSFunction(DispatchIndirect));
		// __eq and __tostring are Lua metamethods, so == between two wrapped shaders and
		// tostring(shader) reach C#; the string conversion reuses ToLua's shared op_ToString
		// rather than a callback in this class.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// A null setter makes keywordSpace read-only from Lua, while shaderKeywords and
		// enabledKeywords get both a getter and a setter.
		L.RegVar("keywordSpace", get_keywordSpace, null);
		L.RegVar("shaderKeywords", get_shaderKeywords, set_shaderKeywords);
		L.RegVar("enabledKeywords", get_enabledKeywords, set_enabledKeywords);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code under AOT
	/// compilation, and every callback here carries it for that reason. FindKernel requires exactly
	/// two stack values (the shader and a kernel name) and pushes the kernel index Unity returns as
	/// a Lua integer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindKernel(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless the stack holds exactly two values, so Lua
			// can't call this with extra or missing arguments.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Int32 o = obj.FindKernel(arg0);
			LuaDLL.lua_pushinteger(L, o);
			// Returning 1 tells Lua that one result, the pushed integer, is on top of the stack.
			return 1;
		}
		catch (Exception e)
		{
			// Any exception from the checks or from Unity is converted into a Lua error here
			// instead of unwinding through native Lua frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as FindKernel, but the Unity result is pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HasKernel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
			System.String arg0 = ToLua.CheckString(L, 2);
			System.Boolean o = obj.HasKernel(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Chooses between the kernel-id overload and the name overload of SetFloat by testing slots 2
	/// and 3. The first branch whose test passes wins, so branch order decides which overload runs
	/// if a value could satisfy both tests.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFloat(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// count == 3 means shader, key and value; the type test starts at slot 2 because slot
			// 1 is checked separately by CheckObject inside the branch.
			if (count == 3 && TypeChecker.CheckTypes<System.Int32, System.Single>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				// The cast to Int32 truncates toward zero, so a Lua number 3.9 becomes property id
				// 3.
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.SetFloat(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, System.Single>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				obj.SetFloat(arg0, arg1);
				return 0;
			}
			// Reached only when no branch matched, for example when two or four arguments are
			// passed or when slot 2 is a table.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetFloat");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch as SetFloat with an Int32 value; a fractional value in slot 3 is truncated, so
	/// 7.8 is stored as 7.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInt(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<System.Int32, System.Int32>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				obj.SetInt(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, System.Int32>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				obj.SetInt(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetInt");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch as SetFloat, with slot 3 converted to a Vector4 by ToVector4 after the type
	/// test has accepted it as one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVector(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<System.Int32, UnityEngine.Vector4>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Vector4 arg1 = ToLua.ToVector4(L, 3);
				obj.SetVector(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, UnityEngine.Vector4>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				UnityEngine.Vector4 arg1 = ToLua.ToVector4(L, 3);
				obj.SetVector(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetVector");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch as SetFloat, with the Matrix4x4 in slot 3 read through StackTraits, the
	/// generic struct converter ToLua uses for types without a dedicated helper.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMatrix(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<System.Int32, UnityEngine.Matrix4x4>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Matrix4x4 arg1 = StackTraits<UnityEngine.Matrix4x4>.To(L, 3);
				obj.SetMatrix(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, UnityEngine.Matrix4x4>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				UnityEngine.Matrix4x4 arg1 = StackTraits<UnityEngine.Matrix4x4>.To(L, 3);
				obj.SetMatrix(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetMatrix");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch as SetVector, but slot 3 must hold a Vector4 array, which ToStructArray copies
	/// into a new C# array before it is passed to Unity.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVectorArray(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<System.Int32, UnityEngine.Vector4[]>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Vector4[] arg1 = ToLua.ToStructArray<UnityEngine.Vector4>(L, 3);
				obj.SetVectorArray(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, UnityEngine.Vector4[]>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				UnityEngine.Vector4[] arg1 = ToLua.ToStructArray<UnityEngine.Vector4>(L, 3);
				obj.SetVectorArray(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetVectorArray");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch as SetVectorArray, with the elements read as Matrix4x4 structs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMatrixArray(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<System.Int32, UnityEngine.Matrix4x4[]>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Matrix4x4[] arg1 = ToLua.ToStructArray<UnityEngine.Matrix4x4>(L, 3);
				obj.SetMatrixArray(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.String, UnityEngine.Matrix4x4[]>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				UnityEngine.Matrix4x4[] arg1 = ToLua.ToStructArray<UnityEngine.Matrix4x4>(L, 3);
				obj.SetMatrixArray(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetMatrixArray");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Six overloads keyed by count (4, 5 or 6) and by whether slot 3 holds a property id or a
	/// name. Slot 2, the kernel index, is not part of any overload test; it is read with
	/// luaL_checknumber, which raises a Lua error if it is not a number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTexture(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Four arguments: shader, kernel index, property id and texture.
			if (count == 4 && TypeChecker.CheckTypes<System.Int32, UnityEngine.Texture>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				// ToObject returns the wrapped object, and the cast to Texture succeeds because
				// the type test has already accepted slot 4 as a Texture.
				UnityEngine.Texture arg2 = (UnityEngine.Texture)ToLua.ToObject(L, 4);
				obj.SetTexture(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String, UnityEngine.Texture>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = ToLua.ToString(L, 3);
				UnityEngine.Texture arg2 = (UnityEngine.Texture)ToLua.ToObject(L, 4);
				obj.SetTexture(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Int32, UnityEngine.Texture, System.Int32>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				UnityEngine.Texture arg2 = (UnityEngine.Texture)ToLua.ToObject(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				obj.SetTexture(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.String, UnityEngine.Texture, System.Int32>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = ToLua.ToString(L, 3);
				UnityEngine.Texture arg2 = (UnityEngine.Texture)ToLua.ToObject(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				obj.SetTexture(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 6 && TypeChecker.CheckTypes<System.Int32, UnityEngine.RenderTexture, System.Int32, UnityEngine.Rendering.RenderTextureSubElement>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				UnityEngine.RenderTexture arg2 = (UnityEngine.RenderTexture)ToLua.ToObject(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				UnityEngine.Rendering.RenderTextureSubElement arg4 = (UnityEngine.Rendering.RenderTextureSubElement)ToLua.ToObject(L, 6);
				obj.SetTexture(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6 && TypeChecker.CheckTypes<System.String, UnityEngine.RenderTexture, System.Int32, UnityEngine.Rendering.RenderTextureSubElement>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = ToLua.ToString(L, 3);
				UnityEngine.RenderTexture arg2 = (UnityEngine.RenderTexture)ToLua.ToObject(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				UnityEngine.Rendering.RenderTextureSubElement arg4 = (UnityEngine.Rendering.RenderTextureSubElement)ToLua.ToObject(L, 6);
				obj.SetTexture(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			// Reached for any count other than 4, 5 or 6, or when slot 4 is not the required
			// texture type.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetTexture");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Binds a kernel's texture slot to a global texture: either both slots 3 and 4 are property
	/// ids or both are names. A mix of one id and one name matches neither branch and raises the
	/// error below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTextureFromGlobal(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 4 && TypeChecker.CheckTypes<System.Int32, System.Int32>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				System.Int32 arg2 = (System.Int32)LuaDLL.lua_tonumber(L, 4);
				obj.SetTextureFromGlobal(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String, System.String>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = ToLua.ToString(L, 3);
				System.String arg2 = ToLua.ToString(L, 4);
				obj.SetTextureFromGlobal(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetTextureFromGlobal");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Four overloads with the same count, told apart by key kind (id or name) and buffer kind
	/// (ComputeBuffer or GraphicsBuffer). Because each test checks slot 4's wrapped type, the cast
	/// inside each branch matches the object actually passed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBuffer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 4 && TypeChecker.CheckTypes<System.Int32, UnityEngine.ComputeBuffer>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				UnityEngine.ComputeBuffer arg2 = (UnityEngine.ComputeBuffer)ToLua.ToObject(L, 4);
				obj.SetBuffer(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Int32, UnityEngine.GraphicsBuffer>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 3);
				UnityEngine.GraphicsBuffer arg2 = (UnityEngine.GraphicsBuffer)ToLua.ToObject(L, 4);
				obj.SetBuffer(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String, UnityEngine.ComputeBuffer>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = ToLua.ToString(L, 3);
				UnityEngine.ComputeBuffer arg2 = (UnityEngine.ComputeBuffer)ToLua.ToObject(L, 4);
				obj.SetBuffer(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.String, UnityEngine.GraphicsBuffer>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				System.String arg1 = ToLua.ToString(L, 3);
				UnityEngine.GraphicsBuffer arg2 = (UnityEngine.GraphicsBuffer)ToLua.ToObject(L, 4);
				obj.SetBuffer(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetBuffer");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly five stack values are required, but only slots 1 and 2 are read; slots 3 to 5 hold
	/// places for the three out parameters and their values are ignored. Lua therefore calls it as
	/// local x, y, z = shader:GetKernelThreadGroupSizes(k, nil, nil, nil).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetKernelThreadGroupSizes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			UInt32 arg1;
			UInt32 arg2;
			UInt32 arg3;
			// The three sizes arrive through out parameters, so they are declared above without
			// values and only read after this call.
			obj.GetKernelThreadGroupSizes(arg0, out arg1, out arg2, out arg3);
			// Each UInt32 is pushed as a Lua number, which holds every UInt32 value exactly, in x,
			// y, z order to match the three return values.
			LuaDLL.lua_pushnumber(L, arg1);
			LuaDLL.lua_pushnumber(L, arg2);
			LuaDLL.lua_pushnumber(L, arg3);
			// Returning 3 tells Lua that all three pushed sizes are results.
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes exactly the shader, a kernel index and three thread group counts. Every number is
	/// checked with luaL_checknumber, so a non-number anywhere raises before Dispatch runs; for
	/// example Dispatch(k, 8, 8, 1) runs 8 by 8 by 1 groups.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispatch(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (System.Int32)LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg3 = (System.Int32)LuaDLL.luaL_checknumber(L, 5);
			obj.Dispatch(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Accepts either a keyword name string or a LocalKeyword struct in slot 2; the string branch
	/// is tested first.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnableKeyword(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<System.String>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				obj.EnableKeyword(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Rendering.LocalKeyword>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				// StackTraits.To copies the struct off the stack into a local, and that local is
				// what is passed by reference, so the Lua-side value is never written to by this
				// call.
				UnityEngine.Rendering.LocalKeyword arg0 = StackTraits<UnityEngine.Rendering.LocalKeyword>.To(L, 2);
				obj.EnableKeyword(ref arg0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.EnableKeyword");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same overload choice as EnableKeyword, but turns the keyword off.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DisableKeyword(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<System.String>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				obj.DisableKeyword(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Rendering.LocalKeyword>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				UnityEngine.Rendering.LocalKeyword arg0 = StackTraits<UnityEngine.Rendering.LocalKeyword>.To(L, 2);
				obj.DisableKeyword(ref arg0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.DisableKeyword");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same overload choice as EnableKeyword, and the Unity result is pushed as a single boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsKeywordEnabled(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<System.String>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				System.Boolean o = obj.IsKeywordEnabled(arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Rendering.LocalKeyword>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				UnityEngine.Rendering.LocalKeyword arg0 = StackTraits<UnityEngine.Rendering.LocalKeyword>.To(L, 2);
				System.Boolean o = obj.IsKeywordEnabled(ref arg0);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.IsKeywordEnabled");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the LocalKeyword form is bound. StackTraits.Check raises a Lua error when slot 2 isn't
	/// a LocalKeyword, and luaL_checkboolean does the same when slot 3 isn't a boolean; the Unity
	/// call only runs once both checks pass.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetKeyword(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
			UnityEngine.Rendering.LocalKeyword arg0 = StackTraits<UnityEngine.Rendering.LocalKeyword>.Check(L, 2);
			System.Boolean arg1 = LuaDLL.luaL_checkboolean(L, 3);
			obj.SetKeyword(ref arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the shader and a kernel index, checked as a number, and pushes Unity's boolean support
	/// result for that kernel.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSupported(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			System.Boolean o = obj.IsSupported(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Variadic form: slot 1 is the shader, slot 2 the key, and every value from slot 3 to the top
	/// of the stack is gathered into one float array. For SetFloats(shader, "w", 1, 2, 3) the count
	/// is 5, so count - 2 = 3 values are read from slots 3 to 5.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFloats(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Unlike the fixed-count methods, this test includes slot 1, so the shader's type is
			// checked here and the branch body uses ToObject instead of CheckObject. No exact
			// count is required because the tail length comes from count - 2.
			if (TypeChecker.CheckTypes<UnityEngine.ComputeShader, System.String>(L, 1) && TypeChecker.CheckParamsType<System.Single>(L, 3, count - 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.ToObject(L, 1);
				System.String arg0 = ToLua.ToString(L, 2);
				System.Single[] objs0 = ToLua.ToParamsNumber<System.Single>(L, 3, count - 2);
				obj.SetFloats(arg0, objs0);
				return 0;
			}
			else if (TypeChecker.CheckTypes<UnityEngine.ComputeShader, System.Int32>(L, 1) && TypeChecker.CheckParamsType<System.Single>(L, 3, count - 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.ToObject(L, 1);
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Single[] objs0 = ToLua.ToParamsNumber<System.Single>(L, 3, count - 2);
				obj.SetFloats(arg0, objs0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetFloats");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same variadic layout as SetFloats, but the tail values are collected as an Int32 array.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetInts(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (TypeChecker.CheckTypes<UnityEngine.ComputeShader, System.String>(L, 1) && TypeChecker.CheckParamsType<System.Int32>(L, 3, count - 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.ToObject(L, 1);
				System.String arg0 = ToLua.ToString(L, 2);
				System.Int32[] objs0 = ToLua.ToParamsNumber<System.Int32>(L, 3, count - 2);
				obj.SetInts(arg0, objs0);
				return 0;
			}
			else if (TypeChecker.CheckTypes<UnityEngine.ComputeShader, System.Int32>(L, 1) && TypeChecker.CheckParamsType<System.Int32>(L, 3, count - 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.ToObject(L, 1);
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Int32[] objs0 = ToLua.ToParamsNumber<System.Int32>(L, 3, count - 2);
				obj.SetInts(arg0, objs0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetInts");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly three values; the name form is tested before the id form.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBool(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<System.String, System.Boolean>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				// lua_toboolean is used because the type test has already confirmed a boolean in
				// slot 3, so no Lua truthiness conversion of other types happens here.
				System.Boolean arg1 = LuaDLL.lua_toboolean(L, 3);
				obj.SetBool(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Int32, System.Boolean>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Boolean arg1 = LuaDLL.lua_toboolean(L, 3);
				obj.SetBool(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetBool");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Five arguments: shader, key, buffer, then two integers for offset and size, passed in that
	/// order. Four branches cover id or name combined with ComputeBuffer or GraphicsBuffer, and
	/// every branch requires a count of 5.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetConstantBuffer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 5 && TypeChecker.CheckTypes<System.Int32, UnityEngine.ComputeBuffer, System.Int32, System.Int32>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.ComputeBuffer arg1 = (UnityEngine.ComputeBuffer)ToLua.ToObject(L, 3);
				System.Int32 arg2 = (System.Int32)LuaDLL.lua_tonumber(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				obj.SetConstantBuffer(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.String, UnityEngine.ComputeBuffer, System.Int32, System.Int32>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				UnityEngine.ComputeBuffer arg1 = (UnityEngine.ComputeBuffer)ToLua.ToObject(L, 3);
				System.Int32 arg2 = (System.Int32)LuaDLL.lua_tonumber(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				obj.SetConstantBuffer(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Int32, UnityEngine.GraphicsBuffer, System.Int32, System.Int32>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.GraphicsBuffer arg1 = (UnityEngine.GraphicsBuffer)ToLua.ToObject(L, 3);
				System.Int32 arg2 = (System.Int32)LuaDLL.lua_tonumber(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				obj.SetConstantBuffer(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.String, UnityEngine.GraphicsBuffer, System.Int32, System.Int32>(L, 2))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.String arg0 = ToLua.ToString(L, 2);
				UnityEngine.GraphicsBuffer arg1 = (UnityEngine.GraphicsBuffer)ToLua.ToObject(L, 3);
				System.Int32 arg2 = (System.Int32)LuaDLL.lua_tonumber(L, 4);
				System.Int32 arg3 = (System.Int32)LuaDLL.lua_tonumber(L, 5);
				obj.SetConstantBuffer(arg0, arg1, arg2, arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.SetConstantBuffer");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Kernel index in slot 2 is checked as a number in every branch, while the overload is chosen
	/// from count and the types from slot 3 onward. Three arguments use the buffer alone; four add
	/// an args offset in slot 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DispatchIndirect(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<UnityEngine.ComputeBuffer>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.ComputeBuffer arg1 = (UnityEngine.ComputeBuffer)ToLua.ToObject(L, 3);
				obj.DispatchIndirect(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GraphicsBuffer>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.GraphicsBuffer arg1 = (UnityEngine.GraphicsBuffer)ToLua.ToObject(L, 3);
				obj.DispatchIndirect(arg0, arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.ComputeBuffer, System.UInt32>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.ComputeBuffer arg1 = (UnityEngine.ComputeBuffer)ToLua.ToObject(L, 3);
				// The offset is cast to UInt32, so a fractional Lua number is truncated, for
				// example 16.5 becomes 16.
				System.UInt32 arg2 = (uint)LuaDLL.lua_tonumber(L, 4);
				obj.DispatchIndirect(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GraphicsBuffer, System.UInt32>(L, 3))
			{
				UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)ToLua.CheckObject(L, 1, typeof(UnityEngine.ComputeShader));
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.GraphicsBuffer arg1 = (UnityEngine.GraphicsBuffer)ToLua.ToObject(L, 3);
				System.UInt32 arg2 = (uint)LuaDLL.lua_tonumber(L, 4);
				obj.DispatchIndirect(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ComputeShader.DispatchIndirect");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Implements Lua == using UnityEngine.Object's overloaded equality operator rather than plain
	/// reference comparison. Both operands are cast to UnityEngine.Object, so a wrapped value of
	/// another type throws a cast exception, which the catch turns into a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// o is declared outside the try so the catch can pass whatever was fetched from slot 1 (null
	/// if slot 1 was nil or the fetch failed) to toluaL_exception along with the nil-index message.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keywordSpace(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A non-ComputeShader in slot 1 fails this cast and ends in the catch below, the same
			// path as a nil receiver.
			UnityEngine.Rendering.LocalKeywordSpace ret = ((UnityEngine.ComputeShader)o).keywordSpace;
			// keywordSpace is a struct, so it is pushed with PushValue, while the array getters
			// below use Push.
			ToLua.PushValue(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keywordSpace on a nil value");
		}
	}

	/// <summary>
	/// Reads the shader's keyword name array and pushes it to Lua as a single value, with the same
	/// error handling as get_keywordSpace.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shaderKeywords(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.String[] ret = ((UnityEngine.ComputeShader)o).shaderKeywords;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shaderKeywords on a nil value");
		}
	}

	/// <summary>
	/// Same as get_shaderKeywords, but the pushed array holds LocalKeyword structs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enabledKeywords(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Rendering.LocalKeyword[] ret = ((UnityEngine.ComputeShader)o).enabledKeywords;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabledKeywords on a nil value");
		}
	}

	/// <summary>
	/// Setter stack layout: slot 1 is the shader, slot 2 the new value. CheckStringArray raises
	/// when slot 2 can't be read as a string array, so the property is only assigned after
	/// conversion succeeds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shaderKeywords(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)o;
			System.String[] arg0 = ToLua.CheckStringArray(L, 2);
			obj.shaderKeywords = arg0;
			// Returning 0 because a property assignment pushes no results back to Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shaderKeywords on a nil value");
		}
	}

	/// <summary>
	/// Same setter layout as set_shaderKeywords, with slot 2 converted by CheckStructArray into a
	/// LocalKeyword array before the assignment.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enabledKeywords(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ComputeShader obj = (UnityEngine.ComputeShader)o;
			UnityEngine.Rendering.LocalKeyword[] arg0 = ToLua.CheckStructArray<UnityEngine.Rendering.LocalKeyword>(L, 2);
			obj.enabledKeywords = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabledKeywords on a nil value");
		}
	}
}

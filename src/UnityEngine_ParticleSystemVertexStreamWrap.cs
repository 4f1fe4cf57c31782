/// <summary>
/// Exposes Unity's ParticleSystemVertexStream enum to Lua through the LuaInterface binding layer.
/// Register opens an enum table on the given LuaState and binds each member name to a read-only
/// getter. It then adds an IntToEnum function, closes the table, and installs this class's
/// CheckType and Push as the per-type hooks that generic stack code uses for this enum. Every
/// getter, and IntToEnum, is a native-callable function that pushes exactly one enum value and
/// reports one result. The class keeps no state: values come only from the enum constants or from
/// the Lua stack.
/// </summary>
public class UnityEngine_ParticleSystemVertexStreamWrap
{
	/// <summary>
	/// Must run for a LuaState before Lua code reads any of these names. BeginEnum and EndEnum
	/// bracket the registrations, so every RegVar and RegFunction call here has to stay between
	/// them.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Opens the table that the member entries below are added to, keyed by the enum's runtime
		// type.
		L.BeginEnum(typeof(UnityEngine.ParticleSystemVertexStream));
		// Each entry pairs a Lua-visible name with the getter that pushes the matching constant.
		// The null setter means no write handler is registered for the name. The string and the
		// getter must agree: if one is renamed without the other, Lua sees a name that yields a
		// different member.
		L.RegVar("Position", get_Position, null);
		L.RegVar("Normal", get_Normal, null);
		L.RegVar("Tangent", get_Tangent, null);
		L.RegVar("Color", get_Color, null);
		L.RegVar("UV", get_UV, null);
		L.RegVar("UV2", get_UV2, null);
		L.RegVar("UV3", get_UV3, null);
		L.RegVar("UV4", get_UV4, null);
		L.RegVar("AnimBlend", get_AnimBlend, null);
		L.RegVar("AnimFrame", get_AnimFrame, null);
		L.RegVar("Center", get_Center, null);
		L.RegVar("VertexID", get_VertexID, null);
		L.RegVar("SizeX", get_SizeX, null);
		L.RegVar("SizeXY", get_SizeXY, null);
		L.RegVar("SizeXYZ", get_SizeXYZ, null);
		L.RegVar("Rotation", get_Rotation, null);
		L.RegVar("Rotation3D", get_Rotation3D, null);
		L.RegVar("RotationSpeed", get_RotationSpeed, null);
		L.RegVar("RotationSpeed3D", get_RotationSpeed3D, null);
		L.RegVar("Velocity", get_Velocity, null);
		L.RegVar("Speed", get_Speed, null);
		L.RegVar("AgePercent", get_AgePercent, null);
		L.RegVar("InvStartLifetime", get_InvStartLifetime, null);
		L.RegVar("StableRandomX", get_StableRandomX, null);
		L.RegVar("StableRandomXY", get_StableRandomXY, null);
		L.RegVar("StableRandomXYZ", get_StableRandomXYZ, null);
		L.RegVar("StableRandomXYZW", get_StableRandomXYZW, null);
		L.RegVar("VaryingRandomX", get_VaryingRandomX, null);
		L.RegVar("VaryingRandomXY", get_VaryingRandomXY, null);
		L.RegVar("VaryingRandomXYZ", get_VaryingRandomXYZ, null);
		L.RegVar("VaryingRandomXYZW", get_VaryingRandomXYZW, null);
		L.RegVar("Custom1X", get_Custom1X, null);
		L.RegVar("Custom1XY", get_Custom1XY, null);
		L.RegVar("Custom1XYZ", get_Custom1XYZ, null);
		L.RegVar("Custom1XYZW", get_Custom1XYZW, null);
		L.RegVar("Custom2X", get_Custom2X, null);
		L.RegVar("Custom2XY", get_Custom2XY, null);
		L.RegVar("Custom2XYZ", get_Custom2XYZ, null);
		L.RegVar("Custom2XYZW", get_Custom2XYZW, null);
		L.RegVar("NoiseSumX", get_NoiseSumX, null);
		L.RegVar("NoiseSumXY", get_NoiseSumXY, null);
		L.RegVar("NoiseSumXYZ", get_NoiseSumXYZ, null);
		L.RegVar("NoiseImpulseX", get_NoiseImpulseX, null);
		L.RegVar("NoiseImpulseXY", get_NoiseImpulseXY, null);
		L.RegVar("NoiseImpulseXYZ", get_NoiseImpulseXYZ, null);
		L.RegVar("MeshIndex", get_MeshIndex, null);
		L.RegVar("ParticleIndex", get_ParticleIndex, null);
		// A new member needs both a getter below and a RegVar line in this block; with only one of
		// the two, the name is either not registered or has no handler.
		L.RegVar("ColorPackedAsTwoFloats", get_ColorPackedAsTwoFloats, null);
		L.RegVar("MeshAxisOfRotation", get_MeshAxisOfRotation, null);
		L.RegVar("NextTrailCenter", get_NextTrailCenter, null);
		L.RegVar("PreviousTrailCenter", get_PreviousTrailCenter, null);
		L.RegVar("PercentageAlongTrail", get_PercentageAlongTrail, null);
		L.RegVar("TrailWidth", get_TrailWidth, null);
		// IntToEnum is registered as a function rather than a variable, so Lua calls it with a
		// number argument instead of reading it as a field.
		L.RegFunction("IntToEnum", IntToEnum);
		// Ends the bracket opened by BeginEnum. The two trait assignments below sit outside it
		// because they set C# static hooks, not Lua table entries.
		L.EndEnum();
		// TypeTraits<T> is a generic static holder, so this assignment affects every check of
		// ParticleSystemVertexStream made through it in the process, not only checks on this
		// LuaState.
		LuaInterface.TypeTraits<UnityEngine.ParticleSystemVertexStream>.Check = CheckType;
		// Pushing works the same way: once this line has run, generic code that pushes a
		// ParticleSystemVertexStream through StackTraits uses the Push adapter below.
		LuaInterface.StackTraits<UnityEngine.ParticleSystemVertexStream>.Push = Push;
	}

	/// <summary>
	/// Adapter with the signature StackTraits expects; it forwards the value unchanged to
	/// ToLua.Push, which decides how the value is represented in Lua.
	/// </summary>
	static void Push(System.IntPtr L, UnityEngine.ParticleSystemVertexStream arg)
	{
		LuaInterface.ToLua.Push(L, arg);
	}

	/// <summary>
	/// Reports whether the Lua value at stack slot pos can be read as this enum, by handing the
	/// concrete enum type to the shared enum checker.
	/// </summary>
	static bool CheckType(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemVertexStream), L, pos);
	}

	/// <summary>
	/// The attribute ties the method to the LuaCSFunction delegate type so native Lua code can
	/// invoke it, which ahead-of-time compiled Mono builds require for static callbacks. Each
	/// getter ignores its arguments, pushes one constant and returns 1, following the Lua
	/// convention that a C function returns the number of values it leaves as results.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Position(System.IntPtr L)
	{
		// The constant is fixed when this code is compiled, so the value pushed is whatever the
		// referenced UnityEngine assembly defines for Position.
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Position);
		// Returning 1 makes Lua take the single pushed value as the result. Returning 0 would
		// discard it, and a larger count would hand back stack slots this method did not push.
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Normal(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Normal);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Tangent(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Tangent);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Color(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Color);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_UV(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.UV);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_UV2(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.UV2);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_UV3(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.UV3);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_UV4(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.UV4);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AnimBlend(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.AnimBlend);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AnimFrame(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.AnimFrame);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Center(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Center);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VertexID(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.VertexID);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SizeX(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.SizeX);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SizeXY(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.SizeXY);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_SizeXYZ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.SizeXYZ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Rotation(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Rotation);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Rotation3D(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Rotation3D);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_RotationSpeed(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.RotationSpeed);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_RotationSpeed3D(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.RotationSpeed3D);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Velocity(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Velocity);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Speed(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Speed);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_AgePercent(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.AgePercent);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_InvStartLifetime(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.InvStartLifetime);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_StableRandomX(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.StableRandomX);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_StableRandomXY(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.StableRandomXY);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_StableRandomXYZ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.StableRandomXYZ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_StableRandomXYZW(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.StableRandomXYZW);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VaryingRandomX(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.VaryingRandomX);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VaryingRandomXY(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.VaryingRandomXY);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VaryingRandomXYZ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.VaryingRandomXYZ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VaryingRandomXYZW(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.VaryingRandomXYZW);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom1X(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom1X);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom1XY(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom1XY);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom1XYZ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom1XYZ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom1XYZW(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom1XYZW);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom2X(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom2X);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom2XY(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom2XY);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom2XYZ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom2XYZ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom2XYZW(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.Custom2XYZW);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NoiseSumX(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.NoiseSumX);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NoiseSumXY(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.NoiseSumXY);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NoiseSumXYZ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.NoiseSumXYZ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NoiseImpulseX(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.NoiseImpulseX);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NoiseImpulseXY(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.NoiseImpulseXY);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NoiseImpulseXYZ(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.NoiseImpulseXYZ);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MeshIndex(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.MeshIndex);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ParticleIndex(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.ParticleIndex);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ColorPackedAsTwoFloats(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.ColorPackedAsTwoFloats);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MeshAxisOfRotation(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.MeshAxisOfRotation);
		return 1;
	}

	/// <summary>
	/// The getters appear in the same order as the RegVar calls in Register, which makes a missing
	/// pair easy to spot. The order has no effect at runtime.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NextTrailCenter(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.NextTrailCenter);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_PreviousTrailCenter(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.PreviousTrailCenter);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_PercentageAlongTrail(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.PercentageAlongTrail);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TrailWidth(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.ParticleSystemVertexStream.TrailWidth);
		return 1;
	}

	/// <summary>
	/// Converts a Lua number into this enum, for cases where Lua holds the raw integer value rather
	/// than a named member.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber reads argument 1 as a double. Under the Lua C API, a missing argument or a
		// value that cannot be converted reads as 0. The cast to int truncates toward zero, so 2.9
		// becomes 2 and -1.5 becomes -1.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// A C# enum cast does not check membership. For example, 3 becomes whichever member has
		// value 3, and an integer that matches no member still yields a value of the enum type,
		// which is then pushed as is.
		UnityEngine.ParticleSystemVertexStream o = (UnityEngine.ParticleSystemVertexStream)arg0;
		// Uses the same ToLua.Push overload as the getters, since the static type is the same, so
		// Lua receives the same kind of value as when it reads a named member.
		LuaInterface.ToLua.Push(L, o);
		// The single result is the converted enum. Argument 1 stays on the stack beneath it, and
		// Lua takes only the top value as the result.
		return 1;
	}
}

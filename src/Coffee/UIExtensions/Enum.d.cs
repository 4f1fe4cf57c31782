/*
 * Holds an interface and three enums; Direction and GradientStyle carry the
 * LuaInterface.CustomLuaClass attribute.
 */
namespace Coffee.UIExtensions{
	/// <summary>
	/// Pairs a settable int index with a read-only ParameterTexture.
	/// </summary>
	public interface IParameterTexture{
		int parameterIndex { get; set; }
		ParameterTexture ptex { get; }
	}

	public enum EffectArea{
		RectTransform,
		Fit,
		Character
	}

	[LuaInterface.CustomLuaClass]
	public enum Direction{
		Horizontal,
		Vertical,
		Angle,
		Diagonal
	}

	[LuaInterface.CustomLuaClass]
	public enum GradientStyle{
		Rect,
		Fit,
		Split
	}
}

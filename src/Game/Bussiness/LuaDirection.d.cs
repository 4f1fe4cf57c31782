/*
 * Six values numbered 0 to 5; Mid is 0 and All is 5.
 */
namespace Game.Bussiness{
	public enum LuaDirection{
		Mid,
		Left,
		Top,
		Right,
		Bottom,
		All
	}
}

/*
 * Two movement kinds: line is 0 and default, parabola is 1.
 */
namespace Game.Bussiness{
	public enum MoveBaseType{
		line,
		parabola
	}
}

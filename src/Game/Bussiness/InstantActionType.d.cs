/*
 * Class is explicitly 1 and Object implicitly 2; 0 names no member.
 */
namespace Game.Bussiness{
	public enum InstantActionType{
		Class = 1,
		Object
	}
}

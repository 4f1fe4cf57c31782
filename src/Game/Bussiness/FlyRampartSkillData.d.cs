/*
 * Value type pairing two ints, both zero in a default instance.
 */
namespace Game.Bussiness{
	public struct FlyRampartSkillData{
		public int groupIndex;
		public int defenseId;
	}
}

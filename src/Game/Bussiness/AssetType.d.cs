/*
 * Prefab is 1, Asset is implicitly 2, Object is 9; 0 names no member.
 */
namespace Game.Bussiness{
	public enum AssetType{
		Prefab = 1,
		Asset,
		Object = 9
	}
}

/*
 * Four states; inactive is 0, so it is the default value.
 */
namespace Game.Bussiness{
	public enum BNodeState{
		inactive,
		failure,
		success,
		running
	}
}

namespace Game.Logic
{
	/// <summary>
	/// One encoded frame action, as recorded for a BattleFrame and saved to the local frame file.
	/// </summary>
	public class BattleFrameOp
	{
		public byte[] bytes;
	}
}

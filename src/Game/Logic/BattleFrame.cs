using System.Collections.Generic;

namespace Game.Logic
{
	/// <summary>
	/// The ops recorded for one logic frame: the frame number, how many ops it holds and each op's
	/// encoded bytes, in the order they ran.
	/// </summary>
	public class BattleFrame
	{
		public int frame;
		public int opCount;
		public BattleFrameOp[] frameOps;

		/// <summary>
		/// Wraps each encoded op of the frame in a BattleFrameOp; opCount is the number of ops.
		/// </summary>
		public static BattleFrame Create(int frame, List<byte[]> bytesAryArr)
		{
			BattleFrame battleFrame = new BattleFrame();
			battleFrame.frame = frame;
			battleFrame.opCount = bytesAryArr.Count;
			battleFrame.frameOps = new BattleFrameOp[bytesAryArr.Count];
			for (int i = 0; i < bytesAryArr.Count; i++)
			{
				BattleFrameOp op = new BattleFrameOp();
				op.bytes = bytesAryArr[i];
				battleFrame.frameOps[i] = op;
			}
			return battleFrame;
		}
	}
}

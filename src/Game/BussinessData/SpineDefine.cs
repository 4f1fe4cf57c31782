using System.Collections.Generic;

namespace Game.BussinessData
{
	/// <summary>
	/// Static map from skeletal animation id to effect offset id; entries are compiled in, not
	/// loaded.
	/// </summary>
	public class SpineDefine
	{
		/// <summary>
		/// 骨骼动画触发某个时间点，显示某个特效
		/// 
		/// key:骨骼动画id
		/// value:特效偏移id
		/// 
		/// id: 炮台0001
		///		怪物0002
		///		技能0003
		///		基地0004
		/// 
		/// </summary>
		public static Dictionary<int,int> dicSpineTrickShowEffect =
			new Dictionary<int, int>()
			{
				{60003,400104},//丧尸击杀节杖
			};
	}
}

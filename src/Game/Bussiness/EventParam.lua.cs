/*
 * Plain field bag of event creation values: group, grid, ranges, bound entity and fixed buff ids.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
	public class EventCreateParam
	{
		public int groupIndex;
		public int fixValue;
		public int rogueId;
		public bool isCountRogueEarning;
		public int grid;
		public int[][] ranges;
		public BattleBaseEntity entity;
		public List<int> fixBuffIds;
	}

}

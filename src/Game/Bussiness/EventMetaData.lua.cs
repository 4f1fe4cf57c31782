/*
 * Plain data holder for an entity type, job, unit id and camp counts and maps, and a place type.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
	public class EventMetaData
	{
		public string entityType;
		public int jobCount;
		public int unitIdCount;
		public int campCount;
		public Dictionary<int, int> jobs;
		public BattleDefine.PlaceType placeType;
		public Dictionary<int, int> unitIds;
		public Dictionary<int, string> camps;
	}
}

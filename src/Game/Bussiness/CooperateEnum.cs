/*
 * Plain data types for cooperative mode: a dungeon difficulty enum, and the event list that
 * CooperateProxy fills from Lua, where each event pairs an id with a value.
 */
using System.Collections.Generic;
namespace Game.Bussiness
{
  public class CooperateEnum
  {
        //----------------------------------------- 关卡难度--------------------------------------
        public enum DungeonType
        {
            Normal = 1,
            Rainbow = 2
        }
  }

    public class CooperateEventInfo
    {
        public int event_id;
        public int fix_value = 2;
    }

    public class ScCooperateInfo
    {
        public List<CooperateEventInfo> events = new List<CooperateEventInfo>();
    }
}

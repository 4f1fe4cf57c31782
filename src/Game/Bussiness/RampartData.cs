/*
 * Data records for rampart defense skills: per-skill trigger, energy and cooldown settings with an
 * event list, a defense id with its level, and an id with a count.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RampartSkillInfo
    {
        public int eventId;        
        public int num;            //升级的数量
        public int triggerEnergy;  //触发能量
        public int defenseId;      //防御面板技能id
        public int coolingTime;    //冷却时间 
        public int changeCoolingTime; //冷却后每 y 秒增加
        public int needCoolingTime;//需要几次冷却时间
        /// <summary>
        /// Each entry is an int array whose length this class does not fix.
        /// </summary>
        public List<int[]> eventList; //事件列表
    }

    public class RampartAllSkill
    {
        public int defenseId;
        public int skillLev;
    }
    
    public class GroupIndexMountSkillInfo
    {
        public int id;
        public int num;
    }
}

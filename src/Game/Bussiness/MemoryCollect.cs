/*
 * Plain data classes with public fields and empty public constructors that together describe a
 * battle's state. MemoryCollectInfo is the root: it holds a random seed, an entity count, two hp
 * values, and lists of entity, buff, passive, skill-tree and skill records. Each MemoryEntityData
 * carries its own list of MemoryHeroControlData. Buff and passive records point at an entity
 * through entityId, and skill records through bindEntityId and firstEntityId. Nothing here checks
 * that those ids match an entry in entityDatas.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class MemoryCollectInfo
    {
        public ulong randomSeed;

        public int entityNum;
        public long hp1;
        public long hp2;
        

        /// <summary>
        /// The constructor creates none of these lists, so each stays null until a caller assigns
        /// it, and readers must handle null as well as empty.
        /// </summary>
        public List<MemoryEntityData> entityDatas;
        public List<MemoryBuffData> buffDatas;
        public List<MemoryPassiveData> passiveDatas;
        public List<MemorySkillTreeData> skillTreeDatas;
        public List<MemorySkillData> arySkills;
        
        
        public MemoryCollectInfo(){}
    }
    
    public class MemoryEntityData
    {
        public int id;
        public int curGrid;
        public int baseId;
        public int groupIndex;
        public int step;
        public BattleDefine.EntityType entityType;
        public BattleDefine.EntitySubType subType;
        
        public int relSkillId;
        public int relId;
        public int skillId;
        public int skillLev;
        public int targetId;
        public int atk;
        public int atkSpeed;
        /// <summary>
        /// hp is a long, while every coordinate after it is an int, one field per axis, for the
        /// current position, last position, forward vector and target position.
        /// </summary>
        public long hp;
        //pos
        public int posX;
        public int posY;
        public int posZ;
        // last pos
        public int ftposX;
        public int ftposY;
        public int ftposZ;
        //forward
        public int forwardX;
        public int forwardY;
        public int forwardZ;
        //target pos
        public int targetX;
        public int targetY;
        public int targetZ;
        public int lastingTime;
        public bool isDelayRemove;
        public int delayRemoveTime;
        public bool isChangeLine;
        public int lineId;
        /// <summary>
        /// Stays null until assigned, like the lists in MemoryCollectInfo.
        /// </summary>
        public List<MemoryHeroControlData> heroControls;
        public MemoryEntityData(){}
    }

    public class MemoryHeroControlData
    {
        public int groupIndex;
        public int baseId;
        public int controlTime;
        public int controlWaitTime;
        public int deltaTime;
        public int addResistNum;
        public int addLayerNum;
        public MemoryHeroControlData(){}
    }

    public class MemoryBuffData
    {
        public int id;
        public int buffId;
        public int entityId;
        public MemoryBuffData(){}
    }
    
    public class MemoryPassiveData
    {
        public int id;
        public int passiveId;
        public int entityId;
        public bool existCond;
        public int condRealTime;
        public MemoryPassiveData(){}
    }
    
    
    public class MemorySkillTreeData
    {
        public int baseId;
        public int relEntityId; 
        public int skillId;
        public int skillLev;
        public int firstEntityId;
        public MemorySkillTreeData(){}
    }

    public class MemorySkillData
    {
        public int skillId;
        public int skillLev;
        public int firstEntityId;
        //目前绑定的单位Id
        public int bindEntityId;
        public int bindEntityBaseId;

        public int cd;
        public int interval;
        public int waitTime;
        public int coolingTime;
        public int lastResetCDFrame;
        
        public MemorySkillData(){}
    }
}

/*
 * Plain data records for the battle route and wave model: integer and float grid positions, gate
 * and round settings, grid layout, routes with their nodes and grid lookups, and skill damage and
 * release values. Only TinyPos and RouteElement carry behaviour. TinyPos is a mutable struct, and
 * RouteElement.DeleteMe empties its collections.
 */
using LitJson;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Game.Bussiness
{
    /// <summary>
    /// As a struct, TinyPos is copied on assignment. Calling Set on a copy read from a list indexer
    /// or a property leaves the stored value unchanged.
    /// </summary>
    public struct TinyPos
    {
        public int x;
        public int z;

        public TinyPos(int x, int z)
        {
            this.x = x;
            this.z = z;
        }
        public void Set(int x, int z)
        {
            this.x = x;
            this.z = z;
        }
    }
    /// <summary>
    /// Float counterpart of TinyPos, with no Set method.
    /// </summary>
    public struct TinyPosF
    {
        public float x;
        public float z;

        public TinyPosF(float x, float z)
        {
            this.x = x;
            this.z = z;
        }
    }
    public class LineGridElement
    {
        public int grid;
        public int toTarget;
        public int index;
        public int nodeIndex;
    }

    public class EnemyElement
    {
        public int baseId;
        public int num;
        public int lev;
    }

    public class GateElement
    {
        public int gateId;
        public int baseId;
        public int ai;
        public int startRound;
        public int delayTime;
        public int lineId;
        public BattleDefine.GridOffsetDir offsetDir;
        public int speedUp;
        public int unitNum;
        /// <summary>
        /// npcList is a jagged array, so each inner array can have its own length;
        /// carriage_npc_list adds one more level of nesting.
        /// </summary>
        public int[][] npcList;
        public int[][][] carriage_npc_list;
        public int carriageInterval;
        public int lev;
        public int attrCalLev;
        public int realTime;
        public int lineTime;
        public bool isShowLine;
        public int nextGenTime;
        public bool isCreate;
        public int createCount;
        public int beginGrid;
        public int settleGateId;
        public int[] skillList;
        public bool isFinalSettleGate;
        public bool isBossGate;
        /// <summary>
        /// canShowLine starts true, while every other bool in this class defaults to false.
        /// </summary>
        public bool canShowLine = true;
        public int[] lineIds;
        public int monsterInterval;
        public int unitTipsId;
        public bool isCreateSelfBoss;
        public bool isCreateOppositeBoss;
        public int createSelfBossTime; // 创建boss时间
        public int createOppositeBossTime; // 创建boss时间
        public int spFactor;
        public float phyFactor;
        public float hpFactor;
        public int monsterCount;
        public int totalSp; // 总的怪物sp
        public int roundUnitSpWeight; // 回合单位sp权重
        public float pvpSpFactor; // pvp的时候使用到的战斗者sp系数

    }
    public class RoundLineElement
    {
        public int gateId;
        public int round;
    }
    public class RoundLineUnitElement
    {
        public int num;
        public bool isShow;
    }
    public class RoundElement
    {
        public int round;
        public int maxTime;
        public int preRound;
        public bool isBegin;
        public bool isOver;
        public int realTime;
        // 结束的数量
        public int overNum;
        public int selfOverNum;
        public int oppositeOverNum;
        /// <summary>
        /// Each RoundElement gets its own dictionary, pre-seeded with keys 1 and 2 at 0. Counts for
        /// those two groups can be read or incremented through the indexer without a ContainsKey
        /// check. Reading any other key through the indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, int> groupIndexOverNum = new Dictionary<int, int>()
        {
            { 1, 0},
            { 2, 0}
        };
        public int remainNum;
        public int maxUnitNum; // 回合配置怪物总数量
        public int openTime;
        public bool isForce;
        public bool isLast;
        public int bossId; // bossID
        public bool isGenSelfBoss;
        public bool isGenOppositeBoss;
        public EventBase addBuffEvent;
    }

    public class GridElement
    {
        public VInt3 beginPos;
        public int gridWidth;
        public int gridHalfWidth;
        public int gridHeight;
        public int gridHalfHeight;
        public int col;
        public int row;
        public int width;
        public int height;
        public int maxGridNum;
    }
    public class ShowRouteElement
    {
        public int round;
        public Dictionary<int, int> routes;
    }
    public class RouteElement
    {
        public int lineId;
        public OneBasedList<LineElement> nodes;
        public bool isFlight;
        public Dictionary<int, int> dicGridToNodeIndex;
        public Logic.FifoMap<int, LineGridElement> lineGridList;
        public Logic.PrimitiveFifoMap<int, int> allGrids;
        public int lineLoopIndex;
        public int lineNodeNum;
        public int lineGridNum;
        public Dictionary<int, List<int>> allGridsIndex;
        /// <summary>
        /// Clears each collection in place rather than dropping it, so anything else holding the
        /// same collection objects also sees them emptied. The ?. operator skips collections that
        /// are null.
        /// </summary>
        public void DeleteMe()
        {
            nodes?.Clear();
            dicGridToNodeIndex?.Clear();
            lineGridList?.Clear();
            allGrids?.Clear();
            allGridsIndex?.Clear();
        }
    }


    public class LineElement
    {
        public int grid;
        public int waitTime;
    }

    public class RowMonsterElement
    {
        public int row;
        public int count;
    }
    public class SkillDmgVO
    {
        public int skillId;
        public int skillLev;
        public int dmgType;
        public long atkEntityId;
        public long targetEntityId;
        public int AValue;
        public int BValue;
        public int dmgFactor;
        public int dmgAppend;
        /// <summary>
        /// Both attribute maps start null, since they have no initializer, and must be assigned
        /// before use.
        /// </summary>
        public Dictionary<string, int> atkEntityAttr;
        public Dictionary<string, int> targetEntityAttr;
        public int ret_hitRate;
        public int ret_evasionRate;
        public bool ret_isEvasion;
        public int ret_atk;
        public int ret_baseDmg;
        public int ret_critRate;
        public bool ret_isCrit;
        public int ret_ctrlBaseDmg;
        public int ret_targetDef;
        public int ret_reduceDmg;
        public int ret_dmgAddValue;
        public int ret_dmg;
        public bool isSkill;
        public string source;
        public bool isEvasion;
        public bool isCtrl;
        public int resultValue;
        public int ctrlPrevDmg;
        /// <summary>
        /// 拼接 baseSkillDmgFactor + floatFactor
        /// </summary>
        public int skillDmgFactor;
        public int baseSkillDmgFactor;
        public int addSkillDmgFactor;
        public int floatFactor;
        public int ctrlLaterDmg;
        public int skillHealFactor;
        public int atk;
    }

    public class SkillRelVo
    {
        public int skillId;
        public int relId;
        public int lastTime;
        public int waitTime;
        public int atkSpeed;
    }
}

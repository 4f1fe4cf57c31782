/*
 * Plain data records that describe battle entities and skill attack entities. EntityData carries
 * the fields common to every entity; heroes, summons, monsters, strategy units and skill entities
 * extend it. Nearly every skill attack kind gets its own SkillEntityData subclass, some with no
 * extra fields. Consumers receive the base type and narrow it with as-casts, so a record of the
 * wrong subclass reaches them as null. Clear only drops references; MonsterEntityData also empties
 * and drops its passenger list.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Base record: id identifies the live entity, and baseId selects its config row, as
    /// BattleCareerStrategyEntity does for strategy units.
    /// </summary>
    public class EntityData
    {
        public int id;
        public int baseId;
        public BattleDefine.EntityGroup group;
        public BattleDefine.EntityType entityType;
        public BattleDefine.EntitySubType subType;
        public bool isFly;
        /// <summary>
        /// Attribute block built with CreateEntityAttr or CreateAtkEntityAttr; Clear sets it to
        /// null.
        /// </summary>
        public EntityAttrDataInfo attr;

        public int lev;
        /// <summary>
        /// Nullable, so having no rotate speed is distinct from a speed of 0.
        /// </summary>
        public int? rotateSpeed;

        public int genFrame;
        /// <summary>
        /// Picks which side's data applies; in cooperative battles BattleCareerStrategyEntity swaps
        /// between groups 1 and 2.
        /// </summary>
        public int groupIndex;
        public bool isCooperateGroup;
        public int summonEntityId;

        public string changeAnimRun;
        public int routeIndex;
        public bool isVirtualHero;

        public int step;

        /// <summary>
        /// BattleFlyEffectEntity overwrites posX, posY and posZ here with the target's position
        /// when its isUpdateTransinfo param is on.
        /// </summary>
        public SkillRelTransInfo transInfo;
        public int changeAnimTime;
        public bool isHeroSummon;

        public bool isMushroom;

        public int heroBaseId;
        public int gateId;
        public int addSameBuffFrame;
        /// <summary>
        /// When set, GetTotalAttr floors a clamped attribute at 0 instead of its configured
        /// minimum.
        /// </summary>
        public bool canReduceMoveSpeed;
        public List<ScSpecAttr> specialAttr;
        public bool isEnergyAtk;
        //是否在坐骑的状态
        public bool isMount = false;

        public bool isSmallSummon;
        public bool isDebugGenUnit;
        public List<int> lightTowerTargets;

        public int defenseId;

        public int portalCount;
        public bool isRemove = false;
        public bool isWoodenPile;

        /// <summary>
        /// Both factories return a fresh, independent EntityAttrDataInfo; they are identical in
        /// this code.
        /// </summary>
        public static EntityAttrDataInfo CreateEntityAttr()
        {
            return new EntityAttrDataInfo();
        }

        public static EntityAttrDataInfo CreateAtkEntityAttr()
        {
            return new EntityAttrDataInfo();
        }

        /// <summary>
        /// Only releases attr; every other field keeps its value, so an instance reused after Clear
        /// still carries its old data.
        /// </summary>
        public virtual void Clear()
        {
            attr = null;
        }
    }

    /// <summary>
    /// Hero record; SummonEntityData builds on it.
    /// </summary>
    public class HeroEntityData : EntityData
    {
        public int skillId;
        public int skillLev;
        public BattleDefine.PlaceType placeType;
        public BattleDefine.EnterDir placeDir;
        public int heroId;
        public bool isPlaceBattleing;

        public BattleDefine.HeroSource drawSource;
        public int lastStep;
        public int angerTime;
        public List<SkillExtraDmgFactor> skill_extra_dmg_factor;
        public int placeGird;
        public int octopus;
        public int summonHpRatio;
        public HeroInfo config;

        //最终伤害的比率，这里设置为1000 ,设置1000方便做乘法          
        public int dmgRatio;

        public bool isNBDog;

        public bool angelSpecEffect;
        /// <summary>
        /// Nullable, so an unset reset probability is distinct from 0.
        /// </summary>
        public int? angelResetProb;
        public int angelEffectId;
        public int angelNature;
        public int showGodzillaAtkSpeedDmg;
        public bool isRedGodzilla;
        public int godzillaFixPer;
    }

    /// <summary>
    /// Summon record that reuses all hero fields and adds a grid and a trap index.
    /// </summary>
    public class SummonEntityData : HeroEntityData
    {
        public int grid;
        public int trapIndex;
    }

    /// <summary>
    /// Monster record; GridSummonEntityData inherits it, including the passenger cleanup in Clear.
    /// </summary>
    public class MonsterEntityData : EntityData
    {
        public int attrCalLev;
        public int tempRouteIndex;
        public int lineNodeIndex;
        public bool hasTransmitEffect;
        public int round;

        public bool dontSend;

        public bool isHead;

        public SpParams spParams;

        public bool source;
        public int monsterSkillLev;
        public bool isPveHeroSummon;
        public bool isNotPingPong;
        public UnitInfo config;

        public BattleDefine.GridOffsetDir offsetDir;
        public int heroGroupIndex;
        public int oldRouteIndex;
        public bool isNotRemove = false;

        public int roundIndex = 0;
        public int parentEntityId;

        /// <summary>
        /// Several fields here start at non-zero values (curPvpHpFix 1, pingPongCount -1,
        /// missionFixHp -1), so a fresh record does not read as zero for them.
        /// </summary>
        public float curPvpHpFix = 1f;
        public float phyFactor;
        public int pingPongCount = -1;

        public bool isMissionMonster;

        public float hpFactor = 0f;

        public float missionFixHp = -1f;
        public bool notCalRoundUnit;

        public int order;
        //是否延迟播放波次怪物出现动画，主要用于少年行动
        public bool delayShow;
        //是否显示怪物昵称
        public bool showName;

        public int skillId;
        public int skillLevel;
        public bool isCustomizedRoute;
        public bool isNotAddSp;
        /// <summary>
        /// Not touched by Clear.
        /// </summary>
        public Dictionary<int, int> dicHitInfo;
        public bool isCarHead;
        public int carId;
        public int goldBaseId;
        public int goldCount;
        /// <summary>
        /// Holds live passenger entity references. Clear empties the list before dropping it, so
        /// any other holder of the same list sees it empty as well.
        /// </summary>
        public List<BattlePassengerNpcEntity> passengers;

        public bool isSpeedUpTogether;
        public int carPreIndex;
        public int createAddBuffId;

        public bool isMainUIStandUnit;
        public int cloneMultValue;

        public int weekChallengeScore;

        public float pvpHpFix;
        public float baseHpFactor;

        public bool isPingPong;
        public override void Clear()
        {
            passengers?.Clear();
            passengers = null;
            base.Clear();
        }
    }

    /// <summary>
    /// BattleCareerStrategyEntity casts its data to this type and keeps null if the record is
    /// another type.
    /// </summary>
    public class CareerStrategyEntityData : EntityData
    {
        public HeroEnum.Career career;
    }

    /// <summary>
    /// Grid-placed summon built on the monster record, so it carries every monster field plus its
    /// own placement, target and centre grids.
    /// </summary>
    public class GridSummonEntityData : MonsterEntityData
    {
        public int relId;
        public bool fixSummon;
        public int posX;
        public int posZ;
        public int targetGrid;
        public int centerGrid;
        public int skillLev;
        public int grid;
        public BattleDefine.PlaceType placeType;
    }

    /// <summary>
    /// Strategy record; Clear does not touch its appendEvents list.
    /// </summary>
    public class StrategyEntityData : EntityData
    {
        public List<int> appendEvents;
        public int grid;
        public int monsterId;
        public BattleDefine.EntityType monsterType;
        public BattleDefine.UnitCategoryType monsterCategoryType;
        public bool canAtk;
        public int sortIndex;
    }

    /// <summary>
    /// Base for skill attack entities. relId is the caster's entity id, targetId is a target entity
    /// (0 for none) and targetPos is the fixed destination, as BattleFlyEffectEntity reads them.
    /// </summary>
    public class SkillEntityData : EntityData
    {
        public int relId;
        public int skillId;
        public int skillLev;
        /// <summary>
        /// Skill instance whose params can override the effect id and scale in
        /// BattleFlyEffectEntity.
        /// </summary>
        public GeometryEntitySkill skill;
        public int centerGrid;
        public int targetId;
        public int endX;
        public int endZ;
        public VInt3 targetPos;
        public int splitId;
        public bool isFirstFindEntity;
        public int delayStartTime;
        public BTreeInput input;
    }

    public class ZhaoYunBoomAtkEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int dirX;
        public int dirZ;
        public int dragonEntityId;
    }

    /// <summary>
    /// Like several other records here, adds no fields and exists only as a distinct type.
    /// </summary>
    public class ContinuousTraceEntityData : SkillEntityData
    {
    }

    public class CondCycleAtkEntityData : SkillEntityData
    {
        public int heroFactor;
    }

    public class DiaupEntityData : SkillEntityData
    {
        public int targetGrid;
        public int gridStep;
    }

    public class CryLinkAtkEntityData : SkillEntityData
    {
        public List<int> aryTargetId;
        public VInt3 beginPos;
    }

    public class FixedFlyEntityData : SkillEntityData
    {
        public VInt3 beginPos;
    }

    public class EmptyAtkEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int lastingTime;
    }

    public class FixedPointEntityData : SkillEntityData
    {
        public int targetGrid;
    }

    public class FixedTimeFlyAtkEntityData : SkillEntityData
    {
    }

    public class FlyAtkEntityData : SkillEntityData
    {
        public int heroFactor;

        /// <summary>
        /// Nullable overrides, so null is distinct from a scale of 0.
        /// </summary>
        public int? fixTargetScale;
        public int? fixTargetEffectScale;
        /// <summary>
        /// Internal, so code outside this assembly cannot read or set it.
        /// </summary>
        internal int delayAttackInterval;
        public BTree tree;
    }

    public class FlyLinkAtkEntityData : SkillEntityData
    {
    }

    public class FlyToPosEntityData : SkillEntityData
    {
        public string targetPosEffectPath;
        public int targetGrid;
        public string flyEffectPath;
        public VInt3 fly_offsetPos;
        public bool fly_isTop;
        public int relEntityId;
        public int hitBoneType;
        public string hitCustomBone;
        public bool isHitBreakBone;
        public int hitEffectLastTime;
        public int[] attackInterval;
        public int deayDelTime;
        public bool targetPos_isTop;
        public VInt3 targetPos_offsetPos;
        public int targetPos_waitTime;
        public int targetPos_lastTime;
        public string hitEffectPath;
    }

    public class GridRangeEntityData : SkillEntityData
    {
        public int grid;
    }

    public class DiaupGroupEntityData : SkillEntityData
    {
        public int targetGrid;
    }

    public class SpurtEntityData : SkillEntityData
    {
        public int relEntityId;
    }

    /// <summary>
    /// BattleFlyEffectEntity narrows its data to this type; it carries only SkillEntityData fields.
    /// </summary>
    public class FlyEffectEntityData : SkillEntityData
    {
    }

    public class BossSummonEntityData : SkillEntityData
    {
        public int grid;
    }

    public class SummonHeroUnitEntityData : SkillEntityData
    {
        public int grid;
        public long addCrystalGolemHp;
        public long addCrystalGolemAtk;
    }

    public class SummonUnitEntityData : SkillEntityData
    {
        public int posX;
        public int posZ;
        public int grid;
    }

    public class TrackAtkEntityData : SkillEntityData
    {
        public int attackMode;
        public List<int> attackInterval;
        public bool isReturn;
        public int sameUnitAttackNum;
        public bool isSameCrit;
        /// <summary>
        /// Nullable, so having no value is distinct from false.
        /// </summary>
        public bool? isCrit;

        public int targetGrid;
        public VInt3 track_offsetPos;
        public bool track_isTop;
        public string hitEffectPath;
        public int hitBoneType;
        public bool isHitBreakBone;
        public SkillRelTransParam inputParams;
        public int delayFlyTime;
        public int fixRangeSize;
        public int venomCrit;
    }

    public class FixedTrackAtkEntityData : SkillEntityData
    {
        public VInt3 beginPos;
    }

    public class FlyTimeAttackEntityData : SkillEntityData
    {
        public string effectPath;
        public VInt3 offsetPos;
        public bool fly_isTop;
        public string hitEffectPath;
        public int hitBoneType;
        public string hitCustomBone;
        public bool isHitBreakBone;
        public int hitEffectLastTime;
        public VFactor playSpeed;
        /// <summary>
        /// The delegate stays referenced for as long as the record lives, since Clear does not
        /// reset it.
        /// </summary>
        public Action callBack;
    }

    public class PreEffectAttackEntityData : SkillEntityData
    {
    }

    public class RoleFlyAttackEntityData : SkillEntityData
    {
    }

    public class TrackAttackEntityData : SkillEntityData
    {
        public int targetGrid;
        public string trackEffectPath;
        public VInt3 track_offsetPos;
        public bool track_isTop;
        public int addDeltaSpeed;
        public string hitEffectPath;
        public bool isReturn;
        public int hitBoneType;
        public string hitCustomBone;
        public bool isHitBreakBone;
        public int hitEffectLastTime;
        public int attackMode;
        public int sameUnitAttackNum;
        //下次轨迹目标单位出现延时
        public int[] attackInterval;
        public bool isSameCrit;
    }

    public class DiffusionAttackEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int targetGrid;
    }

    public class FlyAtkEffectEntityData : SkillEntityData
    {
        public int followId;
        public int addRate;
    }

    public class LaserBallAtkEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int relStep;
    }

    public class LaserCryLinkAtkEntityData : SkillEntityData
    {
        public int relStep;
        /// <summary>
        /// Holds the target entity itself rather than its id.
        /// </summary>
        public BattleBaseEntity targetEntity;
        public VInt3 beginPos;
        public int linkNum;
        public int attackCount;
    }

    public class LaserCryLinkAtkMgrEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int extraCryLinkNum;
    }

    public class RotateSplitAtkEntityData : SkillEntityData
    {
        public VInt3 beginPos;
    }

    public class FlySputteringAtkEntityData : SkillEntityData
    {
        public int summonBaseId;
        public VInt3 beginPos;
        public int targetGrid;
        public bool fixSummon;
        /// <summary>
        /// Keeps a direct reference to an ActionFlySputteringAttack instance.
        /// </summary>
        public ActionFlySputteringAttack actionEntity;
    }

    public class LineFlyAtkEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int startHideTime;
        public int targetGrid;
        public bool isGreenHair;
        public int startStopTime;
    }

    public class LineTrackAtkEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int targetGrid;
        public int tornadoCount;
        public int tornadoIndex;
        public int relFrame;
        public int? effectRotateZ;
    }

    public class RoleFlyAtkEntityData : SkillEntityData
    {
        public int heroFactor;
    }

    public class ShockWaveAtkEntityData : SkillEntityData
    {
        public int startGrid;
        public int targetGrid;
        public int hitBoneType;
        public bool isHitBreakBone;
        public bool isMonster = false;
        public VInt3 beginPos;
        public bool isReturn;
        public int shockSkillId;
        public int attackInterval;
        public int attackDelayTime;
    }

    public class NormalAtkEntityData : SkillEntityData
    {
    }

    public class ActionLockAroundFlyData : SkillEntityData
    {
        public int targetGrid;
        public VInt3 beginPos;
    }

    public class PromptMultistepAtkEntityData : SkillEntityData
    {
        public List<int> fixTargets;
    }

    public class PromptTargetPosEffectEntityData : SkillEntityData
    {
    }

    public class FixPosBombingAtkEntityData : SkillEntityData
    {
        public int flyScale;
        public int delayFlyTime;
        public int driftMinX;
        public int driftMaxX;
        public VInt3 beginPos;
    }

    public class PersistentFlyAtkEntityData : SkillEntityData
    {
        public int lifePercent;
        public int? fixTargetScale;
    }

    /// <summary>
    /// Pair of ints stored on MonsterEntityData.spParams; not an entity record.
    /// </summary>
    public class SpParams
    {
        public int percent;
        public int Fixed;
    }

    public class BTreeEntityData : SkillEntityData
    {
        public int targetGrid;
        public int heroGroupIndex;
        public int posX;
        public int posZ;
    }

    public class PullUnitEntityData : SkillEntityData
    {
        public int targetGrid;
        public VInt3 beginPos;
    }

    public class VenomArmEntityData : SkillEntityData
    {
        public VInt3 beginPos;
        public int curLength;
        public int delayShowTime;
        public int fixRangeSize;
        public bool? isCrit;
        public int venomCrit;
        public int changeEffectLenFactor;
        public int changeEffectWideFactor;
        public int atkEntityTriggerNum;
        public int targetGrid;
        public int fixEffectId;
    }

    /// <summary>
    /// Adds only a nullable crit flag to the skill fields.
    /// </summary>
    public class BigFirePillarAtkEntityData : SkillEntityData
    {
        public bool? isCrit;
    }
}

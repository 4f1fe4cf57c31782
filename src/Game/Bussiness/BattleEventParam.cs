/*
 * Defines what a battle event listener is configured with, and the payload objects its callbacks
 * receive. BattleEventParam is a mutable set of public filter and setting fields plus two
 * callbacks, one returning long and one returning float, each taking a BattleEventCallParam and an
 * int. callBase and callBaseFloat return an override when one is set and otherwise fall back to
 * callParam or callParamFloat. Equality and hashing of a BattleEventParam depend only on those two
 * primary callbacks. BattleEventCallParam is a base whose virtual properties read as null, 0 or
 * false and ignore writes. Each subclass overrides only the properties its event carries, stores
 * them in private fields, and resets them in Clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UniRx;

namespace Game.Bussiness
{
    /// <summary>
    /// One listener registration: public fields hold the filters and settings, and callParam or
    /// callParamFloat is the code to run. Clone copies most fields but not isFirstFindEntity,
    /// triggerProb, updateTriggerProb, isTopAttack or any of the four delegate fields, so a clone
    /// starts with no callbacks.
    /// </summary>
    public class BattleEventParam : ICloneable
    {
        public int eventType;
        
        public int id;
        public BattleDefine.GridAddType type;
        public int grid;
        public int targetId;
        public int skillId;
        public int entityId;
        public int buffId;
        public int passiveId;
        public int bindEntityId;
        public BattleDefine.EntityType entityType;
        public string attr;
        public int groupIndex;
        public int defenseId;
        /// <summary>
        /// Explicitly starts as HeroDmgType.none instead of the enum's zero value, and Clone
        /// carries the current value across.
        /// </summary>
        public BattleDefine.HeroDmgType dmgType = BattleDefine.HeroDmgType.none;
        public BattleDefine.HitType hitType;
        /// <summary>
        /// Null is allowed and means no grid is listened to; HasListenGrid checks for null before
        /// calling Contains.
        /// </summary>
        public HashSet<int> listenGrids;
        /// <summary>
        /// Clone assigns this reference, not a copy, so a clone and its source share one set, and
        /// adding to either is seen by both.
        /// </summary>
        public HashSet<string> attrs;
        public int baseId;
        public bool isMainTarget;
        public bool isTargetId;
        /// <summary>
        /// Shared by reference between a clone and its source, like the other collection fields.
        /// </summary>
        public HashSet<int> dicNotSkillID;
        public BattleDefine.AtkType atkType;
        public int ballistic;
        public bool isOneToOne;
        public BattleDefine.MonsterTriggerMode triggerMode;
        public bool isJump;
        public bool isOpposite; //对面，如黑中的塔1,2号位
        public int eventId;
        public HeroEnum.Career careerType;
        public bool isActive;
        /// <summary>
        /// Clone copies the reference, so both instances read and write the same dictionary.
        /// </summary>
        public Dictionary<int, bool> dicSkillID;
        public bool isLoopEnd;
        public int randDelta;
        public bool isStartPos;
        public int attackCount;
        public int triggerNum;
        /// <summary>
        /// Not copied by Clone; a clone gets false here whatever the source holds.
        /// </summary>
        public bool isFirstFindEntity;
        /// <summary>
        /// Shared by reference with any clone, so counts written through one instance show up in
        /// the other.
        /// </summary>
        public Dictionary<int, int> dicTriggerNum;
        public bool isRealRampart;
        public bool isCheckCrit;
        /// <summary>
        /// Not copied by Clone; a clone starts at 0.
        /// </summary>
        public int triggerProb;
        /// <summary>
        /// Clone passes this set through by reference.
        /// </summary>
        public HashSet<int> dicBaseId;
        /// <summary>
        /// Not copied by Clone; a clone starts at 0.
        /// </summary>
        public int updateTriggerProb;
        /// <summary>
        /// Not copied by Clone; a clone starts at false.
        /// </summary>
        public bool isTopAttack;
        public bool skillBatchAtk;
        /// <summary>
        /// Clone hands the same list instance to the copy, so the clone and the source share one
        /// list.
        /// </summary>
        public List<int> targetEntitys;
        
        /// <summary>
        /// Optional override for callBase. While it is null, callBase reads through to callParam,
        /// so one delegate can serve as both entries.
        /// </summary>
        private Func<BattleEventCallParam, int, long> _callBase;
        /// <summary>
        /// Float counterpart of _callBase; while it is null, callBaseFloat reads through to
        /// callParamFloat.
        /// </summary>
        private Func<BattleEventCallParam, int, float> _callBaseFloat;

        /// <summary>
        /// Returns _callBase if one was assigned, otherwise callParam. It is null only when both
        /// are null. Assigning null restores the fallback, and the getter never writes anything
        /// back into _callBase.
        /// </summary>
        public Func<BattleEventCallParam, int, long> callBase
        {
            get
            {
                if (_callBase == null)
                {
                    // Fallback: with no override, reading callBase gives the same delegate as
                    // callParam.
                    return callParam;
                }

                return _callBase;
            }
            set => _callBase = value;
        }

        /// <summary>
        /// Same fallback scheme as callBase for the float result: _callBaseFloat if set, else
        /// callParamFloat.
        /// </summary>
        public Func<BattleEventCallParam, int, float> callBaseFloat
        {
            get
            {
                if (_callBaseFloat == null)
                {
                    return callParamFloat;
                }

                return _callBaseFloat;
            }
            set => _callBaseFloat = value;
        }

        /// <summary>
        /// Primary long callback. With callParamFloat, it is the only input GetHashCode and Equals
        /// use, so reassigning it changes the hash of an instance already stored in a hashed
        /// collection.
        /// </summary>
        public Func<BattleEventCallParam, int, long> callParam;
        /// <summary>
        /// Primary float callback. It affects the hash only when callParam is null.
        /// </summary>
        public Func<BattleEventCallParam, int, float> callParamFloat;

        //是否是监听目标格子的事件
        public bool HasListenGrid(int grid)
        {
            // A null listenGrids returns false instead of throwing, so callers need not check it
            // first.
            return listenGrids != null && listenGrids.Contains(grid);
        }

        /// <summary>
        /// Shallow copy built with an object initializer. Collections are shared, and the fields it
        /// leaves out keep their defaults. Because the callbacks are left out too, a clone hashes
        /// by identity until callParam or callParamFloat is assigned.
        /// </summary>
        public object Clone()
        {
            return new BattleEventParam
            {
                eventType = eventType,
                id = this.id,
                type = this.type,
                grid = this.grid,
                targetId = this.targetId,
                skillId = skillId,
                entityId = entityId,
                buffId = buffId,
                passiveId = passiveId,
                bindEntityId = bindEntityId,
                entityType = this.entityType,
                attr = this.attr,
                groupIndex = this.groupIndex,
                defenseId = this.defenseId,
                hitType = this.hitType,
                listenGrids = listenGrids,
                attrs = attrs,
                baseId = baseId,
                isMainTarget = this.isMainTarget,
                isTargetId = this.isTargetId,
                dicNotSkillID = dicNotSkillID,
                dmgType = dmgType,
                atkType = atkType,
                ballistic = ballistic,
                isOneToOne = isOneToOne,
                triggerMode = triggerMode,
                isJump = isJump,
                isOpposite = isOpposite,
                eventId = eventId,
                careerType = careerType,
                isActive = isActive,
                dicSkillID = dicSkillID,
                isLoopEnd = isLoopEnd,
                randDelta = randDelta,
                isStartPos = isStartPos,
                attackCount = attackCount,
                triggerNum = triggerNum,
                dicTriggerNum = dicTriggerNum,
                isRealRampart = isRealRampart,
                isCheckCrit = isCheckCrit,
                dicBaseId = dicBaseId,
                skillBatchAtk = skillBatchAtk,
                targetEntitys = targetEntitys,
            };
        }
        
        /// <summary>
        /// Equal only for a non-null object of exactly the same runtime type whose hash matches.
        /// The hash comes from the callbacks alone, so every other field plays no part in equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // The class does not overload ==, so this is a reference check that short-circuits
            // comparing an instance with itself.
            if (this == obj)
            {
                return true;
            }

            // Requires exactly the same runtime type; an instance of a derived type never equals a
            // base instance here, even with the same callback.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            
            // Equality is reduced to hash equality. Two params holding the same callParam delegate
            // instance compare equal even if their grid or skillId differ. Two distinct params
            // with no callbacks fall back to identity hashes, so they usually differ.
            return GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Hash source in priority order: callParam, then callParamFloat, then object identity.
        /// _callBase and _callBaseFloat are never consulted.
        /// </summary>
        public override int GetHashCode()
        {
            if (callParam != null)
            {
                // When both callbacks are set, only callParam counts; callParamFloat is ignored.
                return callParam.GetHashCode();
            }
            else if (callParamFloat != null)
            {
                return callParamFloat.GetHashCode();
            }
            else
            {
                // With neither callback set, identity is used, so such params are equal only to
                // themselves apart from rare hash collisions.
                return base.GetHashCode();
            }
        }
    }

    //事件参数
    public class BattleEventCallParam
    {
        //英雄id
        public virtual int? targetId
        {
            // Default for every virtual property in this base: the getter returns null, 0 or
            // false, and the setter discards the value. Writing a property that a subclass does
            // not override is lost without an error, and reading it gives the default.
            get => null;
            set { }
        }
        
        //是否属于联动技能
        public virtual bool isRel
        {
            get => false;
            set { }
        }
        
        //联动id
        public virtual int relId
        {
            get => 0;
            set { }
        }

        //第一个实体id
        public virtual int? firstEntityId
        {
            get => null;
            set { }
        }
        
        //目标
        public virtual string 目标
        {
            get => null;
            set { }
        }

        //技能的变换位置
        public virtual SkillRelTransInfo transInfo
        {
            get => null;
            set { }
        }

        //攻击者
        public virtual IEntityAble atkEntity
        {
            get => null;
            set { }
        }

        //目标实体
        public virtual IEntityAble targetEntity
        {
            get => null;
            set { }
        }

        //目标位置
        public virtual VInt3 targetPos
        {
            // Base default is null. The base Clear writes here through virtual dispatch, so it
            // clears real storage only in subclasses that override targetPos.
            get => null;
            set { }
        }

        public virtual int? centerGrid { get => null; set { } }

        //是否暴击
        public virtual bool isCrit
        {
            get => false;
            set { }
        }

        //伤害值
        public virtual long ? dmgValue
        {
            // Nullable so a payload can report that it carries no damage value. The base returns
            // null, and only an override supplies a number.
            get => null;
            set { }
        }

        //攻击id
        public virtual int? atkId
        {
            get => null;
            set { }
        }

        public virtual int? 数量 { get => null; set { } }

        //主技能 螳螂(打断)
        public virtual int directRelId
        {
            get => 0;
            set { }
        }
        
        public virtual int? posX
        {
            get => null;
            set { }
        }

        public virtual int? posZ
        {
            get => null;
            set { }
        }

        public virtual long? atkDmg
        {
            get => null;
            set { }
        }

        public virtual int skillId
        {
            get => 0;
            set { }
        }

        //最大循环数
        public virtual int? loopCount
        {
            get => null;
            set { }
        }
        public virtual int? loopMaxNum
        {
            // Like the other nullable defaults, null here means the payload does not carry this
            // value; code reading it should test HasValue.
            get => null;
            set { }
        }
        public virtual int groupIndex
        {
            get => 0;
            set { }
        }
        public virtual int? mainTargetId
        {
            get => null;
            set { }
        }
        public virtual SkillRelTransInfo mainTransInfo
        {
            get => null;
            set { }
        }
        public virtual int? buffId
        {
            get => null;
            set { }
        }
        public virtual int? overlayNum { get => null; set { } }

        public virtual long? value
        {
            get => null;
            set { }
        }
        
        public virtual long? maxValue
        {
            get => null;
            set { }
        }
        
        /// <summary>
        /// Non-nullable, so a payload that does not carry it cannot be told apart from one that
        /// carries 0.
        /// </summary>
        public virtual long diff
        {
            get => 0;
            set { }
        }
        
        public virtual int id
        {
            get => 0;
            set { }
        }

        public virtual int baseId
        {
            get => 0;
            set { }
        }
        
        public virtual BattleDefine.EntityType? entityType
        {
            get => null;
            set { }
        }
        
        public virtual int? dis
        {
            get => null;
            set { }
        }
        
        public virtual int entityId
        {
            get => 0;
            set { }
        }
        
        public virtual int? passiveId
        {
            get => null;
            set { }
        }

        public virtual BattleDefine.DmgType? dmgType
        {
            get => null;
            set { }
        }
        
        public virtual HeroEnum.Career? relCareer { get => null; set { } }

        public virtual long reduceHp
        {
            get => 0;
            set { }
        }
        
        public virtual BattleDefine.HitType? hitType
        {
            get => null;
            set { }
        }

        public virtual long increaseHp
        {
            get => 0;
            set { }
        }
        
        public virtual EntityData entityData
        {
            get => null;
            set { }
        }

        public virtual int? healValue
        {
            get => null;
            set { }
        }
        
        public virtual int? killNum
        {
            get => null;
            set { }
        }

        public virtual int round
        {
            get => 0;
            set { }
        }
        public virtual int? gateId
        {
            get => null;
            set { }
        }
        public virtual long srcValue
        {
            get => 0;
            set { }
        }

        public virtual long curValue
        {
            get => 0;
            set { }
        }
        
        public virtual int? srcDmgValue
        {
            get => null;
            set { }
        }
        
        public virtual int? curDmgValue
        {
            get => null;
            set { }
        }
        
        public virtual int? fixValue
        {
            get => null;
            set { }
        }
        
        public virtual int? hitNum
        {
            get => null;
            set { }
        }
        
        public virtual int? addNum { get => null; set { } }

        public virtual BattleDefine.DmgShow? dmgShow
        {
            get => null;
            set { }
        }
        public virtual int? dmgScaleLevel
        {
            get => null;
            set { }
        }

        public virtual string attr
        {
            get => null;
            set { }
        }
        
        public virtual BattleDefine.UnitCategoryType unitCategoryType
        {
            // Unlike its neighbours, this default is not a neutral value: any payload that does
            // not override it reports UnitCategoryType.boss.
            get => BattleDefine.UnitCategoryType.boss;
            set { }
        }
        
        public virtual bool isHeroSummon
        {
            get => false;
            set { }
        }
        
        public virtual EntityAttrDataInfo attrDict
        {
            get => null;
            set { }
        }
        
        public virtual AttrHpData attrHpData
        {
            get => null;
            set { }
        }
        
        public virtual int grid
        {
            get => 0;
            set { }
        }
        
        public virtual int? critDmgValue
        {
            get => null;
            set { }
        }
        
        public virtual BattleDefine.AtkType? atkType
        {
            get => null;
            set { }
        }

        /// <summary>
        /// Nullable faction damage type. It is separate from heroDmgType and dmgType, and each
        /// returns null in the base.
        /// </summary>
        public virtual BattleDefine.HeroDmgType? factionDmgType { get => null; set { } }
        public virtual int? ballistic
        {
            get => null;
            set { }
        }
        
        public virtual int? oldBaseId
        {
            get => null;
            set { }
        }

        public virtual int? oldHeroId
        {
            get => null;
            set { }
        }
        
        public virtual BattleDefine.HeroSource? drawSource
        {
            get => null;
            set { }
        }

        public virtual int step
        {
            get => 0;
            set { }
        }
        
        public virtual BattleDefine.GridAddType? type
        {
            get => null;
            set { }
        }
        
        public virtual BattleHitParam hitParams
        {
            get => null;
            set { }
        }
        
        public virtual BattleDefine.HeroDmgType? heroDmgType
        {
            get => null;
            set { }
        }

        public virtual int? index { get => null; set { } }

        public virtual int? num
        {
            get => null;
            set { }
        }
        
        public virtual int heroUnionId
        {
            get => 0;
            set { }
        }
        
        public virtual int oldStep
        {
            get => 0;
            set { }
        }
        
        public virtual int newStep
        {
            get => 0;
            set { }
        }
        
        public virtual bool isPlace
        {
            get => false;
            set { }
        }
        
        public virtual VInt3 secondHarmPos
        {
            get => null;
            set { }
        }
        
        public virtual List<GenUnitElement> entitys
        {
            get => null;
            set { }
        }
        
        public virtual BattleBaseEntity entity
        {
            get => null;
            set { }
        }
        
        public virtual BattleDefine.HeroChange? heroChange
        {
            get => null;
            set { }
        }
        
        public virtual int? lastEntityId { get => null; set { } }

        /// <summary>
        /// Non-nullable, unlike its last/select siblings, so an absent value reads as 0 rather than
        /// null.
        /// </summary>
        public virtual int selectEntityId { get => 0; set { } }

        public virtual int? lastGrid { get => null; set { } }

        public virtual int? selectGrid { get => null; set { } }

        public virtual int? lastBaseId { get => null; set { } }

        public virtual int? selectBaseId { get => null; set { } }

        public virtual int? lastCareer { get => null; set { } }

        public virtual int? selectCareer { get => null; set { } }

        public virtual int? selectHeroId { get => null; set { } }
        public virtual BuffDefine.SpecType? specType { get => null; set { } }
        public virtual int? uniqueId { get => null; set { } }

        public virtual int lastStep { get => 0; set { } }
        public virtual int? findEntityId
        {
            get => null;
            set { }
        }
        
        public virtual int? targetEntityId
        {
            get => null;
            set { }
        }
        
        public virtual int? originLineId
        {
            get => null;
            set { }
        }
        
        public virtual int newLineId
        {
            get => 0;
            set { }
        }
        
        public virtual List<int> buffIds
        {
            get => null;
            set { }
        }

        public virtual int? sendGroupIndex { get => null; set { } }

        public virtual int? rogueId { get => null; set { } }

        public virtual long resultValue { get => 0; set { } }
        
        public virtual bool isEnergyAtk { get => false; set { } }

        public virtual int? splitId { get => null; set { } }

        public virtual int defenseId { get => 0; set { } }

        public virtual int triggerEnergy { get => 0; set { } }

        public virtual int allCount { get => 0; set { } }

        public virtual bool isDie { get => false; set { } }

        public virtual int relFrame { get => 0; set { } }

        public virtual int prob { get => 0; set { } }

        /// <summary>
        /// Declared nullable, but the base getter returns 0 rather than null, so HasValue is true
        /// even for payloads that never set it.
        /// </summary>
        public virtual int? changeValue { get => 0; set { } }
        
        public virtual int atkEntityTriggerNum { get => 0; set { } }

        public virtual int venomCrit { get => 0; set { } }

        public virtual int fixRangeSize { get => 0; set { } }

        public virtual int delayShowTime { get => 0; set { } }

        /// <summary>
        /// Base reads false; BattleEventSkillBatchAtkCallParam is the subclass here that stores it.
        /// </summary>
        public virtual bool skillBatchAtk { get => false; set { } }

        /// <summary>
        /// Base reads null; only the batch-attack payload keeps a list, and it stores the caller's
        /// reference rather than a copy.
        /// </summary>
        public virtual List<int> targetEntitys { get => null; set { } }

        public virtual int fireBoomCount { get => 0; set { } }
        

        /// <summary>
        /// Base reset. It assigns targetPos through the virtual setter, so in a subclass that
        /// overrides targetPos but not Clear, such as
        /// BattleEventAtkEntityMoveBeginIntervalTimeCallParam, this clears that payload's position
        /// and nothing else. The overrides in this file do not call base.Clear.
        /// </summary>
        public virtual void Clear()
        {
            targetPos = null;
        }

        /// <summary>
        /// Returns a new empty dictionary on each call; no payload in this file overrides it, so
        /// each one produces an empty map.
        /// </summary>
        public virtual Dictionary<string, object> BuildDict()
        {
            return new Dictionary<string, object>();
        }
    }

    //战斗事件回调参数
    public class BattleEventEntityDieCallParam : BattleEventCallParam
    {
        /// <summary>
        /// Only stored value for this payload; every other property falls back to the base
        /// defaults.
        /// </summary>
        private int _entityId;
        
        public override int entityId
        {
            get => _entityId;
            set => _entityId = value;
        }

        /// <summary>
        /// Resets through the overridden setter, leaving entityId at 0.
        /// </summary>
        public override void Clear()
        {
            entityId = 0;
        }
    }
    
    //批量攻击
    public class BattleEventSkillBatchAtkCallParam : BattleEventCallParam
    {
        private bool _skillBatchAtk;
        private List<int> _targetEntitys;

        /// <summary>
        /// Stored here, unlike the base, so batch-attack listeners can read whether the attack is
        /// batched.
        /// </summary>
        public override bool skillBatchAtk
        {
            get => _skillBatchAtk;
            set => _skillBatchAtk = value;
        }

        /// <summary>
        /// Holds the caller's list by reference; Clear drops the reference but does not empty the
        /// list itself.
        /// </summary>
        public override List<int> targetEntitys
        {
            get => _targetEntitys;
            set => _targetEntitys = value;
        }
        
        /// <summary>
        /// Resets the batch flag and drops the target list; relId is assigned too, through whatever
        /// setter this type resolves.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            skillBatchAtk = false;
            targetEntitys = null;
        }
    }
    
    
    //战斗事件回调参数(技能攻击)
    public class BattleEventSkillAtkCallParam : BattleEventCallParam
    {
        /// <summary>
        /// Backing fields for the skill-attack payload. The nullable properties targetId,
        /// mainTargetId and atkDmg store plain values, so their getters never return null.
        /// </summary>
        private int _relId;
        private int _targetId;
        private bool _isCrit;
        private int _mainTargetId;
        private long _atkDmg;
        private SkillRelTransInfo _mainTransInfo;
        private bool _isEnergyAtk;

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        /// <summary>
        /// The setter unwraps with Value, so assigning null throws InvalidOperationException. The
        /// getter converts the int back, reading 0 after Clear rather than null.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }

        public override bool isCrit
        {
            get => _isCrit;
            set => _isCrit = value;
        }

        /// <summary>
        /// Same unwrap rule as targetId: null input throws, and the stored value is never null.
        /// </summary>
        public override int? mainTargetId
        {
            get => _mainTargetId;
            set => _mainTargetId = value.Value;
        }

        /// <summary>
        /// The long damage is kept non-nullable. Setting null throws, and reading after Clear gives
        /// 0.
        /// </summary>
        public override long? atkDmg
        {
            get => _atkDmg;
            set => _atkDmg = value.Value;
        }

        public override SkillRelTransInfo mainTransInfo
        {
            get => _mainTransInfo;
            set => _mainTransInfo = value;
        }
        
        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        /// <summary>
        /// Resets the nullable-backed properties through their fields, which avoids the unwrap in
        /// their setters. relId and isEnergyAtk go through their overridden setters. The end state
        /// is 0, false or null for every stored value.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            _targetId = 0;
            _isCrit = false;
            _mainTargetId = 0;
            _atkDmg = 0;
            _mainTransInfo = null;
            isEnergyAtk = false;
        }
    }
    
    //战斗事件回调参数(技能攻击预读)
    public class BattleEventSkillPreReadyAtkCallParam : BattleEventCallParam
    {
        private int _targetId;
        
        /// <summary>
        /// Only targetId is stored for the pre-ready event. As elsewhere, setting null throws and
        /// the getter reads 0 after Clear.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }
        
        public override void Clear()
        {
            _targetId = 0;
        }
    }


    //战斗事件回调参数(技能攻击 之 准备攻击)
    public class BattleEventSkillReadyAtkCallParam : BattleEventCallParam
    {
        private int _relId;
        private int _targetId;
        private bool _isEnergyAtk;

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        /// <summary>
        /// Unwraps with Value; a null assignment throws instead of clearing the id.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }

        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        /// <summary>
        /// Returns relId, targetId and isEnergyAtk to 0, 0 and false so the payload holds nothing
        /// from the previous event.
        /// </summary>
        public override void Clear()
        {
            relId = 0;
            _targetId = 0;
            isEnergyAtk = false;
        }
    }
    
    //战斗事件回调参数(技能攻击 之 步骤)
    public class BattleEventSkillAtkStepCallParam : BattleEventCallParam
    {
        private int _relId;

        /// <summary>
        /// Only relId is stored for an attack step; all other properties keep base behaviour.
        /// </summary>
        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override void Clear()
        {
            relId = 0;
        }
    }
    
    //战斗事件回调参数 技能攻击移动结束
    public class BattleEventAtkMoveCompleteCallParam : BattleEventCallParam
    {
        private int _skillId;
        private int _targetId;
        private VInt3 _targetPos;
        private IEntityAble _atkEntity;

        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }

        public override int? targetId
        {
            // Returns the stored int, so it is never null. The setter unwraps, so passing null
            // throws.
            get => _targetId;
            set => _targetId = value.Value;
        }

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        /// <summary>
        /// Assigns through the setters. targetId = 0 is converted to a non-null int?, so the unwrap
        /// in the setter succeeds.
        /// </summary>
        public override void Clear()
        {
            skillId = 0;
            targetId = 0;
            targetPos = null;
            atkEntity = null;
        }
    }
    
    //战斗事件回调参数 技能攻击移动开始
    public class BattleEventAtkMoveInitCallParam : BattleEventCallParam
    {
        private int _skillId;
        private int _targetId;

        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }

        public override int? targetId
        {
            // Setter requires a value; Clear sets the field directly to 0.
            get => _targetId;
            set => _targetId = value.Value;
        }

        public override void Clear()
        {
            skillId = 0;
            _targetId = 0;
        }
    }

    //战斗事件回调参数 攻击逻辑 -> 光波、导弹：最开始发射时触发
    public class BattleEventAtkAllBeforeCallParam : BattleEventCallParam
    {
        /// <summary>
        /// Stores the launch-time data: skill, rel id, total count, fireBoomCount and the transform
        /// info.
        /// </summary>
        private int _skillId;
        private int _relId;
        private int _allCount;
        private int _fireBoomCount;
        private SkillRelTransInfo _transInfo;

        public override int skillId
        {
            get => _skillId;
            set => _skillId = value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override int allCount
        {
            get => _allCount;
            set => _allCount = value;
        }

        public override int fireBoomCount
        {
            get => _fireBoomCount;
            set => _fireBoomCount = value;
        }

        public override SkillRelTransInfo transInfo
        {
            get => _transInfo;
            set => _transInfo = value;
        }

        /// <summary>
        /// Mixes setter and field writes, but both reach the same backing fields, leaving counts at
        /// 0 and transInfo null.
        /// </summary>
        public override void Clear()
        {
            skillId = 0;
            relId = 0;
            allCount = 0;
            _fireBoomCount = 0;
            _transInfo = null;
        }
    }
    
    //战斗事件回调参数 实体对实体时触发
    public class BattleEventAtkEntityAtkCallParam : BattleEventCallParam
    {
        private int _targetId;
        private int _relId;
        private IEntityAble _atkEntity;

        /// <summary>
        /// Reading gives the stored int, so it is never null. Setting null throws from the Value
        /// unwrap.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        /// <summary>
        /// Resets the target through its field to skip the unwrap, and the rel id and attacker
        /// through their setters.
        /// </summary>
        public override void Clear()
        {
            _targetId = 0;
            relId = 0;
            atkEntity = null;
        }
    }
    
    //战斗事件回调参数 实体的第一次攻击
    public class BattleEventAtkEntityFirstAtkCallParam : BattleEventCallParam
    {
        private int _targetId;
        private int _relId;
        private IEntityAble _atkEntity;

        /// <summary>
        /// Same storage and null rule as BattleEventAtkEntityAtkCallParam.targetId.
        /// </summary>
        public override int? targetId
        {
            get => _targetId;
            set => _targetId = value.Value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        /// <summary>
        /// Leaves targetId at 0, relId at 0 and atkEntity null.
        /// </summary>
        public override void Clear()
        {
            _targetId = 0;
            relId = 0;
            atkEntity = null;
        }
    }
    
    /// <summary>
    /// Payload carrying a target position, rel id, attacker and energy-attack flag; it has the same
    /// shape and reset as the turn-toward and move-begin payloads.
    /// </summary>
    public class BattleEventMarkAtkEntityAtk : BattleEventCallParam
    {
        private VInt3 _targetPos;
        private int _relId;
        private IEntityAble _atkEntity;
        private bool _isEnergyAtk;

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }
        
        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        /// <summary>
        /// Returns all four stored values to null, 0, null and false.
        /// </summary>
        public override void Clear()
        {
            targetPos = null;
            relId = 0;
            atkEntity = null;
            isEnergyAtk = false;
        }
    }
    
    //战斗事件回调参数 实体转向 实体对实体时触发
    public class BattleEventAtkEntityTurnTowardCallParam : BattleEventCallParam
    {
        private VInt3 _targetPos;
        private int _relId;
        private IEntityAble _atkEntity;
        private bool _isEnergyAtk;

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        /// <summary>
        /// Resets position, rel id, attacker and energy flag.
        /// </summary>
        public override void Clear()
        {
            targetPos = null;
            relId = 0;
            atkEntity = null;
            isEnergyAtk = false;
        }
    }
    
    //战斗事件回调参数 攻击逻辑 -> 实体移动开始前 实体对实体时触发
    public class BattleEventAtkEntityMoveBeginCallParam : BattleEventCallParam
    {
        private VInt3 _targetPos;
        private int _relId;
        private IEntityAble _atkEntity;
        private bool _isEnergyAtk;

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        /// <summary>
        /// Same reset as the turn-toward payload.
        /// </summary>
        public override void Clear()
        {
            targetPos = null;
            relId = 0;
            atkEntity = null;
            isEnergyAtk = false;
        }
    }
    
    //战斗事件回调参数 攻击逻辑 -> 移动前等待时间完成 实体对实体时触发
    public class BattleEventAtkEntityMoveBeginIntervalTimeCallParam : BattleEventCallParam
    {
        /// <summary>
        /// Stores position, rel id and attacker but does not override Clear. Calling Clear runs the
        /// base version, which nulls only targetPos through the overridden setter and leaves relId
        /// and atkEntity as they were.
        /// </summary>
        private VInt3 _targetPos;
        private int _relId;
        private IEntityAble _atkEntity;

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }
    }
    
    //战斗事件回调参数 攻击逻辑 -> 实体到达目标点 实体对实体时触发
    public class BattleEventAtkEntityMoveCompleteCallParam : BattleEventCallParam
    {
        private VInt3 _targetPos;
        private int _relId;
        private IEntityAble _atkEntity;
        private bool _isEnergyAtk;
        
        /// <summary>
        /// Backs the nullable splitId. The stored int means the getter never returns null.
        /// </summary>
        private int _splitId;

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }

        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        /// <summary>
        /// Value unwrap: null input throws. Clear passes 0, which converts to a non-null int? and
        /// succeeds.
        /// </summary>
        public override int? splitId
        {
            get => _splitId;
            set => _splitId = value.Value;
        }

        /// <summary>
        /// Resets all five stored values, including splitId through its setter.
        /// </summary>
        public override void Clear()
        {
            targetPos = null;
            relId = 0;
            atkEntity = null;
            isEnergyAtk = false;
            splitId = 0;
        }
    }
    
    
    
    //战斗事件回调参数 攻击逻辑 -> 实体完成单个目标攻击时触发 实体对实体时触发
    public class BattleEventAtkEntityIntervalTimeCallParam : BattleEventCallParam
    {
        private VInt3 _targetPos;
        private int _relId;
        private IEntityAble _atkEntity;
        private bool _isEnergyAtk;
        
        private int _atkEntityTriggerNum;
        /// <summary>
        /// Starts at 0 explicitly, the same value Clear restores.
        /// </summary>
        private int _fixRangeSize = 0;

        public override VInt3 targetPos
        {
            get => _targetPos;
            set => _targetPos = value;
        }

        public override int relId
        {
            get => _relId;
            set => _relId = value;
        }

        public override IEntityAble atkEntity
        {
            get => _atkEntity;
            set => _atkEntity = value;
        }
        
        public override bool isEnergyAtk
        {
            get => _isEnergyAtk;
            set => _isEnergyAtk = value;
        }

        /// <summary>
        /// Stored per payload so listeners can read how many times the attacker has triggered;
        /// Clear sets it back to 0.
        /// </summary>
        public override int atkEntityTriggerNum
        {
            get => _atkEntityTriggerNum;
            set => _atkEntityTriggerNum = value;
        }

        public override int fixRangeSize
        {
            get => _fixRangeSize;
            set => _fixRangeSize = value;
        }

        /// <summary>
        /// Resets every stored value. isEnergyAtk is written through its field and the rest through
        /// setters, and both reach the same storage.
        /// </summary>
        public override void Clear()
        {
            targetPos = null;
            relId = 0;
            atkEntity = null;
            _isEnergyAtk = false;
            atkEntityTriggerNum = 0;
            fixRangeSize = 0;
        }
    }
}

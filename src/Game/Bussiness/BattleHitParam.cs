/*
 * Carries the inputs of one battle hit, a record of the target being hit, and the result of a hit
 * calculation. BattleHitParam keeps its attacker in a single field typed as IEntityAble. It uses
 * isAtkEntity to remember which SetEntity overload filled that field, so GetEntity can hand back
 * the matching typed getter.
 */
namespace Game.Bussiness
{
    public class BattleHitParam
    {
        public int skillId;
        public int skillLev;
        public int factor;
        public long resultValue;
        public int relEntityId;
        public int buffId;
        public BattleDefine.DmgType dmgType;
        public VInt3 secondHarmPos;
        public int changeFactor;
        public int targetGrid;
        public BattleDefine.DmgShow dmgShow = BattleDefine.DmgShow.none;
        public int relBaseId;
        public int relGroupIndex;
        public int groupIndex;
        public int mainTargetId;
        public bool? isCrit;
        public SkillRelTransInfo mainTransInfo;
        /// <summary>
        /// Either entity kind lives here. Only the SetEntity overloads write this field together
        /// with isAtkEntity, so writing the public flag directly can put the two out of step.
        /// </summary>
        private IEntityAble atkEntity;
        public bool isAtkEntity = false;
        public int finalDmgAppend;
        public int isBallistic; // 是否是弹道法术，客户端非屏幕范围同步客户端弹道法术机制支持
        public int buffCrit; // buff里的暴击：斩杀
        public int extraFixDmg;
        public bool isRealDmg;
        public int dmgScaleLevel; // 缩放系数等级
        public int finalDmgRatio; // 缓速的最终伤害修正
        public BattleDefine.HeroDmgType dmgAttrType = BattleDefine.HeroDmgType.none; // 伤害属性类型
        public bool isEnergyAtk; // 是否是蓄力攻击

        public int addBuffSkillId; // 触发施加buff的skillId
        public int relFrame; // 当时的帧 for LOG

        public int defenseId;

        // 影刃，毒暴伤害倍数 
        public int venomCrit;

        // 额外暴击 
        public int extraCrit;

        // 额外追加一定的伤害值 
        public int skillExtraDmgPer;

        public bool isTopAttack;

        // 技能的最终伤害修正，例如：拉希演算预测
        public int skillDmgFinalFactor;

        public IEntityAble GetEntity()
        {
            // isAtkEntity defaults to false, so a param whose entity was never set goes through
            // GetCommonEntity and returns null.
            if (!isAtkEntity)
            {
                return GetCommonEntity();
            }
            return GetAtkEntity();
        }

        /// <summary>
        /// Entity is set after the params are filled, since the overloads write the entity and its
        /// flag but nothing else.
        /// </summary>
        public void SetEntity(BattleBaseEntity entity)
        {
            atkEntity = entity;
            isAtkEntity = false;
        }

        public void SetEntity(BattleBaseAtkEntity entity)
        {
            atkEntity = entity;
            isAtkEntity = true;
        }

        public BattleBaseEntity GetCommonEntity()
        {
            // Asserts the flag before casting, so a value stored as the attack kind is reported
            // instead of being read as a common entity.
            AssertExUtils.IsTrue(!isAtkEntity, "获取失败，entity是BattleBaseAtkEntity!");
            return (BattleBaseEntity)atkEntity;
        }

        public BattleBaseAtkEntity GetAtkEntity()
        {
            // Only a non-null entity stored through the BattleBaseEntity overload trips this
            // assertion. A null entity returns null whatever the flag says.
            if (atkEntity != null && !isAtkEntity)
            {
                AssertExUtils.IsTrue(false, "获取失败，entity是BattleBaseEntity!");
            }
            if (atkEntity == null)
            {
                return null;
            }
            return (BattleBaseAtkEntity)atkEntity;
        }
    }
    

    /// <summary>
    /// 受击修正参数
    /// </summary>
    public class BattleBeAtkParam
    {
        public int atkId;
        public BattleDefine.EntityType entityType;
        public BattleDefine.EntitySubType subType;
        public int baseId;
        public BattleDefine.HitType hitType;
        public int skillId;
        public int buffId;
        public int directRelId;
    }

    /// <summary>
    /// 命中的伤害计算结果返回
    /// </summary>
    public class BattleHitReturn
    {
        public int resultValue;
        public bool isEvasion = false; //是否是闪避
        public bool isCtrl = false; //是否触发免疫控制
        public SkillDmgVO skillDmgVo = null; //技能伤害结构体
    }
}

/*
 * Static checks that decide whether a battle entity can be chosen as a target, and which category
 * an entity belongs to. Initialize caches the BattleEntityProxy from Facade, and
 * IsTargetTypeByTargetId needs that proxy, so Initialize must run before any lookup by id.
 * IsTargetType tests how the acting entity relates to a candidate against a TargetType.
 * IsCanSelect screens a candidate by its states, its kind and the attack context. The other
 * helpers classify monsters by the unit_category_type or unit_character in their UnitInfo config,
 * or by entity data and base ids; the cached proxy is the only shared state.
 */
using UnityEngine;
using UnityEngine.Events;
using Game.BussinessData;
namespace Game.Bussiness
{
    /// <summary>
    /// 寻找实体条件效验工具
    /// </summary>
    public class FindEntityUtils
    {
        /// <summary>
        /// Shared cache of the proxy that resolves ids to entities. It stays null until Initialize
        /// runs, and IsTargetTypeByTargetId calls into it.
        /// </summary>
        private static BattleEntityProxy battleEntityProxy;

        /// <summary>
        /// The private constructor stops the class from being instantiated, since every member is
        /// static.
        /// </summary>
        private FindEntityUtils()
        {
        }

        public static void Initialize()
        {
            // The null-coalescing assignment makes repeat calls harmless: the proxy is fetched
            // from Facade on the first call and kept for later calls.
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
        }

        /// <summary>
        /// 目标是不是某个类型
        /// </summary>
        public static bool IsTargetTypeByTargetId(BattleBaseEntity entity, BattleDefine.TargetType targetType, int targetId)
        {
            // Resolves the id through the cached proxy. If Initialize has not run,
            // battleEntityProxy is null and this call throws instead of returning false.
            BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
            // An id with no matching entity counts as no match, so IsTargetType is never handed a
            // missing target from this path.
            if (targetEntity == null)
            {
                return false;
            }
            
            // The acting entity is passed through unchanged, so a null entity still yields false
            // inside IsTargetType.
            return IsTargetType(entity, targetType, targetEntity);
        }
        
        /// <summary>
        /// 获取目标配置数量
        /// </summary>
        public static int GetTargetNum(BattleDefine.TargetPriorityType firstTargetPriorityType, BattleDefine.TargetPriorityType secondTargetPriorityType, int targetNum)
        {
            // The configured count comes back unchanged unless either priority is random. For
            // example, with random as the second priority and targetNum 3 the result is -1; with
            // neither priority random the result is 3.
            if (firstTargetPriorityType == BattleDefine.TargetPriorityType.random)
            {
                //战术均不参与配置查找
                return -1;
            }
            
            if (secondTargetPriorityType == BattleDefine.TargetPriorityType.random)
            {
                //战术均不参与配置查找
                return -1;
            }
            
            return targetNum;
        }

        /// <summary>
        /// 目标是否是某个类型
        /// </summary>
        public static bool IsTargetType(BattleBaseEntity entity, BattleDefine.TargetType targetType, BattleBaseEntity targetEntity)
        {
            // Both entities must exist; every later rule reads entityData on both sides.
            if (entity == null || targetEntity == null)
            {
                //哪一方已经不存在则都认为此目标不可选择
                return false;
            }
            
            // Rules run in a fixed order and the first one that decides returns. The type rules
            // before the side filter (hero_summon, self, opposite_hero, opposite_strategy,
            // rampart, all_hero, all) ignore isCooperateGroup. The hero_summon, self and all rules
            // also apply to either side.
            if (targetType == BattleDefine.TargetType.hero_summon && targetEntity.entityData.entityType == BattleDefine.EntityType.hero_summon)
            {
                return true;
            }
            
            if (targetType == BattleDefine.TargetType.self)
            {
                //自己
                return entity.entityData.id == targetEntity.entityData.id;
            }
            
            // When the opposite_hero condition fails, the method does not return here. Control
            // falls through, and no later rule names opposite_hero, so the result ends up false.
            // The same holds for opposite_strategy, rampart and all_hero.
            if (targetType == BattleDefine.TargetType.opposite_hero)
            {
                //敌方的英雄
                if (entity.entityData.groupIndex != targetEntity.entityData.groupIndex && targetEntity.entityData.entityType == BattleDefine.EntityType.hero)
                {
                    return true;
                }
            }

            if (targetType == BattleDefine.TargetType.opposite_strategy)
            {
                //敌方的战术
                if (entity.entityData.groupIndex != targetEntity.entityData.groupIndex && targetEntity.entityData.subType == BattleDefine.EntitySubType.role_strategy)
                {
                    return true;
                }
            }
            
            // No side check is made here, so a rampart of either groupIndex matches rampart.
            if (targetType == BattleDefine.TargetType.rampart)
            {
                //我方的城墙
                if (targetEntity.entityData.subType == BattleDefine.EntitySubType.rampart)
                {
                    return true;
                }
            }
            
            if (targetType == BattleDefine.TargetType.all_hero)
            {
                //全部英雄
                if (targetEntity.entityData.entityType == BattleDefine.EntityType.hero)
                {
                    return true;
                }
            }
            
            if (targetType == BattleDefine.TargetType.all)
            {
                //全部
                return true;
            }
            
            // Side filter: from here on, a candidate with a different groupIndex is kept only if
            // it is flagged isCooperateGroup. The friend and enemy rules below compare
            // entityData.group, which is a separate field from groupIndex.
            if (entity.entityData.groupIndex != targetEntity.entityData.groupIndex && !targetEntity.entityData.isCooperateGroup)
            {
                //敌我双方不一致则不操作
                return false;
            }
            
            // btree entities are dropped for every remaining target type.
            if (targetEntity.entityData.entityType == BattleDefine.EntityType.btree)
            {
                //这里过滤下树块
                return false;
            }
            
            // my_strategy and hero_platform are matched before the strategy_unit filter, so these
            // sub-types can still be chosen even when their entity type is strategy_unit.
            if (targetType == BattleDefine.TargetType.my_strategy)
            {
                //我方的战术
                if (targetEntity.entityData.subType == BattleDefine.EntitySubType.role_strategy)
                {
                    return true;
                }
            }
            
            if (targetType == BattleDefine.TargetType.hero_platform)
            {
                //我方平台
                if (targetEntity.entityData.subType == BattleDefine.EntitySubType.hero_platform)
                {
                    return true;
                }
            }
            
            // Every other strategy_unit is dropped, so the friend, enemy and similar rules below
            // never see one.
            if (targetEntity.entityData.entityType == BattleDefine.EntityType.strategy_unit)
            {
                //过滤部分单位
                return false;
            }
            
            // friend excludes the acting entity by id. friend_in_self is the same test without
            // that exclusion.
            if (targetType == BattleDefine.TargetType.friend)
            {
                //自己之外的友方
                return entity.entityData.group == targetEntity.entityData.group && targetEntity.entityData.entityType == BattleDefine.EntityType.hero && entity.entityData.id != targetEntity.entityData.id;
            }

            if (targetType == BattleDefine.TargetType.friend_in_self)
            {
                //包括自己在内的友方英雄
                return entity.entityData.group == targetEntity.entityData.group && targetEntity.entityData.entityType == BattleDefine.EntityType.hero;
            }

            // && binds tighter than ||, so this reads as: a different group, or (cooperating and
            // not a hero-summon monster). A same-group cooperating hero summon is therefore not an
            // enemy, while any candidate from a different group is one.
            if (targetType == BattleDefine.TargetType.enemy || targetType == BattleDefine.TargetType.top_enemy)
            {
                //敌方
                return entity.entityData.group != targetEntity.entityData.group || targetEntity.entityData.isCooperateGroup && !targetEntity.IsHeroSummonMonster();
            }

            // Unlike the enemy rule, the parentheses make the isFly test apply to both
            // alternatives, and there is no hero-summon exception. enemy_fly mirrors this with
            // isFly required.
            if (targetType == BattleDefine.TargetType.enemy_floor)
            {
                //地面敌方
                return (entity.entityData.group != targetEntity.entityData.group || targetEntity.entityData.isCooperateGroup) && !targetEntity.entityData.isFly;
            }

            if (targetType == BattleDefine.TargetType.enemy_fly)
            {
                //空中敌方
                return (entity.entityData.group != targetEntity.entityData.group || targetEntity.entityData.isCooperateGroup) && targetEntity.entityData.isFly;
            }
            
            // my_similar matches other entities on the same groupIndex that share the acting
            // entity's baseId, and never the acting entity itself.
            if (targetType == BattleDefine.TargetType.my_similar)
            {
                //我方相似目标
                return entity.entityData.groupIndex == targetEntity.entityData.groupIndex && entity.entityData.baseId == targetEntity.entityData.baseId && entity.entityData.id != targetEntity.entityData.id;
            }
            
            if (targetType == BattleDefine.TargetType.all_monster)
            {
                //怪物全体
                return targetEntity.entityData.entityType == BattleDefine.EntityType.monster;
            }
            
            // Any type not handled above, or a handled type whose condition failed, ends here as
            // no match.
            return false;
        }
        
        /// <summary>
        /// 判断目标是为可以操作(选择攻击/治疗)
        /// </summary>
        public static bool IsCanSelect(BattleBaseEntity entity, FindEntityDefine.OperateType operateType, bool isSkillFirstFind = false, BattleDefine.AtkType atkType = BattleDefine.AtkType.none, IEntityAble atkEntity = null)
        {
            // Each rejection returns at once. The null and validity checks come first because
            // every later test reads entityData or entity state.
            if (entity == null)
            {
                return false;
            }
            
            if (entity.entityData == null || !entity.isValid)
            {
                return false;
            }
            
            if (entity.IsState(BattleDefine.EntityState.die))
            {
                //死亡不可选择
                return false;
            }

            if (entity.IsState(BattleDefine.EntityState.hero_reviving))
            {
                //正在复活不可选择
                return false;
            }

            if (entity.IsState(BattleDefine.EntityState.cant_be_select))
            {
                //不可被选择则不可选择
                return false;
            }
            
            // Among strategy_unit entities, only the role_strategy, hero_platform and rampart
            // sub-types get past this point.
            if (entity.entityData.entityType == BattleDefine.EntityType.strategy_unit && entity.entityData.subType != BattleDefine.EntitySubType.role_strategy && entity.entityData.subType != BattleDefine.EntitySubType.hero_platform && entity.entityData.subType != BattleDefine.EntitySubType.rampart)
            {
                //除了特殊战术单位都是不可选择
                return false;
            }
            
            // A stealthed target is not rejected when no atkEntity is passed; the exception rules
            // below are considered only when an attacker is given.
            if (entity.IsState(BattleDefine.EntityState.stealth))
            {
                //目标有潜行状态
                if (atkEntity != null)
                {
                    //有攻击实体则判断是否是例外条件 召唤兽实体或者是射手
                    BattleNpcEntity atkNpc = atkEntity as BattleNpcEntity;
                    BattleHeroEntity atkHero = atkEntity as BattleHeroEntity;
                    // Tracing the condition: a stealthed target stays selectable only if it is a
                    // monster, its baseId is 92049, and the attacker is either an NPC whose
                    // IsHeroSummonMonster is true or a hero whose career is archer. Every other
                    // combination returns false.
                    if (!entity.IsMonster() || (atkNpc == null || !atkNpc.IsHeroSummonMonster()) && (atkHero == null || atkHero.GetConfigData().career != (int)HeroEnum.Career.archer) || entity.entityData.baseId != 92049)
                    {
                        //他不是怪物或者他是怪物但是攻击实体不是召唤兽或者他不是射手
                        return false;
                    }
                }
            }
            
            // A burrowed target can only be chosen by a floor attack outside a skill's first find.
            // For example, isSkillFirstFind false with atkType floor passes, while the default
            // atkType none is rejected.
            if (entity.IsState(BattleDefine.EntityState.burrow))
            {
                //目标有潜地状态,非技能快速索敌且地面攻击方能选择
                if (isSkillFirstFind || atkType != BattleDefine.AtkType.floor)
                {
                    return false;
                }
            }
            
            // disable_be_atk_select blocks only attack selection; other operate types skip this
            // check.
            if (operateType == FindEntityDefine.OperateType.atk)
            {
                //选择攻击只索敌可被攻击选择的目标
                if (entity.IsState(BattleDefine.EntityState.disable_be_atk_select))
                {
                    return false;
                }
            }

            // Any heal request that got past the checks above returns false here, so this method
            // never reports true for heal.
            if (operateType == FindEntityDefine.OperateType.heal)
            {
                //选择治疗类则永远不可以选择
                return false;
            }

            // For atk, CanBeAttack has the final say; any other operate type that reaches this
            // line returns true.
            return operateType != FindEntityDefine.OperateType.atk || entity.CanBeAttack();
        }
        
        /// <summary>
        /// 小怪
        /// </summary>
        public static bool IsSmallMonster(BattleBaseEntity entity)
        {
            // Each monster classifier rejects non-monsters before casting GetConfig to UnitInfo,
            // so the cast only runs for monster entities. The entity must be non-null.
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }

            return ((UnitInfo)entity.GetConfig()).unit_category_type == (int) BattleDefine.UnitCategoryType.small_monster;
        }
        
        /// <summary>
        /// 召唤兽
        /// </summary>
        public static bool IsSummonMonster(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            return ((UnitInfo)entity.GetConfig()).unit_category_type == (int)BattleDefine.UnitCategoryType.summon_monster;
        }
        
        public static bool IsBoss(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            return ((UnitInfo)entity.GetConfig()).unit_category_type == (int)BattleDefine.UnitCategoryType.boss;
        }

        /// <summary>
        /// This overload depends on a monster-typed IEntityAble also being a BattleBaseEntity,
        /// because the as-cast result is used without a check.
        /// </summary>
        public static bool IsBoss(IEntityAble entity)
        {
            if (entity.GetEntityType() != BattleDefine.EntityType.monster)
            {
                return false;
            }
            return ((UnitInfo)(entity as BattleBaseEntity).GetConfig()).unit_category_type == (int) BattleDefine.UnitCategoryType.boss;
        }
        
        public static bool IsElite(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            return ((UnitInfo)entity.GetConfig()).unit_category_type == (int)BattleDefine.UnitCategoryType.elite;
        }

        public static bool IsElite(IEntityAble entity)
        {
            if (entity.GetEntityType() != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            return ((UnitInfo)(entity as BattleBaseEntity).GetConfig()).unit_category_type == (int) BattleDefine.UnitCategoryType.elite;
        }
        
        /// <summary>
        /// 是否不是boss，也就是包含了其他所有类型
        /// </summary>
        public static bool IsNotBoss(BattleBaseEntity entity)
        {
            // Non-monsters return false, so "not boss" means a monster of any category except
            // boss, not any entity at all.
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            return ((UnitInfo)entity.GetConfig()).unit_category_type != (int)BattleDefine.UnitCategoryType.boss;
        }
        
        public static bool IsBossOrElite(BattleBaseEntity entity)
        {
            // Of the BattleBaseEntity classifiers, this one alone accepts null and returns false
            // for it.
            if (entity == null)
            {
                return false;
            }
            
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            int type = ((UnitInfo)entity.GetConfig()).unit_category_type;
            return type == (int) BattleDefine.UnitCategoryType.elite || type == (int) BattleDefine.UnitCategoryType.boss;
        }

        public static bool IsBossOrElite(IEntityAble entity)
        {
            if (entity.GetEntityType() != BattleDefine.EntityType.monster)
            {
                return false;
            }

            // Unlike the IEntityAble overloads of IsBoss and IsElite, this one returns false when
            // the entity is not a BattleNpcEntity instead of dereferencing null.
            BattleNpcEntity monster = entity as BattleNpcEntity;
            if (monster == null)
            {
                return false;
            }
            
            int type = ((UnitInfo)monster.GetConfig()).unit_category_type;
            return type == (int) BattleDefine.UnitCategoryType.elite || type == (int) BattleDefine.UnitCategoryType.boss;
        }
        
        public static bool IsEliteOrSummonMonster(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            // True for elite and summon_monster; boss and small_monster give false.
            int monsterUnitType = ((UnitInfo)entity.GetConfig()).unit_category_type;
            return monsterUnitType == (int) BattleDefine.UnitCategoryType.elite || monsterUnitType == (int) BattleDefine.UnitCategoryType.summon_monster;
        }
        
        public static bool IsEliteOrBossOrSummonMonster(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            int monsterUnitType = ((UnitInfo)entity.GetConfig()).unit_category_type;
            return monsterUnitType == (int) BattleDefine.UnitCategoryType.elite
                || monsterUnitType == (int) BattleDefine.UnitCategoryType.boss
                || monsterUnitType == (int) BattleDefine.UnitCategoryType.summon_monster;
        }
        
        /// <summary>
        /// This reads the type through GetEntityType() rather than entityData, and tests
        /// unit_character (the movement or role trait) rather than the category.
        /// </summary>
        public static bool IsFlyMonster(BattleBaseEntity entity)
        {
            if (entity.GetEntityType() != BattleDefine.EntityType.monster)
            {
                return false;
            }
            return ((UnitInfo)entity.GetConfig()).unit_character == (int) BattleDefine.UnitCharacter.fly;
        }
        
        public static bool IsSpeedMonster(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            return ((UnitInfo)entity.GetConfig()).unit_character == (int)BattleDefine.UnitCharacter.speed;
        }
        
        public static bool IsTankMonster(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            return ((UnitInfo)entity.GetConfig()).unit_character == (int)BattleDefine.UnitCharacter.tank;
        }
        
        public static bool IsRangedMonster(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            // The config is read through BattleNpcEntity.GetConfigData, so a monster passed here
            // must be a BattleNpcEntity.
            return (entity as BattleNpcEntity).GetConfigData().unit_character == (int) BattleDefine.UnitCharacter.ranged;
        }
        
        /// <summary>
        /// Callers can test a raw category value here. boss and summon_monster count as boss-like,
        /// elite does not; for example, summon_monster gives true and elite gives false.
        /// </summary>
        public static bool IsBossLike(int unitCategoryType)
        {
            return unitCategoryType == (int)BattleDefine.UnitCategoryType.boss
                || unitCategoryType == (int)BattleDefine.UnitCategoryType.summon_monster;
        }
        
        public static bool IsBossLike(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            // The entity overload reuses the int overload after the monster check, so both share
            // one definition of boss-like.
            return IsBossLike(((UnitInfo)entity.GetConfig()).unit_category_type);
        }
        
        public static bool IsNotBossAndElite(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }
            
            int type = ((UnitInfo)entity.GetConfig()).unit_category_type;
            // True only for monsters outside boss and elite, so small_monster and summon_monster
            // qualify.
            return type != (int)BattleDefine.UnitCategoryType.boss && type != (int)BattleDefine.UnitCategoryType.elite;
        }

        /// <summary>
        /// 击杀是否让全体怪物调头
        /// <para>小怪和精英会反转</para>
        /// <para>其他的都不会反转，比如boss和召唤兽</para>
        /// </summary>
        public static bool IsTurnAroundOnKill(BattleBaseEntity entity)
        {
            // The as-cast result is read without a null check, so the entity must carry
            // MonsterEntityData. dontSend is tested before the config is read.
            MonsterEntityData entityData = entity.entityData as MonsterEntityData;
            
            if (entityData.dontSend)
            {
                //lua配置中这个字段不为空则代表这个怪物是被lua召唤而不是被寻路召唤的，这时候表现上可以死亡而不需要调头活动
                return false;
            }
            
            int type = ((UnitInfo)entity.GetConfig()).unit_category_type;
            // small_monster and elite share the true branch; every other category, including boss
            // and summon_monster, reaches the final false.
            switch (type)
            {
                case (int) BattleDefine.UnitCategoryType.small_monster:
                case (int) BattleDefine.UnitCategoryType.elite:
                    return true;
            }
            
            return false;
        }

        /// <summary>
        /// 是否被boss吸走
        /// <para>除了召唤兽所有怪物都会被吸走</para>
        /// </summary>
        public static bool IsSuckByBoss(BattleBaseEntity entity)
        {
            if (entity.entityData.entityType != BattleDefine.EntityType.monster)
            {
                return false;
            }

            int type = ((UnitInfo)entity.GetConfig()).unit_category_type;
            // Every monster category except summon_monster returns true, boss included.
            return type != (int) BattleDefine.UnitCategoryType.summon_monster;
        }

        public static bool IsSameGroupIndex(BattleBaseEntity entity1, BattleBaseEntity entity2)
        {
            // Only groupIndex is compared; group and isCooperateGroup play no part, unlike in
            // IsTargetType.
            return entity1.entityData.groupIndex == entity2.entityData.groupIndex;
        }

        /// <summary>
        /// 是否是辅助英雄
        /// </summary>
        public static bool IsSupportHero(HeroInfo heroConfig)
        {
            int mainAttrType = heroConfig.main_attr_type;
            int career = heroConfig.career;

            // Both values must be support. A hero with the support career but another main
            // attribute returns false.
            if (mainAttrType == (int)BattleDefine.HeroAttr.support && career == (int)HeroEnum.Career.support)
            {
                return true;
            }

            return false;
        }
        
        public static bool IsCanInterceptMonster(IEntityAble entity, int skillId)
        {
            // The result depends only on skillId, and the entity is not read: true for 820046,
            // false for any other id.
            if (skillId == 820046)
            {
                return true;
            }
            
            return false;
        }

        public static bool IsCarHead(IEntityAble entity)
        {
            if (entity.GetEntityType() != BattleDefine.EntityType.monster)
            {
                return false;
            }
            // The flag is read through BattleNpcEntity.GetEntityData, so a monster passed here
            // must be a BattleNpcEntity.
            return (entity as BattleNpcEntity).GetEntityData().isCarHead;
        }
        
        public static bool IsCarriage(IEntityAble entity)
        {
            if (entity.GetEntityType() != BattleDefine.EntityType.monster)
            {
                return false;
            }
            var entityData = (entity as BattleNpcEntity).GetEntityData();
            // For example, carId 5 with isCarHead false is a carriage; carId 0 never is, and the
            // head itself is excluded.
            return entityData.carId != 0 && !entityData.isCarHead;
        }
        
        //一波流包车
        public static bool IsBoomCar(IEntityAble entity)
        {
            // True only for base ids 62004 and 62007.
            if (entity.GetBaseEntityData().baseId == 62004 || entity.GetBaseEntityData().baseId == 62007)
            {
                return true;
            }
            return false;
        }
        
        //金币车
        public static bool IsCoinCar(IEntityAble entity)
        {
            // This reads GetBaseId directly rather than going through GetBaseEntityData as the
            // neighbouring checks do.
            if (entity.GetBaseId() == 62006)
            {
                return true;
            }
            return false;
        }
        //火球怪 40011 - 40018 包括40011 40018
        public static bool IsFireBall(IEntityAble entity)
        {
            int baseId = entity.GetBaseEntityData().baseId;
            // baseId 0 returns false before the range test.
            if (baseId == 0)
            {
                return false;
            }
            // Both bounds are inclusive: 40011 and 40018 give true, while 40010 and 40019 give
            // false.
            return 40011 <= baseId && baseId <= 40018;
        }

    }
}

/*
 * Turns one hit from an attacker's skill or buff on a target entity into a signed HP change,
 * applies it, and raises the related battle events; negative values are damage and positive values
 * are healing. HitResult first runs a series of gates that can end the hit: missing or
 * unselectable target, wall immunity, death, configured immunity and dodge. It then builds a base
 * value and passes it through three private stages: attacker increases, attacker-type increases
 * and target reductions. After those come crit, random final scaling, energy and global
 * multipliers, and event hooks, before BattleReduceHpCtrl.ChangeAttr, damage statistics and the
 * death check. Collaborators are resolved in OnLuaReload, which OnInitialize calls, and HitResult
 * assumes they are set. InitData picks a PvP defense ratio by chapter, and ResetData puts it back
 * to 1 and clears per-battle state.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Mathematics;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    /// <summary>
    /// 命中控制器
    /// </summary>
    public class BattleHitResultCtrl : Controller
    {
        /// <summary>
        /// 是否开启伤害调试
        /// </summary>
        private bool dmgDebug = false;

        /// <summary>
        /// The collaborator references below stay null until OnLuaReload resolves them through the
        /// facade, and HitResult and its helpers use them directly, so that call has to happen
        /// before any hit is processed.
        /// </summary>
        private BattleEntityProxy battleEntityProxy;
        private BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        private BattleFacade battleFacade;
        private BattleEventCtrl battleEventCtrl;
        private BattleConfigProxy battleConfigProxy;
        private BattleReduceHpCtrl battleReduceHpCtrl;
        private BattleResultProxy battleResultProxy;
        private BattleCtrl battleCtrl;
        private BattleProxy battleProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleChessProxy battleChessProxy;
        private DungeonProxy dungeonProxy;
        private BattleEffectCtrl battleEffectCtrl;
        private BattleLockStepCtrl battleLockStepCtrl;
        private BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        private BattleAiCtrl battleAiCtrl;
        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        /// <summary>
        /// Chooses the rampart reduction formula in ChangeHitResultByTargetEntity. True divides the
        /// flat-reduced damage by (1000 + ratio)/1000. False subtracts a per-mil share, adds the
        /// flat reduction and caps the result at zero.
        /// </summary>
        private bool useNewDmgReduce = true;

        /// <summary>
        /// Left at the enum's default value. This is the style for ordinary hits, and the
        /// target-reduction stage compares the current style against it to decide whether its own
        /// style and scale level may replace it.
        /// </summary>
        public BattleDefine.DmgShow DmgShowPhy;
        /// <summary>
        /// Display styles for dodge, extra percent-HP hits, immunity and crit. They are public
        /// fields, so assigning them changes the style HitResult passes to the flying text and the
        /// HP change.
        /// </summary>
        public BattleDefine.DmgShow DmgShowDodge = BattleDefine.DmgShow.dodge;
        public BattleDefine.DmgShow DmgShowIceCrit = BattleDefine.DmgShow.iceCrit;
        public BattleDefine.DmgShow DmgShowImmune = BattleDefine.DmgShow.immune;
        public BattleDefine.DmgShow DmgShowCrit = BattleDefine.DmgShow.crit;
        //攻防系数
        private float defenseDmgRatio = 1f;

        private Dictionary<int, int> hitEffectEntitys = new Dictionary<int, int>();

        public BattleHitResultCtrl(Facade facade) : base(facade)
        {

        }

        /// <summary>
        /// Assigns each reference only while it is still null, so repeated calls keep the existing
        /// references and never rebind one that was already resolved.
        /// </summary>
        public override void OnLuaReload()
        {
            if (battleFacade == null)
            {
                battleFacade = Facade.GetFacade<BattleFacade>();
            }
            if (battleEntityProxy == null)
            {
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            }
            if (battleHeroEchoAttributeCtrl == null)
            {
                battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            }
            if (battleEventCtrl == null)
            {
                battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();
            }
            if (battleConfigProxy == null)
            {
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
            if (battleReduceHpCtrl == null)
            {
                battleReduceHpCtrl = Facade.GetCtrl<BattleReduceHpCtrl>();
            }
            if (battleResultProxy == null)
            {
                battleResultProxy = Facade.GetProxy<BattleResultProxy>();
            }
            if (battleCtrl == null)
            {
                battleCtrl = Facade.GetCtrl<BattleCtrl>();
            }
            if (battleProxy == null)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            if (battleChessProxy == null)
            {
                battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            }
            if (dungeonProxy == null)
            {
                dungeonProxy = Facade.GetProxy<DungeonProxy>();
            }
            if (battleEffectCtrl == null)
            {
                battleEffectCtrl = Facade.GetCtrl<BattleEffectCtrl>();
            }
            if (battleLockStepCtrl == null)
            {
                battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
            }
            if (battleMonsterSpecTypeCtrl == null)
            {
                battleMonsterSpecTypeCtrl = Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            }
            if (battleAiCtrl == null)
            {
                battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            }
            if (battleLiveHeroDataCtrl == null)
            {
                battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            }
        }

        /// <summary>
        /// Reads battleProxy, so OnLuaReload must have run first. Cross-server PvP is tested before
        /// plain PvP, so the cross table wins when both hold. Outside PvP the defense ratio keeps
        /// its current value, which is 1 after ResetData.
        /// </summary>
        public void InitData()
        {
            List<ArenaHpInfo> arenaHpInfos = null;
            if (battleProxy.IsCrossPvp())
            {
                arenaHpInfos = ArenaCrossData.data_get_hp_constant;
            }
            else if (battleProxy.IsPvp())
            {
                arenaHpInfos = ArenaData.data_get_hp_constant;
            }
            if (arenaHpInfos != null)
            {
                // Brackets in the table are compared against the chapter id plus 1000. For
                // example, chapter 5 gives 1005, which falls in any row whose min and max chapter
                // ids include 1005; both ends are inclusive.
                int battleChapterId = battleProxy.currentMaxMissionData.chapter_id + 1000;
                for (int i = 0; i < arenaHpInfos.Count; ++i)
                {
                    var info = arenaHpInfos[i];
                    if (battleChapterId >= info.min_chapter_id && battleChapterId <= info.max_chapter_id)
                    {
                        defenseDmgRatio = info.defense_dmg_ratio;
                        // The first matching row wins. With no match, defenseDmgRatio stays
                        // unchanged. HitResult applies it only to hits that carry a defense id.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears per-battle state and returns the defense ratio to neutral, so the next battle's
        /// InitData starts from 1.
        /// </summary>
        public override void ResetData()
        {
            hitEffectEntitys.Clear();
            defenseDmgRatio = 1f;
        }

        public override void OnInitComplete()
        {
        }

        /// <summary>
        /// Startup reuses the reload path, so the lazy null checks in OnLuaReload fill every
        /// reference the first time.
        /// </summary>
        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// 设置是否开启伤害调试
        /// </summary>
        /// <param name="flag"></param>
        public void SetDmgDebug(bool flag)
        {
            dmgDebug = flag;
        }

        /// <summary>
        /// Switches the rampart reduction formula used by ChangeHitResultByTargetEntity for all
        /// later hits.
        /// </summary>
        public void SetUseNewDmgReduce(bool flag)
        {
            useNewDmgReduce = flag;
        }

        /// <summary>
        /// 命中结果
        /// </summary>
        /// <param name="atkEntityId">攻击者id</param>
        /// <param name="targetEntityId">受击者id</param>
        /// <param name="hitType">命中类型</param>
        /// <param name="hitParam">命中参数</param>
        public void HitResult(int atkEntityId, int targetEntityId, BattleDefine.HitType hitType, BattleHitParam hitParam, int directRelId = 0)
        {
            // In debug-skill mode every hit is dropped before any lookup, event or HP change.
            if (BattleDefine.debugSkill)
            {
                return;
            }
            //相关id
            var entity = battleEntityProxy.GetEntity(targetEntityId);
            // An unknown target id ends the hit silently, with no event and no flying text.
            if (entity == null)
            {
                return;
            }
            EntityData targetEntityData = entity.entityData;

            // The attacker's group is taken from the hit parameters rather than from the attacker
            // entity, so it is still available when atkEntity is null, for example after the
            // attacker has been removed.
            int atkEntityGroupIndex = hitParam.groupIndex;
            int entityGroupIndex = targetEntityData.groupIndex;
            //不允许攻击选取
            if (entity.IsState(BattleDefine.EntityState.disable_be_atk_select))
            {
                return;
            }
            // Targets that cannot be selected for attack, or that are in the diaup state, ignore
            // the hit entirely. The diaup state is checked again just before the HP change, after
            // the skill events have fired.
            if (entity.IsState(BattleDefine.EntityState.diaup))
            {
                return;
            }
            // Stays 0 unless the hit carries a defense id. In that case it holds the career
            // strategy entity of the attacker's group, and that entity replaces the attacker as
            // the source for amplify events.
            int firstAtkEntityId = 0;
            BattleBaseEntity atkEntity = battleEntityProxy.GetEntity(atkEntityId);
            // The pre-ready skill event fires before every gate below, so it is raised even for
            // hits that later miss, are immune or are absorbed by a shield.
            if (hitType == BattleDefine.HitType.skill && atkEntity != null)
            {
                battleEventCtrl.OnSkillPreReadyAtk(atkEntityId, targetEntityId, hitParam.skillId);
            }

            // 城防免疫逻辑
            bool isRampart = entity.IsRealRampart();
            // Strategy-unit targets record their latest attacker id. For real rampart targets,
            // immunity is tried in a fixed order: a per-mil roll against ranged or flying
            // monsters, then the echo-attribute wall immunity, then an invincible shield. Any
            // success ends the hit.
            if (entity.entityData.entityType == BattleDefine.EntityType.strategy_unit)
            {
                entity.atkEntityId = atkEntityId;
                if (isRampart)
                {
                    bool immuneRampartDamage = false;
                    // Stays 1 when immunity comes from the probability roll. When the
                    // echo-attribute check is reached, its out value overwrites it, and a returned
                    // 0 is lifted back to 1 before display.
                    int immuneDamageHpPct = 1;
                    // 免疫远程、飞行怪的伤害
                    int immuneAtkProb = (int)entity.GetAttr(BattleDefine.Attr.rampart_prob_immune_atk);
                    if (atkEntity != null && immuneAtkProb != 0)
                    {
                        if (FindEntityUtils.IsRangedMonster(atkEntity) || FindEntityUtils.IsFlyMonster(atkEntity))
                        {
                            // Rolled as a per-mil chance, and only for ranged or flying attackers
                            // with a nonzero rampart_prob_immune_atk. Melee attackers, or a
                            // missing attacker, skip straight to the echo check.
                            immuneRampartDamage = BattleHelper.ProbPerMilValue(immuneAtkProb);
                        }
                    }

                    if (!immuneRampartDamage)
                    {
                        // Consulted only when the roll above did not grant immunity. It receives
                        // the wall side's group and the skill id and reports the percent to show
                        // through its out parameter.
                        immuneRampartDamage = battleHeroEchoAttributeCtrl.HandleWallDamageImmunity(atkEntity, entityGroupIndex, hitParam.skillId, out immuneDamageHpPct);
                    }
                    if (immuneRampartDamage)
                    {
                        if (immuneDamageHpPct == 0)
                        {
                            immuneDamageHpPct = 1;
                        }
                        // Shows the immunity through the level life text and then raises the
                        // wall-immunity event. The return that follows skips damage, crit,
                        // statistics and the death check for this hit.
                        battleFacade.NotifyEvent("ShowLevelLifeText", entityGroupIndex, 0, 0, immuneDamageHpPct);
                        // 墙壁免疫事件 参数：攻击者id、受击者id、groupIndex
                        battleEventCtrl.OnWallImmunityTrigger(atkEntityId, targetEntityId, entityGroupIndex);
                        return;
                    }

                    // 无敌护盾抵挡
                    if (battleEventCtrl.OnInvincibleShieldCheck(entity, entityGroupIndex))
                    {
                        // A shield absorbs the hit only after both immunity checks have failed.
                        // Returning here also skips every later skill event.
                        return;
                    }
                }
            }
            // Current HP is read before any modification. It drives the death gate and later caps
            // the damage cost credited to statistics.
            long hp = entity.GetAttr(BattleDefine.Attr.hp);
            //死亡状态
            if (hp <= 0 && entity.IsState(BattleDefine.EntityState.die))
            {
                // Both conditions are needed to drop the hit. An entity at 0 HP that is not yet in
                // the die state still goes through the whole calculation.
                return;
            }
            //技能判断
            bool isSkill = hitType == BattleDefine.HitType.skill;
            bool isBuff = hitType == BattleDefine.HitType.buff;
            //固定暴击
            long atkCritDmg = 0;
            // True means the target is immune to this hit. The hit is then dropped after the dodge
            // text, unless the summon-sword attribute converts a floor dodge into a miss.
            bool ignoreImmune = false;
            // 伤害克制类型
            BattleDefine.HitDmgType hitDmgType = BattleDefine.HitDmgType.none;
            // 攻击类型
            BattleDefine.AtkType atkType = BattleDefine.AtkType.none;
            // 攻击方式：1弹道 0 瞬发
            int isBallistic = 0;
            // 技能防御id
            int defenseId = 0;
            // Career from the defense config. It stands in for the attacker's career when no hero
            // config supplies one, and it selects the career strategy entity used as the amplify
            // source.
            HeroEnum.Career defenseCareer = HeroEnum.Career.none;
            int skillId = hitParam.skillId;
            int skillLev = hitParam.skillLev;
            SkillInfo skillData = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
            // Skill and buff configs are both looked up whatever the hit type. Skill hits read
            // skillLevData fields directly later on, so a skill hit needs a level row for its id
            // and level.
            SkillLevInfo skillLevData = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, skillLev));
            int buffId = hitParam.buffId;
            BuffInfo buffData = battleConfigProxy.Get_BuffData_data_buff(buffId);
            // Starts as the immune style. Only the floor-immunity path switches it to dodge before
            // the display selection further down overwrites it for hits that continue.
            BattleDefine.DmgShow dmgShow = DmgShowImmune;
            // Damage type, attack type, ballistic flag and defense id come from the skill config
            // for skill hits and from the buff config for buff hits. Any other hit type keeps the
            // none and zero defaults.
            if (isSkill)
            {
                if (skillData != null)
                {
                    hitDmgType = (BattleDefine.HitDmgType)skillData.dmg_type;
                    atkType = (BattleDefine.AtkType)skillData.atk_type;
                    isBallistic = skillData.is_ballistic;
                    defenseId = skillData.defense_id;
                }
            }
            else if (isBuff)
            {
                if (buffData != null)
                {
                    hitDmgType = (BattleDefine.HitDmgType)buffData.dmg_type;
                    atkType = (BattleDefine.AtkType)buffData.atk_type;
                    isBallistic = buffData.is_ballistic;
                    defenseId = buffData.defense_id;
                }
            }

            if (defenseId != 0)
            {
                // A defense id of 0 means no defense config. A found row supplies the career used
                // for strategy attacks.
                var cdefenseInfo = DefenseData.data_get_defense_base[defenseId];
                if (cdefenseInfo != null)
                {
                    defenseCareer = cdefenseInfo.career;
                }
            }

            // These attacker flags stay false when the attacker entity is gone, which turns off
            // every attacker-dependent bonus and echo attribute further down.
            bool hasSummonSwordImmuneAttr = false;
            bool isAtkHero = false;
            bool isAtkSummon = false;
            bool isAtkRoleStrategy = false;
            bool isAtkNotMonster = false;

            if (atkEntity != null)
            {
                // Checked on the attacker's group. When it is present, a floor-immunity dodge or a
                // sameMiss roll becomes a miss that still deals capped percent-HP damage, instead
                // of ending the hit.
                hasSummonSwordImmuneAttr = battleHeroEchoAttributeCtrl.IsExistSpecAttr((int)BattleDefine.UnitSpecType.summon_sword_immune_miss, atkEntityGroupIndex);
                isAtkHero = atkEntity.IsHero();
                isAtkSummon = atkEntity.IsSummonUnit() || atkEntity.IsHeroSummonMonster();
                isAtkRoleStrategy = atkEntity.IsRoleStrategy();
                // Non-monster covers heroes, summons, strategy units and any other entity type
                // that is not a monster. It gates the echo-attribute percent-HP bonuses and the
                // global increase.
                isAtkNotMonster = !atkEntity.IsMonster();
            }

            HeroInfo atkHeroConfig = null;
            BattleHeroEntity atkHeroEntity = null;

            // Heroes use their own config. Summons with a nonzero hero base id use that hero's
            // config and, when the summon's parent entity is a hero, that parent for the star
            // damage ratio.
            if (isAtkHero)
            {
                atkHeroConfig = ((BattleHeroEntity)atkEntity).GetConfigData();
                atkHeroEntity = (BattleHeroEntity)atkEntity;
            }

            if (isAtkSummon && atkEntity.entityData.heroBaseId != 0)
            {
                atkHeroConfig = battleConfigProxy.Get_HeroData_data_get_base(atkEntity.entityData.heroBaseId);
                BattleBaseEntity atkEntityParent = atkEntity.GetSummonParentEntity();
                if (atkEntityParent != null && atkEntityParent.IsHero())
                {
                    atkHeroEntity = (BattleHeroEntity)atkEntityParent;
                }
            }

            BattleDefine.HeroDmgType attrDmgType = BattleDefine.HeroDmgType.none;
            HeroEnum.Career atkCareer = HeroEnum.Career.none;
            // Main attribute type and career come from the hero config. Monsters and strategy
            // units without one keep none until the defense career or an override fills them in.
            if (atkHeroConfig != null)
            {
                attrDmgType = (BattleDefine.HeroDmgType)atkHeroConfig.main_attr_type;
                atkCareer = (HeroEnum.Career)atkHeroConfig.career;
            }
            // For example, a strategy attack with an archer defense career and no hero config is
            // treated as archer for dodge exceptions, career immunity and the career increases.
            if (atkCareer == HeroEnum.Career.none && defenseCareer != HeroEnum.Career.none)
            {
                atkCareer = defenseCareer;
            }
            //当城墙防御触发时需要修改对应的groupIndex值
            if (defenseCareer != HeroEnum.Career.none)
            {
                // With a defense id, the career strategy entity of the attacker's group for that
                // career becomes the amplify-event source. The lookup expects such an entity to
                // exist.
                firstAtkEntityId = battleLiveHeroDataCtrl.GetGroupIndexCareerStrategy(atkEntityGroupIndex, defenseCareer).entityData.id;
            }

            // Precedence for the damage attribute: the hero main attribute, then the skill level's
            // attr_type unless it is -1, then an explicit hitParam.dmgAttrType, which wins over
            // both.
            if (isSkill && skillLevData.attr_type != -1)
            {
                attrDmgType = (BattleDefine.HeroDmgType)skillLevData.attr_type;
            }
            if (hitParam.dmgAttrType != BattleDefine.HeroDmgType.none)
            {
                attrDmgType = hitParam.dmgAttrType;
            }
            // Immunity events are asked only for hits that deal damage: skills with a nonzero
            // factor, or buffs with a negative value. Heals and zero-factor skills skip them.
            if ((isSkill && skillLevData.dmg_factor != 0) || (isBuff && hitParam.resultValue < 0))
            {
                if (battleEventCtrl.CheckImmuneDmg(atkEntityId, targetEntityId, hitParam.skillId, hitParam.buffId, attrDmgType))
                {
                    // An event-granted immunity shows the immune style with value -1 and ends the
                    // hit before any dodge roll.
                    battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.blood, entity, BattleDefine.FlyingTextScale.normal, -1, 0, DmgShowImmune, 0);
                    return;
                }
            }

            bool isMiss = false;
            // The target's dodge chance is rolled as a percent below. A zero value skips the roll
            // entirely.
            int missProb = (int)entity.GetAttr(BattleDefine.Attr.miss_prob);
            bool isCheckProb = true;
            // For these target base ids the attacker's career decides whether the dodge roll
            // happens. The first pair cannot dodge warriors, the second pair dodges only warriors
            // and archers, and the last id dodges only warriors.
            if (targetEntityData.baseId == 101007 || targetEntityData.baseId == 102006)
            {
                if (atkCareer == HeroEnum.Career.warrior)
                {
                    isCheckProb = false;
                }
            }
            else if (targetEntityData.baseId == 92041 || targetEntityData.baseId == 92043)
            {
                if (atkCareer != HeroEnum.Career.warrior && atkCareer != HeroEnum.Career.archer)
                {
                    isCheckProb = false;
                }
            }
            else if (targetEntityData.baseId == 92047)
            {
                if (atkCareer != HeroEnum.Career.warrior)
                {
                    isCheckProb = false;
                }
            }
            if (isCheckProb && missProb != 0 && BattleHelper.ProbPctValue(missProb))
            {
                isMiss = true;
            }
            if (!isMiss)
            {
                // The event-based miss runs only when the attribute roll did not already miss, and
                // the base-id exceptions above do not apply to it.
                isMiss = battleEventCtrl.CheckMissDmg(atkEntityId, targetEntityId, hitParam.skillId, hitParam.buffId, atkCareer);
            }
            if (isMiss)
            {
                // A real miss shows the dodge text and ends the hit before energy, crit,
                // statistics and skill events. Only the later converted misses continue.
                battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.blood, entity, BattleDefine.FlyingTextScale.normal, -1, 0, DmgShowDodge, 0);
                return;
            }

            //免疫特定伤害
            if (hitDmgType == BattleDefine.HitDmgType.knockup)
            {
                // Control-type immunity: the target is immune when it holds a positive immune
                // attribute matching the hit's damage type. Exactly one type is checked, because
                // hitDmgType has a single value.
                ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_knockup) > 0;
            }
            else if (hitDmgType == BattleDefine.HitDmgType.freeze)
            {
                ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_freeze) > 0;
            }
            else if (hitDmgType == BattleDefine.HitDmgType.burn)
            {
                ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_burn) > 0;
            }
            else if (hitDmgType == BattleDefine.HitDmgType.paralyze)
            {
                ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_paralyze) > 0;
            }
            else if (hitDmgType == BattleDefine.HitDmgType.poison)
            {
                ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_poison) > 0;
            }
            else if (hitDmgType == BattleDefine.HitDmgType.knockback)
            {
                ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_knockback) > 0;
            }
            //免疫地面伤害
            if (!ignoreImmune && atkType == BattleDefine.AtkType.floor)
            {
                // Floor attacks roll immune_ground_atk as a percent. Success sets the dodge style,
                // and that style is what later allows the summon-sword attribute to turn the
                // immunity into a miss.
                ignoreImmune = BattleHelper.ProbPctValue((int)entity.GetAttr(BattleDefine.Attr.immune_ground_atk));
                if (ignoreImmune)
                {
                    dmgShow = DmgShowDodge;
                }
            }


            //免疫职业伤害
            if (!ignoreImmune && atkEntity != null && atkCareer != HeroEnum.Career.none)
            {
                // Career immunity needs a live attacker and a career. The career may come from the
                // defense config, so a strategy attack can be blocked by the matching career
                // immunity.
                if (atkCareer == HeroEnum.Career.archer)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_archer_dmg) > 0;
                }
                else if (atkCareer == HeroEnum.Career.mage)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_mage_dmg) > 0;
                }
                else if (atkCareer == HeroEnum.Career.controller)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_controller_dmg) > 0;
                }
                else if (atkCareer == HeroEnum.Career.warrior)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_warrior_dmg) > 0;
                }
                else if (atkCareer == HeroEnum.Career.support)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_support_dmg) > 0;
                }
            }
            //免疫伤害类型
            if (!ignoreImmune && attrDmgType != BattleDefine.HeroDmgType.none)
            {
                // Element immunity uses the final attribute type after all overrides, so an
                // explicit hitParam.dmgAttrType decides which immunity attribute is checked.
                if (attrDmgType == BattleDefine.HeroDmgType.ice)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_ice_dmg) > 0;
                }
                else if (attrDmgType == BattleDefine.HeroDmgType.phy)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_phy_dmg) > 0;
                }
                else if (attrDmgType == BattleDefine.HeroDmgType.poison)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_poison_dmg) > 0;
                }
                else if (attrDmgType == BattleDefine.HeroDmgType.fire)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_fire_dmg) > 0;
                }
                else if (attrDmgType == BattleDefine.HeroDmgType.thunder)
                {
                    ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_thunder_dmg) > 0;
                }

            }
            // For ballistic hits, any immunity found above is replaced by the ballistic check. A
            // ballistic hit is blocked only when the target also has immune_ballistic_dmg;
            // otherwise it goes through.
            if (ignoreImmune && isBallistic == 1)
            {
                ignoreImmune = entity.GetAttr(BattleDefine.Attr.immune_ballistic_dmg) > 0;
            }
            if (ignoreImmune)
            {
                //攻击忽略
                battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.blood, entity, BattleDefine.FlyingTextScale.normal, -1, 0, DmgShowDodge, 0);

                // Every immunity shows the dodge text first. Only the case where the style was set
                // to dodge, which is the floor path, can become a miss with the summon-sword
                // attribute; every other immunity ends the hit.
                if (hasSummonSwordImmuneAttr && dmgShow == DmgShowDodge)
                {
                    isMiss = true;
                }
                else
                {
                    return;
                }
            }

            bool sameMiss = false;
            // This skill id always misses hero-summoned monsters. An attacker carrying the listed
            // buff id misses such targets when the 60 percent roll succeeds.
            if (skillId == 820046 && entity.IsHeroSummonMonster())
            {
                sameMiss = true;
            }

            if (!sameMiss && atkEntity != null && entity.IsHeroSummonMonster() && atkEntity.GetBuffById(82004610) != null)
            {
                sameMiss = BattleHelper.CalcPercent(60);
            }

            if (sameMiss)
            {
                //攻击忽略
                battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.blood, entity, BattleDefine.FlyingTextScale.normal, -1, 0, DmgShowDodge, 0);
                // As with immunity, the summon-sword attribute turns this miss into capped
                // percent-HP damage instead of ending the hit. Without it, the dodge text is the
                // only result.
                if (hasSummonSwordImmuneAttr)
                {
                    isMiss = true;
                }
                else
                {
                    return;
                }
            }

            // Display-style precedence: an explicit hitParam style, then the skill level's
            // dmg_show unless it is -1, then the poison style for hero poison attacks, otherwise
            // the plain style. Later stages can still replace it: poison or state bonuses, energy
            // data, attacker increases, crit, misses and target reductions.
            if (hitParam.dmgShow != BattleDefine.DmgShow.none)
            {
                dmgShow = hitParam.dmgShow;
            }
            else if (isSkill && skillLevData.dmg_show != -1)
            {
                dmgShow = (BattleDefine.DmgShow)skillLevData.dmg_show;
            }
            else if (isAtkHero)
            {
                if (attrDmgType == BattleDefine.HeroDmgType.poison)
                {
                    dmgShow = BattleDefine.DmgShow.poison;
                }
                else
                {
                    dmgShow = DmgShowPhy;
                }
            }
            else
            {
                dmgShow = DmgShowPhy;
            }

            int dmgScaleLevel = hitParam.dmgScaleLevel;
            BattleEnergyAtkData energyAtkData = null;
            bool isEnergyAtk = false;
            if (isSkill)
            {
                // For skills, the energy flag is read from the entity attached to the hit. It is
                // cast as an atk entity or a base entity depending on isAtkEntity, and a null
                // entity gives false.
                if (hitParam.isAtkEntity)
                {
                    BattleBaseAtkEntity atkEntityTmp = (BattleBaseAtkEntity)hitParam.GetEntity();
                    isEnergyAtk = atkEntityTmp != null ? atkEntityTmp.entityData.isEnergyAtk : false;
                }
                else
                {
                    BattleBaseEntity skillEntity = (BattleBaseEntity)hitParam.GetEntity();
                    isEnergyAtk = skillEntity != null ? skillEntity.entityData.isEnergyAtk : false;
                }
            }
            else if (isBuff)
            {
                if(hitParam.isEnergyAtk)
                {
                    isEnergyAtk = true;
                }
            }

            // hitParam.isEnergyAtk forces the flag on for any hit type, skill or buff.
            if(hitParam.isEnergyAtk)
            {
                isEnergyAtk = true;
            }

            // Energy data is keyed by the attacker's group and then by career, and the group
            // lookup expects an entry whenever the flag is set. With data found, a zero scale
            // level clears isEnergyAtk, but energyAtkData itself still feeds crit chance, crit
            // damage and the final multiplier.
            if (isEnergyAtk && battlePvpProxy.dicGroupIndexEnergyAtkDatas[atkEntityGroupIndex].TryGetValue(atkCareer, out energyAtkData))
            {
                if (energyAtkData.dmgShow != BattleDefine.DmgShow.none)
                {
                    dmgShow = energyAtkData.dmgShow;
                }
                if (energyAtkData.dmgScaleLevel != 0)
                {
                    dmgScaleLevel = energyAtkData.dmgScaleLevel;
                }
                else
                {
                    isEnergyAtk = false;
                }
            }

            // Physical attack including defense-specific totals, plus the boss physical bonus
            // against bosses. It is 0 without an attacker. It is also the cap base: every
            // percent-HP extra is limited to four times this value.
            long relAtk = 0;
            //预备
            if (atkEntity != null)
            {
                relAtk = atkEntity.GetTotalAttr(BattleDefine.Attr.phy_atk, defenseId);
                if (FindEntityUtils.IsBoss(entity))
                {
                    relAtk += atkEntity.GetTotalAttr(BattleDefine.Attr.fix_boss_phy, defenseId);
                }
            }

            long resultValue = 0;//最终结果
            // True means the hero star ratio and the attacker increase stage apply. A buff whose
            // param mode equals the fixed-value string turns it off, so the buff's value skips
            // both.
            bool fixDmg = true;//固定值伤害
            if (dmgDebug)
            {
                PrintUtils.LogError("==================================");
            }
            //技能
            if (isSkill)
            {
                // Skill hits without a live attacker end here, after every gate and the pre-ready
                // event. Buff hits go on without one.
                if (atkEntity == null)
                {
                    return;
                }

                battleEventCtrl.OnSkillReadyAtk(atkEntityId, targetEntityId, skillId, isEnergyAtk);

                // All factors are per mil with 1000 as neutral. The hero factor defaults to 1000
                // for non-heroes, and a nonzero replace factor overrides the configured skill
                // factor.
                int skillExtraDmgFactor = atkEntity.GetSkillExtraDmgFactor(skillId);
                int skillTotalDmgFactor = atkEntity.GetSkillTotalDmgFactor(skillId);
                int heroExtraDmgFactor = isAtkHero ? ((BattleHeroEntity)atkEntity).GetHeroExtraDmgFactor() : 1000;
                int skillDmgFactor = skillLevData.dmg_factor;
                int skillReplaceDmgFactor = atkEntity.GetSkillReplaceDmgFactor(skillId);
                if (skillReplaceDmgFactor != 0)
                {
                    skillDmgFactor = skillReplaceDmgFactor;
                }
                if (hitParam.skillExtraDmgPer != 0)
                {
                    // skillExtraDmgPer is a percent, converted to per mil by multiplying by 10.
                    // For example, 15 adds 150 to the extra factor.
                    skillExtraDmgFactor += hitParam.skillExtraDmgPer * 10;
                }
                if (hitParam.skillDmgFinalFactor != 0)
                {
                    // Scales the skill factor before the extra factors. For example, factor 2000
                    // with a final factor of 500 becomes 1000.
                    skillDmgFactor = (skillDmgFactor * hitParam.skillDmgFinalFactor).Divide(1000);
                }

                // Against targets carrying poison, frozen, slow or charm buffs, this attribute is
                // added to the hero factor. It is halved against bosses and elites, so 200 becomes
                // 100.
                int abnormalStateExtraDmg = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.bnormal_hero_extra_dmg_factor);
                if (abnormalStateExtraDmg != 0)
                {

                    //怪物状态
                    if (entity.ExistSignBuff(BuffDefine.SpecType.poison) || entity.ExistSignBuff(BuffDefine.SpecType.frozen) || entity.ExistSignBuff(BuffDefine.SpecType.slowDown) || entity.ExistSignBuff(BuffDefine.SpecType.charm))
                    {
                        if (FindEntityUtils.IsBossOrElite(entity))
                        {
                            heroExtraDmgFactor += (abnormalStateExtraDmg * 50).Divide(100);
                        }
                        else
                        {
                            heroExtraDmgFactor += abnormalStateExtraDmg;
                        }
                    }
                }
                //对中毒怪物伤害增加
                if (entity.ExistSignBuff(BuffDefine.SpecType.poison))
                {
                    // The poison bonus also halves against bosses and elites, and it switches the
                    // display to the ice style whenever it is nonzero.
                    int skillhurt = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.poison_extra_dmg_increase, defenseId);
                    if (skillhurt != 0)
                    {
                        if (FindEntityUtils.IsBossOrElite(entity))
                        {
                            skillhurt = skillhurt.Divide(2);
                        }
                        skillExtraDmgFactor += skillhurt;
                        dmgShow = BattleDefine.DmgShow.ice;
                    }
                }
                // 对嘲讽/冻结中的目标的伤害加伤
                int yzjhurt = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.sneer_or_frozen_extra_dmg_increase, defenseId);
                // Added to the extra factor only while the target is in the sneer or frozen state,
                // and it also sets the ice style.
                if (yzjhurt != 0)
                {
                    if (entity.IsState(BattleDefine.EntityState.sneer) || entity.IsState(BattleDefine.EntityState.frozen))
                    {
                        skillExtraDmgFactor += yzjhurt;
                        dmgShow = BattleDefine.DmgShow.ice;
                    }
                }
                // The three factors multiply in turn, each skipped when neutral. Example: base
                // factor 1500 and extra factor 1200 give 1800; a total factor of 1000 is skipped;
                // a hero factor of 1100 gives 1980. With relAtk 10000 the result is then -(10000 ×
                // 1980)/1000 = -19800.
                if (skillExtraDmgFactor != 1000)
                {
                    skillDmgFactor = (skillDmgFactor * skillExtraDmgFactor).Divide(1000);
                }
                if (skillTotalDmgFactor != 1000)
                {
                    skillDmgFactor = (skillDmgFactor * skillTotalDmgFactor).Divide(1000);
                }
                if (heroExtraDmgFactor != 1000)
                {
                    skillDmgFactor = (skillDmgFactor * heroExtraDmgFactor).Divide(1000);
                }
                // The value is negated so that skill damage is negative, and every later stage
                // treats negative as damage and positive as healing.
                resultValue = -(relAtk * skillDmgFactor).Divide(1000);
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("skillId {0} relAtk {1} skillDmgFactor {2} resultValue {3}", skillId, relAtk, skillDmgFactor, resultValue);
                    PrintUtils.LogErrorFormat("skillExtraDmgFactor {0} skillTotalDmgFactor {1} heroExtraDmgFactor {2} ", skillExtraDmgFactor, skillTotalDmgFactor, heroExtraDmgFactor);
                }
            }
            //buff
            else if (isBuff)
            {
                // Buff hits start from the configured signed value: negative deals damage and
                // positive heals. The hero factor scales both signs.
                resultValue = hitParam.resultValue;
                int heroExtraDmgFactor = isAtkHero ? ((BattleHeroEntity)atkEntity).GetHeroExtraDmgFactor() : 1000;
                if (heroExtraDmgFactor != 1000)
                {
                    resultValue = (resultValue * heroExtraDmgFactor).Divide(1000);
                }
                // buffData is dereferenced here, so a buff hit needs a config row for its buff id.
                string type = ConfigUtils.GetParamString(buffData.param, "方式");
                if (type != null && type == "固定值")
                {
                    fixDmg = false;
                }
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("buffId {0} relAtk {1} resultValue {2}", buffId, relAtk, resultValue);
                }
            }

            // The star ratio is in 1/100000 units. For example, ratio 120000 turns -10000 into
            // -12000. It only applies when a hero or a hero-parented summon is the attacker.
            if (fixDmg)
            {
                if (atkHeroEntity != null)
                {
                    int atkHeroStarDmgRatio = battlePvpProxy.GetHeroStarDmgRatio(atkEntityGroupIndex, atkHeroEntity.entityData.baseId, atkHeroEntity.entityData.step);
                    resultValue = (resultValue * atkHeroStarDmgRatio).Divide(100000);
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("英雄星级伤害效率 {0} resultValue {1}", atkHeroStarDmgRatio, resultValue);
                    }
                }
                BattleDefine.DmgShow dmgAddDmgShow = BattleDefine.DmgShow.none;
                int dmgAddScaleLevel = 0;
                // Adds the attacker-side increases. It may also return a display style and scale
                // level that replace the current ones when they are not none or 0.
                resultValue = ChangeHitResultByAtkEntityIncrease(atkEntity, entity, resultValue, hitParam, attrDmgType, isBallistic, directRelId, defenseId, firstAtkEntityId, out dmgAddDmgShow, out dmgAddScaleLevel);
                if (dmgAddDmgShow != BattleDefine.DmgShow.none)
                {
                    dmgShow = dmgAddDmgShow;
                }
                if (dmgAddScaleLevel != 0)
                {
                    dmgScaleLevel = dmgAddScaleLevel;
                }
            }


            if (isSkill)
            {
                // dmg_append is subtracted, so a positive append adds damage. It comes after the
                // attacker increase stage but before the type stage, which still multiplies it.
                resultValue -= skillLevData.dmg_append;
            }

            // 增伤伤害追加(攻击者)
            bool isHeroOrRole = isAtkHero | isAtkSummon | isAtkRoleStrategy;
            // Applies the career, element, monster-type, wave, mode, quality and summon-reduction
            // stages. The value comes back unchanged when there is no attacker or the target is a
            // strategy unit.
            resultValue = ChangeHitResultByAtkEntityType(atkEntity, entity, resultValue, hitParam, attrDmgType, atkCareer, isBallistic, isHeroOrRole, defenseId);

            // Amplify events see the career strategy entity as source when a defense id was set.
            // The amount they return is added on top of the current value.
            long totalAmplifyDmgValue = battleEventCtrl.OnTotalAmplifyDmg(firstAtkEntityId != 0 ? firstAtkEntityId : atkEntityId, targetEntityId, resultValue, skillId);
            if (atkEntity != null && resultValue < 0)
            {
                // Adds a percent of the current damage, only for damage. For example, -10000 with
                // an amplify of 20 adds -2000 to the amplify total.
                long fixAmplifyDmg = atkEntity.GetTotalAttr(BattleDefine.Attr.total_dmg_amplify, defenseId);
                if (fixAmplifyDmg != 0)
                {
                    totalAmplifyDmgValue += BattleHelper.CalPctValue(resultValue, fixAmplifyDmg);
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("属性最终放大伤害 {0} totalAmplifyDmgValue {1}", fixAmplifyDmg, totalAmplifyDmgValue);
                    }
                }
            }
            resultValue += totalAmplifyDmgValue;
            if (dmgDebug && totalAmplifyDmgValue != 0)
            {
                PrintUtils.LogErrorFormat("最终放大伤害 {0} resultValue {1}", totalAmplifyDmgValue, resultValue);
            }
            // Target reductions run only for damage or zero, so heals skip them. The target
            // stage's style and scale level take effect only while the current style is still the
            // plain one.
            if (resultValue <= 0)
            {
                BattleDefine.DmgShow dmgReduceDmgShow = BattleDefine.DmgShow.none;
                int dmgReduceScaleLevel = 0;
                // 减伤伤害追加(受击者)
                resultValue = ChangeHitResultByTargetEntity(atkEntity, entity, resultValue, hitParam, attrDmgType, atkCareer, isBallistic, hitType, defenseId, out dmgReduceDmgShow, out dmgReduceScaleLevel);
                if (dmgReduceDmgShow != BattleDefine.DmgShow.none && dmgShow == DmgShowPhy)
                {
                    dmgShow = dmgReduceDmgShow;
                }
                if (dmgReduceScaleLevel != 0 && dmgShow == DmgShowPhy)
                {
                    dmgScaleLevel = dmgReduceScaleLevel;
                }
            }

            // Flat attacker damage, plus flat boss damage against bosses, is subtracted after
            // target reductions, so those reductions do not shrink it. It only applies when the
            // value is already damage.
            if (atkEntity != null && resultValue < 0)
            {
                long fixDamageResult = atkEntity.GetTotalAttr(BattleDefine.Attr.fix_dmg, defenseId);
                if (FindEntityUtils.IsBoss(entity))
                {
                    fixDamageResult += atkEntity.GetTotalAttr(BattleDefine.Attr.fix_boss_dmg, defenseId);
                }
                resultValue -= fixDamageResult;
            }

            //英雄额外固定值伤害，无减免
            if (hitParam.extraFixDmg != 0)
            {
                // Subtracted whatever the sign of the current value, and before the crit step, so
                // a crit multiplies this flat amount as well.
                resultValue -= hitParam.extraFixDmg;
            }

            //英雄暴击(保持负数)
            bool isCrit = false;
            if (atkEntity != null)
            {
                // Crit is rolled, or forced, only with a live attacker. The value stays negative
                // through the multiplication because the multiplier is positive in normal configs.
                isCrit = CalculateCrit(atkEntity, entity, hitParam, isSkill, skillLevData, energyAtkData, defenseId);
                if (isCrit)
                {
                    // The crit multiplier is per mil: attacker crit_dmg minus the target's resist,
                    // then scaled by the echo per-mil roll plus a percent ratio, then raised by
                    // the skill and energy additions.
                    long atkCritRealCrit = atkEntity.GetTotalAttr(BattleDefine.Attr.crit_dmg, defenseId) - entity.GetTotalAttr(BattleDefine.Attr.crit_dmg_resist);
                    long atkHeroCritDmg = battleHeroEchoAttributeCtrl.CritDmgRandom(atkEntityGroupIndex, (int)atkCareer);
                    long atkCritDmgRatio = atkEntity.GetTotalAttr(BattleDefine.Attr.crit_dmg_ratio);
                    // For example, a base of 1500 with an echo roll of 1000 and a ratio of 10
                    // gives 1500 + 150 = 1650.
                    atkCritRealCrit = atkCritRealCrit.CalPerMilValue(atkHeroCritDmg) + atkCritRealCrit.CalPctValue(atkCritDmgRatio);
                    if (dmgDebug && atkCritDmgRatio != 0)
                    {
                        PrintUtils.LogErrorFormat("爆伤倍率 {0}", atkCritDmgRatio);
                    }
                    //技能追加爆伤
                    atkCritRealCrit += atkEntity.GetSkillCritDmgFactor(skillId);
                    if (energyAtkData != null && energyAtkData.critDmg != 0)
                    {
                        atkCritRealCrit += energyAtkData.critDmg;
                    }
                    long addCritDmg = 0;
                    long maxHp = entity.GetAttr(BattleDefine.Attr.max_hp);
                    if (isAtkNotMonster)
                    {
                        int specValue = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.sun_iron_creeper_crit, atkEntityGroupIndex);
                        if (specValue != 0)
                        {
                            // On crit, adds percent-of-max-HP damage capped at four times relAtk.
                            // For example, max HP 100000 at 5 gives 5000, which is capped to 4000
                            // when relAtk is 1000, giving -4000.
                            addCritDmg += -System.Math.Min(maxHp.CalPctValue(specValue), relAtk * 4);
                        }
                    }
                    Dictionary<string, int> param = battleHeroEchoAttributeCtrl.GetProbCriticalHitBonus(atkEntityGroupIndex);
                    // The crit bonus parameters must carry prob and dmgPerMil keys, and the bonus
                    // needs attacker step 3 or more.
                    if (param != null && BattleHelper.ProbPerMilValue(param["prob"]) && atkEntity.entityData.step >= 3)
                    {
                        int dmgPerMil = param["dmgPerMil"];
                        addCritDmg += -System.Math.Min(maxHp.CalPerMilValue(dmgPerMil), relAtk * 4);
                    }
                    if (addCritDmg != 0)
                    {
                        // Extra crit damage is applied at once as its own HP change with the extra
                        // style, before the main hit. It is then remembered in atkCritDmg so
                        // statistics still include it.
                        battleReduceHpCtrl.ChangeAttr(atkEntityId, targetEntityId, addCritDmg, skillId, skillLev, DmgShowIceCrit, 0);
                        atkCritDmg += addCritDmg;
                    }

                    // For example, -19800 with multiplier 1650 becomes -32670. The display
                    // switches to the crit style.
                    resultValue = (resultValue * atkCritRealCrit).Divide(1000);
                    dmgShow = DmgShowCrit;
                    if (isSkill)
                    {
                        battleEventCtrl.OnSkillCrit(atkEntityId, targetEntityId, skillId, hitParam.relFrame, hitParam.isTopAttack);
                        if (resultValue < 0)
                        {
                            battleEventCtrl.OnDoSkillDmgCrit(atkEntityId, targetEntityId, skillId);
                        }
                    }
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("计算爆伤 atkCritDmg {0} resultValue {1}", atkCritRealCrit, resultValue);
                    }
                }
            }

            // && binds tighter than ||, so the random final scaling applies when the target is not
            // a rampart and a non-monster attacker exists, or whenever a defense id is set.
            if (!isRampart && atkEntity != null && !atkEntity.IsMonster() || defenseId != 0)
            {
                resultValue = battleHeroEchoAttributeCtrl.FinalDmgRandom(atkEntityGroupIndex, resultValue, defenseId, dmgDebug);
            }

            long addDmg = 0;

            if (isAtkNotMonster)
            {
                long targetMaxHp = entity.GetAttr(BattleDefine.Attr.max_hp);

                // A converted miss throws away the computed value and replaces it with
                // percent-of-max-HP damage capped at four times relAtk, shown with the extra
                // style. A miss from a monster attacker keeps the computed value.
                if (isMiss)
                {
                    int all = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.summon_sword_immune_miss, atkEntityGroupIndex);
                    resultValue = -System.Math.Min(targetMaxHp.CalPctValue(all), relAtk * 4);
                    dmgShow = DmgShowIceCrit;
                }

                //此为碎骨锤特化属性
                int temp = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.notori_crush_bone_hammer_damage_val, atkEntityGroupIndex);
                // The extra hit needs the current value to be damage, so heals and zero results
                // never trigger it.
                if (resultValue < 0 && temp != 0 && atkEntity != null)
                {
                    long oneAttkValue = -System.Math.Min(targetMaxHp.CalPctValue(temp), relAtk * 4);
                    addDmg += oneAttkValue;
                }
            }

            // A per-mil chance bonus that does not depend on the non-monster check. It needs
            // attacker step 3 or more, and the dictionary must carry prob and dmgPerMil keys.
            Dictionary<string, int> p = battleHeroEchoAttributeCtrl.GetProbHitBonus(atkEntityGroupIndex);
            if (p != null && BattleHelper.ProbPerMilValue(p["prob"]))
            {
                if (atkEntity != null && atkEntity.entityData.step >= 3)
                {
                    int dmgPerMil = p["dmgPerMil"];
                    long oneAttkValue = -System.Math.Min(entity.GetAttr(BattleDefine.Attr.max_hp).CalPerMilValue(dmgPerMil), relAtk * 4);
                    addDmg += oneAttkValue;
                }
            }

            // Both extras are applied together as one separate HP change before the main hit and
            // are counted in atkCritDmg for statistics.
            if (addDmg != 0)
            {
                battleReduceHpCtrl.ChangeAttr(atkEntityId, targetEntityId, addDmg, skillId, skillLev, DmgShowIceCrit, 0);
                atkCritDmg += addDmg;
            }

            // Energy increase in per mil on top of 1000. For example, dmgIncrease 200 makes -10000
            // into -12000. Without energy data the ratio stays at 1000.
            int resultValueRatio = 1000;
            if (energyAtkData != null && energyAtkData.dmgIncrease != 0)
            {
                resultValueRatio += energyAtkData.dmgIncrease;
            }
            resultValue = resultValue.CalPerMilValue(resultValueRatio);
            if (dmgDebug)
            {
                PrintUtils.LogErrorFormat("机关独立乘区 strategyIncrease {0} resultValue {1}", resultValueRatio, resultValue);
            }

            if (isAtkNotMonster)
            {
                // Echo-attribute global increase in per mil, added as a fraction of the current
                // value. For example, 100 turns -12000 into -13200.
                int allDmgIncrease = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.total_dmg_increase, atkEntityGroupIndex);
                if (allDmgIncrease != 0)
                {
                    resultValue += (resultValue * allDmgIncrease).Divide(1000);
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("全局最终增伤 totalFinalDmgIncrease {0} resultValue {1}", allDmgIncrease, resultValue);
                    }
                }
            }

            // Real damage from events is added after every multiplier above. Only the final ratio,
            // the defense ratio and the later events and rampart rules still act on it.
            long totalRealDmg = battleEventCtrl.OnRealDmg(atkEntityId, targetEntityId);
            resultValue += totalRealDmg;
            if (dmgDebug && totalRealDmg != 0)
            {
                PrintUtils.LogErrorFormat("附带真伤 realDmg {0} resultValue {1}", totalRealDmg, resultValue);
            }
            // Events may replace the whole total, for example to cap it or scale it by damage
            // attribute.
            resultValue = battleEventCtrl.OnChangeTotalHitDmg(atkEntityId, targetEntityId, resultValue, attrDmgType);

            if (isSkill)
            {
                // final_dmg_append is subtracted like dmg_append, but after every multiplier
                // except the final ratio and the defense ratio.
                resultValue -= skillLevData.final_dmg_append;
            }

            if (hitParam.finalDmgAppend != 0)
            {
                resultValue -= hitParam.finalDmgAppend;
            }

            // Both 0 and 1000 mean no change. Any other per-mil value scales the result, for
            // example 1500 turns -10000 into -15000.
            if (hitParam.finalDmgRatio != 0 && hitParam.finalDmgRatio != 1000)
            {
                resultValue = (resultValue * hitParam.finalDmgRatio).Divide(1000);
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("额外千分比最终伤害修正 finalDmgRatio {0} resultValue {1}", hitParam.finalDmgRatio, resultValue);
                }
            }

            // Real-damage buffs discard every modification above and use the configured value.
            // Only the defense ratio, the reduce and increase events and the rampart rules still
            // apply to it.
            if (isBuff && hitParam.isRealDmg)
            {
                resultValue = hitParam.resultValue;
            }

            if (defenseId != 0 && defenseDmgRatio != 1f)
            {
                // A float multiply followed by a cast truncates toward zero. For example, -10001
                // with ratio 0.5 gives -5000.
                resultValue = (long)(resultValue * defenseDmgRatio);
            }

            // The reduce event returns an amount that is subtracted. Afterwards, only positive
            // values, which are heals, go through the increase event.
            resultValue -= battleEventCtrl.OnReduceHp(atkEntityId, targetEntityId, resultValue, skillId, hitType);
            if (resultValue > 0)
            {
                resultValue = battleEventCtrl.OnIncreaseHp(atkEntityId, targetEntityId, resultValue);
            }

            if (isRampart)
            {
                // For rampart targets, events adjust the value first. For damage, the flat rampart
                // damage and monster-type reductions build atk, and the result is limited so it
                // never drops below two-thirds of the damage.
                resultValue = battleEventCtrl.OnFixChangeLife(atkEntity, entityGroupIndex, resultValue);
                if (resultValue < 0)
                {
                    long atk = 0;
                    long extraAtk = entity.GetAttr(BattleDefine.Attr.rampart_fix_dmg);
                    if (extraAtk != 0)
                    {
                        atk = extraAtk;
                    }
                    if (atkEntity != null)
                    {
                        // Spec attributes are read for the rampart's own group, and each lookup
                        // expects an entry for that group.
                        Dictionary<int, Dictionary<int, object>> strategySpec = battleHeroEchoAttributeCtrl.GetDicGroupIndexSpecAttr();
                        int extraAddRatio = 0;
                        // One reduction is chosen from ranged or melee, then at most one from fly,
                        // tank or boss/elite, checked in that order. Their per-mil values add
                        // together into extraAddRatio.
                        if (FindEntityUtils.IsRangedMonster(atkEntity))
                        {
                            int extraRemoteRatio = strategySpec[entityGroupIndex].TryGetValue((int)BattleDefine.UnitSpecType.long_range_extra_dmg_reduce_pct, out var extraRemoteRatioTemp) ? (int)extraRemoteRatioTemp : 0;
                            extraAddRatio += extraRemoteRatio;
                        }
                        else
                        {
                            int extraMeleeRaio = strategySpec[entityGroupIndex].TryGetValue((int)BattleDefine.UnitSpecType.close_range_attack_dmg_reduce_pct, out var extraMeleeRaioTemp) ? (int)extraMeleeRaioTemp : 0;
                            extraAddRatio += extraMeleeRaio;
                        }

                        if (FindEntityUtils.IsFlyMonster(atkEntity))
                        {
                            int extraAddRatioAir = strategySpec[entityGroupIndex].TryGetValue((int)BattleDefine.UnitSpecType.air_attack_dmg_reduce_pct, out var extraRemoteRatioAirTemp) ? (int)extraRemoteRatioAirTemp : 0;
                            extraAddRatio += extraAddRatioAir;
                        }
                        else if (FindEntityUtils.IsTankMonster(atkEntity))
                        {
                            int extraAddRatioTank = strategySpec[entityGroupIndex].TryGetValue((int)BattleDefine.UnitSpecType.tank_attack_dmg_reduce_pct, out var extraAddRatioTankTemp) ? (int)extraAddRatioTankTemp : 0;
                            extraAddRatio += extraAddRatioTank;
                        }
                        else if (FindEntityUtils.IsBossOrElite(atkEntity))
                        {
                            int extraAddRatioElite = strategySpec[entityGroupIndex].TryGetValue((int)BattleDefine.UnitSpecType.elite_dmg_reduce_pct, out var extraAddRatioEliteTemp) ? (int)extraAddRatioEliteTemp : 0;
                            extraAddRatio += extraAddRatioElite;
                        }

                        if (extraAddRatio != 0)
                        {
                            // Because resultValue is negative, this adds a positive amount. For
                            // example, -9000 with ratio 500 gives 1000 × -9000 / 1500 = -6000, and
                            // -6000 minus -9000 is +3000.
                            atk += ((1000 * resultValue).Divide(1000 + extraAddRatio) - resultValue);
                        }

                        int ratio = strategySpec[entityGroupIndex].TryGetValue((int)BattleDefine.UnitSpecType.roarance_beat_back, out var c) ? (int)c : 0;

                        // Beat-back is the ratio in per mil of the attacker's current HP, capped
                        // at four times the role strategy's physical attack. It is applied as
                        // damage from the rampart to the attacker, which gets its last-attacker
                        // info set before its own death check.
                        if (atkEntity != null && ratio != 0 && ratio != 0)
                        {
                            long curHp = atkEntity.GetAttr(BattleDefine.Attr.hp);
                            //反击伤害取值: 使用反击目标的物理攻击力
                            long phyAtk = battleChessProxy.GetRoleStrategyEntity(entityGroupIndex).GetTotalAttr(BattleDefine.Attr.phy_atk, defenseId);
                            // 反击伤害公式为：min(城墙攻击怪物当前生命值*反击系数, 4*反击目标的物理攻击力)
                            long beatBackValue = math.min(BattleHelper.CalPerMilValue(curHp, ratio), 4 * phyAtk);

                            if (beatBackValue != 0)
                            {
                                battleReduceHpCtrl.ChangeAttr(targetEntityId, atkEntityId, -beatBackValue, skillId, skillLev, DmgShowPhy, 0);
                                BattleBeAtkParam lastBeAtkParam = new BattleBeAtkParam();
                                lastBeAtkParam.atkId = targetEntityId;
                                lastBeAtkParam.hitType = hitType;
                                lastBeAtkParam.skillId = skillId;
                                atkEntity.SetState(BattleDefine.EntityState.last_be_attack_info, lastBeAtkParam);
                                battleCtrl.CheckoutDie(atkEntity.entityData.id, false, false, false);
                            }
                        }
                    }
                    if (atk != 0)
                    {
                        // Math.Min over negatives keeps the larger damage. For example, -9000 with
                        // atk 1000 gives min(-6000, -8000) = -8000, while atk 5000 gives
                        // min(-6000, -4000) = -6000. Reductions can therefore shrink damage to
                        // two-thirds at most.
                        resultValue = System.Math.Min((resultValue * 2).Divide(3), resultValue + atk);
                    }
                    // The end event sees the final rampart value and may replace it.
                    resultValue = battleEventCtrl.OnFixChangeLifeEnd(atkEntity, entityGroupIndex, resultValue);
                }
            }

            if (dmgDebug)
            {
                PrintUtils.LogErrorFormat("伤害计算总值 {0}", resultValue);
            }

            if (isSkill)
            {
                // The main target prefers the hit's atk entity value when it is nonzero; otherwise
                // the attacker's value is used, or 0 without an attacker.
                BattleBaseAtkEntity hitParamAtkEntity = hitParam.GetAtkEntity();
                int attrMainTargetId = 0;
                if (atkEntity != null)
                {
                    attrMainTargetId = atkEntity.mainTargetId;
                }
                if (hitParamAtkEntity != null && hitParamAtkEntity.mainTargetId != 0)
                {
                    attrMainTargetId = hitParamAtkEntity.mainTargetId;
                }
                // The skill attack event receives the final value and crit flag even if later
                // checks skip the HP change.
                battleEventCtrl.OnSkillAtk(atkEntityId, targetEntityId, skillId, hitParam, isCrit, attrMainTargetId, resultValue, isEnergyAtk);
                if (hitParamAtkEntity != null)
                {
                    battleEventCtrl.OnAtkEntityAtk(hitParamAtkEntity, atkEntityId, targetEntityId, skillId, directRelId);
                    // First-target and mark bookkeeping live on the atk entity. Its first hit
                    // records the target and fires the first-attack event, and each marked hit
                    // fires its event and uses up one mark.
                    if (hitParamAtkEntity.firstAtkEntityId == 0)
                    {
                        battleEventCtrl.OnAtkEntityFirstAtk(hitParamAtkEntity, atkEntityId, targetEntityId, skillId);
                        hitParamAtkEntity.firstAtkEntityId = targetEntityId;
                    }
                    if (hitParamAtkEntity.mark > 0)
                    {
                        battleEventCtrl.OnMarkAtkEntityAtk(hitParamAtkEntity, atkEntityId, targetEntityId, skillId, isCrit);
                        hitParamAtkEntity.mark--;
                    }
                }

                // The skill damage event fires only for damage, never for heals or zero.
                if (resultValue < 0)
                {
                    //技能伤害
                    battleEventCtrl.OnBeSkillDmg(skillId, atkEntityId, targetEntityId, resultValue);
                }
            }

            if (isBuff && resultValue < 0)
            {
                // The buff attack event fires only for damaging buff hits and passes the skill
                // that added the buff.
                battleEventCtrl.OnBuffAtk(atkEntityId, targetEntityId, buffId, hitParam.addBuffSkillId);
            }

            //处于逃跑中/抓起状态的，不扣血
            if (entity.IsState(BattleDefine.EntityState.diaup))
            {
                // The skill and buff events above have already fired when these checks skip the HP
                // change. Heroes never lose HP through this method.
                return;
            }
            // 英雄类型不受伤
            if (entity.IsHero())
            {
                return;
            }

            // Hit types other than skill or buff change no HP here but still raise the be-hit
            // event and record last-attack info below.
            if (isSkill)
            {
                battleReduceHpCtrl.ChangeAttr(atkEntityId, targetEntityId, resultValue, skillId, skillLev, dmgShow, dmgScaleLevel);
            }
            else if (isBuff)
            {
                battleReduceHpCtrl.ChangeAttr(atkEntityId, targetEntityId, resultValue, 0, 0, dmgShow, dmgScaleLevel);
            }

            // The be-hit event fires for damage, heals and zero alike, with the rampart flag and
            // the target's group.
            battleEventCtrl.OnEntityBeHit(atkEntityId, targetEntityId, resultValue, atkType, isBallistic, attrDmgType, directRelId, atkCareer, isRampart, entityGroupIndex);

            if (resultValue < 0)
            {
                if (atkEntityId != 0)
                {
                    // hitEntitys maps each attacker id to the logic frame of its latest damaging
                    // hit. Existing entries are updated in place and new ones are appended.
                    if (entity.hitEntitys == null)
                    {
                        entity.hitEntitys = new PrimitiveFifoMap<int, int>();
                    }
                    if (entity.hitEntitys.Contains(atkEntityId))
                    {
                        entity.hitEntitys.Set(atkEntityId, BattleDefine.logicFrame);
                    }
                    else
                    {
                        entity.hitEntitys.PushBack(atkEntityId, BattleDefine.logicFrame);
                    }
                }
                if (entity.IsHero())
                {
                    PrintUtils.LogErrorFormat("为什么英雄会被打[atkEntityId:{0}][targetEntityId:{1}][skillId:{2}][buffId:{3}]", atkEntity != null ? atkEntity.entityData.baseId : 0, entity.entityData.baseId, skillId, buffId);
                    return;
                }

                // Statistics count the main hit plus the separately applied extras. For example, a
                // main value of -8000 with extras of -4000 gives credited damage of 12000.
                resultValue += atkCritDmg;
                if (atkEntity != null || hitParam.relBaseId != 0)
                {
                    long dmgValue = -resultValue;
                    long dmgCost = dmgValue;
                    // The cost is capped at the target's HP read before the hit. Bosses in the
                    // single guild challenge or single Christmas challenge are the exception:
                    // there the full damage counts.
                    if ((!battleProxy.IsSingleGuildChallenge() && !battleProxy.IsSingleChristmasChallenge()) || !FindEntityUtils.IsBoss(entity))
                    {
                        dmgCost = math.min(dmgValue, hp);
                    }
                    //伤害类型 英雄 召唤 生产怪兽 王城防御怪兽
                    if (atkEntity != null)
                    {
                        // Credit goes by attacker type. Heroes use their own base id. Summons use
                        // their hero base id, skipped when it is 0. Role strategies use the
                        // defense id or their own base id. Strategy units use the defense id or
                        // their group's role strategy. Other non-monster types only log, and
                        // monsters are not credited.
                        if (isAtkHero)
                        {
                            battleResultProxy.AddHeroDmg(atkEntity.entityData.baseId, dmgValue, dmgCost, atkEntityGroupIndex, entity);
                            // Cheat checks run only for hero and role-strategy damage.
                            CheckCheat(resultValue);
                        }
                        else if (atkEntity.IsHeroSummonMonster())
                        {
                            int parentId = atkEntity.entityData.heroBaseId;
                            if (parentId != 0)
                            {
                                battleResultProxy.AddHeroDmg(parentId, dmgValue, dmgCost, atkEntityGroupIndex, entity);
                            }
                        }
                        else if (atkEntity.IsSummonUnit())
                        {
                            int parentId = atkEntity.entityData.heroBaseId;
                            if (parentId != 0)
                            {
                                battleResultProxy.AddHeroDmg(parentId, dmgValue, dmgCost, atkEntityGroupIndex, entity);
                            }
                        }
                        else if (atkEntity.entityData.entityType == BattleDefine.EntityType.role_strategy)
                        {
                            int roleStrategyEntityBaseId = atkEntity.entityData.baseId;
                            if (defenseId != 0)
                            {
                                battleResultProxy.AddDefenseDmg(defenseId, dmgValue, dmgCost, atkEntityGroupIndex, entity);
                            }
                            else
                            {
                                battleResultProxy.AddHeroDmg(roleStrategyEntityBaseId, dmgValue, dmgCost, atkEntityGroupIndex, entity);
                            }
                            CheckCheat(resultValue);
                        }
                        else if (atkEntity.entityData.entityType != BattleDefine.EntityType.monster)
                        {
                            if (atkEntity.entityData.entityType == BattleDefine.EntityType.strategy_unit)
                            {
                                int roleStrategyEntityBaseId = battleChessProxy.GetRoleStrategyEntity(atkEntityGroupIndex).entityData.baseId;
                                if (defenseId != 0)
                                {
                                    battleResultProxy.AddDefenseDmg(defenseId, dmgValue, dmgCost, atkEntityGroupIndex, entity);
                                }
                                else
                                {
                                    battleResultProxy.AddHeroDmg(roleStrategyEntityBaseId, dmgValue, dmgCost, atkEntityGroupIndex, entity);
                                }
                            }
                            else
                            {
                                PrintUtils.LogColorFormat("伤害来源不明，请注意 攻击者[{0}] 受击者[{1}] entityType[{2}]", atkEntityId, targetEntityId, atkEntity.entityType);
                            }
                        }
                    }
                    else
                    {
                        // Without a live attacker, credit falls back to the group and base id
                        // carried by the hit: the defense id first, then a known hero base id.
                        // Otherwise nothing is credited.
                        if (defenseId != 0)
                        {
                            battleResultProxy.AddDefenseDmg(defenseId, dmgValue, dmgCost, hitParam.relGroupIndex, entity);
                        }
                        else if (HeroData.data_get_base.ContainsKey(hitParam.relBaseId))
                        {
                            battleResultProxy.AddHeroDmg(hitParam.relBaseId, dmgValue, dmgCost, hitParam.relGroupIndex, entity);
                        }
                    }
                }
            }

            // Last-attack info is recorded for every hit that gets this far, whether damage, heal
            // or zero, and before the death check reads it.
            BattleBeAtkParam beAtkParam = new BattleBeAtkParam();
            beAtkParam.atkId = atkEntityId;
            beAtkParam.hitType = hitType;
            beAtkParam.skillId = hitParam.skillId;
            beAtkParam.buffId = hitParam.buffId;
            beAtkParam.directRelId = directRelId;
            if (atkEntity != null)
            {
                EntityData data = atkEntity.entityData;
                beAtkParam.entityType = data.entityType;
                beAtkParam.subType = data.subType;
                beAtkParam.baseId = data.baseId;
            }

            entity.SetState(BattleDefine.EntityState.last_be_attack_info, beAtkParam);

            // The death check receives the crit flag, so a kill can be handled as a crit kill.
            battleCtrl.CheckoutDie(targetEntityId, isCrit, false, false);

            battleEventCtrl.OnSkillAtkAfter(atkEntityId, targetEntityId, skillId);
            // The crit-after event fires only for skill crits. Both operands are plain bools, so
            // the single & gives the same result as &&.
            if (isSkill & isCrit)
            {
                battleEventCtrl.OnSkillCritAfter(atkEntityId, targetEntityId, skillId);
            }
        }

        /// <summary>
        /// 修改命中伤害结果 -- 根据攻击者
        /// </summary>
        /// <param name="atkEntity">攻击者</param>
        /// <param name="targetEntity">目标</param>
        /// <param name="dmgValue">伤害值</param>
        /// <param name="factionDmgType">属性伤害类型</param>
        /// <param name="isBallistic">是否弹道 1是 0否</param>
        /// <returns></returns>
        private long ChangeHitResultByAtkEntityIncrease(BattleBaseEntity atkEntity, BattleBaseEntity targetEntity, long dmgValue, BattleHitParam hitParam, BattleDefine.HeroDmgType factionDmgType, int isBallistic, int directRelId, int defenseId, int careerStrategyId, out BattleDefine.DmgShow dmgShow, out int dmgScaleLevel)
        {
            // Adds attacker-side percent increases. Most are computed from the incoming dmgValue
            // and summed, then applied once; total_dmg_increase then compounds on the sum. The
            // style and scale level are returned for HitResult to apply.
            int skillId = hitParam.skillId;
            long resultValue = dmgValue;
            dmgShow = BattleDefine.DmgShow.none;
            dmgScaleLevel = 0;
            // Without an attacker the value comes back unchanged, with no style override.
            if (atkEntity == null)
            {
                return resultValue;
            }

            if (dmgDebug)
            {
                PrintUtils.LogErrorFormat("单独乘区初始值 {0}", resultValue);
            }

            // Each bonus is computed from the original dmgValue, so they stack by addition rather
            // than compounding. For example, -10000 with dmg_increase 100 per mil and a half-HP
            // bonus of 20 percent adds -1000 and -2000, for -13000.
            long addValue = 0;
            //英雄增伤（城墙策略自己的增伤）
            long heroDmgIncrease = atkEntity.GetTotalAttr(BattleDefine.Attr.dmg_increase, defenseId);
            if (heroDmgIncrease != 0)
            {
                long addSingleValue = heroDmgIncrease.CalPerMilValue(dmgValue);
                addValue = addValue + addSingleValue;
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("伤害加成千分比 {0} 增加值 {1} dmgAddValue {2}", heroDmgIncrease, addSingleValue, addValue);
                }
            }

            //增伤增加类型伤害万分比
            long skillDmgIncreasePerTenThousandth = atkEntity.GetTotalAttr(BattleDefine.Attr.ten_thousandth_dmg_increase, defenseId);
            if (skillDmgIncreasePerTenThousandth != 0)
            {
                // Ten-thousandth increase: 500 adds 5 percent of the incoming value.
                long addSingleValue = skillDmgIncreasePerTenThousandth.CalPerTenThousandthValue(dmgValue);
                addValue = addValue + addSingleValue;
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("万分比伤害加成 {0} 增加值 {1} 该乘区总值 {2}", skillDmgIncreasePerTenThousandth, addSingleValue, addValue);
                }
            }

            BattleDefine.DmgShow dmgScaleDmgShow = BattleDefine.DmgShow.none;
            int dmgScaleDmgLevel = 0;
            // The target's rampartLength is the grid distance used by both grid bonuses. Both
            // apply when it is 2 or less, and only the four-grid one applies at 3 or 4.
            int throughGridLength = targetEntity.rampartLength;

            long two_grid_dmg_increase = atkEntity.GetTotalAttr(BattleDefine.Attr.two_grid_dmg_increase, defenseId);
            if (two_grid_dmg_increase != 0 && throughGridLength <= 2)
            {
                long addSingleValue = two_grid_dmg_increase.CalPctValue(dmgValue);
                addValue = addValue + addSingleValue;
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("城墙2格内增伤 {0} 增加值 {1} 该乘区总值 {2}", two_grid_dmg_increase, addSingleValue, addValue);
                }
            }

            long four_grid_dmg_increase = atkEntity.GetTotalAttr(BattleDefine.Attr.four_grid_dmg_increase, defenseId);
            if (four_grid_dmg_increase != 0 && throughGridLength <= 4)
            {
                long addSingleValue = four_grid_dmg_increase.CalPctValue(dmgValue);
                addValue = addValue + addSingleValue;
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("城墙4格内增伤 {0} 增加值 {1} 该乘区总值 {2}", four_grid_dmg_increase, addSingleValue, addValue);
                }
            }

            long half_hp_dmg_increase = atkEntity.GetTotalAttr(BattleDefine.Attr.half_hp_dmg_increase, defenseId);
            if (half_hp_dmg_increase != 0)
            {
                long targetEntityHp = targetEntity.GetAttr(BattleDefine.Attr.hp);
                long targetEntityMaxHp = targetEntity.GetAttr(BattleDefine.Attr.max_hp);
                // Applies when current HP is at most half of max HP. For example, max 100000 and
                // HP 50000 qualifies.
                if (targetEntityHp <= targetEntityMaxHp.CalPctValue(50))
                {
                    long addSingleValue = half_hp_dmg_increase.CalPctValue(dmgValue);
                    addValue = addValue + addSingleValue;
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("低于半血增伤 {0} 增加值 {1} 该乘区总值 {2}", half_hp_dmg_increase, addSingleValue, addValue);
                    }
                }
            }

            //对血量高于70%的目标增伤
            if (!atkEntity.IsMonster())
            {
                int above70PerHpTargetDmgIncrease = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.above_70_hp_target_dmg_increase, atkEntity.entityData.groupIndex);
                if (above70PerHpTargetDmgIncrease != 0)
                {
                    bool meetLimitMonsterCondition = true;
                    // In single guild challenges, bosses are excluded from the above-70 percent
                    // bonus.
                    if (battleProxy.IsSingleGuildChallenge())
                    {
                        meetLimitMonsterCondition = !FindEntityUtils.IsBoss(targetEntity);
                    }
                    if (meetLimitMonsterCondition)
                    {
                        long targetEntityHp = targetEntity.GetAttr(BattleDefine.Attr.hp);
                        long targetEntityMaxHp = targetEntity.GetAttr(BattleDefine.Attr.max_hp);
                        if (targetEntityHp >= targetEntityMaxHp.CalPctValue(70))
                        {
                            if (defenseId != 0)
                            {
                                // Strategy attacks rescale the echo value through FixStrategyAttr
                                // before it is applied.
                                above70PerHpTargetDmgIncrease = battleLiveHeroDataCtrl.FixStrategyAttr((int)BattleDefine.UnitSpecType.above_70_hp_target_dmg_increase, above70PerHpTargetDmgIncrease);
                            }
                            long addSingleValue = dmgValue.CalPctValue(above70PerHpTargetDmgIncrease);
                            addValue = addValue + addSingleValue;
                            if (dmgDebug)
                            {
                                PrintUtils.LogErrorFormat("对血量高于X增伤 {0} 增加值 {1} 该乘区总值 {2}", above70PerHpTargetDmgIncrease, addSingleValue, addValue);
                            }
                        }
                    }
                }
            }

            long thirty_hp_dmg_increase = atkEntity.GetTotalAttr(BattleDefine.Attr.thirty_hp_dmg_increase, defenseId);
            if (thirty_hp_dmg_increase != 0)
            {
                long targetEntityHp = targetEntity.GetAttr(BattleDefine.Attr.hp);
                long targetEntityMaxHp = targetEntity.GetAttr(BattleDefine.Attr.max_hp);
                // The below-30 percent bonus also forces the ice style and scale level 4. A
                // nonzero result from the buff amplify event below can still replace them.
                if (targetEntityHp <= targetEntityMaxHp.CalPctValue(30))
                {
                    long addSingleValue = thirty_hp_dmg_increase.CalPctValue(dmgValue);
                    addValue = addValue + addSingleValue;
                    dmgShow = BattleDefine.DmgShow.ice;
                    dmgScaleLevel = 4;
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("低于30血增伤 {0} 增加值 {1} 该乘区总值 {2}", thirty_hp_dmg_increase, addSingleValue, addValue);
                    }
                }
            }

            // Buff amplify events use the career strategy entity as source when one was found,
            // which happens when the hit carries a defense id; otherwise the attacker is the
            // source.
            int modifyDmgEntityId = careerStrategyId != 0 ? careerStrategyId : atkEntity.entityData.id;
            long modifyDmgValue = battleEventCtrl.OnAmplifySkillDmg(modifyDmgEntityId, targetEntity.entityData.id, dmgValue, skillId, directRelId, out dmgScaleDmgShow, out dmgScaleDmgLevel);//怪物伤害放大buff 怪物减少buff
            addValue = addValue + modifyDmgValue;
            if (dmgDebug)
            {
                PrintUtils.LogErrorFormat("Buff放大伤害总值 {0} 该乘区总值 {1}", modifyDmgValue, addValue);
            }
            if (dmgScaleDmgShow != BattleDefine.DmgShow.none)
            {
                dmgShow = dmgScaleDmgShow;
            }
            if (dmgScaleDmgLevel != 0)
            {
                dmgScaleLevel = dmgScaleDmgLevel;
            }

            // All additive increases are applied together to the value passed in.
            resultValue += addValue;

            if (dmgDebug)
            {
                PrintUtils.LogErrorFormat("resultValue {0} 该乘区总值 {1}", resultValue, addValue);
            }

            //总增伤
            long heroDmgIncreasePerTenThousandth = atkEntity.GetTotalAttr(BattleDefine.Attr.total_dmg_increase, defenseId);
            if (heroDmgIncreasePerTenThousandth != 0)
            {
                // The total increase compounds on the summed value. For example, -13000 with 100
                // per mil becomes -14300.
                long addSingleValue = heroDmgIncreasePerTenThousandth.CalPerMilValue(resultValue);
                resultValue = resultValue + addSingleValue;
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("英雄最终增伤(千分比) {0} 增加值 {1} resultValue {2}", heroDmgIncreasePerTenThousandth, addSingleValue, resultValue);
                }
            }
            return resultValue;
        }

        /// <summary>
        /// 修改命中伤害结果 -- 根据攻击者类型
        /// </summary>
        /// <param name="atkEntity">攻击者</param>
        /// <param name="targetEntity">目标</param>
        /// <param name="dmgValue">伤害值</param>
        /// <param name="factionDmgType">属性伤害类型</param>
        /// <param name="isBallistic">是否弹道 1是 0否</param>
        /// <returns></returns>
        private long ChangeHitResultByAtkEntityType(BattleBaseEntity atkEntity, BattleBaseEntity targetEntity, long dmgValue, BattleHitParam hitParam, BattleDefine.HeroDmgType factionDmgType, HeroEnum.Career career, int isBallistic, bool isHeroOrRole, int defenseId)
        {
            // Applies independent multiplier stages, each one compounding on the value produced by
            // the previous one, in this order: career, element, monster type, wave, game mode,
            // dungeon, career count and quality, then the target's summon reduction.
            long resultValue = dmgValue;

            if (atkEntity == null)
            {
                return resultValue;
            }

            // 机关不加增伤也不吃增伤
            if (targetEntity.IsStrategyUnit())
            {
                return resultValue;
            }
            
            int atkEntityGroupIndex = atkEntity.entityData.groupIndex;
            int battleProficiencyDmgFix = 0;
            if (battleProficiencyDmgFix != 0)
            {
                resultValue += resultValue.CalPctValue(battleProficiencyDmgFix);
            }

            if (dmgDebug)
            {
                PrintUtils.LogErrorFormat("单独乘区初始值 {0}", resultValue);
            }

            // The generic career increase plus the career-specific one are summed as a percent and
            // applied once. An attacker with career none gets only the generic part.
            long allCareerResultValue = atkEntity.GetTotalAttr(BattleDefine.Attr.career_dmg_increase, defenseId);
            if (career == HeroEnum.Career.archer)
            {
                allCareerResultValue += atkEntity.GetTotalAttr(BattleDefine.Attr.archer_dmg_increase, defenseId);
            }
            else if (career == HeroEnum.Career.mage)
            {
                allCareerResultValue += atkEntity.GetTotalAttr(BattleDefine.Attr.mage_dmg_increase, defenseId);
            }
            else if (career == HeroEnum.Career.controller)
            {
                allCareerResultValue += atkEntity.GetTotalAttr(BattleDefine.Attr.controller_dmg_increase, defenseId);
            }
            else if (career == HeroEnum.Career.warrior)
            {
                allCareerResultValue += atkEntity.GetTotalAttr(BattleDefine.Attr.warrior_dmg_increase, defenseId);
            }
            else if (career == HeroEnum.Career.support)
            {
                allCareerResultValue += atkEntity.GetTotalAttr(BattleDefine.Attr.support_dmg_increase, defenseId);
            }
            else if (career == HeroEnum.Career.summon)
            {
                allCareerResultValue += atkEntity.GetTotalAttr(BattleDefine.Attr.summon_dmg_increase, defenseId);
            }
            else if (career == HeroEnum.Career.warlock)
            {
                allCareerResultValue += atkEntity.GetTotalAttr(BattleDefine.Attr.warlock_dmg_increase, defenseId);
            }
            if (dmgDebug && allCareerResultValue != 0)
            {
                PrintUtils.LogErrorFormat("总职业增伤 {0}", allCareerResultValue);
            }

            // The not-restrained bonus joins the career total unless the target's hit increase for
            // that career is negative, meaning it resists the career. Career none counts as not
            // restrained.
            long notRestrainIncrease = atkEntity.GetAttr(BattleDefine.Attr.not_restrain_dmg_increase);
            if (notRestrainIncrease != 0)
            {
                bool hitThisCareerNotRestrainIsIncrease = false;
                if (career == HeroEnum.Career.archer)
                {
                    hitThisCareerNotRestrainIsIncrease = targetEntity.GetTotalAttr(BattleDefine.Attr.hit_archer_dmg_increase) < 0;
                }
                else if (career == HeroEnum.Career.mage)
                {
                    hitThisCareerNotRestrainIsIncrease = targetEntity.GetTotalAttr(BattleDefine.Attr.hit_mage_dmg_increase) < 0;
                }
                else if (career == HeroEnum.Career.controller)
                {
                    hitThisCareerNotRestrainIsIncrease = targetEntity.GetTotalAttr(BattleDefine.Attr.hit_controller_dmg_increase) < 0;
                }
                else if (career == HeroEnum.Career.warrior)
                {
                    hitThisCareerNotRestrainIsIncrease = targetEntity.GetTotalAttr(BattleDefine.Attr.hit_warrior_dmg_increase) < 0;
                }
                else if (career == HeroEnum.Career.support)
                {
                    hitThisCareerNotRestrainIsIncrease = targetEntity.GetTotalAttr(BattleDefine.Attr.hit_support_dmg_increase) < 0;
                }
                else if (career == HeroEnum.Career.summon)
                {
                    hitThisCareerNotRestrainIsIncrease = targetEntity.GetTotalAttr(BattleDefine.Attr.hit_summon_dmg_increase) < 0;
                }
                else if (career == HeroEnum.Career.warlock)
                {
                    hitThisCareerNotRestrainIsIncrease = targetEntity.GetTotalAttr(BattleDefine.Attr.hit_warlock_dmg_increase) < 0;
                }

                if (!hitThisCareerNotRestrainIsIncrease)
                {
                    allCareerResultValue += notRestrainIncrease;
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("不被克制额外职业增伤 {0} 总职业增伤 {1}", notRestrainIncrease, allCareerResultValue);
                    }
                }
            }
            if (career == HeroEnum.Career.controller)
            {
                // Controllers hitting a target in a negative state add an echo-attribute percent
                // to the career total.
                int controlHitNegtiveBufferEnermy = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.career_controllerDmg_negative_state_target, atkEntityGroupIndex);
                if (controlHitNegtiveBufferEnermy != 0 && targetEntity != null && targetEntity.IsNegativeState())
                {
                    allCareerResultValue += controlHitNegtiveBufferEnermy;
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("控制对有负面状态怪物控制增伤 {0} 总职业增伤 {1}", controlHitNegtiveBufferEnermy, allCareerResultValue);
                    }
                }
            }
            if (allCareerResultValue != 0)
            {
                // For example, -10000 with a career total of 30 becomes -13000. Every later stage
                // compounds on this new value.
                resultValue += resultValue.CalPctValue(allCareerResultValue);
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("总职业增伤 {0} resultValue {1}", allCareerResultValue, resultValue);
                }
            }

            //英雄属性增伤
            long factionDmgRatio = 0;
            // Only ice, poison and physical attacks have an element bonus here. Fire and thunder
            // pass through unchanged.
            if (factionDmgType == BattleDefine.HeroDmgType.ice)
            {
                factionDmgRatio = atkEntity.GetTotalAttr(BattleDefine.Attr.ice_dmg, defenseId);
            }
            else if (factionDmgType == BattleDefine.HeroDmgType.poison)
            {
                factionDmgRatio = atkEntity.GetTotalAttr(BattleDefine.Attr.poison_dmg, defenseId);
            }
            else if (factionDmgType == BattleDefine.HeroDmgType.phy)
            {
                factionDmgRatio = atkEntity.GetTotalAttr(BattleDefine.Attr.phy_dmg, defenseId);
            }
            if (factionDmgRatio != 0)
            {
                resultValue += resultValue.CalPctValue(factionDmgRatio);
            }

            //对怪物类型伤害
            if (!atkEntity.IsMonster() && targetEntity.IsMonster())
            {
                long singleValue = 0;
                // The monster-type bonus applies only when a non-monster hits a monster, and the
                // target is cast to BattleNpcEntity, so monster targets must be of that type.
                UnitInfo configData = ((BattleNpcEntity)targetEntity).GetConfigData();
                BattleDefine.UnitCategoryType unitCategoryType = (BattleDefine.UnitCategoryType)configData.unit_category_type;
                int unitCharacter = configData.unit_character;
                if (unitCategoryType == BattleDefine.UnitCategoryType.small_monster)
                {
                    singleValue = atkEntity.GetTotalAttr(BattleDefine.Attr.small_dmg_increase, defenseId);
                }
                else if (unitCategoryType == BattleDefine.UnitCategoryType.elite)
                {
                    singleValue = atkEntity.GetTotalAttr(BattleDefine.Attr.elite_dmg_increase, defenseId);

                    // The echo elite/boss bonus is added only for non-defense hits.
                    if (defenseId == 0)
                        singleValue += battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.elite_boss_dmg_increase, atkEntityGroupIndex);
                }
                else if (unitCategoryType == BattleDefine.UnitCategoryType.boss)
                {
                    singleValue = atkEntity.GetTotalAttr(BattleDefine.Attr.boss_dmg_increase, defenseId);
                    if (defenseId == 0)
                        singleValue += battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.elite_boss_dmg_increase, atkEntityGroupIndex);
                }
                // unit_character holds a single value, so at most one of these character bonuses
                // applies. Each one is rescaled for strategy attacks.
                if (unitCharacter == 1) // 火属性怪兽伤害加成
                {
                    int temp = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.strategies_for_enemies_with_fire_attribute, atkEntityGroupIndex);
                    if (defenseId != 0)
                        temp = battleLiveHeroDataCtrl.FixStrategyAttr((int)BattleDefine.UnitSpecType.strategies_for_enemies_with_fire_attribute, temp);
                    singleValue += temp;
                }

                if (unitCharacter == 5) // 雷属性怪兽伤害加成
                {
                    int temp = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.strategies_for_enemies_with_thunder_attribute, atkEntityGroupIndex);
                    if (defenseId != 0)
                        temp = battleLiveHeroDataCtrl.FixStrategyAttr((int)BattleDefine.UnitSpecType.strategies_for_enemies_with_thunder_attribute, temp);
                    singleValue += temp;
                }

                if (unitCharacter == 3) // 冰属性怪兽伤害加成
                {
                    int temp = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.strategy_increase_frozen_ice_monster_dmg, atkEntityGroupIndex);
                    if (defenseId != 0)
                        temp = battleLiveHeroDataCtrl.FixStrategyAttr((int)BattleDefine.UnitSpecType.strategy_increase_frozen_ice_monster_dmg, temp);
                    singleValue += temp;
                }

                if (unitCharacter == 2) // 毒属性怪兽伤害加成
                {
                    int temp = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.strategy_increase_poison_monster_dmg, atkEntityGroupIndex);
                    if (defenseId != 0)
                        temp = battleLiveHeroDataCtrl.FixStrategyAttr((int)BattleDefine.UnitSpecType.strategy_increase_poison_monster_dmg, temp);
                    singleValue += temp;
                }

                if (singleValue != 0)
                {
                    resultValue += resultValue.CalPctValue(singleValue);
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("单独乘区 对怪物类型增伤 {0} resultValue {1}", singleValue, resultValue);
                    }
                }
            }

            //波次增伤
            long worldDmgIncrease = 0;
            //对特定波次怪物增伤
            if (targetEntity != null && targetEntity.entityData.entityType == BattleDefine.EntityType.monster && targetEntity.entityData.gateId <= 9)
            {
                // Monsters from gate ids up to 9 get the early-wave bonus. Those up to 3 also get
                // the early-monster bonus, and both add into one percent applied once.
                int unlockRoundValue = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.strategy_for_early_waves_increase, atkEntityGroupIndex);
                if (defenseId != 0)
                    unlockRoundValue = battleLiveHeroDataCtrl.FixStrategyAttr((int)BattleDefine.UnitSpecType.strategy_for_early_waves_increase, unlockRoundValue);
                worldDmgIncrease += unlockRoundValue;
                if (dmgDebug && unlockRoundValue != 0)
                {
                    PrintUtils.LogErrorFormat("对前三波怪物增伤 {0} roundFactor {1}", unlockRoundValue, worldDmgIncrease);
                }
            }

            if (targetEntity != null && targetEntity.entityData.entityType == BattleDefine.EntityType.monster && targetEntity.entityData.gateId <= 3)
            {
                int dmgFactor = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.strategy_for_early_monsters_increase, atkEntityGroupIndex);
                worldDmgIncrease += dmgFactor;
                if (dmgDebug && dmgFactor != 0)
                {
                    PrintUtils.LogErrorFormat("对前一波怪物增伤 {0} 波次总增伤 {1}", dmgFactor, worldDmgIncrease);
                }
            }

            if (worldDmgIncrease != 0)
            {
                resultValue += resultValue.CalPctValue(worldDmgIncrease);
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("单独乘区 波次总增伤  {0} resultValue {1}", worldDmgIncrease, resultValue);
                }
            }

            //玩法增伤
            long battleDmgIncrease = atkEntity.GetTotalAttr(BattleDefine.Attr.battle_type_dmg_increase, defenseId);
            if (battleDmgIncrease != 0)
            {
                // Game-mode increase in percent, compounding on the value after the wave stage.
                resultValue += resultValue.CalPctValue(battleDmgIncrease);
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("单独乘区 玩法增伤 {0} resultValue {1}", battleDmgIncrease, resultValue);
                }
            }

            //关卡增伤
            int totalDungeonDmgIncrease = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.dungeon_dmg_increase, defenseId);
            //限制4格以内
            int threeGridDmgIncrease = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.four_grid_dmg_battle_increase, defenseId);
            int through_grid_length = targetEntity.rampartLength;
            // The four-grid battle bonus joins the dungeon total when the target is within 4
            // grids, measured by rampartLength.
            if (threeGridDmgIncrease != 0 && through_grid_length <= 4)
            {
                totalDungeonDmgIncrease += threeGridDmgIncrease;
            }

            // Cooperative and single gold dungeons add generic, small-monster and boss bonuses.
            // Gold dungeons also add tank and speed monster bonuses. All of them add into the same
            // percent.
            if (battleProxy.IsCooperate() || battleProxy.IsSingleGoldDungeon())
            {
                totalDungeonDmgIncrease += (int)atkEntity.GetTotalAttr(BattleDefine.Attr.cop_dmg_increase, defenseId);
                if (targetEntity != null && FindEntityUtils.IsSmallMonster(targetEntity))
                {
                    totalDungeonDmgIncrease += (int)atkEntity.GetTotalAttr(BattleDefine.Attr.cop_small_dmg_increase, defenseId);
                }
                if (targetEntity != null && FindEntityUtils.IsBoss(targetEntity))
                {
                    totalDungeonDmgIncrease += (int)atkEntity.GetTotalAttr(BattleDefine.Attr.cop_boss_dmg_increase, defenseId);
                }
                if (battleProxy.IsSingleGoldDungeon())
                {
                    if (targetEntity != null && FindEntityUtils.IsTankMonster(targetEntity))
                    {
                        totalDungeonDmgIncrease += (int)atkEntity.GetTotalAttr(BattleDefine.Attr.coin_high_hp_dmg_increase, defenseId);
                    }
                    if (targetEntity != null && FindEntityUtils.IsSpeedMonster(targetEntity))
                    {
                        totalDungeonDmgIncrease += (int)atkEntity.GetTotalAttr(BattleDefine.Attr.coin_high_speed_dmg_increase, defenseId);
                    }
                }
            }
            if (totalDungeonDmgIncrease != 0)
            {
                resultValue += resultValue.CalPctValue(totalDungeonDmgIncrease);
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("单独乘区 关卡增伤 {0} resultValue {1}", totalDungeonDmgIncrease, resultValue);
                }
            }
            
            if (isHeroOrRole)
            {
                // Career-count factor in 1/10000, and the lookup expects an entry for the group.
                // For example, 500 turns -10000 into -10500.
                int heroCareerMulti = battlePvpProxy.dicGroupIndexCareerNumDmg[atkEntityGroupIndex];
                if (heroCareerMulti != 0)
                {
                    resultValue += (resultValue * heroCareerMulti).Divide(10000);
                }

                // Hero quality ratio in per mil, found by group and hero quality. For example,
                // 1200 multiplies by 1.2. A missing entry leaves the value unchanged.
                if (atkEntity.IsHero() && battlePvpProxy.dicGroupIndexHeroQualityDmgRatio.TryGetValue(atkEntityGroupIndex, out var dicHeroQualityDmgRatio) && dicHeroQualityDmgRatio.TryGetValue(((BattleHeroEntity)atkEntity).GetConfigData().quality, out var dmgMul))
                {
                    resultValue = resultValue.CalPerMilValue(dmgMul);
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("英雄品质伤害倍率千分比 {0} resultValue {1}", dmgMul, resultValue);
                    }
                }
            }


            long beAtkHeroCareerResultValue = targetEntity.GetTotalAttr(BattleDefine.Attr.summon_dmg_reduce);//召唤物伤害减免
            if (beAtkHeroCareerResultValue != 0)
            {
                // The target's summon reduction divides damage by (1000 + r)/1000. For example, r
                // 250 turns -10000 into -8000. It applies to every attacker type that reaches this
                // point.
                resultValue = (resultValue * 1000).Divide(1000 + beAtkHeroCareerResultValue);
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("召唤物伤害减免 {0} resultValue {1}", beAtkHeroCareerResultValue, resultValue);
                }
            }



            return resultValue;
        }

        /// <summary>
        /// 修改命中伤害结果 -- 根据被打者
        /// </summary>
        /// <param name="atkEntity">攻击者</param>
        /// <param name="targetEntity">目标</param>
        /// <param name="dmgValue">伤害值</param>
        /// <param name="factionDmgType">属性伤害类型</param>
        /// <param name="isBallistic">是否弹道 1是 0否</param>
        /// <returns></returns>
        private long ChangeHitResultByTargetEntity(BattleBaseEntity atkEntity, BattleBaseEntity targetEntity, long dmgValue, BattleHitParam hitParam, BattleDefine.HeroDmgType factionDmgType, HeroEnum.Career career, int isBallistic, BattleDefine.HitType hitType, int defenseId, out BattleDefine.DmgShow dmgShow, out int dmgScaleLevel)
        {
            // Without an attacker the id stays 0, which skips the event-based adjustments below.
            int atkEntityId = 0;
            if (atkEntity != null)
            {
                atkEntityId = atkEntity.entityData.id;
            }
            int targetEntityId = targetEntity.entityData.id;
            int skillId = hitParam.skillId;
            long resultValue = dmgValue;
            int atkGroupIndex = hitParam.groupIndex;
            dmgShow = BattleDefine.DmgShow.none;
            dmgScaleLevel = 0;

            if (dmgDebug)
            {
                PrintUtils.LogErrorFormat("单独乘区初始值 {0}", dmgValue);
            }

            long dmgResultAddRatio = 0;

            long beatAddRatio = 0;
            // The per-mil reduction, the event adjustment and the state bonuses are all computed
            // from the incoming dmgValue and combined in one step: value plus additions minus
            // reductions.
            long subRatio = 0;

            //伤害结果减少比
            long affectDmgReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.dmg_reduce);
            if (affectDmgReduceRatio != 0)
            {
                // The reduction is negative for damage, so subtracting it shrinks the damage. For
                // example, -10000 with 200 per mil gives -2000.
                long singleValue = affectDmgReduceRatio.CalPerMilValue(dmgValue);
                subRatio = subRatio + singleValue;
                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("伤害减免千分比 {0} 减免总值 {1}", affectDmgReduceRatio, subRatio);
                }
            }

            //通过事件修改 被攻击者的免伤或增伤 或攻击者的攻击力
            if (atkEntityId != 0)
            {
                BattleDefine.DmgShow dmgReduceDmgShow = BattleDefine.DmgShow.none;
                int dmgReduceScaleLevel = 0;
                // The event receives a fresh hit parameter carrying only the skill id and the
                // ballistic flag, and it returns an amount to add along with an optional style.
                long resultAddValue = battleEventCtrl.OnChangeHitDmg(atkEntityId, targetEntityId, dmgValue, hitType, new BattleHitParam() { skillId = skillId, isBallistic = isBallistic }, out dmgReduceDmgShow, out dmgReduceScaleLevel);
                dmgResultAddRatio = dmgResultAddRatio + resultAddValue;
                if (dmgDebug && resultAddValue != 0)
                {
                    PrintUtils.LogErrorFormat("修改受击伤害 {0} 该乘区总增伤 {1}", resultAddValue, dmgResultAddRatio);
                }
                if (dmgReduceDmgShow != BattleDefine.DmgShow.none)
                {
                    dmgShow = dmgReduceDmgShow;
                }

                if (atkEntity != null && !atkEntity.IsMonster())
                {
                    // Archer hits on frozen targets, without a defense id, create the listed buff
                    // on the target carrying the attacker id and value. This hit's value is not
                    // changed here.
                    int frozenDmgIncrease = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.career_archer_DmgIncrease, atkGroupIndex);
                    if (defenseId == 0 && frozenDmgIncrease != 0 && career == HeroEnum.Career.archer)
                    {
                        if (targetEntity.GetRoleStateNum(BattleDefine.EntityState.frozen) > 0)
                        {
                            Dictionary<string, object> annotationParam = new Dictionary<string, object>();
                            annotationParam["entityId"] = atkEntityId;
                            annotationParam["value"] = frozenDmgIncrease;
                            BuffBase.Create(200001, targetEntity, annotationParam, false);
                        }
                    }
                }
            }

            //对有负面状态的目标增伤
            int frozenDmgIncrease2 = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.increase_dmg_received_by_targets_frozen_by_four, atkGroupIndex);
            // Negative-state bonus, as a percent of the incoming damage. It applies when the
            // target is paralyzed, frozen or dizzy, or carries poison, slow, firing or
            // vulnerability buffs. Strategy attacks rescale it.
            if (frozenDmgIncrease2 != 0)
            {
                if (defenseId != 0)
                    frozenDmgIncrease2 = battleLiveHeroDataCtrl.FixStrategyAttr((int)BattleDefine.UnitSpecType.increase_dmg_received_by_targets_frozen_by_four, frozenDmgIncrease2);
                if (targetEntity.IsState(BattleDefine.EntityState.paralysis) || targetEntity.IsState(BattleDefine.EntityState.frozen) || targetEntity.IsState(BattleDefine.EntityState.dizziness) || targetEntity.ExistSignBuff(BuffDefine.SpecType.poison) || targetEntity.ExistSignBuff(BuffDefine.SpecType.slowDown) || targetEntity.ExistSignBuff(BuffDefine.SpecType.firing) || targetEntity.ExistSignBuff(BuffDefine.SpecType.vulnerability))
                {
                    dmgResultAddRatio += dmgValue.CalPctValue(frozenDmgIncrease2);
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("对有负面状态怪物增伤 {0} 该乘区总增伤 {1}", frozenDmgIncrease2, dmgResultAddRatio);
                    }
                }
            }

            int AddHeroValueFor60FrozenMonster = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.amryDmgIncreaseFor60FrozenMonster, atkGroupIndex);
            // Per-mil bonus against targets with at least one frozen role state, also computed
            // from the incoming damage.
            if(AddHeroValueFor60FrozenMonster != 0 && targetEntity.GetRoleStateNum(BattleDefine.EntityState.frozen) > 0)
            {
                dmgResultAddRatio += dmgValue.CalPerMilValue(AddHeroValueFor60FrozenMonster);
                if(dmgDebug)
                {
                    PrintUtils.LogErrorFormat("对被国王冰封的单位增伤 {0} 该乘区总增伤 {1}", AddHeroValueFor60FrozenMonster, dmgResultAddRatio);
                }
            }

            beatAddRatio += dmgResultAddRatio;
            // For example, -10000 with additions of -1000 and a reduction of -2000 gives -10000 -
            // 1000 + 2000 = -9000.
            dmgValue = dmgValue + beatAddRatio - subRatio;
            //弹道伤害抗性（会比普通攻击少伤害）
            int projectileResist = 0;
            // Ballistic resist reduces damage by a percent. For example, resist 20 turns -8000
            // into -6400.
            if (isBallistic == 1)
            {
                projectileResist -= (int)targetEntity.GetTotalAttr(BattleDefine.Attr.projectile_resist);
            }
            if (projectileResist != 0)
            {
                dmgValue += dmgValue.CalPctValue(projectileResist);
            }

            //职业伤害抗性
            if (atkEntity != null && !atkEntity.IsMonster())
            {
                // The ignore ratio combines the echo attribute with the target's
                // hit_ignore_all_resist, capped at 100 percent. It weakens both career and element
                // resistance.
                int ignoreCareerResistRatio = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.role_non_monster_career_resist_ingnore, atkGroupIndex);
                int allIgnoreResist = (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_ignore_all_resist);

                ignoreCareerResistRatio = math.min(ignoreCareerResistRatio + allIgnoreResist, 100);
                int changeCareerValue = 0;
                if (career == HeroEnum.Career.archer)
                {
                    changeCareerValue = changeCareerValue + (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_archer_dmg_increase);

                    // A negative career modifier means the target resists that career. Echo
                    // attributes for archer, mage, warrior, summon and warlock shrink it by a
                    // percent: -40 with 25 becomes -30.
                    if (changeCareerValue < 0 && defenseId == 0)
                    {
                        int archerCareerResistRatio = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.reduce_basic_defense_target_archer_value, atkGroupIndex);
                        if (archerCareerResistRatio > 0)
                        {
                            changeCareerValue = changeCareerValue.CalPctValue(100 - archerCareerResistRatio);
                        }
                    }
                }
                else if (career == HeroEnum.Career.mage)
                {
                    changeCareerValue = changeCareerValue + (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_mage_dmg_increase);

                    if (changeCareerValue < 0 && defenseId == 0)
                    {
                        int mageCareerResistRatio = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.reduce_basic_defense_target_mage_value, atkGroupIndex);
                        if (mageCareerResistRatio > 0)
                        {
                            changeCareerValue = changeCareerValue.CalPctValue(100 - mageCareerResistRatio);
                        }
                    }
                }
                else if (career == HeroEnum.Career.controller)
                {
                    changeCareerValue = changeCareerValue + (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_controller_dmg_increase);
                }
                else if (career == HeroEnum.Career.warrior)
                {
                    changeCareerValue = changeCareerValue + (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_warrior_dmg_increase);

                    if (changeCareerValue < 0 && defenseId == 0)
                    {
                        int warriorCareerResistRatio = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.reduce_basic_defense_target_warrior_value, atkGroupIndex);
                        if (warriorCareerResistRatio > 0)
                        {
                            changeCareerValue = changeCareerValue.CalPctValue(100 - warriorCareerResistRatio);
                        }
                    }
                }
                else if (career == HeroEnum.Career.support)
                {
                    changeCareerValue = changeCareerValue + (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_support_dmg_increase);
                }
                else if (career == HeroEnum.Career.summon)
                {
                    changeCareerValue = changeCareerValue + (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_summon_dmg_increase);

                    if (changeCareerValue < 0 && defenseId == 0)
                    {
                        int summonCareerResistRatio = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.reduce_basic_defense_target_summon_value, atkGroupIndex);
                        if (summonCareerResistRatio > 0)
                        {
                            changeCareerValue = changeCareerValue.CalPctValue(100 - summonCareerResistRatio);
                        }
                    }
                }
                else if (career == HeroEnum.Career.warlock)
                {
                    changeCareerValue = changeCareerValue + (int)targetEntity.GetTotalAttr(BattleDefine.Attr.hit_warlock_dmg_increase);

                    if (changeCareerValue < 0 && defenseId == 0)
                    {
                        int warlockCareerResistRatio = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.reduce_basic_defense_target_warlock_value, atkGroupIndex);
                        if (warlockCareerResistRatio > 0)
                        {
                            changeCareerValue = changeCareerValue.CalPctValue(100 - warlockCareerResistRatio);
                        }
                    }
                }
                // The career modifier is skipped entirely for defense hits. The ignore ratio then
                // shrinks any remaining resistance: -30 with 50 becomes -15, which turns -8000
                // into -6800.
                if (changeCareerValue != 0 && defenseId == 0)
                {
                    if (changeCareerValue < 0 && ignoreCareerResistRatio > 0)
                    {
                        changeCareerValue = changeCareerValue.CalPctValue(100 - ignoreCareerResistRatio);
                    }
                    long addValue = dmgValue.CalPctValue(changeCareerValue);
                    dmgValue += addValue;
                    if (dmgDebug)
                    {
                        PrintUtils.LogErrorFormat("受职业伤害 {0} changeCareerValue {1} resultValue {2}", changeCareerValue, addValue, dmgValue);
                    }
                }

                //属性伤害抗性
                int factionResistRatio = 0;
                // Element resistance plus the ignores is clamped at 0, so ignoring can only remove
                // resistance and never turn it into a bonus. For example, resist 30 with ignores
                // 10 and 5 gives -15 percent.
                if (factionDmgType == BattleDefine.HeroDmgType.phy)
                {
                    factionResistRatio -= (int)targetEntity.GetTotalAttr(BattleDefine.Attr.phy_resist);
                    if (factionResistRatio < 0)
                    {
                        int resistPhyValue = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.role_non_monster_phy_resist_ingnore, atkGroupIndex);
                        factionResistRatio = math.min(0, factionResistRatio + ignoreCareerResistRatio + resistPhyValue);
                    }
                }
                else if (factionDmgType == BattleDefine.HeroDmgType.ice)
                {
                    factionResistRatio -= (int)targetEntity.GetTotalAttr(BattleDefine.Attr.ice_resist);
                    if (factionResistRatio < 0)
                    {
                        int resistIceValue = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.role_non_monster_ice_resist_ingnore, atkGroupIndex);
                        factionResistRatio = math.min(0, factionResistRatio + ignoreCareerResistRatio + resistIceValue);
                    }
                }
                else if (factionDmgType == BattleDefine.HeroDmgType.poison)
                {
                    factionResistRatio -= (int)targetEntity.GetTotalAttr(BattleDefine.Attr.poison_resist);
                    if (factionResistRatio < 0)
                    {
                        int resistPoisonValue = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.role_non_monster_poison_resist_ingnore, atkGroupIndex);
                        factionResistRatio = math.min(0, factionResistRatio + ignoreCareerResistRatio + resistPoisonValue);
                    }
                }
                else if (factionDmgType == BattleDefine.HeroDmgType.fire)
                {
                    factionResistRatio -= (int)targetEntity.GetTotalAttr(BattleDefine.Attr.fire_resist);
                    if (factionResistRatio < 0)
                    {
                        int resistFireValue = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.role_non_monster_fire_resist_ingnore, atkGroupIndex);
                        factionResistRatio = math.min(0, factionResistRatio + ignoreCareerResistRatio + resistFireValue);
                    }
                }
                else if (factionDmgType == BattleDefine.HeroDmgType.thunder)
                {
                    factionResistRatio -= (int)targetEntity.GetTotalAttr(BattleDefine.Attr.thunder_resist);
                    if (factionResistRatio < 0)
                    {
                        int resistThunderValue = battleHeroEchoAttributeCtrl.GetSpecAttr((int)BattleDefine.UnitSpecType.role_non_monster_thunder_resist_ingnore, atkGroupIndex);
                        factionResistRatio = math.min(0, factionResistRatio + ignoreCareerResistRatio + resistThunderValue);
                    }
                }

                if (factionResistRatio != 0)
                {
                    dmgValue += dmgValue.CalPctValue(factionResistRatio);
                }
            }

            //关卡伤害减少比
            int totalDungeonDmgReduce = (int)targetEntity.GetAttr(BattleDefine.Attr.dungeon_dmg_reduce);
            if (totalDungeonDmgReduce != 0)
            {
                // Dungeon reduction in per mil. It shrinks damage and works the same on heals,
                // although heals never reach this stage.
                dmgValue -= dmgValue.CalPerMilValue(totalDungeonDmgReduce);
            }

            //总减伤
            long extraReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.total_dmg_reduce);
            if (extraReduceRatio != 0)
            {
                // The target's total reduction in per mil, compounding on the dungeon step.
                dmgValue -= dmgValue.CalPerMilValue(extraReduceRatio);
            }

            //只有城防伤害相关
            if (targetEntity.IsRealRampart() && atkEntity != null)
            {
                //减伤固定值和千分比
                long singleFixedInjury = 0;
                // For ramparts, flat reductions are positive amounts added to negative damage, and
                // the per-mil ratios come from the attacker's range and monster kind.
                long resultKRatio = 0;

                if (FindEntityUtils.IsRangedMonster(atkEntity))
                {
                    long rangeDmgReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.remote_dmg_reduce_permil);
                    if (rangeDmgReduceRatio != 0)
                    {
                        resultKRatio += rangeDmgReduceRatio;
                    }

                    long rangeDmgReduce = targetEntity.GetAttr(BattleDefine.Attr.remote_dmg_reduce);
                    if (rangeDmgReduce != 0)
                    {
                        singleFixedInjury += rangeDmgReduce;
                    }
                }
                else
                {
                    long meleeDmgReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.melee_dmg_reduce_permil);
                    if (meleeDmgReduceRatio != 0)
                    {
                        resultKRatio += meleeDmgReduceRatio;
                    }

                    long meleeDmgReduce = targetEntity.GetAttr(BattleDefine.Attr.melee_dmg_reduce);
                    if (meleeDmgReduce != 0)
                    {
                        singleFixedInjury += meleeDmgReduce;
                    }
                }

                if (FindEntityUtils.IsTankMonster(atkEntity))
                {
                    long tankDmgReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.meat_shield_dmg_reduce_permil);
                    if (tankDmgReduceRatio != 0)
                    {
                        resultKRatio += tankDmgReduceRatio;
                    }
                }
                else if (FindEntityUtils.IsSpeedMonster(atkEntity))
                {
                    long speedDmgReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.high_speed_dmg_reduce_permil);
                    if (speedDmgReduceRatio != 0)
                    {
                        resultKRatio += speedDmgReduceRatio;
                    }
                }
                else if (FindEntityUtils.IsFlyMonster(atkEntity))
                {
                    long flyDmgReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.fly_dmg_reduce_permil);
                    if (flyDmgReduceRatio != 0)
                    {
                        resultKRatio += flyDmgReduceRatio;
                    }
                }

                if (useNewDmgReduce)
                {
                    // New formula: for example, (-9000 + 1000) × 1000 / 1250 = -6400. A flat
                    // reduction larger than the damage would give a positive value, which the
                    // clamp below turns into 0.
                    dmgValue = ((dmgValue + singleFixedInjury) * 1000).Divide(1000 + resultKRatio);
                }
                else
                {
                    // Old formula: for example, -9000 minus 250 per mil gives -6750, plus 1000
                    // flat gives -5750, then capped at 0.
                    dmgValue -= dmgValue.CalPerMilValue(resultKRatio);
                    dmgValue = math.min(0, dmgValue + singleFixedInjury);
                }

                if (dmgDebug)
                {
                    if (singleFixedInjury != 0 || resultKRatio != 0)
                    {
                        PrintUtils.LogErrorFormat("怪物抵抗固定值 {0} 千分比 {1} resultValue {2} ", singleFixedInjury, resultKRatio,
                            dmgValue);
                    }
                }

                //被攻击时伤害减少
                long beatDmgReduceRatio = targetEntity.GetAttr(BattleDefine.Attr.rampart_dmg_reduce_permil);
                if (beatDmgReduceRatio != 0)
                {
                    dmgValue -= dmgValue.CalPerMilValue(beatDmgReduceRatio);
                }

                // Hits on a rampart can never heal it; the value is kept at 0 or below.
                dmgValue = System.Math.Min(0, dmgValue);

                int entityGroupIndex = targetEntity.entityData.groupIndex;
                long beatBack = targetEntity.GetAttr(BattleDefine.Attr.rampart_beat_back);
                Dictionary<string, object> prob = battleHeroEchoAttributeCtrl.GetRampartProbBeatBack(entityGroupIndex);
                // An extra beat-back percent is added when the echo-attribute roll succeeds.
                if (prob != null && BattleHelper.ProbPerMilValue(ConfigUtils.GetParamInt(prob, "prob", 0)))
                {
                    int beatBackSkill = ConfigUtils.GetParamInt(prob, "beatBack", 0);
                    beatBack += beatBackSkill;
                }
                if (beatBack != 0)
                {
                    // 反击伤害为城防物理攻击力的百分比
                    long beatBackValue = BattleHelper.CalPctValue(-battleChessProxy.GetRoleStrategyEntity(entityGroupIndex).GetTotalAttr(BattleDefine.Attr.phy_atk, defenseId), beatBack);
                    battleReduceHpCtrl.ChangeAttr(targetEntityId, atkEntityId, beatBackValue, skillId, 0, DmgShowPhy, 0);
                    BattleBeAtkParam lastBeAtkParam = new BattleBeAtkParam();
                    lastBeAtkParam.atkId = targetEntityId;
                    lastBeAtkParam.hitType = hitType;
                    lastBeAtkParam.skillId = skillId;
                    atkEntity.SetState(BattleDefine.EntityState.last_be_attack_info, lastBeAtkParam);
                    battleCtrl.CheckoutDie(atkEntity.entityData.id, false, false, false);
                }
            }
            
            return dmgValue;
        }

        /// <summary>
        /// 暴击计算
        /// </summary>
        /// <param name="atkEntity"></param>
        /// <param name="targetEntity"></param>
        /// <param name="isSkill"></param>
        /// <param name="skillConfig"></param>
        /// <param name="defenseId">0则取技能，否则取城防</param>
        /// <returns></returns>
        public bool CalculateCrit(BattleBaseEntity atkEntity, BattleBaseEntity targetEntity, BattleHitParam hitParam, bool isSkill, SkillLevInfo skillConfig, BattleEnergyAtkData energyAtkData = null, int defenseId = 0)
        {
            // Returns whether the hit crits. A forced value on the hit wins, then a hero skill's
            // certain crit, and otherwise a roll built from summed crit points.
            bool isCrit = false;
            if (atkEntity == null)
            {
                return false;
            }

            bool isAtkHero = atkEntity.IsHero();
            bool isAtkRampart = atkEntity.IsRampartStrategyUnit();
            int skillId = skillConfig != null ? skillConfig.id : 0;
            if (hitParam.isCrit != null)
            {             
                // A forced crit value, whether true or false, overrides everything, and the
                // after-crit event fires only in the rolled branch.
                isCrit = hitParam.isCrit == true;
            }
            else if (isSkill && isAtkHero && ((BattleHeroEntity)atkEntity).GetSkillCertainCrit(skillId))
            {
                // A hero skill with certain crit returns true without rolling.
                isCrit = ((BattleHeroEntity)atkEntity).GetSkillCertainCrit(skillId);
            }
            else
            {
                int append_crit = 0;
                if (isSkill)
                {
                    // skillConfig is read for skill hits here, so skill hits need a level row.
                    append_crit = skillConfig.append_crit;
                }
                int crit = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.crit, defenseId);
                int thousandCrit = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.ten_thousandth_crit, defenseId);
                int targetCritResist = targetEntity != null ? (int)targetEntity.GetTotalAttr(BattleDefine.Attr.crit_resist) : 0;
                int spendCrit = 0;
                if (isAtkHero)
                {
                    spendCrit = ((BattleHeroEntity)atkEntity).GetSkillSpendCrit(skillId); //被动技能需要增加的暴击
                }
                else if (isAtkRampart)
                {
                    spendCrit = ((BattleRampartStrategyEntity)atkEntity).GetSkillSpendCrit(skillId); //被动技能需要增加的暴击
                }
                var addCrit = isAtkHero ? ((BattleHeroEntity)atkEntity).GetTargetEntityStateAppendCrit(targetEntity) : 0;
                var damageCrit = hitParam.buffCrit;
                var extraCrit = hitParam.extraCrit;
                
                // Crit points add up in per mil. For example, crit 200 minus resist 50 plus append
                // 100 gives 250 before the later modifiers.
                var totalCrit = crit - targetCritResist + append_crit + spendCrit + addCrit + damageCrit + extraCrit;
                if(energyAtkData != null && energyAtkData.crit != 0)
                {
                    totalCrit += energyAtkData.crit;
                }
                //目标满血时追加暴击
                var fullHpCrit = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.atk_full_hp_crit, defenseId);
                if (targetEntity != null && fullHpCrit > 0)
                {
                    long maxHp = targetEntity.GetTotalAttr(BattleDefine.Attr.max_hp);
                    long hp = targetEntity.GetTotalAttr(BattleDefine.Attr.hp);
                    // Full HP means current HP is at least max HP.
                    if (hp >= maxHp)
                    {
                        totalCrit += fullHpCrit;
                    }
                }

                //目标状态追加暴击千分比
                var targetStateAppendCritPermilRatio = isAtkHero ? ((BattleHeroEntity)atkEntity).GetTargetEntityStateAppendCritPermilRatio(targetEntity) : 0;

                if (targetStateAppendCritPermilRatio != 0)
                {
                    // The state ratio scales the whole total. For example, 250 with 200 per mil
                    // becomes 300.
                    totalCrit += totalCrit.CalPerMilValue(targetStateAppendCritPermilRatio);
                }

                var critMul = (int)atkEntity.GetTotalAttr(BattleDefine.Attr.crit_mul, defenseId);
                if (hitParam.venomCrit != 0)
                {
                    critMul += hitParam.venomCrit;
                }

                // Without ten-thousandth crit, the total is rolled per mil. With it, the per-mil
                // total is multiplied by 10 and added, so 300 and 50 give 3050 per ten thousand. A
                // nonzero critMul multiplies either total.
                if (thousandCrit == 0)
                {
                    if (critMul != 0)
                    {
                        totalCrit *= critMul;
                    }
                    isCrit = BattleHelper.ProbPerMilValue(totalCrit);
                }
                else
                {
                    totalCrit = totalCrit * 10 + thousandCrit;
                    if (critMul != 0)
                    {
                        totalCrit *= critMul;
                    }
                    isCrit = BattleHelper.ProbPerTenThousandthValue(totalCrit);
                }

                if (dmgDebug)
                {
                    PrintUtils.LogErrorFormat("暴击率 {0} isCrit {1} critMul {2} ", totalCrit, isCrit, critMul);
                }
                if (skillConfig != null)
                {
                    battleEventCtrl.OnAfterSkillSameCrit(atkEntity, atkEntity.entityData.id, skillConfig.id);
                }
            }
            return isCrit;
        }

        /// <summary>
        /// 检查是否开挂加数值
        /// </summary>
        /// <param name="resultValue"></param>
        public void CheckCheat(long resultValue)
        {
            // Skipped in debug builds, and skipped for good once a battle has been flagged.
            if (DebugUtils.IS_DEBUG) return;
            if (BattleDefine.isCheat) return;
            // Only single-mission battles are checked, and only for accounts whose charge is below
            // 500.
            if (battleProxy.IsSingleMission())
            {
                if (RoleManager.Instance.RoleData.charge < 500)
                {
                    // resultValue is negative damage. Each clause pairs a damage bound with a
                    // level id ceiling. For example, -600000 at level 1005 trips the first clause,
                    // while at level 1015 the damage has to be below -1000000.
                    int levelId = battleProxy.levelId;
                    //玩家修改，单次伤害过高
                    if ((resultValue < -500000 && levelId < 1010)
                        || (resultValue < -1000000 && levelId < 1020)
                        || (resultValue < -10000000 && levelId < 1040)
                        || (resultValue < -100000000 && levelId < 1060)
                        || (resultValue < -1000000000 && levelId < 1080)
                        || (resultValue < -10000000000 && levelId < 1100))
                    {
                        // 当前关卡超过主线进度，不检测
                        ScMissionLevel missionLevel = battleProxy.battleMissionData;
                        if (missionLevel != null)
                        {
                            // A flag is set only when the mission data shows gate_max 0 and failed
                            // 0 and the current max chapter is not past the mission's chapter.
                            // Setting BattleDefine.isCheat then stops all further checks.
                            bool isLevelPass = missionLevel.gate_max == 0 && missionLevel.failed == 0;
                            bool isNotSkip = battleProxy.currentMaxMissionData.chapter_id > missionLevel.chapter_id;
                            if (isLevelPass && !isNotSkip)
                            {
                                BattleDefine.isCheat = true;
                                PrintUtils.LogErrorFormat("该玩家开挂修改伤害 levelId:{0} resultValue:{1} charge:{2}", levelId, resultValue, RoleManager.Instance.RoleData.charge);
                            }
                        }
                    }
                }
            }
        }
    }
}

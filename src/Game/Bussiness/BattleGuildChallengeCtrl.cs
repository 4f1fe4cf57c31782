/*
 * Runs the guild challenge boss stage in single play. InitData turns the mode on and loads the
 * starting reward level from DT.GuildData.data_get_box_reward, keyed by the first enter extra arg;
 * RoundStart and UpdateGuildChallengeDmgCount return at once while the mode is off. On round 1,
 * RoundStart spawns a hidden, unselectable boss with 1 hp and six scene effects; after that it
 * switches between odd- and even-round setups that toggle boss skills, a round buff, effects, the
 * bridge and UI events, using three timers. UpdateGuildChallengeDmgCount turns damage into a
 * reward level and life-bar figures for the UI. ResetData deletes the effects and cancels the
 * timers.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    /// <summary>
    /// 公会挑战模式相关控制器
    /// </summary>
    public class BattleGuildChallengeCtrl : Controller
    {
        /// <summary>
        /// Resolved in OnLuaReload, where ?? keeps any instance already fetched.
        /// </summary>
        private BattleProxy battleProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleEntityProxy battleEntityProxy;
        private BattleLevelProxy battleLevelProxy;
        private BattleResultProxy battleResultProxy;
        private BattleCtrl battleCtrl;
        private BattleEnterCtrl battleEnterCtrl;

        // 是否是公会挑战模式
        private bool isGuildChallenge = false;
        /// <summary>
        /// 公会挑战模式的BOSS实体
        /// </summary>
        private BattleBaseEntity guildChallengeEntity;
        
        /// <summary>
        /// All six are created together in round 1 of RoundStart and each is deleted and nulled in
        /// ResetData. Later rounds call them without null checks, so round 1 must have run first.
        /// </summary>
        private SceneEffect scenePlatformUpEffect;
        private SceneEffect scenePlatformDownEffect;
        private SceneEffect bossContinueEffect;
        private SceneEffect bossSprayWaterEffect;
        private SceneEffect monsterEnterEffect;
        private SceneEffect bossShowEffect;

        /// <summary>
        /// Every reschedule removes the old timer before adding a new one, so each field holds at
        /// most one pending callback; ResetData removes whatever is left.
        /// </summary>
        private BattleTimerAction scenePlatformTimer;
        private BattleTimerAction bossContinueEffectTimer;
        private BattleTimerAction bossSprayWaterEffectTimer;
        
        // 倒计时的等级
        public int initialLevel = 1;
        // 当前等级
        public int currentLevel = 1;
        // 进入boss战的时候记录的boss战伤害（进入boss协议获得这个数值 boss_dmg）
        public int initialDmg = 0;
        // 进入boss战之前的等级
        public GuildBossRewardInfo initBossLevelConfig;
        // 当前等级
        public GuildBossRewardInfo bossLevelConfig;
        // bossID
        public int bossId = 70001;

        public BattleGuildChallengeCtrl(Facade facade) : base(facade) { }

        public override void OnInitialize()
        {
            OnLuaReload();
        }
        
        public override void OnLuaReload()
        {
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleResultProxy = battleResultProxy ?? Facade.GetProxy<BattleResultProxy>();
            battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            battleEnterCtrl = battleEnterCtrl ?? Facade.GetCtrl<BattleEnterCtrl>();
        }

        /// <summary>
        /// Both configs start as the same entry. Later only bossLevelConfig moves, so
        /// initBossLevelConfig stays the entry-level baseline.
        /// </summary>
        public void InitData()
        {
            isGuildChallenge = battleProxy.IsSingleGuildChallenge();
            if (!this.isGuildChallenge)
            {
                return;
            }
            this.initialLevel = (int)battleProxy.enterData.extra_args[0].val;
            this.currentLevel = this.initialLevel;
            this.initialDmg = 0;
            this.initBossLevelConfig = DT.GuildData.data_get_box_reward[this.currentLevel];
            this.bossLevelConfig = this.initBossLevelConfig;
        }
        
        /// <summary>
        /// Each effect is deleted and each timer removed before its field is nulled, so a second
        /// call finds only nulls. Removing the timers also stops callbacks that would reach effects
        /// already deleted here.
        /// </summary>
        public override void ResetData()
        {
            isGuildChallenge = false;
            guildChallengeEntity = null;
            if (scenePlatformUpEffect != null)
            {
                scenePlatformUpEffect.DeleteMe();
                scenePlatformUpEffect = null;
            }
            
            if (scenePlatformDownEffect != null)
            {
                scenePlatformDownEffect.DeleteMe();
                scenePlatformDownEffect = null;
            }

            if (bossContinueEffect != null)
            {
                bossContinueEffect.DeleteMe();
                bossContinueEffect = null;
            }
            
            if (bossShowEffect != null)
            {
                bossShowEffect.DeleteMe();
                bossShowEffect = null;
            }

            if (bossSprayWaterEffect != null)
            {
                bossSprayWaterEffect.DeleteMe();
                bossSprayWaterEffect = null;
            }
            
            if (monsterEnterEffect != null)
            {
                monsterEnterEffect.DeleteMe();
                monsterEnterEffect = null;
            }
            
            if (scenePlatformTimer != null)
            {
                BattleTimerManager.Instance.RemoveTimer(scenePlatformTimer);
                scenePlatformTimer = null;
            }
            if (bossContinueEffectTimer != null)
            {
                BattleTimerManager.Instance.RemoveTimer(bossContinueEffectTimer);
                bossContinueEffectTimer = null;
            }
            if (bossSprayWaterEffectTimer != null)
            {
                BattleTimerManager.Instance.RemoveTimer(bossSprayWaterEffectTimer);
                bossSprayWaterEffectTimer = null;
            }
        }

        /// <summary>
        /// 回合开始执行,这里是客户端自行判断是否一定在协议之后执行
        ///  - 是否是奇数回合，对技能是否可释放进行控制，如果是技能中断，则获取实体
        /// </summary>
        /// <param name="round"></param>
        public void RoundStart(int round)
        {
            // Round 1 runs the spawn block and then the odd-round branch, since 1 is odd. Every
            // even round skips the odd branch, which ends in a return, and runs the code after it.
            if (!this.isGuildChallenge)
            {
                return;
            }
            
            if(round == 1)
            {
                this.battlePvpProxy.curGateId = 1;
                int bossId = this.bossId;
                int groupIndex = this.battlePvpProxy.groupIndex;
                // 怪物回合数，一般情况下和战斗回合数一样
                int monsterRoundIndex = this.battlePvpProxy.round;
                // 网格数
                int gridId = 85;
                int gridRow = 1;
                
                // 怪物战位编号
                int pvp_line = this.battlePvpProxy.SetSpecLine(groupIndex, gridId, bossId, 4, true);
                
                // Spawns the boss on grid 85, row 1, on the spec line reserved above, then moves
                // it 10000 down on y and 350 along z from its spawn position.
                guildChallengeEntity = this.battleCtrl.CreatePvpUnit(bossId, monsterRoundIndex, 1, gridRow, 4, groupIndex, pvp_line, BattleDefine.GridOffsetDir.none, 0f);
                var pos = guildChallengeEntity.GetPos();
                guildChallengeEntity.InitPos(pos.x, pos.y - 10000, pos.z + 350);
                guildChallengeEntity.SetState(BattleDefine.EntityState.disable_move);
                guildChallengeEntity.HideEntityTop();
                // 不让boss死亡
                int hpVal = 1;
                guildChallengeEntity.SetAttr(BattleDefine.Attr.max_hp, hpVal);
                guildChallengeEntity.SetAttr(BattleDefine.Attr.hp, hpVal);
                // 不让玩家攻击
                guildChallengeEntity.SetState(BattleDefine.EntityState.cant_be_select);
                
                guildChallengeEntity.SetActive(false);
                
                this.battleLevelProxy.GetGridPos(gridId);
                // Effect positions are fixed vectors and are not taken from grid 85.
                Vector3 platformUpEffectPos = new Vector3(0, -66, 31.2f);
                Vector3 platformDownEffectPos = new Vector3(0, -62, 34f);
                
                // All six effects share the group index and start playing at once; later rounds
                // only toggle or animate them.
                scenePlatformUpEffect = new SceneEffect(groupIndex);
                scenePlatformDownEffect = new SceneEffect(groupIndex);
                bossContinueEffect = new SceneEffect(groupIndex);
                bossShowEffect = new SceneEffect(groupIndex);
                bossSprayWaterEffect = new SceneEffect(groupIndex);
                monsterEnterEffect = new SceneEffect(groupIndex);
                
                scenePlatformUpEffect.SetScale(1.5f, 1.5f, 1.5f);
                scenePlatformDownEffect.SetScale(1, 1, 1);
                scenePlatformUpEffect.Play(platformUpEffectPos,  921014);
                scenePlatformDownEffect.Play(platformUpEffectPos, 921015);
                bossContinueEffect.Play(platformDownEffectPos + new Vector3(0, -15, -0.2f), 921016);
                bossShowEffect.Play(platformDownEffectPos,  921017);
                bossSprayWaterEffect.Play(platformDownEffectPos, 921018);
                monsterEnterEffect.Play(new Vector3(0, -66, 47.4f), 921019);
            }
            
            // 先判断回合数是单数 还是 偶数
            //    1 单数 fix_1_x
            //    2 偶数 fix_2_x
            // 再判断是第几段的技能
            
            int fix_1_1 = 811011;
            // Skill ids handled by both the odd and even branches; fix_2_5_effect is used as a
            // buff id through GetBuffById and BuffBase.Create.
            int fix_1_2 = 811010;
            
            int fix_2_3 = 822011;
            int fix_2_4 = 822012;
            int fix_2_5 = 822015;
            int fix_2_5_effect = 82201115;
            
            // 回合数为奇数
            if (round % 2 == 1)
            {
                if (guildChallengeEntity != null)
                {
                    // Physical attack multiplier from the level config: atk_fix 1500 gives
                    // IntMath.Divide(500, 10) = 50. It reads bossLevelConfig, so InitData must
                    // have run.
                    guildChallengeEntity.SetAttr("mult_phy_atk", IntMath.Divide(bossLevelConfig.atk_fix - 1000, 10));
                    
                    // The even-round buff is flagged for removal rather than deleted here.
                    var fix_2_x_buff = guildChallengeEntity.GetBuffById(fix_2_5_effect);
                    if (fix_2_x_buff != null)
                    {
                        fix_2_x_buff.SetRemove(true);
                    }

                    // A skill the boss is in the middle of casting is broken off before the skills
                    // are set up again.
                    int rel_skill_id = guildChallengeEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                    if (rel_skill_id > 0)
                    {
                        var spec = guildChallengeEntity.GetSkillById(rel_skill_id);
                        if (spec != null)
                        {
                            spec.RelBreak();
                        }
                    }
                    
                    // 单数的技能CD 必须通过自己
                    var fix_1_1_skill = guildChallengeEntity.GetSkillById(fix_1_2);
                    if (fix_1_1_skill != null)
                    {
                        // Puts skill 811010's current cooldown back to its pre-cooling time,
                        // undoing the 9999999 set in even rounds; 822015 is restored the same way
                        // below.
                        fix_1_1_skill.SetCurrentCoolingTime(fix_1_1_skill.GetPreCoolingTime());
                    }
                    
                    // 3轮往后，显示大招框
                    var roundEffect = guildChallengeEntity.GetSkillById(fix_2_5);
                    if (roundEffect != null)
                    {
                        roundEffect.SetCurrentCoolingTime(roundEffect.GetPreCoolingTime());
                    }
                    
                    // 2轮往后，开启施放技能
                    if (round != 1)
                    {
                        // From round 3 on, odd rounds enable 822012 and disable 822011, the
                        // opposite of what even rounds set for these two.
                        var fix_1_2_skill = guildChallengeEntity.GetSkillById(fix_2_4);
                        if (fix_1_2_skill != null)
                        {
                            fix_1_2_skill.SetCanRel(true);
                        }

                        var fix_2_3_skill = guildChallengeEntity.GetSkillById(fix_2_3);
                        if (fix_2_3_skill != null)
                        {
                            fix_2_3_skill.SetCanRel(false);
                        }
                    }
                }
                // All four are hidden first; later odd rounds then show only the lowered platform
                // again.
                scenePlatformUpEffect.SetActive(false);
                scenePlatformDownEffect.SetActive(false);
                monsterEnterEffect.SetActive(false);
                bossSprayWaterEffect.SetActive(false);
                // 如果不是开场，则伸引桥
                if (round != 1)
                {
                    // Later odd rounds also hide the bridge, play the continue effect's show
                    // animation on a 1.933f timer and restart the spray effect on a 2.0f timer.
                    scenePlatformDownEffect.SetActive(true);
                    battleEnterCtrl.GetCurSceneStrategy().HideBridge();
                    
                    if (bossContinueEffectTimer != null)
                    {
                        BattleTimerManager.Instance.RemoveTimer(bossContinueEffectTimer);
                        bossContinueEffectTimer = null;
                    }
                    bossContinueEffectTimer = BattleTimerManager.Instance.AddTimer(1, 1.933f, (obj) =>
                    {
                        bossContinueEffect.PlayAnimator("show");
                    });
                    
                    if (bossSprayWaterEffectTimer != null)
                    {
                        BattleTimerManager.Instance.RemoveTimer(bossSprayWaterEffectTimer);
                        bossSprayWaterEffectTimer = null;
                    }
                    bossSprayWaterEffectTimer = BattleTimerManager.Instance.AddTimer(1, 2.0f, obj =>
                    {
                        bossSprayWaterEffect.SetActive(false);
                        bossSprayWaterEffect.SetActive(true);
                    });
                }
                else
                {
                    // On round 1 the continue effect stays hidden until the 1.0f timer plays its
                    // show animation and activates it.
                    bossContinueEffect.SetActive(false);
              
                    if (bossContinueEffectTimer != null)
                    {
                        BattleTimerManager.Instance.RemoveTimer(bossContinueEffectTimer);
                        bossContinueEffectTimer = null;
                    }
                    bossContinueEffectTimer = BattleTimerManager.Instance.AddTimer(1, 1.0f, obj =>
                    {
                        bossContinueEffect.PlayAnimator("show");
                        bossContinueEffect.SetActive(true);
                    });
                }

                // Hides the remaining-tips UI; the return keeps odd rounds out of the even-round
                // setup below.
                NotifyEvent("ChangeGuildChallengeRemainTipsActive", false);
                
                return;
            }

            // Even rounds add the round buff, break any cast, hold 811010 and 822015 on cooldown,
            // disable 811011 and 822012, enable 822011, and hide two UI parts.
            if (guildChallengeEntity != null)
            {
                // 给BOSS添加回合增幅Buff
                BuffBase.Create(fix_2_5_effect, guildChallengeEntity );
                
                int rel_skill_id = guildChallengeEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                if (rel_skill_id > 0)
                {
                    var spec = guildChallengeEntity.GetSkillById(rel_skill_id);
                    if (spec != null)
                    {
                        spec.RelBreak();
                    }
                }

                // 单数的技能CD
                var fix_1_1_skill = guildChallengeEntity.GetSkillById(fix_1_2);
                if (fix_1_1_skill != null)
                {
                    // 9999999 keeps the skill on cooldown until the next odd round resets it to
                    // its pre-cooling time.
                    fix_1_1_skill.SetCurrentCoolingTime(9999999);
                }

                // 偶数的技能CD
                var fix_2_3_skill = guildChallengeEntity.GetSkillById(fix_2_5);
                if (fix_2_3_skill != null)
                {
                    fix_2_3_skill.SetCurrentCoolingTime(9999999);
                }
                
                var fix_1_1_skillEntity = guildChallengeEntity.GetSkillById(fix_1_1);
                if (fix_1_1_skillEntity != null)
                {
                    fix_1_1_skillEntity.SetCanRel(false);
                }
                
                var fix_1_2_skill = guildChallengeEntity.GetSkillById(fix_2_4);
                if (fix_1_2_skill != null)
                {
                    fix_1_2_skill.SetCanRel(false);
                }

                var fix_2_3_skillEntity = guildChallengeEntity.GetSkillById(fix_2_3);
                if (fix_2_3_skillEntity != null)
                {
                    fix_2_3_skillEntity.SetCanRel(true);
                }

                // Running effect plays with these two asset ids are hidden, not removed.
                foreach (var effect in guildChallengeEntity.effectPlays)
                {
                    var effectVal = effect.Value;
                    if (effectVal.assetId == 301313 || effectVal.assetId == 301314)
                    {
                        effectVal.SetActive(false);
                    }
                }
                
                NotifyEvent("ChangeGuildChallengeBossLeaveActive", false);
                NotifyEvent("ChangeGuildChallengeBossRageActive", false);
            }
            
            // Scene side of even rounds: only the monster enter effect shows at once. The continue
            // effect's hide animation plays on a 1.667f timer and the spray effect restarts on a
            // 1.6f timer.
            scenePlatformUpEffect.SetActive(false);
            scenePlatformDownEffect.SetActive(false);
            monsterEnterEffect.SetActive(true);
            bossSprayWaterEffect.SetActive(false);
            if (bossContinueEffectTimer != null)
            {
                BattleTimerManager.Instance.RemoveTimer(bossContinueEffectTimer);
                bossContinueEffectTimer = null;
            }
            bossContinueEffectTimer = BattleTimerManager.Instance.AddTimer(1, 1.667f, obj =>
            {
                bossContinueEffect.PlayAnimator("hide");
            });
            
            // scenePlatformTimer is scheduled only in even rounds, so it is cleared only here and
            // in ResetData.
            if (scenePlatformTimer != null)
            {
                BattleTimerManager.Instance.RemoveTimer(scenePlatformTimer);
                scenePlatformTimer = null;
            }
            
            if (bossSprayWaterEffectTimer != null)
            {
                BattleTimerManager.Instance.RemoveTimer(bossSprayWaterEffectTimer);
                bossSprayWaterEffectTimer = null;
            }
            bossSprayWaterEffectTimer = BattleTimerManager.Instance.AddTimer(1, 1.6f, obj =>
            {
                bossSprayWaterEffect.SetActive(false);
                bossSprayWaterEffect.SetActive(true);
            });

            // On a 2.067f timer the raised platform shows, the bridge extends and the remaining
            // tips appear; the next odd round hides the tips again.
            scenePlatformTimer = BattleTimerManager.Instance.AddTimer(1, 2.067f, obj =>
            {
                scenePlatformUpEffect.SetActive(true);
                // 开始伸平桥
                battleEnterCtrl.GetCurSceneStrategy().ShowBridge();
                NotifyEvent("ChangeGuildChallengeRemainTipsActive", true);
            });
        }

        /// <summary>
        /// 当玩家出招的时候，更新本地的Boss boss_dmg 用于立即表现
        /// </summary>
        public void UpdateGuildChallengeDmgCount()
        {
            // Recomputes total damage, moves to the reward level that damage falls in and sends
            // life-bar figures to the UI. InitData must have set both level configs first.
            if (!this.isGuildChallenge)
            {
                return;
            }

            long bossCurrentDmg = battleResultProxy.GetGuildChallengeDmgCount();
            // Total is proxy count plus initialDmg plus the entry level's dmg_min: a count of
            // 2500, initialDmg 0 and dmg_min 10000 give 12500.
            bossCurrentDmg = bossCurrentDmg + this.initialDmg;
            // 等级最小值，比如10级，00000
            bossCurrentDmg = bossCurrentDmg + initBossLevelConfig.dmg_min;

            // bossCurrentDmg 大于当前配置中的最大值，则切换到下一个等级的配置 (00000 ~ 10000) vs (10000 - 20000)
            if (bossCurrentDmg > bossLevelConfig.dmg_max)
            {
                // The scan runs only once damage passes the current max. It takes the first entry
                // where dmg_min < damage <= dmg_max, so damage on a boundary belongs to the lower
                // level: with ranges (0,10000] and (10000,20000], 12500 picks the second.
                foreach (var kv in DT.GuildData.data_get_box_reward)
                {
                    var levelData = kv.Value;
                    if (bossCurrentDmg > levelData.dmg_min && bossCurrentDmg <= levelData.dmg_max)
                    {
                        // currentLevel and the level-up events only move upward, while
                        // bossLevelConfig takes the matched entry either way.
                        if (levelData.lev > currentLevel)
                        {
                            currentLevel = levelData.lev;
                            // Events and skill changes need the boss entity, which exists only
                            // after round 1.
                            if (guildChallengeEntity != null)
                            {
                                NotifyEvent("ShowGuildChallengeBoxLevelUp", currentLevel);
                                
                                NotifyEvent("ShowGuildFlyBox", guildChallengeEntity.GetRenderPos());
                                
                                // 大招 必须结束当前的施法
                                // 切换等级的时候 直接删除buff
                                int fix_2_3 = 822014;

                                // Unless the boss is already casting 822014, three skills are
                                // broken off, two effect plays are hidden and 822014 is enabled; a
                                // value of 0, meaning no cast, also passes.
                                int cancelRelByBuff = guildChallengeEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                                if (cancelRelByBuff == 0 || cancelRelByBuff != fix_2_3)
                                {
                                    int fix_1_2 = 811010;
                                    int fix_1_1 = 811011;
                                    int fix_1_2_skill = 822012;
                                    
                                    var fix_1_2_spec = guildChallengeEntity.GetSkillById(fix_1_2);
                                    if (fix_1_2_spec != null)
                                    {
                                        fix_1_2_spec.RelBreak();
                                    }

                                    var fix_1_1_spec = guildChallengeEntity.GetSkillById(fix_1_1);
                                    if (fix_1_1_spec != null)
                                    {
                                        fix_1_1_spec.RelBreak();
                                    }

                                    var fix_1_2_skillSpec = guildChallengeEntity.GetSkillById(fix_1_2_skill);
                                    if (fix_1_2_skillSpec != null)
                                    {
                                        fix_1_2_skillSpec.RelBreak();
                                    }
                                    
                                    foreach (var effect in guildChallengeEntity.effectPlays)
                                    {
                                        var effectVal = effect.Value;
                                        if (effectVal.assetId == 301313 || effectVal.assetId == 301314)
                                        {
                                            effectVal.SetActive(false);
                                        }
                                    }
                                    
                                    // 直接释放大招  fix_2_3
                                    var fix_2_3_skillSpec = guildChallengeEntity.GetSkillById(fix_2_3);
                                    if (fix_2_3_skillSpec != null)
                                    {
                                        fix_2_3_skillSpec.SetCanRel(true);
                                    }
                                }
                            }
                        }

                        bossLevelConfig = levelData;

                        break;
                    }
                }
            }
            
            // At level 99 or above both damage values stay 0 and the UI is told it is max level.
            bool isMaxLevel = this.currentLevel >= 99;
            long totalDmg = 0;
            long currentDmg = 0;
            int barCount = bossLevelConfig.lifebar_num;
            if (!isMaxLevel)
            {
                // Bar math example: range 10000 to 20000 and damage 13000 give totalDmg 10000 and
                // currentDmg 7000. With lifebar_num 4, perBarDmg is 2500, percent 2.8,
                // leftBloodCount 3 and leftBloodPercent 0.8.
                totalDmg = bossLevelConfig.dmg_max - bossLevelConfig.dmg_min;
                currentDmg = totalDmg - (bossCurrentDmg - bossLevelConfig.dmg_min);
            }
            // lifebar_num must not be 0, since dividing a long by 0 throws DivideByZeroException.
            var perBarDmg = totalDmg / barCount;
            float percent = (float)currentDmg / perBarDmg;
            int leftBloodCount = UnityEngine.Mathf.CeilToInt((float)currentDmg / perBarDmg); // 剩余血条
            float leftBloodPercent = percent - UnityEngine.Mathf.FloorToInt(percent);    // 剩余血条百分比
            NotifyEvent("UpdateGuildChallengeDmgCount", isMaxLevel, leftBloodPercent, barCount, leftBloodCount);
        }
    }
}

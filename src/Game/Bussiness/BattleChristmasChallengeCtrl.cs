/*
 * Runs the score and level progression of the single-player Christmas challenge against one boss.
 * InitData reads per-level damage, attack and HP corrections (thousandths, default 1000) from the
 * battle enter data and sums the scaled points of all levels below the top. RoundStart spawns the
 * boss on round 1. Each UpdateChristmasChallengeDmgCount call compares the total damage from
 * BattleResultProxy with the scaled level thresholds, may raise the level and trigger boss skills
 * or buffs, then works out the HP bar and score and sends them out through NotifyEvent. Every
 * method returns early unless InitData found a Christmas challenge.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;
using UnityEngine;
using UniRx;

namespace Game.Bussiness {
    /// <summary>
    /// 圣诞挑战相关
    /// </summary>
    public class BattleChristmasChallengeCtrl : Controller
    {
	    // 当前等级
	    public int currentLevel;
	    // 初始的关卡数据
	    private Game.BussinessData.CampPveBossLevDmgInfo initBossLevelConfig;
	    // 当前的关卡数据
	    private Game.BussinessData.CampPveBossLevDmgInfo bossLevelConfig;
	    // BOSSID
	    private int bossId = 110001;
	    // 积分
	    private int score = 0;
	    // 打开数据log
	    private bool openDebugLog = false;
	    // 是否圣诞挑战
	    private bool isChristmasChallenge = false;

	    /// <summary>
	    /// Boss created in RoundStart; null before round 1 and after ResetData, in which case
	    /// level-up effects are skipped.
	    /// </summary>
	    private BattleNpcEntity christmasChallengeEntity;

	    public int curActivityDay = 0;

        //最高等级可以累计的总积分
        private long maxLevelPoints = 0;
        //最高等级ID
		private int maxLevel = 0;
        //当前上涨的值
		private long curDmgFixNum = 0;
        //敌方上升的攻击值
		public long curAttackFixNum = 0;

        //敌方上升的血量
        public long curMinionFixNum = 0;

	    /// <summary>
	    /// Scaled damage threshold of the level most recently passed; the HP bar and level score
	    /// count only damage above it.
	    /// </summary>
	    private long curDmgMin = 0;
        
        
        private BattleProxy battleProxy;
		private BattlePvpProxy battlePvpProxy;
		private BattleEntityProxy battleEntityProxy;
		private BattleLevelProxy battleLevelProxy;
		private BattleCtrl battleCtrl;
		private BattleResultProxy battleResultProxy;
		private GameContext ctx = GameContext.GetInstance();
		
		/// <summary>
		/// Correction lists indexed by level minus 1; a level beyond a list's length uses 1000,
		/// meaning unscaled.
		/// </summary>
		List<long> arysInitialDmgFix = new List<long>();
		List<long> arysInitialAttackFix = new List<long>();
		List<long> arysInitialMinionFix = new List<long>();

		public BattleChristmasChallengeCtrl(Facade facade) : base(facade) { 
			currentLevel = 1;
			initBossLevelConfig = null;
			bossLevelConfig = null;
			bossId = 110001;
			score = 0;
			openDebugLog = false;
		}
		
		public override void OnInitialize()
        {
            OnLuaReload();
        }
		
		public override void OnLuaReload()
		{
			battleProxy = battleProxy != null ? battleProxy: Facade.GetProxy<BattleProxy>();
			battlePvpProxy = battlePvpProxy != null ? battlePvpProxy: Facade.GetProxy<BattlePvpProxy>();
			battleEntityProxy = battleEntityProxy != null ? battleEntityProxy: Facade.GetProxy<BattleEntityProxy>();
			battleLevelProxy = battleLevelProxy != null ? battleLevelProxy: Facade.GetProxy<BattleLevelProxy>();
			battleCtrl = battleCtrl != null ? battleCtrl: Facade.GetCtrl<BattleCtrl>();
			battleResultProxy = battleResultProxy != null ? battleResultProxy: Facade.GetProxy<BattleResultProxy>();
			
		}

        /// <summary>
        /// Extra-argument keys 1, 2 and 3 select the damage, attack and HP correction lists; key 1
        /// of extra_args sets the activity day, which defaults to 1.
        /// </summary>
        public void InitData() {
			isChristmasChallenge = battleProxy.IsSingleChristmasChallenge();
			if (!isChristmasChallenge) {
				return;
			}
			foreach(var extraAttr in battleProxy.enterData.extra_args2)
			{
				if(extraAttr.key == 1)
				{
					arysInitialDmgFix = extraAttr.list;
				}
				else if(extraAttr.key == 2)
				{
					arysInitialAttackFix = extraAttr.list;
				}
				else if(extraAttr.key == 3)
				{
					arysInitialMinionFix = extraAttr.list;
				}
			}

            curActivityDay = 1;
			foreach(var extraAttr in battleProxy.enterData.extra_args)
			{
				if(extraAttr.key == 1)
				{
				   curActivityDay = (int)extraAttr.val;
				}
			}

            maxLevelPoints = 0;

			Dictionary<int, Game.BussinessData.CampPveBossLevDmgInfo> configList = Game.BussinessData.DT.CampPveData.data_get_boss_lev_dmg;
			// Levels are read by key 1 to Count, so config keys must run from 1 without gaps.
			maxLevel = configList.Count;
            
            for (int i = 1; i <= maxLevel - 1; i++)
			{
				Game.BussinessData.CampPveBossLevDmgInfo config = configList[i];
				
                int index = i - 1;
				// Levels 1 and 2 with dmg_max 1000 and 2000 and damage corrections [1200] give
				// 1200 + 2000 = 3200 points.
				maxLevelPoints += IntMath.Divide(config.dmg_max * (arysInitialDmgFix.Count > index ? arysInitialDmgFix[index] : 1000), 1000L);
			}
			
			//累计的积分：s_camp_pve_boss_lev_dmg第几关的积分
			currentLevel = 1;
			
			// 直接去掉本关对应的修正值
			curDmgFixNum = (arysInitialDmgFix.Count >= currentLevel ? arysInitialDmgFix[currentLevel - 1] : 1000);

            //敌方攻击修正
			curAttackFixNum = (arysInitialAttackFix.Count >= currentLevel ? arysInitialAttackFix[currentLevel - 1] : 1000);

			//敌方血量的修正
			curMinionFixNum = (arysInitialMinionFix.Count >= currentLevel ? arysInitialMinionFix[currentLevel - 1] : 1000);

			score = 0;
			initBossLevelConfig = DT.CampPveData.data_get_boss_lev_dmg[currentLevel];
			bossLevelConfig = initBossLevelConfig;

			curDmgMin = 0;
		}

		public override void ResetData() {
			isChristmasChallenge = false;
			christmasChallengeEntity = null;
			
			arysInitialDmgFix.Clear();
			arysInitialAttackFix.Clear();
			arysInitialMinionFix.Clear();
		}
		
		/// <summary>
		/// 开启数据监控，需要开启log PrintEnableLog
		/// </summary>
		public void SetOpenDebugLog() {
			// Each call flips the flag, and turning it on logs the current level state once.
			openDebugLog = !openDebugLog;
			if (openDebugLog) {
				long dmg_max = bossLevelConfig.dmg_max;
				long totalPoints = battleResultProxy.GetChristmasChallengeDmgCount();
                PrintUtils.LogErrorFormat("当前等级:{0} 当前伤害倍率:{1} 当前攻击倍率:{2} 当前血量倍率:{3} 当前等级所需伤害:{4} 当前积分:{5} 当前总伤害：{6}", 
                    currentLevel, curDmgFixNum, curAttackFixNum, curMinionFixNum, IntMath.Divide(dmg_max * curDmgFixNum, 1000L), score, totalPoints);

			}
		}

		/// <summary>
		/// 每回合开始时调用
		/// </summary>
		/// <param name="round"></param>
		public void RoundStart(int round) {
			// On round 1 only, reserves a line at grid 45, creates the boss, hides its top
			// display, sets both max and current HP to 1, and counts one unit of its category for
			// the round.
			if (!isChristmasChallenge) {
				return;
			}
			
			// 第一回合时刷怪
			if (round == 1) {
				battlePvpProxy.curGateId = 1;
				int monsterId = bossId;
				int groupIndex = battlePvpProxy.groupIndex;
				int curRound = battlePvpProxy.round;
				// leader位置
				int gridIndex = 45;
				int level = 1;
				// 执行上链的任务
				int lineId = battlePvpProxy.SetSpecLine(groupIndex, gridIndex, monsterId, 4, true);
				christmasChallengeEntity = battleCtrl.CreatePvpUnit(monsterId, curRound, 1, level, 4, groupIndex, lineId);
				christmasChallengeEntity.GetPos();
				christmasChallengeEntity.HideEntityTop();
                
                int hp = 1;
                //让血量数字保持一致
                christmasChallengeEntity.SetAttr(BattleDefine.Attr.max_hp, hp);
                christmasChallengeEntity.SetAttr(BattleDefine.Attr.hp, hp);

				battleLevelProxy.AddRoundUnitNum(curRound, (BattleDefine.UnitCategoryType) christmasChallengeEntity.GetConfigData().unit_category_type, 1, groupIndex, BattleDefine.EntityType.monster, false);
			}
		}

		/// <summary>
		/// 伤害变化时，计算等级修正
		/// </summary>
		public void UpdateChristmasChallengeDmgCount() {
			// bossLevelConfig is null until InitData runs for a Christmas challenge.
			if (!isChristmasChallenge || bossLevelConfig == null) {
				return;
			}
			// 达到的伤害
			long dmgNum = battleResultProxy.GetChristmasChallengeDmgCount();
			// 当前的boss等级是否是最大一关
			bool isMaxLevel = maxLevel == currentLevel;
			// 当前关卡需要达到的最大伤害，没有乘以修正系数
			var dmg_max = bossLevelConfig.dmg_max;
			// Levels are searched only once damage passes the current level's scaled threshold;
			// the loop takes the first level whose band between its threshold and the next level's
			// holds the damage, so one call can skip several levels.
			if (!isMaxLevel && dmgNum > IntMath.Divide(dmg_max * curDmgFixNum, 1000L)) { // 效验修正后的关卡数值
				for (int nLevel = currentLevel; nLevel <= maxLevel - 1; ++nLevel) { // 下一关的积分显示是0
                    var levelData = DT.CampPveData.data_get_boss_lev_dmg[nLevel];
					if (levelData == null) {
						break;
					}

					var dmgFixNumByLevel = arysInitialDmgFix.Count >= nLevel ? arysInitialDmgFix[nLevel - 1] : 1000;

					var dmgNumByLevel = IntMath.Divide(levelData.dmg_max * dmgFixNumByLevel, 1000L);
					long dmgMaxByNextLevel = 0;

					var nextLevel = nLevel + 1;
					var nextLevelData = DT.CampPveData.data_get_boss_lev_dmg[nextLevel];

					// With thresholds 1000 at level 1 and 3000 at level 2 and three levels, damage
					// 3500 misses the (1000, 3000] band, then falls in level 2's band, whose upper
					// bound is long.MaxValue because level 3 is the top, so the boss goes to level
					// 3.
					if (nextLevel == maxLevel)
					{
						dmgMaxByNextLevel = long.MaxValue;
					}
					else if (nextLevelData != null)
					{
						var dmgFixNumNextLevel = arysInitialDmgFix.Count >= nextLevel ? arysInitialDmgFix[nextLevel - 1] : 1000;
						dmgMaxByNextLevel = IntMath.Divide(nextLevelData.dmg_max * dmgFixNumNextLevel, 1000L);
					}
					
					// 判断区间
					if (dmgNum > dmgNumByLevel && dmgNum <= dmgMaxByNextLevel) {
						int buff_id = 82202111;

						currentLevel = nextLevel;
						isMaxLevel = maxLevel == currentLevel;
						// 直接去掉本关对应的修正值
						curDmgMin = dmgNumByLevel;
						// At the top level the corrections stay those of the level below it.
						var tempCurrentLevel = currentLevel == maxLevel ? maxLevel - 1 : currentLevel;
						curDmgFixNum = (arysInitialDmgFix.Count >= tempCurrentLevel ? arysInitialDmgFix[tempCurrentLevel - 1] : 1000);
						curAttackFixNum = (arysInitialAttackFix.Count >= tempCurrentLevel ? arysInitialAttackFix[tempCurrentLevel - 1] : 1000);
						curMinionFixNum = (arysInitialMinionFix.Count >= tempCurrentLevel ? arysInitialMinionFix[tempCurrentLevel - 1] : 1000);

						if (christmasChallengeEntity != null) {
							// 飘字显示
							NotifyEvent("ShowChristmasChallengeBoxLevelUp", currentLevel);
							// 飞character 的积分到飞字上
							NotifyEvent("ShowChristmasFlyBox", christmasChallengeEntity.GetRenderPos());
							int christmas_challenge_id = 822020;
							int skill = christmasChallengeEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
							// Checks only whether the boss is already casting skill 822020: if
							// not, the stop skill is broken, both bubble effects are hidden and
							// 822020 is enabled; if it is, the buff is added instead.
							if (skill == 0 || skill != christmas_challenge_id) {
								int stop_skillId = 8110101;
								// 打断技能
								var stopSkill = christmasChallengeEntity.GetSkillById(stop_skillId);
								if (stopSkill != null) {
									stopSkill.RelBreak();
								}
								// 隐藏气泡
								foreach (EffectBase effectPlay in christmasChallengeEntity.effectPlays.Values) {
									if (effectPlay.assetId == 301313 || effectPlay.assetId == 301314) {
										effectPlay.SetActive(false);
									}
								}
								// 大招技能
								var christmasSkill = christmasChallengeEntity.GetSkillById(christmas_challenge_id);
								if (christmasSkill != null) {
									christmasSkill.SetCanRel(true, 0);
								}
							} else {
								// 添加buff 在修改属性前添加buff才显示buff
								BuffBase.Create(buff_id, christmasChallengeEntity, null);
							}
							// 修改属性
							christmasChallengeEntity.SetAttr("mult_phy_atk", IntMath.Divide(curAttackFixNum - 1000, 10L)); // 攻击加成

						}
						if (openDebugLog) {
							long dmg_max_test = nextLevelData.dmg_max;
							PrintUtils.LogErrorFormat("当前等级:{0} 当前伤害倍率:{1} 当前攻击倍率:{2} 当前血量倍率:{3} 当前等级所需伤害:{4} 当前积分:{5} 当前总伤害：{6}",
                                currentLevel, curDmgFixNum, curAttackFixNum, curMinionFixNum, IntMath.Divide(dmg_max_test * curDmgFixNum, 1000L), score, dmgNum);
						}
						// Updated only after the effects above have run, while they already see
						// the new level and corrections.
						bossLevelConfig = nextLevelData;
						break;
					}
				}
			}
            
			long maxDmgLeast = 0;
			long curDmgLeast = 0;
			var bossLevelHpNum = bossLevelConfig.hp_num; // 当前boss等级的总血量
			var levelMinDmg = curDmgMin; // 最低一级boss时此关卡对应的点数
			long currentDmg = 0;

			// Below the top, remaining damage is the level's scaled threshold minus damage, both
			// measured from curDmgMin; with curDmgMin 1000, threshold 3000 and damage 1800,
			// maxDmgLeast is 2000, currentDmg 800 and curDmgLeast 1200.
			if (!isMaxLevel) { // 剔除到下一级boss需要的总积分
				long maxDmgNum = IntMath.Divide(bossLevelConfig.dmg_max * curDmgFixNum, 1000L); // 当前boss血量总积分
				currentDmg = dmgNum - levelMinDmg; // 伤害判定的积分
				maxDmgLeast = maxDmgNum - levelMinDmg; // 当前等级最大boss需要伤害的积分
				curDmgLeast = maxDmgLeast - currentDmg; // 当前等级boss距离下一级boss的伤害积分
				if (curDmgLeast < 0) { // 越级打boss问题
					curDmgLeast = 0;
				}
			} else {
				currentDmg = dmgNum - levelMinDmg;
				bossLevelHpNum = 10000; // 最大boss的血量值为10000，可以把每个boss怪物的血量看成100%血量，1%的血量对应points
				maxDmgLeast = maxLevelPoints; // 把当前剩余积分作为totalHP的值
				// The top-level bar refills every maxLevelPoints of damage: damage 5000 over 3200
				// points gives ceil 2 and 6400 - 5000 = 1400 remaining; zero damage gives 0
				// remaining.
				int ceil = (int) Math.Ceiling((double) currentDmg / maxDmgLeast);
				curDmgLeast = maxDmgLeast * ceil - currentDmg;
			}
            
			// With maxDmgLeast 2000 and 100 HP units each unit is 20 points, so 1200 remaining
			// shows as 60 HP with no fraction.
			double unitPoints = maxDmgLeast / (double) bossLevelHpNum;
			// unitPoints is 0 only when maxDmgLeast is 0; using 1 keeps the HP division finite.
			if (unitPoints == 0) { // 单位积分取整，0
				unitPoints = 1;
			}
            
			// 计算当前剩余的HP数值（如： 54321 = 5000），绿条显示剩余血量计算
			double leastHp = curDmgLeast / unitPoints;
			// 向上取整
			int curHP = (int) Math.Ceiling(leastHp);
			// 当前血量截取0.**后的小数部分
			float defPoint = (float) leastHp - (float) Math.Floor(leastHp);

			// Score adds the full points of every completed level, then the share of the current
			// level reached.
			score = 0;
			for (int nLevel = 1; nLevel <= currentLevel - 1; ++nLevel) {
				score += DT.CampPveData.data_get_boss_lev_dmg[nLevel].points;
			}
			if (isMaxLevel) {
				score +=
                    (int) Math.Floor(currentDmg / (double) maxLevelPoints * 1000); // 最大值为1000，如：70000/80000 = 0.875*1000=875
			} else {
				int points = DT.CampPveData.data_get_boss_lev_dmg[currentLevel].points;
				// Level points 50 with 800 of 2000 damage adds floor(20) = 20.
				score += (int) Math.Floor(points * currentDmg / (double) maxDmgLeast);
			}
			
			NotifyEvent("UpdateChristmasChallengeDmgCount", isMaxLevel, defPoint, bossLevelHpNum, curHP, score); // 更新UI事件，海星、血条刷新
		}
		
		/// <summary>
		/// Returns the score from the last update, 0 before any damage update.
		/// </summary>
		public int GetChristmasChallengeScore() {
			return score;
		}
    }
}

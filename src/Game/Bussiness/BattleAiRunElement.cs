using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class BattleAiRunElement
    {
        public int seed; //随机种子

        /// <summary>
        /// Built from seed so a battle's opponent choices can be replayed when the same seed is
        /// used.
        /// </summary>
        public SRandom random;

        // 需要序列化的成员变量
        public int aiLevel; //ai等级
        public int sp; //ai开局spd起步
        public int summonNum; //召唤次数
        public int groupIndex; //战斗组次数
        public List<BattleAiHeroGrid> dicHeroGrids; //ai翻拍战斗阵型
        public int lastSummon; //上一次召唤时间
        public int lastMockery; //上一次测试用行为包括调戏主角强化表情等
        public int summonInterval; //召唤随机间隔
        public int summonMax; //召唤最大等待时间
        public int lastExchangeCheck; //换位检测随机

        public List<int> placeGrids; //不换位置(放置的位置)
        public List<int> heroList; //ai英雄, 真实存储了英雄数据
        public List<ScArenaHeroInfo> serverHeroList; //ai预设英雄信息，存储主将id，等级和阶数
        public List<int> heroBaseIds; //ai英雄base_id
        public Dictionary<int, int> baseIdToheroId; //ai英雄base_id - id映射信息

        public List<int> firstThreeHero; // 前三个英雄的baseId

        public int mergeNum; //合并次数

        public int lastMerge; //上一次合并时间
        public List<BattleAiOp> opList;
        public float allowExchangeCDTime; //换位CD
        public int allowExchangeProgress; //换位进度

        /// <summary>
        /// One-based lists; index 0 is not a valid first element for these queues.
        /// </summary>
        public OneBasedList<int> summonQueue; //待部署列表
        public OneBasedList<int> mergeQueue; //吸收列表
        public int mergeInterval; //合成随机间隔
        public int checkMergeInterval; //合成检测间隔
        public int lastCheckMerge; //对外查询合成
        public int lastUseMount; //坐骑技能
        public int lastStrategy; //策略切换

        public bool runAi; //AIOn开关
        public RobotAiConfig robotConfig; //机器人ai配置

        public int opCount; //自身操作次数
        public int mvpHero; //mvp英雄
        /// <summary>
        /// Initialised here, so it is never null on a fresh instance, unlike the other collections,
        /// which must be assigned before use.
        /// </summary>
        public Dictionary<int, int> dicMergeStarCount = new Dictionary<int, int>();//预设后英雄的星级统计

        public Dictionary<int, bool> dicHeroCanMerge; //是否还能合主角, 过了一定回合联合预制也合完了之后取消

        /// <summary>
        /// rogue
        /// </summary>

        public List<BattleAiRoguePool> roguePoolData;

        public List<int> buyRogueSequenceData;

        public int rogueCount;
        public int lastUseRogue; //上一次使用rogue的回合
        public int useRogueInterval; //rogue回合随机等待间隔
        public Dictionary<int, int> dicRogueCount; //阵容已选择rogue的次数
        public bool rogueIsFinish; //是否选择个数已满
        public Dictionary<string, int> dicFactionCount; //阵容选择的大rogue信息
        public bool isHighStrategy; //使用高级bd

        /// <summary>
        /// 基础属性
        /// </summary>
        public List<List<BattleAiBdRandWeightItem>> bdRandConfig; //概率池

        /// <summary>
        /// 预设合并相关
        /// </summary>
        public Dictionary<int, List<BattleAiBdRandWeightItem>> dicHeroMergeWeight; //合并概率池 已经获取了的 此处剔除了
        public float heroMergeDecayFactor;
        public int strategyId;
        public int mergeStrategyId;
        /// <summary>
        /// Nullable: null means no hero has been recorded yet, so read it through HasValue rather
        /// than assuming 0. The order follows the numeric baseId, not how complete a hero is.
        /// </summary>
        public int? hightBaseId; //当前最大的 baseId（数值大的, 不一定是完善度高的）
        public int? lowBaseId; //当前最低的 baseId（数值小的, 不一定是完善度低的）
        public int mvpHeroRogueCount; //当前mvp选择bd的次数（测试参数）

        /// <summary>
        /// Nullable, so "not configured" (null) is kept apart from "none left" (0).
        /// </summary>
        public int? freeDrawNum; //免费刷新剩余次数
        public int? freeDrawNumMax; //免费刷新次数

        /// <summary>
        /// 英雄战力相关
        /// </summary>
        public Dictionary<int, int> dicHeroFixNum; //当前阵容英雄等效volAvg_

        /// <summary>
        /// pvp成员
        /// </summary>
        public int dan;

        public int fc;

        /// <summary>
        /// 返回数据
        /// </summary>
        public bool isBaoFengMvpHero; //是否狂热赵云
        public bool isFengFaCombine; //房巽法刘备能否合成
        public bool isMvpHeroFirstMerge; //狂热赵云是否启用联合tao
        public bool isZhaoYunMvpHero; // 当前mvp是否为 英雄稳定化矿场 提前返回数据使用
    }
}

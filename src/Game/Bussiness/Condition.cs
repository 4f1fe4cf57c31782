/*
 * Static yes/no checks used by battle conditions: a probability roll, whether an entity holds a
 * buff, whether that buff is flagged for removal or has reached a stack count, and whether it
 * holds a passive. Initialize must run first, because every entity check resolves ids through the
 * entity proxy it stores. Each check settles a missing entity or buff by its own rule, so a
 * negated check is not always the exact opposite of its positive one.
 */
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 条件元素 
    ///    
    /// 后缀含义
    ///     世界点 world point
    ///     世界线路 world line
    ///     世界格子 world grid
    ///     世界阵营 world side
    ///     
    ///     skill 技能索引 参数一般传技能ID
    ///     uccess是否成功执行
    ///     LimitCD 技能执行CD 和 cd限制, CD时间需要服务器那边设置
    /// </summary>
    public static class Condition
    {
        private static BattleEntityProxy battleEntityProxy;
        public static void Initialize()
        {
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
        }
        
        /// <summary>
        /// 几率判断
        /// </summary>
        public static bool Prob(int probValue)
        {
            // Passes when the roll is at most probValue; for example, a roll of 37 passes for 40
            // and fails for 30.
            var ran = BattleHelper.Random(1, 100);
            return ran <= probValue;
        }


        /// <summary>
        /// 是否在指定单位的选定范围内
        /// </summary>
        public static bool TargetInRange(int targetId, int grid, RangeInfo range)
        {
            PrintUtils.LogError("不应该进来这里");
            return true;
        }

        #region  BUFF

        /// <summary>
        /// 指定BUFF存在
        /// </summary>
        public static bool ExistBuff(int entityId, int buffId)
        {
            var targetEntity = battleEntityProxy.GetEntity(entityId);
            if (targetEntity == null)
                return false;

            return targetEntity.GetBuffById(buffId) != null;
        }

        //指定BUFF不存在
        public static bool NotExistBuff(int entityId, int buffId)
        {
            var targetEntity = battleEntityProxy.GetEntity(entityId);
            // A missing entity counts as not having the buff, so this returns true where ExistBuff
            // returns false.
            if (targetEntity == null)
                return true;

            return targetEntity.GetBuffById(buffId) == null;
        }

        //指定BUFF即将消失
        public static bool ReadyRemoveBuff(int entityId, int buffId)
        {
            var targetEntity = battleEntityProxy.GetEntity(entityId);
            if (targetEntity == null)
                return false;

            var buff = targetEntity.GetBuffById(buffId);

            // True only when the buff exists and is already flagged for removal.
            return buff != null && buff.IsRemove();
        }

        //指定BUFF叠加层数达到
        public static bool ReachBuffOverlayNum(int entityId, int buffId, int overlayNum)
        {
            var targetEntity = battleEntityProxy.GetEntity(entityId);
            if (targetEntity == null)
                return false;

            var buff = targetEntity.GetBuffById(buffId);
            if (buff == null)
                return false;

            // Stacks at or above overlayNum pass, so 3 stacks meet a target of 3.
            return buff.overlayNum >= overlayNum;
        }

        //指定buff叠加层数少于
        public static bool LessBuffOverlayNum(int entityId, int buffId, int overlayNum)
        {
            var targetEntity = battleEntityProxy.GetEntity(entityId);
            if (targetEntity == null)
                return false;

            var buff = targetEntity.GetBuffById(buffId);
            // No buff counts as zero stacks and so is below the target, but a missing entity
            // returned false above.
            if (buff == null)
                return true;

            return buff.overlayNum < overlayNum;
        }

        #endregion

        #region 被动技能

        //任意目标拥有指定被动
        public static bool ExistPassive(int entityId, int passiveId)
        {
            var targetEntity = battleEntityProxy.GetEntity(entityId);
            if (targetEntity == null)
                return false;

            return targetEntity.GetPassive(passiveId) != null;
        }

        #endregion
    }
}

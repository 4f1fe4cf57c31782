/*
 * Evaluates a buff's valid_cond by sending each condition to a handler looked up by its 条件 string.
 * The handler table is filled only in the constructor, and one shared object is kept in Instance.
 * Handlers get their unit ids from SelfId, EntityId and TargetId, which fall back from the param's
 * target to its trigger unit to the buff's bound unit.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// 检测buff的生效条件(valid_cond)，条件元素见 Condition。
    /// valid_cond 是条件组的列表：任意一组满足即生效，组内每个条件都要满足；没有条件时总是生效。
    /// 每个条件按 "条件" 字段找到判断方法，条件的目标取 BuffValidParam，没有时取buff绑定的单位。
    /// </summary>
    public class BuffValid
    {
        public static BuffValid Instance = new BuffValid();

        /// <summary>
        /// Each handler gets the buff, the condition's own params and the optional BuffValidParam.
        /// Assigning the same key twice keeps only the later handler.
        /// </summary>
        private Dictionary<string, Func<BuffBase, Dictionary<string, DynamicValueInfo>, BuffValidParam, bool>> condHandles = new Dictionary<string, Func<BuffBase, Dictionary<string, DynamicValueInfo>, BuffValidParam, bool>>();

        public BuffValid()
        {
            this.condHandles["valid_always"] = (buff, cond, param) => true;
            this.condHandles["概率"] = (buff, cond, param) => Condition.Prob(cond.GetParamInt("概率", 0));
            // Reads the same 概率 param as the line above, but passes it to
            // BattleHelper.ProbPerMilValue instead of Condition.Prob.
            this.condHandles["千分比概率"] = (buff, cond, param) => BattleHelper.ProbPerMilValue(cond.GetParamInt("概率", 0));
            this.condHandles["存在BUFF"] = (buff, cond, param) => Condition.ExistBuff(EntityId(buff, param), cond.GetParamInt("BUFFID", 0));
            // Unlike 存在BUFF, this check ignores param and always looks at the bound unit.
            this.condHandles["自身存在BUFF"] = (buff, cond, param) => Condition.ExistBuff(SelfId(buff), cond.GetParamInt("BUFFID", 0));
            this.condHandles["不存在BUFF"] = (buff, cond, param) => Condition.NotExistBuff(EntityId(buff, param), cond.GetParamInt("BUFFID", 0));
            this.condHandles["BUFF准备移除"] = (buff, cond, param) => Condition.ReadyRemoveBuff(EntityId(buff, param), cond.GetParamInt("BUFFID", 0));
            this.condHandles["目标BUFF层数"] = (buff, cond, param) => Condition.ReachBuffOverlayNum(TargetId(buff, param), cond.GetParamInt("BUFFID", 0), cond.GetParamInt("层数", 0));
            this.condHandles["目标BUFF层数少于"] = (buff, cond, param) => Condition.LessBuffOverlayNum(TargetId(buff, param), cond.GetParamInt("BUFFID", 0), cond.GetParamInt("层数", 0));
            this.condHandles["存在被动"] = (buff, cond, param) => Condition.ExistPassive(EntityId(buff, param), cond.GetParamInt("被动ID", 0));
        }

        public bool IsValid(BuffBase buff, List<List<Dictionary<string, DynamicValueInfo>>> validCond, BuffValidParam param)
        {
            if (validCond == null || validCond.Count == 0)
            {
                return true;
            }
            // Groups are tried in order, and the first group whose conditions all pass returns
            // true. Later groups and their probability rolls are never run. Example: with
            // [[A,B],[C]] and A failing, B is skipped and C decides the result.
            foreach (var andCond in validCond)
            {
                bool ok = true;
                foreach (var cond in andCond)
                {
                    if (!IsComplete(buff, cond, param))
                    {
                        ok = false;
                        break;
                    }
                }
                if (ok)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsComplete(BuffBase buff, Dictionary<string, DynamicValueInfo> cond, BuffValidParam param)
        {
            var type = cond.GetParamString("条件");
            if (type == null || !this.condHandles.TryGetValue(type, out var handle))
            {
                // 同被动前置条件：未实现的条件类型记录错误后视为满足
                PrintUtils.LogErrorFormat("未实现的BUFF生效条件类型[BUFFID.{0}][条件.{1}]", buff.buffId, type);
                // A missing or unknown 条件 passes, so the group's result rests on its other
                // conditions.
                return true;
            }
            return handle(buff, cond, param);
        }

        private static int SelfId(BuffBase buff)
        {
            return buff.bindEntity != null ? buff.bindEntity.entityData.id : 0;
        }

        //触发目标，没有时为buff绑定的单位
        private static int EntityId(BuffBase buff, BuffValidParam param)
        {
            // A param id of 0 counts as absent. Example: with entityId 0 and targetId 7, EntityId
            // is the bound unit and TargetId is 7.
            return param != null && param.entityId != 0 ? param.entityId : SelfId(buff);
        }

        //与触发目标存在关系的目标，没有时为触发目标
        private static int TargetId(BuffBase buff, BuffValidParam param)
        {
            return param != null && param.targetId != 0 ? param.targetId : EntityId(buff, param);
        }
    }
}

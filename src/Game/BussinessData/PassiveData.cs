using System;
using System.Collections.Generic;
using Game.Bussiness;
using Newtonsoft.Json;

namespace Game.BussinessData
{
    /// <summary>
    /// Table root for passive skills, keyed by passive id.
    /// </summary>
    public class PassiveData : ITableData
    {
        public Dictionary<int, PassiveInfo> data_passive;
    }

    /// <summary>
    /// 被动技能信息
    /// </summary>
    public class PassiveInfo
    {
        /// <summary>
        /// 被动ID.
        /// </summary>
        public int id;
        /// <summary>
        /// 备注.
        /// </summary>
        public string name;
        /// <summary>
        /// 是否解除: 1解除, 0继续生效, -1脚本决定.
        /// 上次脚本解除的被动，会立即试图触发，而不会再等待脚本周期/情绪变化.
        /// </summary>
        public int is_remove;
        /// <summary>
        /// 生效条件(指所有预置条件均满足, 一般来源于被动条件配置)
        /// 如, 如果情绪达到指定值, 则脚本生效, 即时情绪变化, 也不解除.
        /// 目前先实现对脚本的解除, 文档里并没有限定手写这个内容.
        /// 键, 参数名称
        /// 值, 参数具体值
        /// </summary>
        [JsonConverter(typeof(ParamsConverter))]
        public Dictionary<string, DynamicValueInfo> condition;
        /// <summary>
        /// 先验条件
        /// </summary>
        [JsonConverter(typeof(PassivePreConditionConverter))]
        public PassivePreConditionInfo pre_condition;
        /// <summary>
        /// 被动作用目标.
        /// </summary>
        public int lock_target;
        /// <summary>
        /// 选取目标.
        /// 值, 施加目标类型, 0单位, 1格子
        /// </summary>
        public int target_type;
        /// <summary>
        /// 优先级.
        /// 值, 施加目标类型, 0无优先级, 1属性, 2固定类型
        /// </summary>
        public int priority_type;
        /// <summary>
        /// 目标数量.
        /// 值, 施加目标类型, 施加的单位或格子的数量, 0全部
        /// </summary>
        public int target_num;
        /// <summary>
        /// 目标过滤.
        /// </summary>
        public List<SkillTargetFilterInfo> target_filter;
        /// <summary>
        /// 最大施放数量.
        /// </summary>
        public int max_num;
        /// <summary>
        /// 行为: 符合生效条件后... 应该要做什么 ...
        /// </summary>
        [JsonConverter(typeof(ParamsArrayConverter))]
        public List<Dictionary<string, DynamicValueInfo>> actions;
        /// <summary>
        /// 脚本参数: 被技能调用的脚本, 传的女固定参数
        /// </summary>
        public int[] appends;
        /// <summary>
        /// 范围框选
        /// </summary>
        [JsonConverter(typeof(RangeInfoConverter))]
        public RangeInfo geometry_range;
    }

    /// <summary>
    /// 被动技能前置条件
    /// </summary>
    public class PassivePreConditionInfo : ICloneable
    {
        /// <summary>
        /// 组合方式 and 并 or 或
        /// </summary>
        public string 方式;
        /// <summary>
        /// 预置条件列表
        /// </summary>
        public List<Dictionary<string, DynamicValueInfo>> list;

        /// <summary>
        /// A deep copy: each condition dictionary gets its own copy, so edits made at runtime do
        /// not leak into the table. A null list stays null.
        /// </summary>
        public object Clone()
        {
            PassivePreConditionInfo info = new PassivePreConditionInfo();
            info.方式 = this.方式;
            if (this.list != null)
            {
                info.list = new List<Dictionary<string, DynamicValueInfo>>();
                foreach (var d in this.list)
                {
                    // The clone depth of DynamicValueInfo values depends on
                    // CloneUtils.DeepCloneManual.
                    var dic = CloneUtils.DeepCloneManual(d);
                    info.list.Add(dic);
                }
            }
            return info;
        }
    }

    /// <summary>
    /// 被动行为信息
    /// </summary>
    public class PassiveActionInfo
    {
        /// <summary>
        /// 标签: 这并不属于某一技能, 而是表明了该条目的分类.
        /// 相关辅助功能:
        /// 1. 客户端在筛选时会用到这个标签, 比如 生命回复-立即回复血量
        /// 2. 提供给脚本使用: 标识
        /// </summary>
        public string 效果;
        /// <summary>
        /// 技能ID: 指定 <see cref="MainSkillInfo.id"/>
        /// </summary>
        public object BuffID;
        /// <summary>
        /// Buff数值倍率: 传递Buff的参数 引用:被动参数，曲线参数
        /// </summary>
        public int Buff数值倍率;
        /// <summary>
        /// 技能ID: 指定 <see cref="ActiveSkillInfo.active_id"/> <see cref="ForceSkillInfo.force_skill_id"/>
        /// </summary>
        public object 技能ID;
        /// <summary>
        /// 技能等级: 这个加成作用在哪些类型的技能效果上，数据格式... 设定为此.
        /// int：点数, -1为所有，string：暂时只有 "星级"
        /// </summary>
        public object 技能等级;
        /// <summary>
        /// 键值: 提供给脚本使用, 用来标识服务端生效过的被动条目
        /// 比如服务端对奶妈的被动做预估时, 先解除预估生效的kid, 再正式生效, 可覆盖原有的被动
        /// 还有场地生级/攻击增幅/开/关效果命令碰撞.
        /// </summary>
        public string 标识;
        /// <summary>
        /// 目标数: 作用个数, 为0时表示全部作用.
        /// -1不限，当前不会动态变化，建议替换
        /// </summary>
        public int 目标数;
        public int 数量;
        public int 被动ID;
        /// <summary>
        /// 百分比 百分比加成 前端如何处理
        /// </summary>
        public int 百分比;
        /// <summary>
        /// 数值加成（以百分比加成的方式用)
        /// </summary>
        public int 数值;

        /// <summary>
        /// True only when 技能等级 holds the string "星级". Any other string, or an int, gives false.
        /// </summary>
        public bool IsStringSkillLev()
        {
            return 技能等级 is string && (string)技能等级 == "星级";
        }

        /// <summary>
        /// Direct unboxing works only if the value was stored as a boxed int. A long or a string
        /// throws InvalidCastException. Check IsStringSkillLev first.
        /// </summary>
        public int GetIntSkillLev()
        {
            return (int)技能等级;
        }
        /// <summary>
        /// 技能ID holds either a single int or an int[][]. Test with this before calling either
        /// getter.
        /// </summary>
        public bool IsArraySkillId()
        {
            return 技能ID is int[][];
        }
        public int GetIntSkillId()
        {
            return (int)技能ID;
        }
        public int[][] GetIntArraySkillId()
        {
            return (int[][])技能ID;
        }

        /// <summary>
        /// BuffID holds either an int or an int[]. Use this to pick GetIntBuffId or
        /// GetIntArrayBuffId; the wrong one throws InvalidCastException.
        /// </summary>
        public bool IsArrayBuffId()
        {
            return BuffID is int[];
        }

        public int GetIntBuffId()
        {
            return (int)BuffID;
        }

        public int[] GetIntArrayBuffId()
        {
            return (int[])BuffID;
        }
    }
}

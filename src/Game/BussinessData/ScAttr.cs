/*
 * Declares two small attribute records used in battle setup data, each with a tab-indented
 * ToString for nested dumps.
 */
namespace Game.BussinessData
{
    public class ScBaseKeyVal
    {
        public int key;//星级/技能等级
        public int val;//对应伤害

        public override string ToString()
        {
            return string.Format("\t\tkey:{0},val:{1}", key, val);
        }
    }

    /// <summary>
    /// PVE战斗--基本属性信息
    /// </summary>
    public class ScBaseAttr : System.ICloneable
    {
        public int name;//属性名称
        public int val;//属性值 乘以1000
        public int key;//属性建
        public int encrypt;//是否加密

        /// <summary>
        /// Clone copies all four fields into a new instance, so the copy shares no state with the
        /// original.
        /// </summary>
        public object Clone()
        {
            return new ScBaseAttr()
            {
                name = this.name,
                val = this.val,
                key = this.key,
                encrypt = this.encrypt,
            };
        }

        public override string ToString()
        {
            // key and encrypt are left out, so two entries that differ only in those fields print
            // the same.
            return string.Format("\t\tname:{0},val:{1}", name, val);
        }
    }
}

/*
 * Describes one hero's state at battle start: identity, level, star, skin, step, plus lists of
 * attributes, special attributes, skills and star damage. Clone copies the scalar fields and
 * rebuilds the attr, spec_attr and skills lists from each element's own Clone. ToString prints a
 * tab-indented block that nests inside ScArenaRoleInfo's dump.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Game.BussinessData
{
    //英雄战斗初始化信息
    public class ScArenaHeroInfo : System.ICloneable
    {
        public int id;//英雄实例ID
        public int base_id; //英雄基础id
        public int lev;//等级
        public int star;//星级
        public int skin;//皮肤id
        public int step;//阶数
        public int encryptMultNum; //加密倍数
        public List<ScBaseAttr> attr = new List<ScBaseAttr>();
        public List<ScSpecAttr> spec_attr = new List<ScSpecAttr>();
        public List<ScSkillBase> skills = new List<ScSkillBase>();
        public List<ScBaseKeyVal> star_dmg = new List<ScBaseKeyVal>();   //主动技能伤害

        public object Clone()
        {
            ScArenaHeroInfo info = new ScArenaHeroInfo();
            info.id = this.id;
            info.base_id = this.base_id;
            info.lev = this.lev;
            info.star = this.star;
            info.skin = this.skin;
            info.step = this.step;
            info.encryptMultNum = this.encryptMultNum;
            // Because the lists are new, adding or removing entries on the clone leaves this
            // instance's lists untouched; ScBaseAttr.Clone copies all four ints, so edits to attr
            // elements are isolated as well.
            info.attr = new List<ScBaseAttr>();
            foreach (var m in attr)
            {
                info.attr.Add((ScBaseAttr)m.Clone());
            }
            info.spec_attr = new List<ScSpecAttr>();
            foreach (var m in spec_attr)
            {
                info.spec_attr.Add((ScSpecAttr)m.Clone());
            }
            info.skills = new List<ScSkillBase>();
            foreach (var m in skills)
            {
                info.skills.Add((ScSkillBase)m.Clone());
            }
            return info;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The header uses two tabs and sub-items use three, so the output lines up under the
            // single-tab sections of ScArenaRoleInfo.ToString; star_dmg and encryptMultNum are not
            // printed.
            sb.AppendFormat("\t\tid:{0},base_id:{1},lev:{2},star:{3},step:{4},skin:{5}\n", id, base_id, lev, star, step, skin);
            sb.Append("\t\tattr:[\n");
            foreach (var m in attr)
            {
                sb.AppendFormat("\t\t\t{0}\n", m);
            }
            sb.Append("\t\t]\n");
            sb.Append("\t\tspec_attr:[\n");
            foreach (var m in spec_attr)
            {
                sb.AppendFormat("\t\t\t{0}\n", m);
            }
            sb.Append("\t\t]\n");
            sb.Append("\t\tskills:[\n");
            foreach (var m in skills)
            {
                sb.AppendFormat("\t\t\t{0}\n", m);
            }
            sb.Append("\t\t]\n");
            return sb.ToString();
        }
    }
}

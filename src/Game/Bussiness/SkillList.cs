/*
 * Keeps skills both in a dictionary keyed by id, for lookup, and in a list whose order sets
 * priority. Push and RemoveBySkillId change both. The list stays in insertion order until
 * SortPriority reorders it, and Items hands out a copy.
 */
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;
using static Game.Bussiness.SkillDefine;

namespace Game.Bussiness
{
    //技能列表，存储GeometrySkill
    public class SkillList
    {
        Dictionary<int, GeometryEntitySkill> indexIters = new Dictionary<int, GeometryEntitySkill>();
        List<GeometryEntitySkill> nodeList = new List<GeometryEntitySkill>(); //顺序对技能的优先级产生影响

        /// <summary>
        /// The key must be new, because Dictionary.Add throws ArgumentException on a duplicate.
        /// </summary>
        public void Push(int key, GeometryEntitySkill value)
        {
            nodeList.Add(value);
            indexIters.Add(key, value);
        }

        public bool Contains(int key)
        {
            return indexIters.ContainsKey(key);
        }

        public GeometryEntitySkill RemoveBySkillId(int key)
        {
            if (indexIters.TryGetValue(key, out var value))
            {
                nodeList.Remove(value);
                indexIters.Remove(key);
                return value;
            }
            return null;
        }

        public void Clear()
        {
            indexIters.Clear();
            nodeList.Clear();
        }

        public GeometryEntitySkill GetBySkillId(int key)
        {
            if (indexIters.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        /// <summary>
        /// The negated comparison sorts by descending priority, so priorities 5, 9, 1 become 9, 5,
        /// 1. List.Sort is not stable, so skills with equal priority may change order.
        /// </summary>
        static int SkillPrioritySorter(GeometryEntitySkill a, GeometryEntitySkill b)
        {
            return -a.GetBaseConfig().priority.CompareTo(b.GetBaseConfig().priority);
        }

        public void SortPriority()
        {
            nodeList.Sort(SkillPrioritySorter);
        }

        /// <summary>
        /// Callers get a copy, so they can iterate it while Push or RemoveBySkillId change the
        /// list.
        /// </summary>
        public List<GeometryEntitySkill> Items()
        {
            return new List<GeometryEntitySkill>(nodeList);
        }
    }
}

/*
 * Keeps per-battle state for the two sides, keyed by group index 1 and 2: venom rankings and
 * overflow counts, gem ids, star light percentages, virtual Godzilla entities, crystal golem grid
 * cells and wall damage immunity. PlaceRedGodzillaInfo is a small four-slot record of two ints and
 * two bools, readable by position or through typed accessors. The proxy's dictionaries are created
 * with entries for groups 1 and 2 only, and battle code reads and writes them through paired
 * setters and getters. OnClear calls ResetData, which empties or zeroes this state so the next
 * battle starts fresh.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Game.Bussiness
{
    public class PlaceRedGodzillaInfo
    {
        public int first, second;
        public bool third, fourth;


        /// <summary>
        /// Untyped access by position: 0 and 1 are the ints, 2 and 3 the bools. The setter unboxes,
        /// so a value of the wrong type throws InvalidCastException; indices outside 0 to 3 throw
        /// IndexOutOfRangeException.
        /// </summary>
        public object this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return first;
                    case 1:
                        return second;
                    case 2:
                        return third;
                    case 3:
                        return fourth;
                    default:
                        throw new System.IndexOutOfRangeException(string.Format("索引 {0} 超出范围 [0-3]", index));
                }
            }

            set
            {
                switch (index)
                {
                    case 0:
                        first = (int)value;
                        break;
                    case 1:
                        second = (int)value;
                        break;
                    case 2:
                        third = (bool)value;
                        break;
                    case 3:
                        fourth = (bool)value;
                        break;
                    default:
                        throw new System.IndexOutOfRangeException(string.Format("索引 {0} 超出范围 [0-3]", index));
                }
            }
        }

        /// <summary>
        /// Typed read that keeps the indexer's numbering, where only 0 and 1 are ints.
        /// </summary>
        public int GetInt(int index)
        {
            switch (index)
            {
                case 0:
                    return first;
                case 1:
                    return second;
                default:
                    throw new System.IndexOutOfRangeException(string.Format("Int索引 {0} 超出范围 [0-1]", index));
            }
        }

        public void SetInt(int index, int value)
        {
            switch (index)
            {
                case 0:
                    first = value;
                    break;
                case 1:
                    second = value;
                    break;
                default:
                    throw new System.IndexOutOfRangeException(string.Format("Int索引 {0} 超出范围 [0-1]", index));
            }
        }

        /// <summary>
        /// Bools keep positions 2 and 3 from the indexer rather than starting at 0.
        /// </summary>
        public bool GetBool(int index)
        {
            switch (index)
            {
                case 2:
                    return third;
                case 3:
                    return fourth;
                default:
                    throw new System.IndexOutOfRangeException(string.Format("Bool索引 {0} 超出范围 [2-3]", index));
            }
        }

        public void SetBool(int index, bool value)
        {
            switch (index)
            {
                case 2:
                    third = value;
                    break;
                case 3:
                    fourth = value;
                    break;
                default:
                    throw new System.IndexOutOfRangeException(string.Format("Bool索引 {0} 超出范围 [2-3]", index));
            }
        }
    }

    public class BattleDataProxy : Proxy
    {
       

        /// <summary>
        /// Every per-group dictionary starts with keys 1 and 2 only; getters and += updates for any
        /// other group index throw KeyNotFoundException, while plain assignments add a new key that
        /// ResetData does not touch.
        /// </summary>
        private Dictionary<int, int[]> dicGroupIndexVenomTop2 = new Dictionary<int, int[]>() { [1] = new int[2], [2] = new int[2] };
        private Dictionary<int, int> dicGroupIndexVenomOverNum = new Dictionary<int, int>() { [1] = 0, [2] = 0 };//发生变化时才发送到外部
        private Dictionary<int, HashSet<int>> dicGroupIndexGemIds = new Dictionary<int, HashSet<int>>() { [1] = new HashSet<int>(), [2] = new HashSet<int>() };
        private Dictionary<int, int> dicGroupIndexCopVenomMax = new Dictionary<int, int>() { [1] = 0, [2] = 0 };//COP阵营最高血量临时数据
        /// <summary>
        /// The outer keys are fixed ids and the inner key is the group index. ResetData does not
        /// reset this field.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> dicGroupbigSkillEventIds = new Dictionary<int, Dictionary<int, int>>() { [30034] = new Dictionary<int, int>() { [1] = 0, [2] = 0 }, [40006] = new Dictionary<int, int>() { [1] = 0, [2] = 0 } };
        private Dictionary<int, int> dicGroupIndexStarLightAddPercent = new Dictionary<int, int>() { [1] = 0, [2] = 0 };
        /// <summary>
        /// Public and replaced wholesale by ResetData, so references to the old dictionary or its
        /// PlaceRedGodzillaInfo objects stop seeing current data after a reset.
        /// </summary>
        public Dictionary<int, PlaceRedGodzillaInfo> dicGroupIndexPlaceRedGodzilla = new Dictionary<int, PlaceRedGodzillaInfo>() { [1] = new PlaceRedGodzillaInfo(), [2] = new PlaceRedGodzillaInfo() };
        private Dictionary<int, List<BattleHeroEntity>> dicGroupIndexGodzilla = new Dictionary<int, List<BattleHeroEntity>>() { [1] = new List<BattleHeroEntity>(), [2] = new List<BattleHeroEntity>() };
        private Dictionary<int, HashSet<int>> dicGroupIndexCrystalGolem = new Dictionary<int, HashSet<int>>() { [1] = new HashSet<int>(), [2] = new HashSet<int>() };//水晶魔像更换的水晶魔像数据
        /// <summary>
        /// ResetData sets both sides back to 0 before the next battle.
        /// </summary>
        private Dictionary<int, int> originWallDamageImmunity = new Dictionary<int, int>() { [1] = 0, [2] = 0 };

        public BattleDataProxy(Facade facade) : base(facade)
        {

        }

        public override void OnInitialize()
        {
        }

        public override void OnLuaReload()
        {
        }

        public override void OnClear()
        {
            ResetData();
        }
        public override void ResetData()
        {
            // Zeroes the top-two arrays in place rather than replacing them, so arrays handed out
            // by GetVenomTop2 see the reset.
            dicGroupIndexVenomTop2[1][0] = 0;
            dicGroupIndexVenomTop2[1][1] = 0;
            dicGroupIndexVenomTop2[2][0] = 0;
            dicGroupIndexVenomTop2[2][1] = 0;
            dicGroupIndexVenomOverNum[1] = 0;
            dicGroupIndexVenomOverNum[2] = 0;
            dicGroupIndexGemIds[1].Clear();
            dicGroupIndexGemIds[2].Clear();
            dicGroupIndexCopVenomMax[1] = 0;
            dicGroupIndexCopVenomMax[2] = 0;

            dicGroupIndexStarLightAddPercent[1] = 0;
            dicGroupIndexStarLightAddPercent[2] = 0;

            dicGroupIndexGodzilla[1].Clear();
            dicGroupIndexGodzilla[2].Clear();

            dicGroupIndexCrystalGolem[1].Clear();
            dicGroupIndexCrystalGolem[2].Clear();

            originWallDamageImmunity[1] = 0;
            originWallDamageImmunity[2] = 0;

            // Unlike the fields above, this one gets new objects instead of being cleared in
            // place.
            dicGroupIndexPlaceRedGodzilla = new Dictionary<int, PlaceRedGodzillaInfo>() { [1] = new PlaceRedGodzillaInfo(), [2] = new PlaceRedGodzillaInfo() };
        }
        #region 毒液模拟数据(类似暗夜玩法中毒回血的实现)
        /// <summary> 保存总植入数量最高的前两种毒液(左边为最高的，右边次之的) </summary>
        public void ChangeVenomTop2(int groupIndex, int top1, int top2)
        {
            // No ordering is checked; slot 0 holds whatever is passed as top1.
            dicGroupIndexVenomTop2[groupIndex][0] = top1;
            dicGroupIndexVenomTop2[groupIndex][1] = top2;
        }
        /// <summary> 获取最高的两种毒液的ID(一个阵营) </summary>
        public int[] GetVenomTop2(int groupIndex)
        {
            // Returns the stored array itself, not a copy, so writes to it change the proxy's
            // data.
            return dicGroupIndexVenomTop2[groupIndex];
        }

        /// <summary> 超出数量之和(一个阵营) </summary>
        public void ChangeVenomOverNum(int groupIndex, int value)
        {
            // Adds to the running total instead of replacing it. Example: a total of 2 and a call
            // with 3 leaves 5; a negative value lowers it.
            dicGroupIndexVenomOverNum[groupIndex] += value;//相当于阵营发生了整个英雄死棋的情况 此时原超出数量需要加上死棋单位自身的列配置数量
        }
        /// <summary> 超出数量之和(一个阵营) </summary>
        public int GetVenomOverNum(int groupIndex)
        {
            return dicGroupIndexVenomOverNum[groupIndex];
        }


        public void SetGemId(int groupIndex, int gemId)
        {
            // Set semantics: adding the same gem id twice keeps one entry.
            dicGroupIndexGemIds[groupIndex].Add(gemId);
        }

        public bool ExistGemId(int groupIndex, int gemId)
        {
            return dicGroupIndexGemIds[groupIndex].Contains(gemId);
        }

        public int GetCopVenomMax(int groupIndex)
        {
            return dicGroupIndexCopVenomMax[groupIndex];
        }
        public void SetCopVenomMax(int groupIndex, int value)
        {

            dicGroupIndexCopVenomMax[groupIndex] = value;
        }
        #endregion

        #region 闪光射线
        public void SetStarLightPercent(int groupIndex, int value)
        {
            // Overwrites the percentage; it is not accumulated like the venom overflow count.
            dicGroupIndexStarLightAddPercent[groupIndex] = value;
        }
        public int GetStarLightPercent(int groupIndex)
        {
            return dicGroupIndexStarLightAddPercent[groupIndex];
        }
        #endregion


        /// <summary> 添加哥斯拉胜利虚拟实体 </summary>
        public void AddGodzillaEntity(int groupIndex, BattleHeroEntity virtualEntity)
        {
            dicGroupIndexGodzilla[groupIndex].Add(virtualEntity);

        }

        public List<BattleHeroEntity> GetGodzillaEntity(int groupIndex)
        {
            // Returns the live list, which ResetData clears.
            return dicGroupIndexGodzilla[groupIndex];
        }

        public bool ExistCrystalGolem(bool isCop, int groupIndex, int grid)
        {
            bool flag = false;

            if (isCop)
            {
                // With isCop, a grid counts if either group has a golem there, and groupIndex is
                // ignored; otherwise only the given group's set is checked.
                flag = dicGroupIndexCrystalGolem[1].Contains(grid) || dicGroupIndexCrystalGolem[2].Contains(grid);
            }
            else
            {
                flag = dicGroupIndexCrystalGolem[groupIndex].Contains(grid);
            }
            return flag;
        }

        public void SetCrystalGolem(int groupIndex, int grid)
        {
            dicGroupIndexCrystalGolem[groupIndex].Add(grid);
        }

        public void RemoveCrystalGolem(int groupIndex, int grid)
        {
            // Removing a grid that is not in the set does nothing.
            dicGroupIndexCrystalGolem[groupIndex].Remove(grid);
        }

        public void SetOriginWallDamageImmunity(int groupIndex, int value)
        {
            originWallDamageImmunity[groupIndex] = value;
        }

        public int GetOriginWallDamageImmunity(int groupIndex)
        {
            return originWallDamageImmunity[groupIndex];
        }
    }
}

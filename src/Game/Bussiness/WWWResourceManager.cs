/*
 * Holds plain data describing units to be generated, plus a singleton that hands out per-group,
 * per-round counters. GenUnitIndexCreator fills counters for groups 1 and 2 across rounds 1 to
 * 2500 when it is constructed. InfalteRoundIndex returns a 1-based sequence number for each group
 * and round. InfalteOffsetDir cycles through left, mid and right, moving to the next direction
 * once every three calls for the same group and round. All callers share this counter state
 * through the static Instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class GenUnitElement
    {
        public GenUnitEntityStructure entityStructure;
        public int realTime;
        public int waitTime;
        public int grid;
        public bool speedUp;
        public int index;
        public bool firstSpeedUp;
        public int round;
        public BattleDefine.UnitCategoryType category;
        public GenUnitParamElement param;
        public BattleNpcEntity entity;
        public bool showBornEffect;

        public GenUnitElement() { }

        /// <summary>
        /// Fields not set here keep their defaults: grid and index are 0, the flags are false, and
        /// param and entity are null.
        /// </summary>
        public GenUnitElement(GenUnitEntityStructure entityStructure, int waitTime, int realTime)
        {
            this.entityStructure = entityStructure;
            this.waitTime = waitTime;
            this.realTime = realTime;
        }

        public GenUnitElement(GenUnitEntityStructure entityStructure, int waitTime, int realTime, int grid, bool speedUp, int index, bool firstSpeedUp, int round)
        {
            this.entityStructure = entityStructure;
            this.waitTime = waitTime;
            this.realTime = realTime;
            this.grid = grid;
            this.speedUp = speedUp;
            this.index = index;
            this.firstSpeedUp = firstSpeedUp;
            this.round = round;
        }
    }

    public class GenUnitParamElement
    {
        public int addLastTime;

        /// <summary>
        /// Builds a new dictionary on each call, with addLastTime stored under the key
        /// "addLastTime".
        /// </summary>
        public Dictionary<string, object> ToParams()
        {
            return new Dictionary<string, object>
            {
                ["addLastTime"] = addLastTime
            };
        }
    }

    public class GenUnitEntityStructure
    {
        public RouteElement line;
        public global::VInt3 initPos;
        public global::VInt3 targetPos;
        public int posY;
        public MonsterEntityData entityData;
        public int deltaZ;
    }

    public class GenUnitIndexCreator
    {
        /// <summary>
        /// Created during type initialization, so the private constructor and InitData run once for
        /// the shared instance.
        /// </summary>
        public static GenUnitIndexCreator Instance = new GenUnitIndexCreator();
        private BattleProxy battleProxy;
        private BattleDefine.GridOffsetDir[] aryOffsetDir = new BattleDefine.GridOffsetDir[] { BattleDefine.GridOffsetDir.left, BattleDefine.GridOffsetDir.mid, BattleDefine.GridOffsetDir.right };
        private Dictionary<int, Dictionary<int, int>> dicGroupIndexRound = new Dictionary<int, Dictionary<int, int>>();
        private Dictionary<int, Dictionary<int, int>> dicGroupIndexOffsetDir = new Dictionary<int, Dictionary<int, int>>();
        private Dictionary<int, int> dicCurrentOffsetDirIndex = new Dictionary<int, int>();

        private GenUnitIndexCreator() { InitData(); }

        public static void Create() { }

        private void OnLuaReload()
        {
            // The proxy is fetched only while the field is still null; later calls keep the
            // existing one.
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
        }

        private void InitData()
        {
            OnLuaReload();
            dicGroupIndexRound[1] = new Dictionary<int, int>();
            dicGroupIndexRound[2] = new Dictionary<int, int>();
            dicGroupIndexOffsetDir[1] = new Dictionary<int, int>();
            dicGroupIndexOffsetDir[2] = new Dictionary<int, int>();
            // Only groups 1 and 2 and rounds 1 to 2500 get entries, so the Inflate methods throw
            // KeyNotFoundException for any other group or round.
            var MaxRound = 2500;
            for (int i = 1; i <= 2; i++)
            {
                for (int j = 1; j <= MaxRound; j++)
                {
                    dicGroupIndexRound[i][j] = 0;
                    dicGroupIndexOffsetDir[i][j] = 0;
                }
            }
            dicCurrentOffsetDirIndex[1] = 0;
            dicCurrentOffsetDirIndex[2] = 0;
        }

        public int InfalteRoundIndex(int groupIndex, int round)
        {
            // For example, the first call for group 1, round 5 returns 1 and the second returns 2.
            var currentIndex = dicGroupIndexRound[groupIndex][round];
            currentIndex++;
            dicGroupIndexRound[groupIndex][round] = currentIndex;
            return currentIndex;
        }

        public BattleDefine.GridOffsetDir InfalteOffsetDir(int groupIndex, int round)
        {
            var arrayLength = 3;
            var currentIndex = dicGroupIndexOffsetDir[groupIndex][round];
            // The direction advances only when the round's count is 0, 3, 6 and so on. From a
            // fresh start, calls 1 to 3 give left, 4 to 6 give mid, and 7 to 9 give right.
            var remainder = currentIndex % arrayLength;
            dicGroupIndexOffsetDir[groupIndex][round] = currentIndex + 1;
            // The current direction is kept per group rather than per round, so each new round
            // continues from where that group's last direction left off.
            var currentIndex2 = dicCurrentOffsetDirIndex[groupIndex];
            if (remainder == 0)
            {
                currentIndex2++;
                // After the third direction, the index wraps back to 1, which is left.
                if (currentIndex2 > aryOffsetDir.Length)
                {
                    currentIndex2 = 1;
                }
            }
            dicCurrentOffsetDirIndex[groupIndex] = currentIndex2;
            // Converts the 1-based index to an array position; Max keeps the position at 0 or
            // above.
            return aryOffsetDir[Math.Max(currentIndex2, 1) - 1];
        }
    }
}

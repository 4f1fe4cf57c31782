/*
 * Static battle helpers for grid directions, fixed-point percentage scaling and the battle's
 * random draws. The grid methods turn grid ids into columns and rows through a cached
 * BattleLevelProxy, which Initialize must fill first. They then work out directions, offsets, line
 * crossings and border points. Most random helpers go through Random, which draws inclusive bounds
 * from BattleDefine.random only while logic randomness is on, and logs each value under the
 * current logic frame when memory collection is on. RandomHero draws from heroRandom instead and
 * logs nothing. The percentage helpers share one VFactor that each call overwrites before use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using UnityEngine.Profiling;

namespace Game.Bussiness
{
    /// <summary>
    /// One value drawn by Random while BattleDefine.isMemoryCollector is set, stored per logic
    /// frame in logRandomValue; Random fills only value.
    /// </summary>
    public class RandomDumpInfo
    {
        public int value;
        public StackTrace func;
    }

    public static class BattleHelper
    {
        /// <summary>
        /// Scratch factor shared by every CalPctValue, CalPerMilValue and CalPerTenThousandthValue
        /// overload; each call sets both parts before multiplying, so nothing carries between
        /// calls.
        /// </summary>
        private static VFactor hwFactor = new VFactor(0, 1);
        /// <summary>
        /// Maps a logic frame number to the values Random drew in that frame, in draw order; Reset
        /// empties it.
        /// </summary>
        public static Dictionary<int,List<RandomDumpInfo>> logRandomValue = new Dictionary<int, List<RandomDumpInfo>>();
        /// <summary>
        /// Cached on the first Initialize call; every grid and border method dereferences it, so
        /// calling them before Initialize throws a null reference.
        /// </summary>
        private static BattleLevelProxy battleLevelProxy = null;
        
        public static void Initialize()
        {
            if (battleLevelProxy == null)
            {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
        }

        /// <summary>
        /// 获取目标位置相对源位置的方向(int坐标)
        /// </summary>
        /// <param name="col1"></param>
        /// <param name="row1"></param>
        /// <param name="col2"></param>
        /// <param name="row2"></param>
        /// <returns></returns>
        public static BattleDefine.Dir GetDir(int col1, int row1, int col2, int row2)
        {
            // Offsets are source minus target, so col1 2 and col2 5 on the same row give offsetCol
            // -3 and the result left; identical cells match no branch and return none.
            int offsetCol = col1 - col2;
            int offsetRow = row1 - row2;
            BattleDefine.Dir dir = BattleDefine.Dir.none;

            if (offsetCol == 0 && offsetRow < 0)
            {
                dir = BattleDefine.Dir.up;
            }
            else if (offsetCol == 0 && offsetRow > 0)
            {
                dir = BattleDefine.Dir.down;
            }
            else if (offsetCol < 0 && offsetRow == 0)
            {
                dir = BattleDefine.Dir.left;
            }
            else if (offsetCol > 0 && offsetRow == 0)
            {
                dir = BattleDefine.Dir.right;
            }
            else if (offsetCol < 0 && offsetRow < 0)
            {
                dir = BattleDefine.Dir.up_left;
            }
            else if (offsetCol > 0 && offsetRow < 0)
            {
                dir = BattleDefine.Dir.up_right;
            }
            else if (offsetCol < 0 && offsetRow > 0)
            {
                dir = BattleDefine.Dir.down_left;
            }
            else if (offsetCol > 0 && offsetRow > 0)
            {
                dir = BattleDefine.Dir.down_right;
            }

            return dir;
        }

        /// <summary>
        /// 根据子格子获取方向
        /// </summary>
        /// <param name="grid1"></param>
        /// <param name="grid2"></param>
        /// <returns></returns>
        public static BattleDefine.Dir GetDirByGrid(int grid1, int grid2)
        {
            // Both grids are decoded through the proxy and compared by column and row, so the
            // result follows GetDir's sign rules.
            ColRow colRow = battleLevelProxy.GetGridColRow(grid1);
            int col1 = colRow.col;
            int row1 = colRow.row;
            colRow = battleLevelProxy.GetGridColRow(grid2);
            int col2 = colRow.col;
            int row2 = colRow.row;
            return GetDir(col1, row1, col2, row2);
        }

        /// <summary>
        /// 根据子格子获取左右方向
        /// </summary>
        /// <param name="grid1"></param>
        /// <param name="grid2"></param>
        /// <returns></returns>
        public static BattleDefine.Dir GetDirLeftRightByGrid(int grid1, int grid2)
        {
            // Both rows are passed as 0, so only the column offset counts and the result is left,
            // right or none.
            int col1 = battleLevelProxy.GetGridColRow(grid1).col;
            int col2 = battleLevelProxy.GetGridColRow(grid2).col;
            return GetDir(col1, 0, col2, 0);
        }

        /// <summary>
        /// 获取某个方向距离的格子ID
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="dir"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public static int GetDirGrid(int grid, BattleDefine.Dir dir, int step)
        {
            // Rows shrink for up and grow for down, and columns shrink for left and grow for
            // right. Diagonals move step cells on both axes, so grid at (3,3) with up_left and
            // step 2 becomes (1,1). A none direction leaves col and row unchanged.
            ColRow colRow = battleLevelProxy.GetGridColRow(grid);
            int col = colRow.col;
            int row = colRow.row;

            if (dir == BattleDefine.Dir.up)
            {
                row -= step;
            }
            else if (dir == BattleDefine.Dir.down)
            {
                row += step;
            }
            else if (dir == BattleDefine.Dir.left)
            {
                col -= step;
            }
            else if (dir == BattleDefine.Dir.right)
            {
                col += step;
            }
            else if (dir == BattleDefine.Dir.up_left)
            {
                col -= step;
                row -= step;
            }
            else if (dir == BattleDefine.Dir.up_right)
            {
                col += step;
                row -= step;
            }
            else if (dir == BattleDefine.Dir.down_left)
            {
                col -= step;
                row += step;
            }
            else if (dir == BattleDefine.Dir.down_right)
            {
                col += step;
                row += step;
            }

            // No bounds check is done here; col and row go straight to the proxy even when step
            // moves them past the map edge.
            return battleLevelProxy.ColRowToGrid(col, row);
        }

        #region 逻辑功能函数

        public static int CalPctValue(this int value, int pct)
        {
            // Scales value by pct/100 through VFactor.MulSingleNumber, so value 250 with pct 40
            // uses the factor 40/100; any rounding is VFactor's.
            hwFactor.Set(pct, 100L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static long CalPctValue(this long value, int pct)
        {
            hwFactor.Set(pct, 100L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static long CalPctValue(this long value, long pct)
        {
            hwFactor.Set(pct, 100L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static int CalPctValue(this float value, int pct)
        {
            hwFactor.Set(pct, 100L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static long CalPerMilValue(this long value, long pct)
        {
            // Same scheme as CalPctValue with a denominator of 1000, so pct is in thousandths and
            // pct 125 means 12.5%.
            hwFactor.Set(pct, 1000L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static long CalPerMilValue(this long value, int pct)
        {
            hwFactor.Set(pct, 1000L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static int CalPerMilValue(this int value, int pct)
        {
            hwFactor.Set(pct, 1000L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static int CalPerTenThousandthValue(this int value, int pct)
        {
            // Denominator 10000, so pct is in ten-thousandths and pct 2500 means 25%.
            hwFactor.Set(pct, 10000L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static long CalPerTenThousandthValue(this long value, long pct)
        {
            hwFactor.Set(pct, 10000L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static int CalPerMilValue(this float value, int pct)
        {
            hwFactor.Set(pct, 1000L);
            return VFactor.MulSingleNumber(hwFactor, value);
        }

        public static int CalValuePct(int maxValue, int curValue)
        {
            // Equals curValue*100/maxValue as a whole percent: curValue 30 of maxValue 120 gives
            // 30000/1200 = 25.
            return IntMath.Divide(curValue * 1000, maxValue * 10);
        }

        public static bool CalcPercent(int percent)
        {
            // Random(1, 100) draws one of 100 values, so hits come from
            // 1..per.
            int per = CalPctValue(100, percent);
            int rand = BattleHelper.Random(1, 100);
            return rand > 0 && rand <= per;
        }

        /// <summary>
        /// The sequence is enumerated twice, so it must yield the same elements in the same order
        /// both times. Weights 3, 5, 2 give a total of 10. A roll of 7 passes the first element (7
        /// &gt; 3, leaving 4) and lands on the second (4 &lt;= 5), which is returned with hitIndex
        /// 1.
        /// </summary>
        public static WeightElement RandByWeight(IEnumerable<WeightElement> aryWeight)
        {
            int totalWeight = 0;
            WeightElement hitElement = null;
            foreach (var element in aryWeight)
            {
                totalWeight += element.weight;
            }

            // A total of 0, or an empty sequence, makes Random(1, 0) return 1 without drawing; no
            // element then qualifies and null is returned.
            int rand = Random(1, totalWeight);
            int index = 0;
            foreach (var element in aryWeight)
            {
                if (rand <= element.weight)
                {
                    hitElement = element;
                    // The hit element itself is modified, so hitIndex stays on the caller's object
                    // until the next hit overwrites it.
                    hitElement.hitIndex = index;
                    break;
                }

                rand -= element.weight;
                index++;
            }

            return hitElement;
        }

        #endregion

        public static void Reset()
        {
            logRandomValue.Clear();
        }

        public static int RandomHero(int min, int max)
        {
            if (min >= max)
            {
                return min;
            }

            // Returns a value in min..max inclusive from the separate heroRandom stream, so hero
            // draws do not shift BattleDefine.random. Outside logic randomness it asserts and
            // returns 0.
            if (BattleDefine.logicRandom)
            {
                return BattleDefine.heroRandom.Range(min, max + 1);
            }

            AssertExUtils.IsTrue(false, "Random随机异常,非法的随机调用");
            return 0;
        }

        public static int Random(int min, int max)
        {
            // Being in both view and logic random state at once is only asserted; the call still
            // goes on to the logic branch below.
            if (BattleDefine.viewRandom && BattleDefine.logicRandom)
            {
                AssertExUtils.IsTrue(false, "随机异常,同时处在渲染和逻辑状态");
            }
            
            // Equal or reversed bounds return min without drawing, so they consume no value from
            // the stream and log nothing.
            if (min >= max)
            {
                return min;
            }

            if (BattleDefine.logicRandom)
            {
                // Range excludes its upper bound here, so max + 1 makes max reachable: Random(1,
                // 100) yields 1..100.
                var value = BattleDefine.random.Range(min, max + 1);

                if (BattleDefine.isMemoryCollector)
                {
                    List<RandomDumpInfo> randoms;
                    if (!logRandomValue.TryGetValue(BattleDefine.logicFrame, out randoms))
                    {
                        randoms = new List<RandomDumpInfo>();
                        logRandomValue[BattleDefine.logicFrame] = randoms;
                    }

                    randoms.Add(new RandomDumpInfo() {value = value});
                }

                return value;
            }

            // Any call made while logic randomness is off fails here instead of drawing.
            throw new Exception("Random随机异常,非法的随机调用");
        }

        /// <summary>
        /// 得到不重复的随机数
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="num">获取的个数</param>
        /// <returns></returns>
        public static List<int> GetRandomList(int min, int max, int num)
        {
            // Builds an identity map over min..max and then swaps position i with a random
            // position from the whole range, for each of the first num positions. Because values
            // are only swapped, the num returned values are distinct. With min 1, max 5 and num 2,
            // positions 1 and 2 are swapped and then read.
            List<int> info = new List<int>();

            Dictionary<int, int> tblValue = new Dictionary<int, int>();

            for (int i = min; i <= max; i++)
            {
                tblValue[i] = i;
            }

            // A num larger than max - min + 1 makes tblValue[i] read a key that was never added,
            // which throws KeyNotFoundException.
            for (int i = min; i <= min + num - 1; i++)
            {
                int index = Random(min, max);
                int temp = tblValue[index];
                tblValue[index] = tblValue[i];
                tblValue[i] = temp;
            }

            for (int i = min; i <= min + num - 1; i++)
            {
                info.Add(tblValue[i]);
            }

            return info;
        }
        
        public static bool ProbHalf()
        {
            return Random(1, 2) == 1;
        }

        public static bool ProbPctValue(int probValue)
        {
            // Hits when the 1..100 roll is at most probValue, so 30 hits on 30 of 100 rolls; 0 or
            // below never hits and 100 or above always hits.
            return probValue >= Random(1, 100);
        }

        public static bool ProbPctValue(long probValue)
        {
            return probValue >= Random(1, 100);
        }

        public static bool ProbPerMilValue(int probValue)
        {
            // Same rule on a 1..1000 roll, so probValue is in thousandths.
            return probValue >= Random(1, 1000);
        }

        public static bool ProbPerTenThousandthValue(int probValue)
        {
            return probValue >= Random(1, 10000);
        }

        public static int GetEntityHpPct(BattleBaseEntity entity)
        {
            long maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp, 0, 0);
            // hp*1000/maxHp gives thousandths rather than a percent: hp 450 of 600 returns 750.
            return (int)(IntMath.Divide(entity.GetTotalAttr(BattleDefine.Attr.hp, 0, 0) * 1000L, maxHp));
        }

        /// <summary>
        /// Collects the grids in the segment's bounding box that the line through beginPos and
        /// endPos crosses. The box's corner grids come from (minX, maxZ) and (maxX, minZ). The
        /// loops run only while beginRow &lt;= endRow and beginCol &lt;= endCol.
        /// </summary>
        public static List<int> LineGrids(VInt3 beginPos, VInt3 endPos)
        {
            List<int> result = new List<int>();
            int minX = (beginPos.x < endPos.x) ? beginPos.x : endPos.x;
            int maxZ = (beginPos.z > endPos.z) ? beginPos.z : endPos.z;
            int beginGrid = battleLevelProxy.PosToGrid(minX, maxZ);
            int beginCol = battleLevelProxy.GetGridColRow(beginGrid).col;
            int beginRow = battleLevelProxy.GetGridColRow(beginGrid).row;
            
            int maxX = (beginPos.x > endPos.x) ? beginPos.x : endPos.x;
            int minZ = (beginPos.z < endPos.z) ? beginPos.z : endPos.z;
            int endGrid = battleLevelProxy.PosToGrid(maxX, minZ);
            int endCol = battleLevelProxy.GetGridColRow(endGrid).col;
            int endRow = battleLevelProxy.GetGridColRow(endGrid).row;
            battleLevelProxy.GetColRow();
            var gridInfo = battleLevelProxy.gridInfo;
            for (int row = beginRow; row <= beginRow + (endRow - beginRow); row++)
            {
                for (int col = beginCol; col <= beginCol + (endCol - beginCol); col++)
                {
                    int grid = battleLevelProxy.ColRowToGrid(col, row);
                    var gridPos = battleLevelProxy.GetGridPos(grid);
                    var middleX = gridPos.x;
                    var middleZ = gridPos.z;
                    // minX is reused here for the cell's left edge, while minX1 holds the right
                    // edge and maxZ1/minZ1 hold the top and bottom edges.
                    minX = middleX - gridInfo.gridHalfWidth;
                    var maxZ1 = middleZ + gridInfo.gridHalfHeight;
                    var minX1 = middleX + gridInfo.gridHalfWidth;
                    var minZ1 = middleZ - gridInfo.gridHalfHeight;
                    //the output is either positive, zero, or negative
                    //    Zero if the point P(x,y) is exactly on the infinite line drawn through P1 = (x1,y1) and P2 = (x2,y2).
                    //    Positive if it is strictly on the one side of the infinite line.
                    //    Negative if it is strictly on the other side of the infinite line.
                    int maxSub = (beginPos.z - endPos.z);
                    // These give the line value f(x,z) = (z1-z2)x + (x2-x1)z + (x1z2 - x2z1). From
                    // (0,0) to (10,10) that is -10x + 10z, which is zero on z = x.
                    int midSub = (endPos.x - beginPos.x);
                    int extraMin = (beginPos.x * endPos.z - endPos.x * beginPos.z);
                    // A cell is kept when the two corners of either diagonal lie on opposite sides
                    // of the line, or on it, meaning the infinite line passes through the cell.
                    if ((maxSub * minX + midSub * maxZ1 + extraMin >= 0 && maxSub * minX1 + midSub * minZ1 + extraMin <= 0) ||
                        (maxSub * minX + midSub * maxZ1 + extraMin <= 0 && maxSub * minX1 + midSub * minZ1 + extraMin >= 0) ||
                        (maxSub * minX + midSub * minZ1 + extraMin >= 0 && maxSub * minX1 + midSub * maxZ1 + extraMin <= 0) ||
                        (maxSub * minX + midSub * minZ1 + extraMin <= 0 && maxSub * minX1 + midSub * maxZ1 + extraMin >= 0))
                    {
                        result.Add(grid);
                    }
                }
            }
            return result;
        }

        public static int GetTargetLine(int groupIndex, string lineDesc)
        {
            // Each of the four recognised lineDesc strings maps group 1 and every other group to a
            // pair of route lines; the first string, for example, gives 2 for group 1 and 1
            // otherwise.
            int routLine = 0;
            
            if (lineDesc == "己方上路")
            {
                routLine = groupIndex == 1 ? 2 : 1;
            }
            else if (lineDesc == "己方下路")
            {
                routLine = groupIndex == 1 ? 4 : 3;
            }
            else if (lineDesc == "对方上路")
            {
                routLine = groupIndex == 1 ? 1 : 2;
            }
            else if (lineDesc == "对方下路")
            {
                routLine = groupIndex == 1 ? 3 : 4;
            }
            else
            {
                // Unrecognised descriptions are logged and return 0.
                PrintUtils.LogErrorFormat("根据groupIndex[%s]，未配置路线参数或路线参数不存在", groupIndex);
            }

            return routLine;
        }

        /// <summary>
        /// Extends the ray from (beginX, beginZ) through (x, z) to the scene border. The left or
        /// right border is picked by the x direction, and the up or down border by the z direction.
        /// </summary>
        public static TinyPos GetBorderPoint(int x, int z, int beginX, int beginZ)
        {
            int borderRight = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right);
            int borderLeft = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
            int borderUp = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
            int borderDown = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down);

            int side = 0;
            if (x > beginX)
                side = borderRight;
            else
                side = borderLeft;


            int hight = 0;
            if (z > beginZ)
                hight = borderUp;
            else
                hight = borderDown;


            TinyPos targetPos = default(TinyPos);
            targetPos.x = 0;
            targetPos.z = 0;

            // A vertical ray goes straight to the chosen up or down border; this branch also
            // avoids dividing by a zero x difference below.
            if (x == beginX)
            {
                targetPos.x = x;
                targetPos.z = hight;
                return targetPos;
            }

            if (z == beginZ)
            {
                targetPos.x = side;
                targetPos.z = z;
                return targetPos;
            }


            // k is an integer quotient and b the matching intercept. From (0,0) through (2,4), k
            // is 2 and b is 0; with the right border at 10 the side hit is z 20.
            int k = IntMath.Divide((z - beginZ), (x - beginX));
            int b = z - k * x;

            int sideTarget = k * side + b;
            if (sideTarget >= borderDown && sideTarget <= borderUp)
            {
                targetPos.x = side;
                targetPos.z = sideTarget;
                return targetPos;
            }

            // A shallow ray can give an integer slope of 0, which cannot be used to solve for x on
            // the up or down border, so (0,0) is returned.
            if (k == 0)
            {
                targetPos.x = 0;
                targetPos.z = 0;
                return targetPos;
            }

            // Solves for x on the up or down border: with the up border at 16, x = 16/2 = 8, which
            // is kept if it lies between the left and right borders.
            int hightTarget = IntMath.Divide((hight - b), k);
            if (hightTarget >= borderLeft && hightTarget <= borderRight)
            {
                targetPos.x = hightTarget;
                targetPos.z = hight;
                return targetPos;
            }

            // (0,0) also marks a ray whose computed hit falls outside both border ranges.
            targetPos.x = 0;
            targetPos.z = 0;
            return targetPos;
        }


        public static int GridToTempRouteIndex(int grid, bool isCooperate)
        {
            // Column 0 maps to route 1. Otherwise the route is col - 1, or col - 2 capped at 9
            // when isCooperate, with a floor of 1. So col 12 cooperating gives 9, and col 1 not
            // cooperating gives 1.
            int col = battleLevelProxy.GetGridCol(grid);
            if (col == 0)
                return 1;

            int tempRouteIndex = col - 1;
            if (isCooperate)
            {
                tempRouteIndex = col - 2;
                if (tempRouteIndex > 9)
                {
                    tempRouteIndex = 9;
                }
            }

            if (tempRouteIndex < 1)
            {
                tempRouteIndex = 1;
            }

            return tempRouteIndex;
        }
        
        public static void Shuffle<T>(List<T> tbl)
        {
            // Lists of 0 or 1 elements are left untouched; otherwise the shuffle consumes Count -
            // 1 draws from the logic random stream.
            for (int i = tbl.Count - 1; i >= 1; i--)
            {
                // Upper bound i includes i itself, so an element may stay in place; this gives a
                // Fisher-Yates shuffle.
                int x = Random(0, i);
                T cur = tbl[x];
                tbl[x] = tbl[i];
                tbl[i] = cur;
            }
        }
    }
}

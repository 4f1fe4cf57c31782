/*
 * Static battle helpers used by the combat code. They cover grid and direction geometry on the
 * level's column/row grid, config-driven checks and value scaling, lookups that turn hero, skill
 * and parameter lists into effect, sound and summon ids, pooled scene objects, and fixed-point
 * trajectories for straight and curved shots. Initialize must run before any method that reads the
 * cached battleProxy, battleLevelProxy or battlePvpProxy, because those fields stay null until
 * then. State shared across calls is limited to those proxies, the effect-id membership cache and
 * the scratch forward vector that GetLineFlyTargetPos overwrites on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Unity.Mathematics;
using Game;
using Game.BussinessData;
using Game.Bussiness;
using Game.Logic;

namespace Game.Bussiness
{
    public class BattleUtils
    {
        /// <summary>
        /// Members start at 1, so default(RoleSoundType), which is 0, matches no member and
        /// GetRoleSoundId returns 0 for it.
        /// </summary>
        public enum RoleSoundType
        {
            enterBattle = 1,
            manyRogue = 2,
            bossCome = 3,
            eliteCome = 4,
            thirtyPercentLife = 5,
            tenPercentLige = 6,
            maxGate = 7,
            useCloakSkill = 8,
        }

        /// <summary>
        /// Cached by Initialize and reused by every later static call; none of these fields is
        /// refreshed once it is set.
        /// </summary>
        private static BattleProxy battleProxy;
        private static BattleLevelProxy battleLevelProxy;
        private static BattlePvpProxy battlePvpProxy;

        /// <summary>
        /// Keyed by skill id, then by effect id. Each entry records whether that effect id appears
        /// anywhere in the skill's nested parameter table, so GetEffectIdByParam scans a given
        /// (skill, effect) pair only once.
        /// </summary>
        private static Dictionary<int, Dictionary<int, bool>> dicParamSkillEffectId = new Dictionary<int, Dictionary<int, bool>>();
        /// <summary>
        /// Scratch vector owned by GetLineFlyTargetPos and overwritten at the start of each call,
        /// so results must be read from that method's ref outputs, not from this field.
        /// </summary>
        private static VInt3 lineAttackForward = new VInt3(0, 0, 0);

        /// <summary>
        /// Candidate pools for GetRoleSoundId; each call picks one entry at random through
        /// BaseUtils.RandomByArray.
        /// </summary>
        private static int[] enterBattleSoundIds = new int[] { 50005, 50006, 50007, 50008, 50081 };
        private static int[] bossComeSoundIds = new int[] { 50015, 50016, 50017, 50018, 50019 };
        private static int[] eliteComeSoundIds = new int[] { 50011, 50012, 50013, 50014 };
        private static int[] tenPercentLifeSoundIds = new int[] { 50021, 50022 };
        private static int[] maxGateSoundIds = new int[] { 50023, 50024, 50082 }; 
        private static int[] useCloakSkillSoundIds = new int[] { 50028, 50029 }; 

        /// <summary>
        /// Fills each proxy only while it is still null, so repeated calls are harmless and never
        /// replace an already cached proxy.
        /// </summary>
        public static void Initialize()
        {
            if (battleProxy == null)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
            if (battleLevelProxy == null)
            {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
        }

        /// <summary>
        /// These six overloads forward straight to the matching IntMath method. Divide, DivideFloor
        /// and DivideCeil differ only in the rounding rule, which IntMath defines.
        /// </summary>
        public static int Divide(int value1, int value2)
        {
            return IntMath.Divide(value1, value2);
        }

        public static long Divide(long value1, long value2)
        {
            return IntMath.Divide(value1, value2);
        }

        public static int DivideFloor(int value1, int value2)
        {
            return IntMath.DivideFloor(value1, value2);
        }

        public static long DivideFloor(long value1, long value2)
        {
            return IntMath.DivideFloor(value1, value2);
        }

        public static int DivideCeil(int value1, int value2)
        {
            return IntMath.DivideCeil(value1, value2);
        }

        public static long DivideCeil(long value1, long value2)
        {
            return IntMath.DivideCeil(value1, value2);
        }

        /// <summary>
        /// Takes a percentage chance. Values of 0 or less always fail and values of 100 or more
        /// always pass without drawing a random number. Any other value draws
        /// BattleHelper.Random(1, 100) and passes when the draw is at most probValue; for 30, draws
        /// of 30 or below pass.
        /// </summary>
        public static bool Prob(int probValue)
        {
            if (probValue <= 0)
            {
                return false;
            }
            else if (probValue >= 100)
            {
                return true;
            }
            return BattleHelper.Random(1, 100) <= probValue;
        }

        /// <summary>
        /// Up and left are negative (row and col respectively). For example, up_right with step 2
        /// gives col 2, row -2. Dir.none and any other value give (0, 0).
        /// </summary>
        public static ColRow GetDirOffsetColRow(BattleDefine.Dir dir, int step)
        {
            int col = 0;
            int row = 0;
            if (dir == BattleDefine.Dir.up)
            {
                row = -step;
            }
            else if (dir == BattleDefine.Dir.down)
            {
                row = step;
            }
            else if (dir == BattleDefine.Dir.left)
            {
                col = -step;
            }
            else if (dir == BattleDefine.Dir.right)
            {
                col = step;
            }
            else if (dir == BattleDefine.Dir.up_left)
            {
                col = -step;
                row = -step;
            }
            else if (dir == BattleDefine.Dir.up_right)
            {
                col = step;
                row = -step;
            }
            else if (dir == BattleDefine.Dir.down_left)
            {
                col = -step;
                row = step;
            }
            else if (dir == BattleDefine.Dir.down_right)
            {
                col = step;
                row = step;
            }
            return new ColRow() { col = col, row = row };
        }

        /// <summary>
        /// 获取配置属性中文名
        /// </summary>
        /// <param name="configAttrType"></param>
        /// <returns></returns>
        public static string GetConfigAttrName(string configAttrType)
        {
            // Returns null rather than throwing when the attribute type is not in
            // BattleDefine.ConfigAttrName, so callers must handle null.
            string attrName;
            if (!BattleDefine.ConfigAttrName.TryGetValue(configAttrType, out attrName))
            {
                return null;
            }
            return attrName;
        }

        /// <summary>
        /// 检查血量数据
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="op"></param>
        /// <param name="valueType"></param>
        /// <param name="checkValue"></param>
        /// <returns></returns>
        public static bool CheckoutHpValue(BattleBaseEntity entity,string op,string valueType,long checkValue)
        {
            // Current hp is read before the threshold is converted. In percent mode checkValue is
            // turned into an absolute hp amount through BattleHelper.CalPctValue on max_hp, so the
            // comparison is always absolute hp against absolute hp.
            long hp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            if (valueType == "百分比")
            {
                checkValue = BattleHelper.CalPctValue(entity.GetTotalAttr(BattleDefine.Attr.max_hp), checkValue);
            }

            // The five operator strings map to >, <, ==, >= and <=; an unrecognised operator
            // leaves flag false.
            bool flag = false;
            if (op == "大于")
            {
                flag = (hp > checkValue);
            }
            else if (op == "小于")
            {
                flag = (hp < checkValue);
            }
            else if (op == "等于")
            {
                flag = (hp == checkValue);
            }
            else if (op == "大于等于")
            {
                flag = (hp >= checkValue);
            }
            else if (op == "小于等于")
            {
                flag = (hp <= checkValue);
            }

            return flag;
        }
        /// <summary>
        /// 检查逻辑判断
        /// </summary>
        /// <param name="curValue"></param>
        /// <param name="checkValue"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        public static bool CheckoutLogicJudge(int curValue, int checkValue, string op)
        {
            // Uses the same five operator strings as CheckoutHpValue, applied to plain ints with
            // no percent conversion; an unknown operator yields false.
            bool flag = false;
            if (op == "大于")
            {
                flag = (curValue > checkValue);
            }
            else if (op == "小于")
            {
                flag = (curValue < checkValue);
            }
            else if (op == "等于")
            {
                flag = (curValue == checkValue);
            }
            else if (op == "大于等于")
            {
                flag = (curValue >= checkValue);
            }
            else if (op == "小于等于")
            {
                flag = (curValue <= checkValue);
            }

            return flag;
        }
        /// <summary>
        /// 计算数值表配置
        /// </summary>
        /// <param name="baseValue"></param>
        /// <param name="mode"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static long CalConfValue(long baseValue, string mode, int value)
        {
            // In fixed mode the configured value is returned unchanged and baseValue is ignored.
            // The percent and per-mil modes scale baseValue through BattleHelper. Any other mode
            // string yields 0.
            if (mode == "固定值")
            {
                return value;
            }
            else if (mode == "百分比")
            {
                return BattleHelper.CalPctValue(baseValue, value);
            }
            else if (mode == "千分比")
            {
                return BattleHelper.CalPerMilValue(baseValue, value);
            }
            return 0;
        }

        /// <summary>
        /// 获取偏移位置
        /// </summary>
        /// <param name="targetGrid">目标点</param>
        /// <param name="offsetDir">左中右</param>
        /// <param name="offsetGrid">要偏移的grid</param>
        /// <returns></returns>
        public static VInt3 GetGridPosByOffset(int beginGrid, int targetGrid, int nextGrid, BattleDefine.GridOffsetDir offsetDir, int offsetGrid, BattleDefine.BattleType battleType)
        {
            // Starts from the integer centre of offsetGrid with y forced to 0. When
            // BattleDefine.monsterRandomOffset is off, that centre is returned without any
            // sideways shift.
            TinyPos pos = battleLevelProxy.GetGridPos(offsetGrid);
            VInt3 tmpPos = VInt3.Pop(pos.x, 0, pos.z);
            if (BattleDefine.monsterRandomOffset == false)
            {
                return tmpPos;
            }
            // Only a vertical direction between the two grids produces a shift; left, right,
            // diagonal or none leave the centre unchanged, and so does GridOffsetDir.mid.
            BattleDefine.Dir dir = BattleHelper.GetDirByGrid(targetGrid, beginGrid);
            // Fixed sideways shift in the same integer position units as the grid position.
            int offsetValue = 342;
            if (dir == BattleDefine.Dir.up)
            {
                if (offsetDir == BattleDefine.GridOffsetDir.right)
                {
                    tmpPos.x += offsetValue;
                }
                else if (offsetDir == BattleDefine.GridOffsetDir.left)
                {
                    tmpPos.x -= offsetValue;
                }
            }
            else if (dir == BattleDefine.Dir.down)
            {
                // For down the sign is mirrored, so "right" moves toward negative x, as it would
                // for something facing the other way.
                if (offsetDir == BattleDefine.GridOffsetDir.right)
                {
                    tmpPos.x -= offsetValue;
                }
                else if (offsetDir == BattleDefine.GridOffsetDir.left)
                {
                    tmpPos.x += offsetValue;
                }
            }
            return tmpPos;
        }

        /// <summary>
        /// 获得角度
        /// </summary>
        /// <param name="curPos"></param>
        /// <param name="targetPos"></param>
        /// <returns></returns>
        public static int GetAngle(VInt3 curPos, VInt3 targetPos)
        {
            // Both points are flattened onto the XZ plane so height never affects the angle.
            VInt3 targetVectorTmp = VInt3.Pop(targetPos.x, 0, targetPos.z);
            VInt3 startVectorTmp = VInt3.Pop(curPos.x, 0, curPos.z);
            VInt3 dirVectorTmp = targetVectorTmp - startVectorTmp;
            // Coincident points have no direction; 0 is returned instead of asking AngleInt for an
            // angle to a zero vector.
            if (dirVectorTmp.x == 0 && dirVectorTmp.y == 0 && dirVectorTmp.z == 0)
            {
                return 0;
            }

            VFactor f = VInt3.AngleInt(VInt3.forward, dirVectorTmp);
            // AngleInt gives only the unsigned angle from forward. The sign of this 2D cross term
            // picks the side of forward, and on that side the angle is mirrored to 2π − f so the
            // full circle is covered.
            if( VInt3.forward.x * dirVectorTmp.z - dirVectorTmp.x * VInt3.forward.z > 0 )
            {
                f = VFactor.twoPi - f;
            }
            
            f = f * VFactor.rad2Deg;
            // After conversion to degrees, the rounded value is divided by 1000 to get whole
            // degrees in the 0–360 range.
            int r = IntMath.Divide( f.roundInt, 1000 );

            //这里特判这样写是为了UI箭头的旋转，超过180度要转到负方向
            if (r > 180)
            {
                // For example, 270 becomes -90. The final range is -179 to 180, and GetDirByAngle
                // expects input in that form.
                r -= 360;
            }
            return r;
        }
        /// <summary>
        /// 获得两格子的行列偏移
        /// </summary>
        /// <param name="grid1"></param>
        /// <param name="grid2"></param>
        /// <returns></returns>
        public static ColRow GetGridOffsetColRow(int grid1, int grid2)
        {
            // Returns grid2 minus grid1. For grid1 at col 3, row 4 and grid2 at col 5, row 2 the
            // result is col 2, row -2.
            int col1 = 0, row1 = 0, col2 = 0, row2 = 0;

            ColRow cr1 = battleLevelProxy.GetGridColRow(grid1);
            ColRow cr2 = battleLevelProxy.GetGridColRow(grid2);
            col1 = cr1.col;
            row1 = cr1.row;
            col2 = cr2.col;
            row2 = cr2.row;

            return new ColRow() { col = col2 - col1, row = row2 - row1 };
        }

        /// <summary>
        /// 按相对中心原点计算区域范围
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ranges"></param>
        /// <returns></returns>
        public static List<int> GetRangeGrids(int grid,int [][] ranges)
        {
            List<int> retList = null;
            // Two range shapes are reserved: a single [[0]] entry means the whole field, and a
            // two-row array whose first row is [2] returns an empty list here. Every other shape
            // is treated as col/row offsets around the grid.
            if( ranges.Length == 1 && ranges[0].Length == 1 && ranges[0][0] == 0)
            {
                //全场
                retList = battleLevelProxy.GetFullGridList();
            }
            else if( ranges.Length == 2 && ranges[0].Length == 1 && ranges[0][0] == 2)
            {
                //配置直读
            }
            else
            {
                ColRow cr = battleLevelProxy.GetGridColRow(grid);
                int col = cr.col;
                int row = cr.row;
                // A grid whose column is 0 yields no cells at all and no offsets are applied.
                if (col == 0)
                {
                    retList = new List<int>();
                }
                else
                {
                    retList = battleLevelProxy.OffsetToGirdList(col, row, ranges);
                }
            }
            // Callers always get a list, never null, including when the proxy returns null.
            return retList == null ? new List<int>() : retList;
        }
        /// <summary>
        /// 按相对中心原点计算区域范围
        /// </summary>
        /// <param name="cr"></param>
        /// <param name="ranges"></param>
        /// <returns></returns>
        public static List<int> GetRangeGridsCR(ColRow cr, int[][] ranges)
        {
            // Same reserved shapes and column-0 rule as GetRangeGrids, but takes the column and
            // row directly instead of looking them up from a grid id.
            List<int> retList = null;
            if( ranges.Length == 1 && ranges[0].Length == 1 && ranges[0][0] == 0)
            {
                retList = battleLevelProxy.GetFullGridList();
            }
            else if( ranges.Length == 2 && ranges[0].Length == 1 && ranges[0][0] == 2)
            {
                //配置直读
            }
            else
            {
                int col = cr.col;
                int row = cr.row;
                if (col == 0)
                {
                    retList = new List<int>();
                }
                else
                {
                    retList = battleLevelProxy.OffsetToGirdList(col, row, ranges);
                }
            }
            return retList == null ? new List<int>() : retList;
        }

        /// <summary>
        /// 按相对中心原点计算区域范围
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ranges"></param>
        /// <returns></returns>
        public static HashSet<int> GetRangeGridsByDict(int grid, int[][] ranges)
        {
            HashSet<int> retList = null;
            // Unlike the list versions, this one does not treat column 0 specially; the offsets
            // are applied to whatever column and row the grid resolves to. The result is likewise
            // never null.
            ColRow cr = battleLevelProxy.GetGridColRow(grid);
            int col = cr.col;
            int row = cr.row;
            if( ranges.Length == 1 && ranges[0].Length == 1 && ranges[0][0] == 0)
            {
                //全场
                retList = battleLevelProxy.GetFullGridDict();
            }
            else if( ranges.Length == 2 && ranges[0].Length == 1 && ranges[0][0] == 2)
            {
                //配置直读
            }
            else
            {
                retList = battleLevelProxy.OffsetToGirdDict(col, row, ranges);
            }
            return retList == null ? new HashSet<int>() : retList;
        }

        /// <summary>
        /// 获取空节点
        /// </summary>
        /// <returns></returns>
        public static GameObject GetEmptyObject(out Transform transform)
        {
            // Reuses a pooled object under the "empty_object" key when one is available and
            // creates a new one otherwise. Either way the transform comes back through the out
            // parameter. Return the object with PushBound using the same key so the next Pop can
            // find it.
            GameObject go = FastEmptyPool.Instance.Pop("empty_object");
            if (go == null)
            {
                go = LogicUtils.CreateEmptyObject(out transform);
            }
            else
            {
                go = LogicUtils.FetchEmptyObject(go, out transform);
            }

            // Renaming happens only in debug builds, because objects taken from the pool may still
            // carry another name.
            if (DebugUtils.IS_DEBUG)
            {
                go.name = "empty_object";
            }

            return go;
        }
        /// <summary>
        /// 获得角色包围盒
        /// </summary>
        /// <returns></returns>
        public static GameObject GetUnitBound(int groupIndex, out GameObject retGameObject, out Transform retTransform, out Transform tposeTransform, out Transform nodeTrans, out Transform headTrans, out Transform chestTrans, out Transform footTrans, out Transform forwardTrans)
        {
            // The bound is parented under the entity node of the given group. retGameObject and
            // the return value are the same object. Pooled under "unit_bound", so PushBound must
            // be called with that key.
            GameObject go = FastEmptyPool.Instance.Pop("unit_bound");
            Transform unitRootNode = MultiPlayer.Instance.GetEntityNode(groupIndex);
            if (go == null)
            {
                go = LogicUtils.CreateUnitBound(CSBattleDefine.unitBound, unitRootNode, out retTransform, out tposeTransform, out nodeTrans, out headTrans, out chestTrans, out footTrans, out forwardTrans);
            }
            else
            {
                go = LogicUtils.FetchUnitBound(go, unitRootNode, out retTransform, out tposeTransform, out nodeTrans, out headTrans, out chestTrans, out footTrans, out forwardTrans);
            }
            retGameObject = go;
            return go;
        }
        /// <summary>
        /// 获得空包围盒
        /// </summary>
        /// <returns></returns>
        public static GameObject GetEmptyBound(int groupIndex, out GameObject retGameObject, out Transform retTransform, out Transform tposeTransform)
        {
            // Same pool-or-create pattern as GetUnitBound, with only the root and T-pose
            // transforms and the "empty_bound" pool key.
            GameObject go = FastEmptyPool.Instance.Pop("empty_bound");
            Transform unitRootNode = MultiPlayer.Instance.GetEntityNode(groupIndex);
            if (go == null)
            {
                go = LogicUtils.CreateEmptyBound(CSBattleDefine.emptyBound, unitRootNode, out retTransform, out tposeTransform);
            }
            else
            {
                go = LogicUtils.FetchEmptyBound(go, unitRootNode, out retTransform, out tposeTransform);
            }
            retGameObject = go;
            return go;
        }
        
        /// <summary>
        /// 放回资源池对象
        /// </summary>
        /// <param name="poolKey"></param>
        /// <param name="obj"></param>
        public static void PushBound(string poolKey, GameObject obj)
        {
            // The key decides which pool the object joins; it should match the key it was popped
            // with, or a later Pop under the other key will return an object of the wrong kind.
            FastEmptyPool.Instance.Push(poolKey, obj);
        }
        /// <summary>
        /// 是否屏蔽方向
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static bool IsBlockNormalDir(BattleDefine.Dir dir)
        {
            // True only for the four straight directions; diagonals and none return false.
            return dir == BattleDefine.Dir.up || dir == BattleDefine.Dir.down || dir == BattleDefine.Dir.left || dir == BattleDefine.Dir.right;
        }


        /// <summary>
        /// 打开时按大概角度权重分：上45左45右45分大致各90度范围
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static BattleDefine.Dir GetDirByAngle(int angle)
        {
            // Input is expected in GetAngle's -179 to 180 range. The intervals are (-45, 45] for
            // up, (45, 135] for right and (-135, -45] for left. Everything else, including 180,
            // -135 and any out-of-range value, falls to down.
            BattleDefine.Dir dir = BattleDefine.Dir.none;
            if (angle > -45 && angle <= 45)
            {
                dir = BattleDefine.Dir.up;
            }
            else if (angle > 45 && angle <= 135)
            {
                dir = BattleDefine.Dir.right;
            }
            else if (angle > -135 && angle <= -45)
            {
                dir = BattleDefine.Dir.left;
            }
            else
            {
                dir = BattleDefine.Dir.down;
            }
            return dir;
        }

        public static bool IsMyGrid(int grid)
        {
            // In pvp and single mode every grid counts as the player's own. Any other
            // non-cooperate mode returns false.
            if (battleProxy.IsPvp() || battleProxy.IsSingleMode())
            {
                return true;
            }else if(battleProxy.IsCooperate())
            {
                ColRow cr = battleLevelProxy.GetGridColRow(grid);
                int col = cr.col;
                int row = cr.row;
                if (col == 0 || row == 0)
                {
                    return false;
                }
                // In cooperate mode group 1 owns columns below 6 and group 2 owns columns above 8,
                // so columns 6 to 8 belong to neither. Any other group index gets false.
                if( battlePvpProxy.groupIndex == 1 )
                {
                    return col < 6;
                }
                else if( battlePvpProxy.groupIndex == 2 )
                {
                    return col > 8;
                }
            }
            return false;
        }

        public static bool IsBattleGrid(int grid, int groupIndex = 1)
        {
            // Column or row 0 is never a battle grid. In pvp and single the usable columns are 2
            // through maxCol inclusive, cooperate accepts every grid with nonzero column and row,
            // and other battle types return false.
            ColRow cr = battleLevelProxy.GetGridColRow(grid);
            int col = cr.col;
            int row = cr.row;
            if (row == 0 || col == 0)
            {
                return false;
            }
            int maxRow = battleLevelProxy.GetMaxRow();
            int maxCol = battleLevelProxy.GetMaxCol();
            if (battleProxy.battleType == BattleDefine.BattleType.pvp)
            {
                return col >= 2 && col <= maxCol;
            }
            else if(battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                return true;
            }
            else if (battleProxy.battleType == BattleDefine.BattleType.single)
            {
                return col >= 2 && col <= maxCol;
            }
            return false;
        }

        public static bool IsMyBattleGrid(int grid, int groupIndex)
        {
            ColRow cr = battleLevelProxy.GetGridColRow(grid);
            int col = cr.col;
            if (battleProxy.IsPvp())
            {
                return true;
            }
            else if(battleProxy.IsCooperate())
            {
                // In cooperate mode the grid ids 210 through 252 inclusive count as shared.
                // Outside that range, the sides are split by column with column 7 belonging to
                // both groups.
                if (grid >= 210 && grid <= 252)
                {
                    return true;
                }
                // && binds tighter than ||, so this reads as (group 1 and col <= 7) or (group 2
                // and col >= 7).
                return groupIndex == 1 && col <= 7 || groupIndex == 2 && col >= 7;
            }
            else if (battleProxy.IsSingleMode())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得随机列表
        /// </summary>
        /// <returns></returns>
        public static List<int> GetRandomList(int min, int max, int num)
        {
            // Builds an identity map from min..max, swaps each of the first num positions with a
            // random position in the range, and returns those first num entries. Because only
            // swaps are done, the values are distinct; for min 1, max 5, num 2 the result is two
            // different numbers from 1–5. num must not exceed max − min + 1, or poll[i] reads a
            // key that was never added. num 0 returns an empty list.
            List<int> retList = new List<int>();
            Dictionary<int, int> poll = new Dictionary<int, int>();
            for (int i = min; i <= max; i++)
            {
                poll[i] = i;
            }
            // Each swap reads poll[randomNum], so BaseUtils.MathRandom must return a value within
            // min..max for the key to exist.
            for (int i = min; i <= min + num - 1; i++)
            {
                int randomNum = BaseUtils.MathRandom(min, max);
                int tmp = poll[randomNum];
                poll[randomNum] = poll[i];
                poll[i] = tmp;
            }
            for (int i = min; i <= min + num - 1; i++)
            {
                retList.Add(poll[i]);
            }
            return retList;
        }

        /// <summary>
        /// 获取随机偏移方向
        /// </summary>
        /// <returns></returns>
        public static BattleDefine.GridOffsetDir GetRandomOffsetDir()
        {
            // Maps a draw of 1, 2 or 3 to left, mid or right. Any other draw returns none.
            int randomNum = BattleHelper.Random(1, 3);
            if (randomNum == 1)
            {
                return BattleDefine.GridOffsetDir.left;
            }
            else if (randomNum == 2)
            {
                return BattleDefine.GridOffsetDir.mid;
            }
            else if (randomNum == 3)
            {
                return BattleDefine.GridOffsetDir.right;
            }
            return BattleDefine.GridOffsetDir.none;
        }

        public static void GetHeroResourceData(HeroInfo config, BattleHeroAttr heroAttr,bool isMaxStep,out int modelId,out int skinId,out int animId)
        {
            // A nonzero skin index takes priority over the hero config; the skin row is read with
            // the dictionary indexer, so that skin key must exist.
            int skinIndex = heroAttr.baseData.skin;
            HeroSkinInfo skinInfo = null;
            if (skinIndex != 0)
            {
                skinInfo = DT.HeroData.data_get_hero_skin[Define.ConfigKey(skinIndex, (int)Define.HeroSkinType.Res)];
            }
            // A skin supplies one id that is used as the model, skin and animation id alike.
            // Without a skin, the hero config supplies three separate ids. isMaxStep selects the
            // high variant in both cases.
            if(skinInfo != null)
            {
                if (isMaxStep)
                {
                    modelId = skinInfo.high_res_id;
                    skinId = skinInfo.high_res_id;
                    animId = skinInfo.high_res_id;
                }
                else
                {
                    modelId = skinInfo.res_id;
                    skinId = skinInfo.res_id;
                    animId = skinInfo.res_id;
                }
            }
            else
            {
                if (isMaxStep)
                {
                    modelId = config.high_res;
                    skinId = config.high_pic;
                    animId = config.high_action;
                }
                else
                {
                    modelId = config.res;
                    skinId = config.pic;
                    animId = config.action;
                }
            }
        }

        public static TinyPosF GetGridShowPosXZ(int grid, int entityGroupIndex)
        {
            // Grid positions are integers in thousandths, so 2500 becomes 2.5 here.
            TinyPos pos = battleLevelProxy.GetGridPos(grid);
            int xx = pos.x;
            int zz = pos.z;
            float x = xx * 0.001f;
            float z = 0;
            // z is shifted half a unit toward the viewer's side: down when the whole battle is
            // flipped or this entity's group is flipped in pvp, up otherwise. Grid z 4000 gives
            // 3.5 or 4.5.
            if( battleProxy.IsFlipBattle() || battleProxy.IsPvpFlipEntity(entityGroupIndex) )
            {
                z = (zz * 0.001f) - 0.5f;
            }
            else
            {
                z = (zz * 0.001f) + 0.5f;
            }
            return new TinyPosF(x, z);
        }

        public static int GetEffectIdByParam(int heroBaseId, int skillId, List<int> effectParam, int effectId)
        {
            // BattleDefine.HeroParamEffectId is nested as hero → skill → index1 → index2 → index3
            // → replacement effect id. A hero or skill missing from the table yields 0.
            if (BattleDefine.HeroParamEffectId.TryGetValue(heroBaseId, out Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, int>>>> skillDict))
            {
                Dictionary<int, Dictionary<int, Dictionary<int, int>>> effectDict;
                if (!skillDict.TryGetValue(skillId, out effectDict))
                {
                    return 0;
                }

                // Before any index is used, the method checks that effectId occurs somewhere in
                // this skill's table and returns 0 if it does not. The scan of all three nested
                // levels runs once per (skill, effect) pair; later calls read the cached bool.
                if (!dicParamSkillEffectId.ContainsKey(skillId)) dicParamSkillEffectId[skillId] = new Dictionary<int, bool>();

                bool containEffect;
                if (!dicParamSkillEffectId[skillId].TryGetValue(effectId, out containEffect))
                {
                    containEffect = false;

                    foreach (KeyValuePair<int, Dictionary<int, Dictionary<int, int>>> effectSingle in effectDict)
                    {
                        foreach (KeyValuePair<int, Dictionary<int, int>> pair2 in effectSingle.Value)
                        {
                            foreach (KeyValuePair<int, int> pair in pair2.Value)
                            {
                                if (pair.Value == effectId)
                                {
                                    containEffect = true;
                                    break;
                                }
                            }
                            if (containEffect) break;
                        }
                        if (containEffect) break;
                    }
                    dicParamSkillEffectId[skillId][effectId] = containEffect;
                }
                
                if (!containEffect)
                {
                    return 0;
                }

                int index = 1;
                int index2 = 1;
                int index3 = 1;
                // Only parameter lists of length 1, 2 or 3 fill the indices. An empty list, or one
                // longer than 3, leaves all three at 1.
                if (effectParam.Count > 0)
                {
                    if (effectParam.Count == 1)
                    {
                        index = effectParam[0];
                    }
                    else if (effectParam.Count == 2)
                    {
                        index = effectParam[0];
                        index2 = effectParam[1];
                    }
                    else if (effectParam.Count == 3)
                    {
                        index = effectParam[0];
                        index2 = effectParam[1];
                        index3 = effectParam[2];
                    }
                }
                // A zero parameter means "default" and is mapped to index 1, so [0, 2] resolves
                // the same as [1, 2].
                if (index == 0) index = 1;
                if (index2 == 0) index2 = 1;
                if (index3 == 0) index3 = 1;

                // A missing key at any of the three levels returns 0. For example, params [2] look
                // up [2][1][1].
                if (!effectDict.ContainsKey(index))
                {
                    return 0;
                }

                if (!effectDict[index].ContainsKey(index2))
                {
                    return 0;
                }

                if (!effectDict[index][index2].ContainsKey(index3))
                {
                    return 0;
                }

                return effectDict[index][index2][index3];
            }
            return 0;
        }

        public static int GetMulEffectIdByParam(List<int> effectParam, int effectId)
        {
            // Keyed by the effect id alone. The first parameter selects the entry, or 1 when the
            // list is empty. Unlike GetEffectIdByParam, a zero parameter is not remapped to 1 and
            // parameters after the first are ignored. A missing effect or index returns 0.
            if (BattleDefine.MulParamEffectId.TryGetValue(effectId, out Dictionary<int, int> effectDict))
            {
                int index = 1;
                if (effectParam.Count == 0)
                {
                    index = 1;
                }
                else
                {
                    index = effectParam[0];
                }


                if (!effectDict.ContainsKey(index))
                {
                    return 0;
                }

                return effectDict[index];
            }
            return 0;
        }

        public static int GetFollowEffectIdByParam(int heroBaseId, int flyEffectId)
        {
            // Maps a hero's fly effect to its follow effect; 0 if either the hero or the fly
            // effect id is absent.
            if (BattleDefine.FollowEffectId.TryGetValue(heroBaseId, out Dictionary<int, int> effectDict))
            {
                if (!effectDict.TryGetValue(flyEffectId, out int effectId))
                {
                    return 0;
                }

                return effectId;
            }
            return 0;
        }

        public static BattleDefine.HeroSummonResourceElement GetHeroSummonResourceByParam(int heroBaseId, List<int> param)
        {
            // Up to three parameters pick the path, extra parameters are ignored, and zeros or
            // missing entries default to 1. A hero absent from the table returns null without
            // logging.
            if (BattleDefine.HeroSummonResourceInfo.TryGetValue(heroBaseId, out Dictionary<int, Dictionary<int, Dictionary<int, BattleDefine.HeroSummonResourceElement>>> index1Dict))
            {
                int index1 = 1;
                int index2 = 1;
                int index3 = 1;
                if (param.Count >= 1)
                {
                    index1 = param[0];
                }
                if (param.Count >= 2)
                {
                    index2 = param[1];
                }
                if (param.Count >= 3)
                {
                    index3 = param[2];
                }
                if (index1 == 0) index1 = 1;
                if (index2 == 0) index2 = 1;
                if (index3 == 0) index3 = 1;

                // A miss at index1, index2 or index3 logs which index failed and returns null.
                if (index1Dict.TryGetValue(index1, out Dictionary<int, Dictionary<int, BattleDefine.HeroSummonResourceElement>> index2Dict))
                {
                    if (index2Dict.TryGetValue(index2, out Dictionary<int, BattleDefine.HeroSummonResourceElement> index3Dict))
                    {
                        if (index3Dict.TryGetValue(index3, out BattleDefine.HeroSummonResourceElement summonResource))
                        {
                            return summonResource;
                        }
                        PrintUtils.LogErrorFormat("无法根据index3[{0}]找到数据", index3);
                    }
                    else
                    {
                        PrintUtils.LogErrorFormat("无法根据index2[{0}]找到数据", index2);
                    }
                }
                else
                {
                    PrintUtils.LogErrorFormat("无法根据index1[{0}]找到数据", index1);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取红鱼公主参数
        /// </summary>
        /// <param name="heroBaseId"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static BattleDefine.RedFishPrincessElement GetRedFishPrincessParams(int heroBaseId, List<int> param)
        {
            // Only this one hero base id has entries; every other id returns null.
            if (heroBaseId != 20025)
            {
                return null;
            }
            int index1 = 0;
            int index2 = 0;
            if (param.Count > 0)
            {
                index1 = param[0];
            }
            if (param.Count > 1)
            {
                index2 = param[1];
            }
            // Values outside the allowed sets (0–1 for index1, 0–2 for index2) fall back to 0, as
            // missing parameters do, so the two-level array lookup below stays within those index
            // ranges.
            if (index1 != 0 && index1 != 1)
            {
                index1 = 0;
            }
            if (index2 != 0 && index2 != 1 && index2 != 2)
            {
                index2 = 0;
            }

            return BattleDefine.RedFishPrincessParams[index1][index2];
        }

        /// <summary>
        /// 获取技能循环参数
        /// </summary>
        /// <param name="skill"></param>
        /// <returns></returns>
        public static Dictionary<string, DynamicValueInfo> GetSkillLoopParams(GeometryEntitySkill skill)
        {
            // First tries the per-execution table when the loop decorator has already run at least
            // once. If that gives nothing, it tries the per-max-count table when a maximum is set.
            // Returns null when neither table matches.
            int heroBaseId = skill.bindEntity.entityData.baseId;
            
            int num = skill.GetLoopDecoratorExcuteNum();
            if (num > 0 && BattleDefine.HeroSkillLoopExcuteParams.TryGetValue(heroBaseId, out Dictionary<int, Dictionary<int,Dictionary<string, DynamicValueInfo>>> dict))
            {
                if( dict.TryGetValue(skill.skillId,out var dict2))
                {
                    // The entry is looked up at the executed count plus one, so after one run
                    // entry 2 is used. That key must exist, because the indexer is used.
                    return dict2[num + 1];
                }
            }
            int maxNum = skill.GetLoopDecoratorMaxNum();
            if (maxNum > 0 && BattleDefine.HeroSkillLoopMaxParams.TryGetValue(heroBaseId, out var dict3))
            {
                if (dict3.TryGetValue(skill.skillId, out var dict4))
                {
                    // Clamped so a maximum larger than the table still resolves. With maxNum 5 and
                    // 3 entries, key 3 is used; with maxNum 2, key 2.
                    int index = Math.Min(maxNum, dict4.Count);
                    return dict4[index];
                }
            }
            return null;
        }

        public static int GetSoundIdByParam(int heroBaseId, int skillId, int[] soundParam, int soundId)
        {
            // Same hero → skill → index shape as the effect tables, with the sound id as the
            // innermost key. A missing hero or skill returns 0.
            if (BattleDefine.HeroParamSoundId.TryGetValue(heroBaseId, out Dictionary<int, Dictionary<int, Dictionary<int, int>>> skillDict))
            {
                Dictionary<int, Dictionary<int, int>> effectDict;
                if (!skillDict.TryGetValue(skillId, out effectDict))
                {
                    return 0;
                }


                int index = 1;
                // An empty parameter array or a leading zero both select index 1; only the first
                // parameter is used.
                if (soundParam.Length == 0 || soundParam[0] == 0)
                {
                    index = 1;
                }
                else
                {
                    index = soundParam[0];
                }

                var effectDict2 = effectDict.ContainsKey(index) ? effectDict[index] : null;
                if (effectDict2 != null)
                {
                    // The innermost lookup uses the indexer, so soundId must be present in the
                    // selected table. A missing index logs an error and returns 0.
                    return effectDict2[soundId];
                }
                else
                {
                    PrintUtils.LogErrorFormat("无法通过index:{0}找到数据", index);
                }
            }
            return 0;
        }

        /// <summary>
        /// 取得直线穿透的情况坐标
        /// </summary>
        /// <param name="relPos">相对自己的坐标</param>
        /// <param name="foward">方向</param>
        /// <param name="canOutside">是否能穿过边界计算（一直向前直到穿过边界的点）</param>
        /// <param name="maxDistance">最大的射程</param>
        /// <returns></returns>
        public static void GetLineFlyTargetPos(VInt3 relPos, VInt3 foward, bool canOutside, int? maxDistance, ref VInt3 finalTargetPos, ref VInt3 finalForward,bool notOutside = false)
        {
            // The direction is copied into the shared scratch vector so the caller's foward is
            // never modified by Normalize and NormalizeTo.
            lineAttackForward.Set(foward.x, foward.y, foward.z);
            //先取得全场高宽
            int xLimitDistance = 0;
            int zLimitDistance = 0;
            // The right scene border goes into mapWidth and the left border into mapHeight; the
            // rest of the method uses these names for the x limits, and topHeight and bottomHeight
            // for the z limits.
            var mapWidth = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right);
            var mapHeight = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
            var topHeight = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
            var bottomHeight = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down);
            // With notOutside, every border is pulled 1000 units inward so the computed point
            // stays inside the field.
            if( notOutside )
            {
                mapWidth -= 1000;
                mapHeight += 1000;
                topHeight -= 1000;
                bottomHeight += 1000;
            }
            // For each axis, the border ahead of the direction (right or left, top or bottom)
            // gives the remaining room along that axis. A zero component counts as moving toward
            // the right or top border.
            if (lineAttackForward.x >= 0)
            {
                xLimitDistance = Mathf.Abs(mapWidth - relPos.x);
            }
            else
            {
                xLimitDistance = Mathf.Abs(mapHeight - relPos.x);
            }
            if (lineAttackForward.z >= 0)
            {
                zLimitDistance = Mathf.Abs(topHeight - relPos.z);
            }
            else
            {
                zLimitDistance = Mathf.Abs(bottomHeight - relPos.z);
            }
            lineAttackForward.Normalize();
            // After Normalize, each remaining room is divided by the matching direction component,
            // times 1000, to get the ray length needed to reach that border. A zero component
            // gives 0, so that axis is ignored. When the normalized x component is 1000 (pure +x),
            // xDistance equals the x room.
            var xDistance = lineAttackForward.x != 0 ? Mathf.Abs(IntMath.Divide(xLimitDistance * 1000, lineAttackForward.x)) : 0;
            var zDistance = lineAttackForward.z != 0 ? Mathf.Abs(IntMath.Divide(zLimitDistance * 1000, lineAttackForward.z)) : 0;
            int distance = 0;
            int halfGridVaule = 1000;
            // With both axes active, the nearer border ends the ray. With only one active, Max
            // picks the nonzero length. The 1000 margin carries the point just past the border.
            if (xDistance != 0 && zDistance != 0)
            {
                distance = Mathf.Min(xDistance, zDistance) + halfGridVaule;
            }
            else
            {
                distance = Mathf.Max(xDistance, zDistance) + halfGridVaule;
            }
            // canOutside adds a large fixed length so the shot continues far beyond the border.
            // notOutside removes the margin again.
            if (canOutside)
            {
                distance += 100000;
            }
            if( notOutside )
            {
                distance -= halfGridVaule;
            }
            // A configured range caps the length. Null or 0 means no cap.
            if (maxDistance.HasValue && maxDistance.Value != 0)
            {
                distance = math.min(distance, maxDistance.Value);
            }

            // The direction is rescaled to the final length. The target keeps relPos.y, while
            // finalForward keeps the rescaled y component.
            lineAttackForward.NormalizeTo(distance);
            finalTargetPos.Set(relPos.x + lineAttackForward.x, relPos.y, relPos.z + lineAttackForward.z);
            finalForward.Set(lineAttackForward.x, lineAttackForward.y, lineAttackForward.z);
            // Each axis is clamped into the inward-shrunk rectangle independently. If any clamp
            // happened, finalForward is recomputed as target minus relPos so it still points at
            // the adjusted target.
            if( notOutside )
            {
                bool isModify = false;
                if( finalTargetPos.x < mapHeight )
                {
                    finalTargetPos.x = mapHeight;
                    isModify = true;
                }
                else if( finalTargetPos.x > mapWidth )
                {
                    finalTargetPos.x = mapWidth;
                    isModify = true;
                }
                if( finalTargetPos.z < bottomHeight )
                {
                    finalTargetPos.z = bottomHeight;
                    isModify = true;
                }
                else if( finalTargetPos.z > topHeight )
                {
                    finalTargetPos.z = topHeight;
                    isModify = true;
                }
                if( isModify )
                {
                    VInt3.Sub(finalTargetPos, relPos, finalForward);
                }
            }
        }

        /// <summary>
        /// 获得实体前向的子弹偏移点
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="pos"></param>
        /// <param name="offsetPos"></param>
        /// <returns></returns>
        public static VInt3 GetEntityFowardBulletOffsetPos(BattleBaseEntity entity, VInt3 pos, VInt3 offsetPos, VInt3 forward = null)
        {
            // Transforms offsetPos into the entity's facing frame around pos, using the entity's
            // own forward when none is given.
            if (forward == null)
            {
                forward = entity.GetForward();
            }
            // For heroes and role strategies the offset's z is shifted by 600 and the base
            // position is shifted by 600 in the opposite direction before transforming. Flipped
            // pvp entities use the mirrored signs. Other entities transform the offset around pos
            // unchanged.
            if (entity.IsHero() || entity.IsRoleStrategy())
            {
                //英雄方向重新计算并偏移
                if (battleProxy.IsPvpFlipEntity(entity.entityData.groupIndex))
                {
                    offsetPos = VInt3.Pop(offsetPos.x, offsetPos.y, offsetPos.z + 600);
                    VInt3 posOffset = pos + VInt3.Pop(0, 0, -600);
                    return IntMath.Transform(offsetPos, forward, posOffset);
                }
                else
                {
                    offsetPos = VInt3.Pop(offsetPos.x, offsetPos.y, offsetPos.z - 600);
                    VInt3 posOffset2 = pos + VInt3.Pop(0, 0, 600);
                    return IntMath.Transform(offsetPos, forward, posOffset2);
                }
            }
            return IntMath.Transform(offsetPos, forward, pos);
        }

        /// <summary>
        /// Three-argument calls bind here rather than to the overload with the optional forward,
        /// because C# prefers a candidate that needs no default arguments. The result is the same
        /// path with the entity's current forward.
        /// </summary>
        public static VInt3 GetEntityFowardBulletOffsetPos(BattleBaseEntity entity, VInt3 pos, VInt3 offsetPos)
        {
            VInt3 forward = entity.GetForward();
            return GetEntityFowardBulletOffsetPos(entity, pos, offsetPos, forward);
        }

        public static void GetBezierCurveNextPos(int nextRate, VInt3 beginPos, VInt3 centerPos, VInt3 targetPos, out int x, out int y, out int z)
        {
            // Quadratic Bezier in fixed point, with nextRate as t in thousandths (0 gives
            // beginPos, 1000 gives targetPos). tt and t_1_t_1 are t² and (1−t)², both in
            // thousandths.
            var t = (long)nextRate;
            var tt = IntMath.Divide(t * t, 1000);
            var t_1 = 1000 - t;
            var t_1_t_1 = IntMath.Divide(t_1 * t_1, 1000);

            int x1 = beginPos.x, y1 = beginPos.y, z1 = beginPos.z;
            int x2 = centerPos.x, y2 = centerPos.y, z2 = centerPos.z;
            int x3 = targetPos.x, y3 = targetPos.y, z3 = targetPos.z;

            // d is the middle weight 2t(1−t), again in thousandths. At t = 500 the three weights
            // are 250, 500 and 250, and they always sum to about 1000.
            var d = IntMath.Divide(2000 * t * t_1, 1000 * 1000);

            // Each coordinate is the weighted sum of the three control points divided back by
            // 1000. At t = 500 the result is 0.25·begin + 0.5·center + 0.25·target.
            x = ((int)(IntMath.Divide(t_1_t_1 * x1, 1000) + IntMath.Divide(d * x2, 1000) + IntMath.Divide(tt * x3, 1000)));
            y = ((int)(IntMath.Divide(t_1_t_1 * y1, 1000) + IntMath.Divide(d * y2, 1000) + IntMath.Divide(tt * y3, 1000)));
            z = ((int)(IntMath.Divide(t_1_t_1 * z1, 1000) + IntMath.Divide(d * z2, 1000) + IntMath.Divide(tt * z3, 1000)));
        }


        public static void GetBezierCurveNextPos(float nextRate, VInt3 beginPos, VInt3 centerPos, VInt3 targetPos, out int x, out int y, out int z)
        {
            // The float rate is truncated to a whole number before use, so it must be on the same
            // 0–1000 scale and any fractional part is dropped. The rest matches the int overload.
            var t = (long)nextRate;
            var tt = IntMath.Divide(t * t, 1000);
            var t_1 = 1000 - t;
            var t_1_t_1 = IntMath.Divide(t_1 * t_1, 1000);

            int x1 = beginPos.x, y1 = beginPos.y, z1 = beginPos.z;
            int x2 = centerPos.x, y2 = centerPos.y, z2 = centerPos.z;
            int x3 = targetPos.x, y3 = targetPos.y, z3 = targetPos.z;

            var d = IntMath.Divide(2000 * t * t_1, 1000 * 1000);

            x = ((int)(IntMath.Divide(t_1_t_1 * x1, 1000) + IntMath.Divide(d * x2, 1000) + IntMath.Divide(tt * x3, 1000)));
            y = ((int)(IntMath.Divide(t_1_t_1 * y1, 1000) + IntMath.Divide(d * y2, 1000) + IntMath.Divide(tt * y3, 1000)));
            z = ((int)(IntMath.Divide(t_1_t_1 * z1, 1000) + IntMath.Divide(d * z2, 1000) + IntMath.Divide(tt * z3, 1000)));
        }

        public static RangeInfo GetSummonGeometryRange(BattleDefine.BattleType battleType, BattleDefine.BattleSubType battleSubType, UnitHeroSummonInfo heroSummonUnitConfig)
        {
            // Cooperate and pvp each have their own range field, guild challenge applies only
            // within single battles, and every other combination uses the default field.
            if (battleType == BattleDefine.BattleType.cooperate)
            {
                return heroSummonUnitConfig.cop_summon_geometry_range;
            }
            else if (battleType == BattleDefine.BattleType.pvp)
            {
                return heroSummonUnitConfig.pvp_summon_geometry_range;
            }
            else if(battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.guildChallenge)
            {
                return heroSummonUnitConfig.guild_summon_geometry_range;
            }
            return heroSummonUnitConfig.summon_geometry_range;
        }

        public static RangeInfo GetSearchGeometryRange(BattleDefine.BattleType battleType, BattleDefine.BattleSubType battleSubType, UnitHeroSummonInfo heroSummonUnitConfig)
        {
            // Same mode selection as GetSummonGeometryRange, applied to the search range fields.
            if (battleType == BattleDefine.BattleType.cooperate)
            {
                return heroSummonUnitConfig.cop_search_geometry_range;
            }
            else if (battleType == BattleDefine.BattleType.pvp)
            {
                return heroSummonUnitConfig.pvp_search_geometry_range;
            }
            else if (battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.guildChallenge)
            {
                return heroSummonUnitConfig.guild_search_geometry_range;
            }
            return heroSummonUnitConfig.search_geometry_range;
        }

        public static int GetHeroIconId(int heroBaseId, int groupIndex)
        {
            // A nonzero skin index returns the skin's resource id as the icon; otherwise the hero
            // config's icon is used.
            BattleHeroAttr heroAttr = battleProxy.GetGroupIndexRoleAttrByBaseId(groupIndex, heroBaseId);
            if(heroAttr != null)
            {
                int skinIndex = heroAttr.baseData.skin;
                if (skinIndex != 0)
                {
                    return DT.HeroData.data_get_hero_skin[Define.ConfigKey(skinIndex, (int)Define.HeroSkinType.Res)].res_id;
                }
                return heroAttr.config.icon;
            }
            else
            {
                // When the group has no attribute record for this hero, the base hero table is
                // used instead, and a hero absent there gives 0. The error log appears only in
                // debug builds.
                if(DebugUtils.IS_DEBUG)
                {
                    //可能包含随机英雄
                    PrintUtils.LogErrorFormat("为啥拿不到自己的英雄heroAttr[heroBaseId:{0}][groupIndex:{1}]", heroBaseId, groupIndex);
                }
                if (!DT.HeroData.data_get_base.TryGetValue(heroBaseId, out HeroInfo heroInfoConfig))
                {
                    return 0;
                }
                return heroInfoConfig.icon;
            }
        }

        public static int GetHeroSpineId(int heroBaseId, int groupIndex, bool isMaxStep = false)
        {
            // Unlike GetHeroIconId there is no fallback: the group must hold an attribute record
            // for this hero. The skin's or config's normal or high resource id is returned
            // depending on isMaxStep.
            BattleHeroAttr heroAttr = battleProxy.GetGroupIndexRoleAttrByBaseId(groupIndex, heroBaseId);
            int skinIndex = heroAttr.baseData.skin;
            if (skinIndex != 0)
            {
                var skinConfig = DT.HeroData.data_get_hero_skin[Define.ConfigKey(skinIndex, (int)Define.HeroSkinType.Res)];
                if (!isMaxStep)
                {
                    return skinConfig.res_id;
                }
                else
                {
                    return skinConfig.high_res_id;
                }
            }
            else
            {
                if (!isMaxStep)
                {
                    return heroAttr.config.res;
                }
                else
                {
                    return heroAttr.config.high_res;
                }
            }
        }
        /// <summary>
        /// 显示获得能量提示
        /// </summary>
        /// <param name="fromEntity"></param>
        /// <param name="value"></param>
        public static void ShowGetSp(BattleBaseEntity fromEntity, int value)
        {
            // Spawns a fixed scene effect at the entity's render position in the entity's group.
            // The number is written into the effect's text mesh once the effect has loaded.
            int effectId = 910123;
            Vector3 renderPos = fromEntity.GetRenderPos();
            SceneEffect sceneEffect = new SceneEffect(fromEntity.entityData.groupIndex);
            sceneEffect.SetLoadedCallback((GameObject effect, object param) =>
            {
                // Non-negative values get a "+" prefix, including 0 ("+0"). Negatives get "-" with
                // their absolute value, so -5 becomes "-5".
                var text = value >= 0 ? ("+" + value) : ("-" + (-value));
                CustomUnityUtils.SetTextMesh(effect.transform, "texiao/TextMesh", text);
            }, null);
            sceneEffect.Play(renderPos, effectId, 0);
            // Handing the effect to EffectManager keeps it owned and managed after this method
            // returns.
            EffectManager.Instance.AddHostingEffect(sceneEffect);
        }

        /// <summary>
        /// 检查向量是否在内夹角
        /// </summary>
        /// <param name="vecT">判断值</param>
        /// <param name="vecA">夹角A</param>
        /// <param name="vecB">夹角B</param>
        /// <returns></returns>
        public static bool CheckVectorBetween(VInt2 vecT, VInt2 vecA, VInt2 vecB)
        {
            //错误数据检查
            if (vecT.magnitude == 0 || vecA.magnitude == 0 || vecB.magnitude == 0)
            {
                return false;
            }

            // Tests whether vecT lies in the wedge from vecA to vecB. Any zero-length input
            // returns false. The cross products show which way A turns to reach B and whether T
            // lies on the inner side of both edges. Vectors lying exactly on A or B count as
            // inside, and collinear A and B take the first branch.
            int crosAB = VInt2.Cross(vecA, vecB);
            int crosAT = VInt2.Cross(vecA, vecT);
            int crosTB = VInt2.Cross(vecT, vecB);

            // When A turns counter-clockwise to B (or is collinear), T must be on or left of A and
            // on or right of B.
            if (crosAB >= 0)
            {
                if (crosAT >= 0 && crosTB >= 0)
                {
                    // As well as the side test, the angles from T to each edge must not exceed the
                    // A–B angle, compared as integer cosines where a larger cosine means a smaller
                    // angle.
                    int cosValue = IntMath.Divide(VInt2.Dot(vecA, vecB), vecA.magnitude * vecB.magnitude);
                    
                    int cosValue2 = IntMath.Divide(VInt2.Dot(vecA, vecT), vecA.magnitude * vecT.magnitude);


                    int cosValue3 = IntMath.Divide(VInt2.Dot(vecT, vecB), vecT.magnitude * vecB.magnitude);
             
                    return cosValue2 >= cosValue && cosValue3 >= cosValue;
                }
            }
            else
            {
                // Mirror of the branch above for a clockwise A-to-B turn, so both cross-product
                // signs flip.
                if (crosAT <= 0 && crosTB <= 0)
                {
                    int cosValue = IntMath.Divide(VInt2.Dot(vecA, vecB), vecA.magnitude * vecB.magnitude);
                   
                    int cosValue2 = IntMath.Divide(VInt2.Dot(vecA, vecT), vecA.magnitude * vecT.magnitude);
                  
                    int cosValue3 = IntMath.Divide(VInt2.Dot(vecT, vecB), vecT.magnitude * vecB.magnitude);
                    
                    return cosValue2 >= cosValue && cosValue3 >= cosValue;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断那些事英雄职业相关的事件
        /// </summary>
        /// <param name="levelConfig"></param>
        /// <returns></returns>
        public static List<int> GetLevelCareerEventIds(LevelInfo levelConfig)
        {
            // A null level config yields an empty list.
            List<int> retList = new List<int>();
            if (levelConfig != null)
            {
                foreach (var eventId in levelConfig.event_list)
                {
                    // Every event id in the level must exist in the event table, because it is
                    // read with the indexer.
                    var config = DT.LevelEventData.data_event_data[eventId];
                    // Keeps only the two hero-placement event types whose "条件" parameter is "英雄职业"
                    // and whose "显示" parameter is anything other than "否"; a missing display
                    // parameter passes unless GetParamString returns "否" for it.
                    if (config.event_type == "放置英雄-添加Buff" || config.event_type == "放置英雄-修改属性")
                    {
                        if (ConfigUtils.GetParamString(config.param, "条件") == "英雄职业"
                            && ConfigUtils.GetParamString(config.param, "显示") != "否")
                        {
                            retList.Add(eventId);
                        }
                    }
                }
            }
            return retList;
        }
        /// <summary>
        /// 获取对应字段的音效ID
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int GetRoleSoundId(RoleSoundType type)
        {
            // Most types pick at random from their pool array, so repeated calls can return
            // different ids.
            int ret = 0;
            if (type == RoleSoundType.enterBattle)
            {
                ret = BaseUtils.RandomByArray(enterBattleSoundIds);
            }
            else if (type == RoleSoundType.manyRogue)
            {
                // manyRogue and thirtyPercentLife each have a single fixed id and do not draw a
                // random number.
                ret = 50010;
            }
            else if (type == RoleSoundType.bossCome)
            {
                ret = BaseUtils.RandomByArray(bossComeSoundIds);
            }
            else if (type == RoleSoundType.eliteCome)
            {
                ret = BaseUtils.RandomByArray(eliteComeSoundIds);
            }
            else if (type == RoleSoundType.thirtyPercentLife)
            {
                ret = 50020;
            }
            else if (type == RoleSoundType.tenPercentLige)
            {
                ret = BaseUtils.RandomByArray(tenPercentLifeSoundIds);
            }
            else if (type == RoleSoundType.maxGate)
            {
                ret = BaseUtils.RandomByArray(maxGateSoundIds);
            }
            else if (type == RoleSoundType.useCloakSkill)
            {
                ret = BaseUtils.RandomByArray(useCloakSkillSoundIds);
            }

            // A type that matches no branch, such as the default value 0, returns 0.
            return ret;
        }
    }
}

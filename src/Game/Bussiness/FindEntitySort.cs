/*
 * Orders or picks battle targets for one targeting step, according to a configured priority type.
 * EntitySort stores the find parameters in a static field and switches on targetPriorityType. It
 * then either sorts the caller's list in place with one of the comparers, or replaces the list
 * with a randomly drawn subset. Each comparer pairs an Action method that returns SortResult with
 * ReturnSortResult, which turns the answer into the value List.Sort needs. Comparers that read
 * curFindParam or the static VInt2 scratch vectors only work while EntitySort runs. The hero-level
 * comparers also need Initialize to have run first, so the proxy is set.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;

    //垫底 飞行 血量最低 血量最多 (一位) 离自己最近
    public class FindEntitySort
    {
        /// <summary>
        /// The class is never instantiated; every member is static, and all state lives in static
        /// fields.
        /// </summary>
        private FindEntitySort()
        {
        }

        /// <summary>
        /// EntitySort sets this for one sort and resets it to null afterwards. The distance and
        /// sign comparers and FetchRandomNotSign read it, so they must run inside EntitySort.
        /// </summary>
        private static FindEntityParam curFindParam;
        /// <summary>
        /// Filled by Initialize and read by the hero-level comparers through GetHeroAttr; it is
        /// null until Initialize runs.
        /// </summary>
        private static BattleChessProxy battleChessProxy;
        
        //当前关卡索敌Index
        private static Dictionary<int, int> curTargetIndexs = new Dictionary<int, int>();

        public static void Initialize()
        {
            // The null-coalescing assignment fetches the proxy from Facade only on the first call;
            // later calls keep the same instance.
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
        }

        /// <summary>
        /// The random modes may return a different list from the one passed in, so callers should
        /// use the return value. keep and spec_find_monster return the list untouched.
        /// </summary>
        public static List<BattleBaseEntity> EntitySort(FindEntityParam findParam, List<BattleBaseEntity> targets)
        {
            // Must be set before any comparer runs, because the comparers are static methods that
            // have no other way to receive the parameters.
            curFindParam = findParam;
            switch (findParam.targetPriorityType)
            {
                case BattleDefine.TargetPriorityType.keep: //无
                    break;
                case BattleDefine.TargetPriorityType.monster_atk_priority: //怪物攻击英雄
                    targets.Sort(SortMonsterAtkPriority);
                    break;
                case BattleDefine.TargetPriorityType.random: //随机
                    // FetchRandom hands targets back to FindEntityPool, so after this line only
                    // the returned pooled list is valid.
                    targets = FetchRandom(targets, findParam.targetNum);
                    break;
                case BattleDefine.TargetPriorityType.random_max_interval : //随机最大间隔
                    // targetNum only decides whether a pick happens; when it does, the result
                    // holds a random main target plus the one farthest from it.
                    targets = FetchMaxIntervalRandom(targets, findParam.targetNum);
                    break;
                case BattleDefine.TargetPriorityType.floor://地面单位
                    targets.Sort(SortToFloorUnit);
                    break;
                case BattleDefine.TargetPriorityType.fly: //飞行单位
                    targets.Sort(SortToFlyUnit);
                    break;
                case BattleDefine.TargetPriorityType.hp_pct_low: //血量百分比最低
                    targets.Sort(SortHpPctLow);
                    break;
                case BattleDefine.TargetPriorityType.hp_pct_height : //血量百分比最多
                    targets.Sort(SortHpPctHeight);
                    break;
                case BattleDefine.TargetPriorityType.hp_low: //血量最低
                    targets.Sort(SortHpLow);
                    break;
                case BattleDefine.TargetPriorityType.hp_height : //血量最多
                    targets.Sort(SortHpHeight);
                    break;
                case BattleDefine.TargetPriorityType.max_hp_low : //满血：低
                    targets.Sort(SortMaxHpLow);
                    break;
                case BattleDefine.TargetPriorityType.max_hp_height : //满血：高
                    targets.Sort(SortMaxHpHeight);
                    break;
                case BattleDefine.TargetPriorityType.last_enter: //最近进入
                    targets.Sort(SortLastEnter);
                    break;
                case BattleDefine.TargetPriorityType.self_lately_dis: //自身最近距离
                    targets.Sort(SortSelfLatelyDis);
                    break;
                case BattleDefine.TargetPriorityType.self_farthest_dis: //自身最远距离
                    targets.Sort(SortSelfFarthestDis);
                    break;
                case BattleDefine.TargetPriorityType.target_lately_dis: //目标最近距离
                    targets.Sort(SortTargetLatelyDis);
                    break;
                case BattleDefine.TargetPriorityType.target_farthest_dis: //目标最远距离
                    targets.Sort(SortTargetFarthestDis);
                    break;
                case BattleDefine.TargetPriorityType.max_hero_lv: //目标等级：高
                    // Without the shuffle, entities with equal step would end up in an order set
                    // by the incoming list and the sort algorithm.
                    BattleHelper.Shuffle(targets);
                    targets.Sort(SortMaxHeroLev);
                    break;
                case BattleDefine.TargetPriorityType.not_slow_down: //目标无减速效果
                    targets.Sort(SortNotSlowDown);
                    break;
                case BattleDefine.TargetPriorityType.not_sign: //目标无标签2，剧情中使用
                    targets.Sort(SortNotSign);
                    break;
                case BattleDefine.TargetPriorityType.spec_find_monster: //怪物特殊索敌策略
                    break;
                case BattleDefine.TargetPriorityType.random_not_sign: //找随机目标且打标签
                    // Draws entities out of targets itself, so the input list shrinks.
                    targets = FetchRandomNotSign(targets, findParam.targetNum);
                    break;
                case BattleDefine.TargetPriorityType.rampart_and_self_lately_dis: //守卫
                    targets.Sort(SortRampartSelfLatelyDis);
                    break;
                case BattleDefine.TargetPriorityType.not_poison: //目标无中毒效果
                    targets.Sort(SortNotPoison);
                    break;
            }

            // Cleared after the sort, so any comparer that reads it outside EntitySort
            // dereferences null instead of using stale parameters.
            curFindParam = null;
            return targets;
        }

        /// <summary>
        /// Randomly draws up to targetNum entities. It prefers those without the specSign buff and
        /// tops up with buffed ones only when too few unbuffed ones remain. Example: five targets,
        /// targetNum 2, one unbuffed. All five get drawn, and the result holds the unbuffed one,
        /// then the first buffed one drawn.
        /// </summary>
        private static List<BattleBaseEntity> FetchRandomNotSign(List<BattleBaseEntity> targets, int targetNum)
        {
            List<BattleBaseEntity> resultList = null;
            int size = targets.Count;
            // Needs at least two targets and more than targetNum of them. Otherwise the input list
            // is returned as is, unfiltered and in its original order.
            if (targetNum > 0 && size > 1 && size > targetNum)
            {
                // totalList is the caller's list, not a copy, so every draw removes that entity
                // from targets.
                var totalList = targets;
                var noSignList = new List<BattleBaseEntity>();
                resultList = new List<BattleBaseEntity>();
                // At most size draws are made, one per entity, so each entity can be examined once
                // before the loop ends.
                for (int i = 1; i <= size; i++)
                {
                    // The drawn value is used as a 1-based index, so the draw covers 1 through the
                    // current count.
                    var ranInt = BattleHelper.Random(1, totalList.Count);
                    var entity = totalList[ranInt - 1];
                    //等于指定标记纳入第二组
                    var haveSign = false;
                    // With specSign 0, no entity goes to the second group, and this becomes a
                    // plain random pick.
                    if (curFindParam.specSign != 0)
                    {
                        if (entity.GetBuffById(curFindParam.specSign) != null)
                        {
                            noSignList.Add(totalList[ranInt - 1]);
                            haveSign = true;
                        }
                    }

                    if (!haveSign)
                    {
                        resultList.Add(totalList[ranInt - 1]);
                    }

                    totalList.RemoveAt(ranInt - 1);

                    // Breaking here leaves the undrawn entities in targets.
                    if (resultList.Count >= targetNum)
                    {
                        break;
                    }
                }

                // Padding takes buffed entities in draw order and stops when noSignList runs out,
                // so the result can still be shorter than targetNum.
                if (resultList.Count < targetNum)
                {
                    int needCount = targetNum - resultList.Count;
                    for (int i = 1; i <= needCount && i <= noSignList.Count; i++)
                    {
                        resultList.Add(noSignList[i - 1]);
                    }
                }
            }
            else
            {
                resultList = targets;
            }

            return resultList;
        }

        /// <summary>
        /// The returned list comes from FindEntityPool, and the input list is released to the pool.
        /// The caller gives up targets and owns the result.
        /// </summary>
        public static List<BattleBaseEntity> FetchRandom(List<BattleBaseEntity> targets, int targetNum)
        {
            var tmpTargets = FindEntityPool.Get();
            int size = targets.Count;
            // If there are fewer than two targets, targetNum is 0 or less, or size equals
            // targetNum, every target is copied across in its original order instead.
            if (targetNum > 0 && size > 1 && size != targetNum)
            {
                var totalList = targets;
                for (int i = 0; i < targetNum; i++)
                {
                    // Indices here are 0-based and cover the whole remaining list; each drawn
                    // entity is removed, so none is picked twice.
                    var ranInt = BattleHelper.Random(0, totalList.Count - 1);
                    tmpTargets.Add(totalList[ranInt]);
                    totalList.RemoveAt(ranInt);
                    // targetNum may exceed size. For example, size 3 and targetNum 5 stops after
                    // three draws, with all three entities in random order.
                    if (totalList.Count == 0) break;
                }
            }
            else
            {
                //备份之前的targets
                foreach (var e in targets)
                {
                    tmpTargets.Add(e);
                }
            }

            //临时列表回收
            FindEntityPool.Release(targets);
            return tmpTargets;
        }

        /// <summary>
        /// Picks a random main target, then the remaining entity farthest from it on the x/z plane.
        /// When the first branch runs, the result holds exactly these two.
        /// </summary>
        private static List<BattleBaseEntity> FetchMaxIntervalRandom(List<BattleBaseEntity> targets, int targetNum)
        {
            List<BattleBaseEntity> resultList = null;
            int size = targets.Count;
            // Uses the same gate as FetchRandom. When it fails, the input list is returned
            // unchanged.
            if (targetNum > 0 && size > 1 && size != targetNum)
            {
                resultList = new List<BattleBaseEntity>();
                //主索敌目标索引
                var ranInt = BattleHelper.Random(0, targets.Count - 1);
                var mainEntity = targets[ranInt];
                resultList.Add(mainEntity);
                // The main entity leaves targets, so the scan below covers the other size-1
                // entities, using 1-based indices 1 through size-1.
                targets.RemoveAt(ranInt);

                var mPos = mainEntity.GetPos();
                // Only x and z go into the 2D vectors, so height does not affect the distance.
                vint1.Set(mPos.x, mPos.z);
                // Starts with the first remaining entity as the farthest candidate; size > 1
                // guarantees at least one remains.
                var maxIndex = 1;
                var maxPos = targets[maxIndex - 1].GetPos();
                vint2.Set(maxPos.x, maxPos.z);
                VInt2.Sub(vint1, vint2, vint3);
                var maxDisInt = vint3.magnitude;
                // Example: size 4 leaves three entities, and i takes the values 2 and 3, each
                // checked against the current candidate.
                for (int i = 2; i <= size - 1; i++)
                {
                    maxPos = targets[i - 1].GetPos();
                    vint2.Set(maxPos.x, maxPos.z);
                    VInt2.Sub(vint1, vint2, vint3);
                    // The strict comparison keeps the earlier entity when two distances are equal.
                    if (vint3.magnitude > maxDisInt)
                    {
                        maxIndex = i;
                        maxDisInt = vint3.magnitude;
                    }
                }

                resultList.Add(targets[maxIndex - 1]);
            }
            else
            {
                resultList = targets;
            }

            return resultList;
        }

        /// <summary>
        /// Draws like FetchRandom, but appends to the caller's aryResult, checks for an empty list
        /// before each draw, and releases nothing to the pool. targets still loses every drawn
        /// entity.
        /// </summary>
        [System.Obsolete("用FetchRandom")]
        public static void FetchDiffRandom(List<BattleBaseEntity> targets, int targetNum, List<BattleBaseEntity> aryResult)
        {
            int size = targets.Count;
            if (targetNum > 0 && size > 1 && size != targetNum)
            {
                var totalList = targets;
                for (int i = 0; i < targetNum; i++)
                {
                    if (totalList.Count == 0) break;
                    var ranInt = BattleHelper.Random(0, totalList.Count - 1);
                    aryResult.Add(totalList[ranInt]);
                    totalList.RemoveAt(ranInt);
                }
            }
            else
            {
                foreach (var e in targets)
                {
                    aryResult.Add(e);
                }
            }
        }


        #region 英雄和其他排序

        //飞行 血量百分比最低 血量百分比最多 血量最低 血量最多  离自己最近  离自己最远 垫底

        //垫底
        private static int SortToFloorUnit(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Non-flying entities go ahead of flying ones.
            return ReturnSortResult(SortToFloorUnitAction(a, b), a, b);
        }

        /// <summary>
        /// Here Equal marks the case where b should come first. Through ReturnSortResult it yields
        /// 1, exactly like False, so only True moves a ahead.
        /// </summary>
        private static SortResult SortToFloorUnitAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            if (!a.entityData.isFly && b.entityData.isFly)
                return SortResult.True;
            if (a.entityData.isFly && !b.entityData.isFly)
                return SortResult.Equal;
            return SortResult.False;
        }

        //飞行
        private static int SortToFlyUnit(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Flying entities go ahead of non-flying ones.
            return ReturnSortResult(SortToFlyUnitAction(a, b), a, b);
        }

        private static SortResult SortToFlyUnitAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            if (a.entityData.isFly && !b.entityData.isFly)
                return SortResult.True;
            if (!a.entityData.isFly && b.entityData.isFly)
                return SortResult.Equal;
            return SortResult.False;
        }

        //血量百分比最低
        private static int SortHpPctLow(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortHpPctLowAction(a, b), a, b);
        }

        private static SortResult SortHpPctLowAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // A lower value from GetEntityHpPct puts a ahead.
            var t1 = BattleHelper.GetEntityHpPct(a);
            var t2 = BattleHelper.GetEntityHpPct(b);
            if (t1 < t2)
                return SortResult.True;
            if (t1 > t2)
                return SortResult.Equal;
            return SortResult.False;
        }

        //血量百分比最多
        private static int SortHpPctHeight(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortHpPctHeightAction(a, b), a, b);
        }

        private static SortResult SortHpPctHeightAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // A higher value from GetEntityHpPct puts a ahead.
            var t1 = BattleHelper.GetEntityHpPct(a);
            var t2 = BattleHelper.GetEntityHpPct(b);
            if (t1 > t2)
                return SortResult.True;
            if (t1 < t2)
                return SortResult.Equal;
            return SortResult.False;
        }

        //血量最低
        private static int SortHpLow(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortHpLowAction(a, b), a, b);
        }

        private static SortResult SortHpLowAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Total hp is read as long, and the lower value goes first.
            long t1 = a.GetTotalAttr(BattleDefine.Attr.hp);
            long t2 = b.GetTotalAttr(BattleDefine.Attr.hp);
            if (t1 < t2)
                return SortResult.True;
            if (t1 > t2)
                return SortResult.Equal;
            return SortResult.False;
        }

        //血量最多
        private static int SortHpHeight(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortHpHeightAction(a, b), a, b);
        }

        private static SortResult SortHpHeightAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // The higher total hp goes first.
            var t1 = a.GetTotalAttr(BattleDefine.Attr.hp);
            var t2 = b.GetTotalAttr(BattleDefine.Attr.hp);
            if (t1 > t2)
                return SortResult.True;
            if (t1 < t2)
                return SortResult.Equal;
            return SortResult.False;
        }

        //满血:低
        private static int SortMaxHpLow(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortMaxHpLowAction(a, b), a, b);
        }

        private static SortResult SortMaxHpLowAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Compares the max_hp attribute through GetAttr, not GetTotalAttr; the lower value
            // goes first.
            var aMaxHp = a.GetAttr(BattleDefine.Attr.max_hp);
            var bMaxHp = b.GetAttr(BattleDefine.Attr.max_hp);
            if (aMaxHp < bMaxHp)
                return SortResult.True;
            if (aMaxHp > bMaxHp)
                return SortResult.Equal;
            return SortResult.False;
        }

        //满血:高
        private static int SortMaxHpHeight(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortMaxHpHeightAction(a, b), a, b);
        }

        /// <summary>
        /// Public so the same rule can be applied to one pair outside a list sort; the higher
        /// max_hp wins.
        /// </summary>
        public static SortResult SortMaxHpHeightAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            var aMaxHp = a.GetAttr(BattleDefine.Attr.max_hp);
            var bMaxHp = b.GetAttr(BattleDefine.Attr.max_hp);
            if (aMaxHp > bMaxHp)
                return SortResult.True;
            if (aMaxHp < bMaxHp)
                return SortResult.Equal;
            return SortResult.False;
        }

        //最近出生
        private static int SortLastEnter(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortLastEnterAction(a, b), a, b);
        }

        private static SortResult SortLastEnterAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // The larger entityData.id goes first.
            if (a.entityData.id > b.entityData.id)
                return SortResult.True;
            if (a.entityData.id < b.entityData.id)
                return SortResult.Equal;
            return SortResult.False;
        }

        private static int SortSelfLatelyDis(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortSelfLatelyDisAction(a, b), a, b);
        }

        /// <summary>
        /// The entity nearer the reference entity on the x/z plane goes first.
        /// </summary>
        private static SortResult SortSelfLatelyDisAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            VInt3 commonPos;
            // The reference is the attacking entity when isAtkEntity is set; otherwise it is the
            // common entity.
            if (curFindParam.isAtkEntity)
            {
                commonPos = curFindParam.GetAtkEntity().GetPos();
            }
            else
            {
                commonPos = curFindParam.GetCommonEntity().GetPos();
            }

            // vint28 through vint32 are shared scratch vectors, overwritten on every comparison.
            vint28.Set(commonPos.x, commonPos.z);
            var aPos = a.GetPos();
            var bPos = b.GetPos();
            vint29.Set(aPos.x, aPos.z);
            vint30.Set(bPos.x, bPos.z);
            VInt2.Sub(vint28, vint29, vint31);
            VInt2.Sub(vint28, vint30, vint32);

            // A negative result means a's offset from the reference is shorter, so a is nearer.
            var containInt = vint31.CompareMagnitude(vint32);
            if (containInt < 0)
                return SortResult.True;
            if (containInt > 0)
                return SortResult.Equal;

            return SortResult.False;
        }

        private static int SortRampartSelfLatelyDis(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortRampartSelfLatelyDisAction(a, b), a, b);
        }

        /// <summary>
        /// Always measures from the common entity. Before distance is considered, an entity with
        /// remainGridIndex 1 is pulled ahead of one with a larger index.
        /// </summary>
        private static SortResult SortRampartSelfLatelyDisAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            VInt3 commonPos = curFindParam.GetCommonEntity().GetPos();
            
            vint28.Set(commonPos.x, commonPos.z);
            var aPos = a.GetPos();
            var bPos = b.GetPos();
            vint29.Set(aPos.x, aPos.z);
            vint30.Set(bPos.x, bPos.z);
            VInt2.Sub(vint28, vint29, vint31);
            VInt2.Sub(vint28, vint30, vint32);

            //出生的时候，守卫最近！
            if(a.remainGridIndex < b.remainGridIndex && a.remainGridIndex == 1){
                return SortResult.True;
            }
            
            // In the mirrored case, False gives 1 and puts b ahead. For example, a at index 3 and
            // b at index 1 places b first whatever their distances.
            if(a.remainGridIndex > b.remainGridIndex && b.remainGridIndex == 1){
                return SortResult.False;
            }

            // Otherwise, the nearer entity wins, using the offsets computed above the grid checks.
            var containInt = vint31.CompareMagnitude(vint32);
            if (containInt < 0)
                return SortResult.True;
            if (containInt > 0)
                return SortResult.Equal;

            return SortResult.False;
        }

        private static int SortSelfFarthestDis(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortSelfFarthestDisAction(a, b), a, b);
        }

        private static SortResult SortSelfFarthestDisAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Always measures from the common entity, whatever isAtkEntity says.
            var commonPos = curFindParam.GetCommonEntity().GetPos();
            vint28.Set(commonPos.x, commonPos.z);
            var aPos = a.GetPos();
            var bPos = b.GetPos();
            vint29.Set(aPos.x, aPos.z);
            vint30.Set(bPos.x, bPos.z);
            VInt2.Sub(vint28, vint29, vint31);
            VInt2.Sub(vint28, vint30, vint32);

            var containInt = vint31.CompareMagnitude(vint32);
            // A positive result means a is farther, and here the farther entity goes first.
            if (containInt > 0)
                return SortResult.True;
            if (containInt < 0)
                return SortResult.Equal;

            return SortResult.False;
        }

        private static int SortTargetLatelyDis(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortTargetLatelyDisAction(a, b), a, b);
        }

        private static SortResult SortTargetLatelyDisAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Compares only remainGridIndex and reads no positions; the smaller index goes first,
            // e.g. 1 before 4.
            if (a.remainGridIndex < b.remainGridIndex)
                return SortResult.True;
            if (a.remainGridIndex > b.remainGridIndex)
                return SortResult.Equal;
            return SortResult.False;
        }

        private static int SortTargetFarthestDis(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortTargetFarthestDisAction(a, b), a, b);
        }

        private static SortResult SortTargetFarthestDisAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // The larger remainGridIndex goes first.
            if (a.remainGridIndex > b.remainGridIndex)
                return SortResult.True;
            if (a.remainGridIndex < b.remainGridIndex)
                return SortResult.Equal;
            return SortResult.False;
        }

        //英雄等级:高   BattleHelper.Shuffle(targets) 用来先打乱优先级，
        public static int SortMaxHeroLev(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortMaxHeroLevAction(a, b), a, b);
        }

        public static SortResult SortMaxHeroLevAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Needs Initialize to have set battleChessProxy; entities are compared by the step
            // from GetHeroAttr.
            var ab = battleChessProxy.GetHeroAttr(a.entityData.id);
            var bb = battleChessProxy.GetHeroAttr(b.entityData.id);
            var aLev = ab.step;
            var bLev = bb.step;
            // The higher step wins. The lower step returns False and a tie returns Equal, and both
            // become 1 through ReturnSortResult.
            if (aLev > bLev) return SortResult.True;
            if (aLev < bLev) return SortResult.False;
            return SortResult.Equal;
        }

        /// <summary>
        /// SortOneMaxHeroLev and SortOneMinHeroLev return SortResult directly, for callers that
        /// judge one pair instead of sorting a list.
        /// </summary>
        public static SortResult SortOneMaxHeroLev(BattleBaseEntity a, BattleBaseEntity b)
        {
            return SortMaxHeroLevAction(a, b);
        }

        public static SortResult SortOneMinHeroLev(BattleBaseEntity a, BattleBaseEntity b)
        {
            return SortMinHeroLevAction(a, b);
        }

        //英雄等级:低
        private static SortResult SortMinHeroLevAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            var ab = battleChessProxy.GetHeroAttr(a.entityData.id);
            var bb = battleChessProxy.GetHeroAttr(b.entityData.id);
            var aLev = ab.step;
            var bLev = bb.step;
            // The lower step wins here.
            if (aLev < bLev) return SortResult.True;
            if (aLev > bLev) return SortResult.Equal;
            return SortResult.False;
        }

        //目标无   类型3减速BUFF
        private static int SortNotSlowDown(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortNotSlowDownAction(a, b), a, b);
        }

        private static SortResult SortNotSlowDownAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Entities without a slowDown sign buff go ahead of those with one.
            var aExist = a.ExistSignBuff(BuffDefine.SpecType.slowDown);
            var bExist = b.ExistSignBuff(BuffDefine.SpecType.slowDown);

            if (!aExist && bExist)
                return SortResult.True;
            if (aExist && !bExist)
                return SortResult.Equal;

            return SortResult.False;
        }

        //目标无   类型4中毒BUFF
        private static int SortNotPoison(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortNotPoisonAction(a, b), a, b);
        }

        private static SortResult SortNotPoisonAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Entities without a poison sign buff go ahead of those with one.
            var aExist = a.ExistSignBuff(BuffDefine.SpecType.poison);
            var bExist = b.ExistSignBuff(BuffDefine.SpecType.poison);

            if (!aExist && bExist)
                return SortResult.True;
            if (aExist && !bExist)
                return SortResult.Equal;

            return SortResult.False;
        }

        //目标无标记
        private static int SortNotSign(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Ordering depends on curFindParam.specSign, so this comparer only works during
            // EntitySort.
            return ReturnSortResult(SortNotSignAction(a, b), a, b);
        }

        #endregion

        #region 怪物 飞地 威胁优先

        private static int SortMonsterAtkPriority(BattleBaseEntity a, BattleBaseEntity b)
        {
            return ReturnSortResult(SortMonsterAtkPriorityAction(a, b), a, b);
        }

        private static SortResult SortMonsterAtkPriorityAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            // A hero summon comes before a unit that isn't one.
            var aState = a.entityData.isHeroSummon;
            var bState = b.entityData.isHeroSummon;
            if (aState && !bState)
            {
                return SortResult.True;
            }

            // Any other pair, including two hero summons, gives False.
            return SortResult.False;
        }

        #endregion

        #region 剧情使用方法

        private static SortResult SortNotSignAction(BattleBaseEntity a, BattleBaseEntity b)
        {
            if (curFindParam.specSign != 0)
            {
                // ga and gb say whether each entity carries the buff whose id is specSign; the
                // entity without it goes first.
                var ga = a.GetBuffById(curFindParam.specSign) != null;
                var gb = b.GetBuffById(curFindParam.specSign) != null;

                if (!ga && gb)
                    return SortResult.True;
                if (ga && !gb)
                    return SortResult.Equal;
                else
                    return SortResult.False;
            }

            // With no specSign configured, the error is logged on every comparison, and Equal
            // makes each comparison return 1.
            PrintUtils.LogError("未标记索敌配置有问题");
            return SortResult.Equal;
        }

        /// <summary>
        /// Only True gives -1 (a before b); False and Equal both give 1. No pair is ever reported
        /// as equal to List.Sort.
        /// </summary>
        public static int ReturnSortResult(SortResult flag, BattleBaseEntity a, BattleBaseEntity b)
        {
            if (flag == SortResult.True)
                return -1;
            return 1;
        }

        #endregion

        #region 特殊怪物是否铺场

        private static int SortIndex(BattleBaseEntity a, BattleBaseEntity b)
        {
            // Ids missing from curTargetIndexs read as 0. This comparer returns CompareTo
            // directly, so unlike the others it can report a tie.
            curTargetIndexs.TryGetValue(a.entityData.id, out var curIndex);
            curTargetIndexs.TryGetValue(b.entityData.id, out var nextIndex);
            return curIndex.CompareTo(nextIndex);
        }

        private static SortResult SortTargetLatelyDisFast(BattleBaseEntity x1, BattleBaseEntity x2)
        {
            // The key scales remainGridIndex by 1000000 and adds the id, so the grid index decides
            // unless ids reach 1000000. Example: grid 2 with id 5 gives 2000005, and grid 1 with
            // id 999 gives 1000999.
            var leftInt = x1.remainGridIndex * 1000000 + x1.entityData.id;
            var rightInt = x2.remainGridIndex * 1000000 + x2.entityData.id;
            // Returns Equal when x1's key is less than or equal to x2's. Only a strictly larger
            // key gives True, so in the example above the first entity wins.
            if (leftInt <= rightInt)
                return SortResult.Equal;
            return SortResult.True;
        }

        #endregion
        
        /// <summary>
        /// Scratch vectors for FetchMaxIntervalRandom: the main position, the candidate position
        /// and their difference.
        /// </summary>
        private static VInt2 vint1 = new VInt2(0, 0);
        private static VInt2 vint2 = new VInt2(0, 0);
        private static VInt2 vint3 = new VInt2(0, 0);
        
        /// <summary>
        /// Scratch vectors for the distance comparers: the reference point, a, b and the two
        /// offsets. They are reused on every call, so their values only hold within one comparison.
        /// </summary>
        private static VInt2 vint28 = new VInt2(0, 0);
        private static VInt2 vint29 = new VInt2(0, 0);
        private static VInt2 vint30 = new VInt2(0, 0);
        private static VInt2 vint31 = new VInt2(0, 0);
        private static VInt2 vint32 = new VInt2(0, 0);
    }
}

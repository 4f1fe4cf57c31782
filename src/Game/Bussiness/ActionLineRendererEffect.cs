/*
 * Behaviour-tree action that draws straight line effects starting at the bound entity. With
 * isFollowTarget it makes one line whose end is redrawn every update to follow the follow entity
 * or target. Otherwise it makes a fan of bulletNum lines, 15 degrees apart, whose ends are fixed
 * once in PlayEffect from the skill's damage range. OnStart resolves the effect id, the duration,
 * the bound entity and the target position, then calls PlayEffect. Each SimpleEffect's load
 * callback calls UpdateLineRendererEffect, which works out both ends, can clip the line at an
 * obstacle square and writes two points into each LineRenderer found under the effect. OnUpdate
 * counts time and returns success when the duration ends, when effectBreak is set, or when no
 * target exists.
 */
namespace Game.Bussiness
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    // 创建 LineRenderer 直线特效
    public class ActionLineRendererEffect : BNodeAction
    {
        // 是否移除
        private bool isRemove = false;

        // 计时
        private int timeCount = 0;

        // 直线特效模型
        private SimpleEffect lineRendererEffect = null;

        // 特效名称
        private string effectPath = null;

        // 是否会被阻挡
        private bool isBeBlocked = false;

        // 是否跟随目标模型
        private bool isFollowTarget = false;

        // 单位的目标
        private BattleBaseEntity targetEntity = null;

        // 特效长度
        private int length = 0;

        // 目标坐标
        private VInt3 targetPos = null;

        // lineRender对象
        private List<UnityEngine.LineRenderer> lineRendererList= null;

        /// <summary>
        /// One SimpleEffect per line: a single entry when following the target, otherwise one per
        /// bullet; UpdateLineRendererEffect looks each one up by its list index.
        /// </summary>
        private List<SimpleEffect> lineRendererEffects = new List<SimpleEffect>();

        /// <summary>
        /// Fixed end points for the fan of lines, filled only when not following the target and
        /// indexed the same way as lineRendererEffects.
        /// </summary>
        private List<LineRendererEffectPos> lineRendererEffectPosList = new List<LineRendererEffectPos>();

        // 计算朝向所需的技能对象
        private GeometryEntitySkill skill = null;

        // 特效能否打断
        private bool effectBreak = false;

        // 特效Id
        private int effectId = 0;

        // 是否跟随攻击单位
        private bool isFollowAtkEntity = false;

        // 持续时间
        private int lastingTime = 0;

        // 绑定单位
        private BattleBaseEntity bindEntity = null;

        // 跟随单位
        private BattleBaseAtkEntity followEntity = null;

        protected override void __delete()
        {
            // Deleting the node goes through OnReset, so created effects and cached renderer lists
            // are released the same way.
            OnReset();
        }

        public override void OnAwake()
        {
            base.OnAwake();
            // Read once on awake; effectBreak then also decides in OnReset whether the created
            // effects are deleted.
            effectBreak = GetBool("effectBreak");
        }

        // 重置数据
        public override void OnReset()
        {
            // Effects are deleted here only when effectBreak is false; in either case all lists
            // are emptied so the next OnStart starts again at index 0.
            if (!effectBreak)
            {
                foreach (var info in lineRendererEffects)
                {
                    info.DeleteMe();
                }
            }
            lineRendererEffects.Clear();
            lineRendererEffectPosList.Clear();
            dicIndexLineRendererList.Clear();
        }

        protected override void OnStart()
        {
            isRemove = false;
            timeCount = 0;
            // Cleared again on start because renderer lists are cached per index and indices
            // restart at 0 on each play.
            dicIndexLineRendererList.Clear();
            BTreeInput input = GetInput();
            skill = input.skill;
            effectId = GetInt("effectId");
            // A non-zero skill parameter replaces the node's own effectId.
            int lineRendererEffectId = skill.GetSkillParamsInt("lineRendererEffectId");
            if (lineRendererEffectId != 0)
            {
                effectId = lineRendererEffectId;
            }
            effectPath = UtilsPath.GetSkillEffect(effectId);
            isBeBlocked = GetBool("isBeBlocked");
            isFollowTarget = GetBool("isFollowTarget");
            // The type string in the skill's extra_param selects attack-follow mode, in which the
            // line ends at the skill's follow entity instead of a target.
            isFollowAtkEntity = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击跟随";
            lastingTime = GetInt("effectLength");
            // With isChangeByParam the skill's lastingTime parameter is added to the node's
            // duration, e.g. 1000 + 500 gives 1500 ms.
            if (GetBool("isChangeByParam"))
            {
                int addLastingTime = skill.GetSkillParamsInt("lastingTime");
                if (addLastingTime != 0)
                {
                    lastingTime += addLastingTime;
                }
            }
            // bindEntity supplies the start position and group index used by PlayEffect and
            // UpdateLineRendererEffect.
            bindEntity = battleEntityProxy.GetEntity(input.relEntityId);
            if (isFollowAtkEntity)
            {
                // In attack-follow mode targetPos starts at the bound entity's own position; the
                // end point is later taken from followEntity.
                targetPos = bindEntity.GetPos();
                followEntity = skill.GetFollowEntity();
            }
            else
            {
                var targets = GetCacheData<List<int>>("targets") ?? new List<int>();
                // Only the first cached target is used; a missing cache counts as no targets.
                targetEntity = targets.Count > 0 ? battleEntityProxy.GetEntity(targets[0]) : null;
                if (targetEntity != null)
                {
                    VInt3 pos = targetEntity.GetPos();
                    // The target position is taken into a new VInt3 from its components at start
                    // time, and the fan directions are built from it.
                    targetPos = VInt3.Pop(pos.x, pos.y, pos.z);
                }
                else
                {
                    // Without a target nothing is played, and isRemove makes the next OnUpdate
                    // return success.
                    isRemove = true;
                    return;
                }
            }
            PlayEffect();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            if (isRemove)
            {
                // followEntity is dropped before finishing so the node holds no entity reference
                // afterwards.
                followEntity = null;
                return BNodeState.success;
            }

            bool shouldContinue = false;

            timeCount += delta;

            // The node keeps running while elapsed time is below lastingTime and effectBreak is
            // false.
            shouldContinue = timeCount < lastingTime && !effectBreak;

            if (isFollowTarget)
            {
                // Following lines are redrawn every tick so their ends track the moving target or
                // follow entity.
                for (int i = 0; i < lineRendererEffects.Count; i++)
                {
                    UpdateLineRendererEffect(i);
                }

                // In attack-follow mode effectBreak is ignored here and only the duration decides.
                if (isFollowAtkEntity)
                {
                    shouldContinue = timeCount < lastingTime;
                }
            }

            if (!shouldContinue)
            {
                return BNodeState.success;
            }
            else
            {
                return BNodeState.running;
            }
        }

        // 播放特效
        void PlayEffect()
        {
            BTreeInput input = GetInput();

            int groupIndex = bindEntity.entityData.groupIndex;

            Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);

            int playSpeed = input.playSpeed == 0 ? 1000 : input.playSpeed;
            int delayShowTime = GetInt("delayShowTime");
            // playSpeed 0 is treated as 1000; with delayShowTime 300 and playSpeed 2000 the blend
            // time is 300 * 1000 / 2000 = 150 ms, later scaled to seconds.
            int blendTime = delayShowTime == 0 ? 0 : IntMath.Divide((delayShowTime * 1000), playSpeed);
            if (isFollowTarget)
            {
                bool isTop = GetBool("isTop");

                // isTop puts the effect on customLayer5, otherwise customLayer3.
                int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;

                string path = UtilsPath.GetSkillEffect(effectId);

                SimpleEffect simpleEffect = new SimpleEffect(groupIndex);
                // Added before Play so that index 0 exists when the load callback calls
                // UpdateLineRendererEffect(0).
                lineRendererEffects.Add(simpleEffect);
                simpleEffect.SetEffectPath(path, effectId);
                simpleEffect.SetLayer(layer, false);
                simpleEffect.SetIsTop(isTop);
                simpleEffect.SetIsBottom(GetBool("isBottom"));
                simpleEffect.SetTime(lastingTime * 0.001f, blendTime * 0.001f);
                // The effect sits at the origin of the effect node; the line's placement comes
                // from the positions written to its line renderers.
                simpleEffect.SetPos(0, 0, 0);
                simpleEffect.SetNotOverturn(true);
                simpleEffect.BindParent(effectNode);
                // Renderers can only be found after the asset loads, so the first layout happens
                // in this callback and later ones in OnUpdate.
                simpleEffect.SetEffectLoadCallback((obj) =>
                {
                    UpdateLineRendererEffect(0);
                });

                simpleEffect.Play();

                EffectManager.Instance.AddHostingEffect(simpleEffect);
            }
            else
            {
                VInt3 startPos = bindEntity.GetPos();
                GeometryEntitySkill skill = GetInput().skill;
                Game.BussinessData.RangeInfo range = skill.GetDmgRange();
                // Line length follows the damage range: obb height or sector radius plus
                // showOffset; for any other range type it stays 0.
                int lenth = 0;
                if (range.type == Game.BussinessData.RangeDefine.RangeType.obb)
                {
                    lenth = range.height + range.showOffset;
                }
                else if (range.type == Game.BussinessData.RangeDefine.RangeType.sector)
                {
                    lenth = range.radius + range.showOffset;
                }
                int bulletNum = skill.GetBulletNum();

                // Lines are spread 15 degrees apart around the start-to-target direction.
                int spaceAngle = 15;
                for (int i = 0; i < bulletNum; ++i)
                {
                    int angle = 0;
                    if (bulletNum % 2 != 0)
                    {
                        // For odd counts num = floor(n/2), e.g. 3 lines give num 1 and angles -15,
                        // 0, 15.
                        int num = bulletNum / 2;
                        angle = (i - num) * spaceAngle;
                    }
                    else
                    {
                        // For even counts num = bulletNum / 2, because the + 0.5f is truncated
                        // away, so 2 lines get -15 and 0 and 4 lines get -30, -15, 0 and 15.
                        int num = (int)(bulletNum / 2 + 0.5f);
                        angle = (i - num) * spaceAngle;
                    }

                    // 矢量旋转后的目标点
                    VInt2 rotateVec2 = VInt2.Pop(targetPos.x - startPos.x, targetPos.z - startPos.z);
                    // Rotates the horizontal start-to-target vector by angle, writing the result
                    // back into rotateVec2.
                    IntMath.VecRotationMatrix(rotateVec2, angle, rotateVec2);
                    
                    VInt3 vec3 = VInt3.Pop(rotateVec2.x, 0, rotateVec2.y);
                    // Scaled to the range length so each line ends at that length from the start,
                    // however far away the target is.
                    vec3.NormalizeTo(lenth);

                    // The end point keeps the start height; only x and z are offset.
                    VInt3 lastPos = VInt3.Pop(startPos.x + vec3.x, startPos.y, startPos.z + vec3.z);

                    // Added in loop order so entry i matches lineRendererEffects[i].
                    lineRendererEffectPosList.Add(new LineRendererEffectPos()
                    {
                        targetPos = lastPos
                    });

                    int layer = KvData.Layer.customLayer5;

                    string path = UtilsPath.GetSkillEffect(effectId);

                    SimpleEffect simpleEffect = new SimpleEffect(groupIndex);
                    lineRendererEffects.Add(simpleEffect);
                    simpleEffect.SetEffectPath(path, effectId);
                    simpleEffect.SetLayer(layer, false);
                    simpleEffect.SetTime(lastingTime * 0.001f, blendTime * 0.001f);
                    simpleEffect.SetPos(0, 0, 0);
                    simpleEffect.SetNotOverturn(true);
                    simpleEffect.BindParent(effectNode);
                    // A per-iteration copy of i, so each load callback updates its own line rather
                    // than seeing the loop variable's final value.
                    var temp = i;
                    simpleEffect.SetEffectLoadCallback((obj) =>
                    {
                        UpdateLineRendererEffect(temp);
                    });

                    simpleEffect.Play();

                    EffectManager.Instance.AddHostingEffect(simpleEffect);
                    // The pooled vector is pushed back after use and the local is nulled so it is
                    // not touched again.
                    VInt2.Push(rotateVec2);
                    rotateVec2 = null;
                }
            }
        }

        // LineRenderer特效组
        Dictionary<int, List<UnityEngine.LineRenderer>> dicIndexLineRendererList = new Dictionary<int, List<UnityEngine.LineRenderer>>();

        // 更新LindeRenderer的位置
        // index 特效下标
        void UpdateLineRendererEffect(int index)
        {
            SimpleEffect lineRendererEffect = null;
            // An index past the end of the list, or an effect whose asset is not loaded yet, skips
            // this update.
            if (lineRendererEffects.Count>index)
            {
                lineRendererEffect = lineRendererEffects[index];
            }
            if (lineRendererEffect == null || lineRendererEffect.effect == null)
            {
                return;
            }
            VInt3 beginPos = bindEntity.GetPos();

            // A begin position set on the skill overrides the bound entity's position; the
            // optional startOffsetPos is added afterwards.
            VInt3 _beginPos = skill.GetBeginPos();
            if (_beginPos != null)
            {
                beginPos = _beginPos;
            }

            if (ExistsParam("startOffsetPos"))
            {
                VInt3 offsetPos = GetVInt3("startOffsetPos");
                beginPos += VInt3.Pop(offsetPos.x, offsetPos.y, offsetPos.z);
            }

            VInt3 endPos = null;
            // followEntity takes priority over targetEntity; with neither, isRemove ends the node
            // on the next OnUpdate.
            if (isFollowTarget)
            {
                if (followEntity != null)
                {
                    endPos = followEntity.GetPos();
                }
                else if (targetEntity != null)
                {
                    endPos = targetEntity.GetPos();
                }
                else
                {
                    isRemove = true;
                    return;
                }
            }
            else
            {
                // Fan lines use the end point fixed in PlayEffect.
                endPos = lineRendererEffectPosList[index].targetPos;
            }

            if (isBeBlocked)
            {
                // 检查自己和目标的连线途中是否经过障碍物
                VInt2 pos = VInt2.Pop(beginPos.x, beginPos.z);
                VInt2 tPos = VInt2.Pop(endPos.x, endPos.z);
                VInt2 recPos = VInt2.Pop(0, 0);
                // Each obstacle is a 1600-unit square (50 * 32) shifted by -800 on both axes, so
                // it is centred on the grid position.
                int recWidth = 50 * 32;
                int offset = -recWidth / 2;
                bool intersects = false;
                // 交叉点初始化，会修改返回的值
                VInt2 intersection = VInt2.Pop();
                if (!intersects)
                {
                    // Each origin grid is moved one grid up for groupIndex 1 and down otherwise;
                    // the first square the segment crosses stops the search.
                    foreach (int originGrid in battleLevelProxy.originGrids)
                    {
                        int reGrid = 0;
                        if (bindEntity.entityData.groupIndex == 1)
                        {
                            reGrid = battleLevelProxy.GetGridByDir(originGrid, BattleDefine.Dir.up);
                        }
                        else
                        {
                            reGrid = battleLevelProxy.GetGridByDir(originGrid, BattleDefine.Dir.down);
                        }
                        TinyPos gridPos = battleLevelProxy.GetGridPos(reGrid);
                        int x = gridPos.x;
                        int z = gridPos.z;
                        recPos.x = x + offset;
                        recPos.y = z + offset;
                        // recPos.y carries the z coordinate because VInt2 holds the horizontal
                        // plane here.
                        intersects = IntMath.LineIntersectsRectPoint(pos, tPos, recPos, recWidth, recWidth, out intersection);
                        if (intersects)
                        {
                            break;
                        }
                    }
                }
                if (intersects)
                {
                    // The line is shortened to the intersection point, kept at the start height.
                    endPos = VInt3.Pop(intersection.x, beginPos.y, intersection.y);
                }
            }

            // LineRenderers are collected once per index from the children of the effect's texiao
            // node and reused on later updates.
            if (!dicIndexLineRendererList.TryGetValue(index, out List<UnityEngine.LineRenderer> lineRendererList))
            {
                lineRendererList = new List<UnityEngine.LineRenderer>();
                dicIndexLineRendererList[index] = lineRendererList;

                Transform transform = lineRendererEffect.effect.transform.Find("texiao");
                AssertExUtils.IsNotNull(transform, "LineRenderer特效[{0}]没有找到 texiao 结点", lineRendererEffect.effect.gameObject.name);

                int childrenCount = transform.childCount;
                // Children without a LineRenderer are skipped.
                for (int i = 0; i <= childrenCount - 1; ++i)
                {
                    UnityEngine.LineRenderer lineRend = CustomUnityUtils.GetLineRendererTransform(transform.GetChild(i));
                    if (lineRend != null)
                    {
                        lineRendererList.Add(lineRend);
                    }
                }
            }

            foreach (LineRenderer lineRenderer in lineRendererList)
            {
                Vector3[] vec3List = new Vector3[2];
                // Integer positions are scaled by 0.001 and lifted by 5; both ends use the start's
                // height, so the line is level.
                vec3List[0] = new Vector3(beginPos.x * 0.001f, beginPos.y * 0.001f + 5, beginPos.z * 0.001f);
                vec3List[1] = new Vector3(endPos.x * 0.001f, beginPos.y * 0.001f + 5, endPos.z * 0.001f);
                lineRenderer.positionCount = 2;
                lineRenderer.SetPositions(vec3List);
            }
        }

        /// <summary>
        /// Toggles every created line effect; nothing is rebuilt.
        /// </summary>
        public void SetActive(bool active)
        {
            foreach (var _effect in lineRendererEffects)
            {
                _effect.SetActive(active);
            }
        }

        /// <summary>
        /// Holds one precomputed end point per fan line.
        /// </summary>
        private class LineRendererEffectPos
        {
            public VInt3 targetPos;
        }
    }
}

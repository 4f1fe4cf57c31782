/*
 * Animates an effect marker along a battle route. The constructor clones one of two route effects,
 * chosen by whether IsMe matches the group. Init loads the route's points and grids and places the
 * marker at point 1, heading for point 2, so Init must run before Update. Update moves the marker
 * at moveSpeed toward each next point and jumps ahead at transmit grids. After the last point it
 * counts down a delay, sets isRemove and may queue the route again through the level proxy.
 * __delete destroys the cloned effects.
 */
using System;
using System.Collections.Generic;
using static Game.BussinessData.DT;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// srcX and srcZ keep the route coordinates. x and z are what ToVec3 draws and may be shifted
    /// by ModifyOffset. All four are in thousandths of a world unit.
    /// </summary>
    class RouteShowPoint
    {
        public int srcX;
        public int srcZ;
        public int x;
        public int z;
        public BattleDefine.Dir dir;
    }

    /// <summary>
    /// waitTime is compared with timeCount, which adds up Update's delta, so it delays movement in
    /// the same units. moveIndex is the index of the point being approached.
    /// </summary>
    class RouteMoveObject
    {
        public Transform transform;
        public int waitTime;
        public float timeCount;
        public int moveIndex;
        public Vector3 targetPos;
        public Vector3 curPos;
    }
    
    public class RouteShow : BaseClass
    {
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleLevelProxy battleLevelProxy;

        private int realTime = 0;
        private int nextShowTime = 0;
        private int showIndex = 0;
        private int pointCount = 0;
        private string effectKey;
        private string effectName;
        private GameObject gameObject;
        private List<GameObject> effects = new List<GameObject>();
        private int moveSpeed;
        private float posY;
        private bool scaleTime = true;
        
        /// <summary>
        /// Update sets this once the route has finished and its delay has run out; after that,
        /// Update returns at once. An owner can poll it.
        /// </summary>
        public bool isRemove;

        
        private List<RouteShowPoint> pointList = new List<RouteShowPoint>();
        private List<RouteMoveObject> moveObjects = new List<RouteMoveObject>();
        private int routeIndex;
        private int gateId;
        private GateElement gate;
        private int round;
        /// <summary>
        /// Grid ids of the route, read by point index: Get(0) gives beginGrid, and Get(moveIndex)
        /// gives the grid checked for transmission.
        /// </summary>
        private PrimitiveFifoMap<int, int> pointGridList;
        private List<List<int>> lineStepGrid;
        private bool isAddShow;
        private float waitDestoyTime;

        public int beginGrid = 0;

        public RouteShow(int groupIndex)
        {
            OnLuaReload();
            effectKey = "route_effect" + groupIndex;
            GameObject routeEffect = null;
            if (battlePvpProxy.IsMe(groupIndex))
            {
                effectName = "routeEffect1";
                routeEffect = BattleDefine.routeEffect1;
            }
            else
            {
                effectName = "routeEffect2";
                routeEffect = BattleDefine.routeEffect2;
            }
            // The clone is moved to customLayer1 and parented to the battle root. It is the only
            // move object, and its zero wait lets it start moving at once.
            gameObject =  AssetMgrProxy.Instance.CloneGameObject(routeEffect, false);
            BaseUtils.ChangeLayers(gameObject, KvData.Layer.customLayer1);
            // moveSpeed is the first int of level constant 2. Update multiplies it by delta, so it
            // is in world units per unit of delta.
            moveSpeed = DT.LevelData.data_const[2].GetArrayInt()[0];
            var routeMoveObject = new RouteMoveObject();
            routeMoveObject.transform = gameObject.transform;
            routeMoveObject.waitTime = 0;
            routeMoveObject.timeCount = 0;
            moveObjects.Add(routeMoveObject);
            gameObject.transform.SetParent(BattleDefine.rootNodeTransform);
            effects.Add(gameObject);
        }
        
        public void OnLuaReload()
        {
            battlePvpProxy = battlePvpProxy  ?? Facade.GetProxy<BattlePvpProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
        }

        protected override void __delete()
        {
            // Every cloned effect is destroyed before the BaseClass cleanup runs.
            foreach (var effect in effects)
            {
                GameObject.Destroy(effect);
            }
            effects.Clear();
            base.__delete();
        }

        public void SetScaleTime(bool flag)
        {
            scaleTime = flag;
            // Inactive children are included. With flag false the particles run on unscaled time
            // and Update swaps delta for unscaledDeltaTime, so the route keeps moving at a time
            // scale of 0.
            ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var particle in particleSystems)
            {
                var main = particle.main;
                main.useUnscaledTime = !flag;
            }
        }

        public void Init(int routeIndex, int gateId,int round,int oldLineId = 0)
        {
            this.routeIndex = routeIndex;
            this.gateId = gateId;
            gate = battleLevelProxy.GetGate(gateId);
            this.round = round;
            RefactorPointList(routeIndex);
            pointCount = pointList.Count;
            // With an empty route, Init stops here. Otherwise the route needs at least three
            // points, because Init reads points 1 and 2.
            if (pointCount == 0)
                return;
            var grids = battleLevelProxy.GetLineGrids(routeIndex);
            pointGridList = grids;
            // posY must be set here before ToVec3 runs, since ToVec3 uses it as the height.
            posY = BattleDefine.offsetY * 0.001f;
            // The marker starts at point 1, not point 0, and point 2 is its first target.
            moveObjects[0].curPos = ToVec3(pointList[1]);
            moveObjects[0].targetPos = ToVec3(pointList[2]);
            moveObjects[0].moveIndex = 2;

            this.beginGrid = grids.Get(0);
            CustomUnityUtils.SetLocalPosition(moveObjects[0].transform, moveObjects[0].curPos.x, posY,moveObjects[0].curPos.z);
        }

        public void SetAddShow(bool flag)
        {
            isAddShow = flag;
        }
        
        /// <summary>
        /// Maps a direction to a yaw in degrees: down 0, up -180, left 90, right -90, and the
        /// diagonals take the halfway values. An unknown direction gives 0.
        /// </summary>
        private int GetAngle(BattleDefine.Dir dir)
        {
            if (dir == BattleDefine.Dir.up)
            {
                return -180;
            }
            else if (dir == BattleDefine.Dir.down)
            {
                return 0;
            }
            else if (dir == BattleDefine.Dir.left)
            {
                return 90;
            }
            else if (dir == BattleDefine.Dir.right)
            {
                return -90;
            }else if (dir == BattleDefine.Dir.up_left)
            {
                return 135;
            }else if (dir == BattleDefine.Dir.up_right)
            {
                return -135;
            }
            else if (dir == BattleDefine.Dir.down_left)
            {
                return 45;
            }else if (dir == BattleDefine.Dir.down_right)
            {
                return -45;
            }
            return 0;
        }
        
        public void Update(float delta)
        {
            if (isRemove)
                return;
            // With scaled time off, the delta passed in is ignored.
            if (scaleTime == false)
            {
                delta = UnityEngine.Time.unscaledDeltaTime;
            }

            // moveIndex reaches pointCount at the last point, so this runs once the route has been
            // walked; an empty route never ends here.
            if (pointCount > 0 && moveObjects[0].moveIndex >= pointCount)
            {
                // The delay counts down by delta. When it reaches zero or less, the show is
                // flagged removed. If SetAddShow(true) was called, the level proxy is also given
                // the round, route, begin grid and gate to show the route again.
                waitDestoyTime = waitDestoyTime - delta;
                if (waitDestoyTime <= 0)
                {
                    this.isRemove = true;
                    if (isAddShow)
                    {
                        battleLevelProxy.AddShowRoutes(this.round, this.routeIndex, beginGrid, this.gateId);
                    }
                }
                return;
            }
            
            for (int i = 0; i < moveObjects.Count; ++i)
            {
                var moveObject = moveObjects[i];
                moveObject.timeCount = moveObject.timeCount + delta;
                if (moveObject.moveIndex < pointCount &&  moveObject.timeCount >= moveObject.waitTime)
                {
                    var diff = moveObject.targetPos - moveObject.curPos;
                    var mgn = diff.magnitude;
                    // dt is the distance allowed this frame. Example: moveSpeed 4 and delta 0.5
                    // give 2, so with 3 left the marker moves 2. The next frame snaps across the
                    // last 1 and advances, dropping the unused distance.
                    var dt = moveSpeed * delta;
                    if (dt < mgn)
                    {
                        moveObject.curPos = moveObject.curPos + diff.normalized * dt;
                        CustomUnityUtils.SetLocalPosition(moveObject.transform, moveObject.curPos.x, posY,moveObject.curPos.z);
                        // Facing uses the direction of the point before the target, clamped to
                        // index 1 so the first segment reads point 1.
                        var angle = GetAngle(pointList[Math.Max(1, moveObject.moveIndex - 1)].dir);
                        CustomUnityUtils.SetEulerAngles(moveObject.transform, 0, angle, 0);
                    }
                    else
                    {
                        moveObject.curPos = moveObject.targetPos;
                        CustomUnityUtils.SetLocalPosition(moveObject.transform, moveObject.curPos.x, posY,moveObject.curPos.z);

                        //确保路线传送后镜像功能能正确，需要在指定步骤更换角色坐标
                        if (battleLevelProxy.ExistTransmitGrid(pointGridList.Get(moveObject.moveIndex)))
                        {
                            var step = battleLevelProxy.GetTransmitStep(pointGridList.Get(moveObject.moveIndex));
                            int index = 0;  //索引数量，用来辅助计算之后坐标应该取哪个索引的值
                            int index2 = 0;
                            // The loop counts the rows of lineStepGrid after moveIndex until their
                            // entries add up to step, and index is the number of rows passed.
                            // Example: step 3 with later rows of 2 and 2 entries gives index 2. If
                            // step is never reached, index becomes the number of rows left.
                            for (int j = moveObject.moveIndex + 1; j < lineStepGrid.Count; j++)
                            {
                                index++;
                                bool isBreak = false;
                                foreach (var item in lineStepGrid[j])
                                {
                                    index2++;
                                    if (step == index2)
                                    {
                                        isBreak = true;
                                        break;
                                    }
                                }
                                if (isBreak)
                                {
                                    break;
                                }
                            }
                            // The marker jumps to the point found. It is deactivated while it is
                            // moved and rotated, then shown again.
                            moveObject.moveIndex += index;
                            var pos = ToVec3(pointList[moveObject.moveIndex]);
                            var angle = GetAngle(pointList[moveObject.moveIndex].dir);
                            moveObject.curPos = pos;
                            moveObject.transform.gameObject.SetSmartActive(false);
                            CustomUnityUtils.SetLocalPosition(moveObject.transform, pos.x, posY,pos.z);
                            CustomUnityUtils.SetEulerAngles(moveObject.transform, 0, 0, angle);
                            moveObject.transform.gameObject.SetSmartActive(true);
                        }
                        
                        // Reaching pointCount ends the route, and the end check in Update
                        // then catches it.
                        moveObject.moveIndex += 1;
                        // targetPos is read only while moveIndex is below pointCount, so at the
                        // end it is left unchanged.
                        if (moveObject.moveIndex < pointCount)
                        {
                            moveObject.targetPos = ToVec3(pointList[moveObject.moveIndex]);
                        }
                    }
                }
            }
        }

        private void RefactorPointList(int routeIndex)
        {
        }

        /// <summary>
        /// Shifts the segment from beginIndex to beginIndex + 1 sideways by 342 thousandths, as set
        /// by the gate's offsetDir. Both points take the segment's direction from GetDirByGrid. Up
        /// and down moves shift x, left and right moves shift z, and diagonals or any other
        /// offsetDir leave x and z unchanged. Example: dir up with offset right sets x to srcX -
        /// 342, so srcX 5000 becomes 4658.
        /// </summary>
        private void ModifyOffset(int beginIndex)
        {
            var p1 = pointList[beginIndex];
            var p2 = pointList[beginIndex + 1];
            var grid1 = battleLevelProxy.PosToGrid(p1.srcX, p1.z);
            var grid2 = battleLevelProxy.PosToGrid(p2.srcX, p2.z);
            var offsetValue = -342;
            var offsetDir = gate.offsetDir;
            var dir = BattleHelper.GetDirByGrid(grid2, grid1);
            p1.dir = dir;
            p2.dir = dir;
            if (dir == BattleDefine.Dir.up)
            {
                if (offsetDir == BattleDefine.GridOffsetDir.right)
                {
                    p1.x = p1.srcX + offsetValue;
                    p2.x = p2.srcX + offsetValue;
                }
                else if(offsetDir == BattleDefine.GridOffsetDir.left)
                {
                    p1.x = p1.srcX - offsetValue;
                    p2.x = p2.srcX - offsetValue;
                }
            }else if (dir == BattleDefine.Dir.down)
            {
                if (offsetDir == BattleDefine.GridOffsetDir.right)
                {
                    p1.x = p1.srcX - offsetValue;
                    p2.x = p2.srcX - offsetValue;
                }
                else if(offsetDir == BattleDefine.GridOffsetDir.left)
                {
                    p1.x = p1.srcX + offsetValue;
                    p2.x = p2.srcX + offsetValue;
                }
            }else if (dir == BattleDefine.Dir.left)
            {
                if (offsetDir == BattleDefine.GridOffsetDir.right)
                {
                    p1.z = p1.srcZ + offsetValue;
                    p2.z = p2.srcZ + offsetValue;
                }
                else if(offsetDir == BattleDefine.GridOffsetDir.left)
                {
                    p1.z = p1.srcZ - offsetValue;
                    p2.z = p2.srcZ - offsetValue;
                }
            }else if (dir == BattleDefine.Dir.right)
            {
                if (offsetDir == BattleDefine.GridOffsetDir.right)
                {
                    p1.z = p1.srcZ - offsetValue;
                    p2.z = p2.srcZ - offsetValue;
                }
                else if(offsetDir == BattleDefine.GridOffsetDir.left)
                {
                    p1.z = p1.srcZ + offsetValue;
                    p2.z = p2.srcZ + offsetValue;
                }
            }
        }

        /// <summary>
        /// Converts thousandths to world units at height posY. Example: x 2500 and z 1000 give
        /// (2.5, posY, 1.0).
        /// </summary>
        private Vector3 ToVec3(RouteShowPoint pos)
        {
            return new Vector3(pos.x * 0.001f, posY, pos.z * 0.001f);
        }
    }
}

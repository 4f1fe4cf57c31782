/*
 * Draws one combined mesh marking the grids of an attack range and replaces any earlier one. The
 * battle proxies are static and fetched only while still null, and the constructor does not fetch
 * them, so Initialize or OnLuaReload must run before Preview. Preview turns each grid key into a
 * world point and builds the mesh on a layer translated by the proxy's groupIndex. ClearMesh or
 * PreviewClose destroys the mesh.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using static Game.BussinessData.DT;
using Game.Logic;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class PlaceAtkRangePreview : BaseClass
    {
        protected static BattleProxy battleProxy;
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleLevelProxy battleLevelProxy;

        public static PlaceAtkRangePreview Instance = new PlaceAtkRangePreview();

        private GameObject previewObj;

        public PlaceAtkRangePreview()
        {
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public void OnLuaReload()
        {
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
        }

        public void Initialize()
        {
            OnLuaReload();
        }
        
        public void Preview(Dictionary<int, bool> rangeGrids, System.Object param)
        {
            // Each preview first destroys the last mesh, so at most one exists at a time.
            ClearMesh();

            var points = new List<Vector3>();
            var logicOffset = BattleDefine.LogicOffsetY.atkRangePreview * 0.001f ;
            foreach (var grid in rangeGrids.Keys)
            {
                var pos = battleLevelProxy.GetGridPos(grid);
                // Grid positions are in thousandths of a world unit, and each point is nudged 0.1
                // along z, toward negative z in a flipped battle. Example: grid position (2500,
                // 1000) gives (2.5, y, 1.1) unflipped and (2.5, y, 0.9) flipped.
                if (battleProxy.IsFlipBattle())
                {
                    points.Add(new Vector3(pos.x * 0.001f, logicOffset, pos.z * 0.001f - 0.1f));    
                }
                else
                {
                    points.Add(new Vector3(pos.x * 0.001f, logicOffset, pos.z * 0.001f + 0.1f));    
                }
            }

            var layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, battlePvpProxy.groupIndex);
            previewObj = CustomUnityUtils.CombinetPreviewMeshes(points.ToArray(), layer);
        }

        public void ClearMesh()
        {
            if(previewObj != null)
            {
                // Destroying a GameObject does not free a mesh created at runtime, so the shared
                // mesh is destroyed before the object.
                GameObject.Destroy(previewObj.GetSharedMesh());
                GameObject.Destroy(previewObj);
                previewObj = null;
            }
        }
        
        public void PreviewClose()
        {
            ClearMesh();
        }
    }
}

/*
 * Shows geometric attack-range shapes as reusable RangeBase objects placed at a grid or a
 * position. The static Show and PreviewClose helpers choose one of two instances held on
 * BattleDefine by AtkPreviewType (PlaceHero or ClickHero), so the two previews keep separate shape
 * lists. Preview fills in a default shape type and texture. CreateRange then reuses the first
 * cached range with the same tag, or builds and caches a new one. PreviewCloseInner hides every
 * cached range without destroying any.
 */
using System.Collections.Generic;
using Game.BussinessData;
using static Game.BussinessData.DT;
using UnityEngine;

namespace Game.Bussiness
{
    public class PlaceGeometryRangePreview : BaseClass
    {
        protected static BattleProxy battleProxy;
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleLevelProxy battleLevelProxy;

        public static PlaceGeometryRangePreview Instance = new PlaceGeometryRangePreview();
        /// <summary>
        /// Ranges are only ever hidden, never removed, so this list grows by one for each new tag
        /// shown.
        /// </summary>
        private List<RangeBase> ranges = new List<RangeBase>();

        public PlaceGeometryRangePreview()
        {
            // The proxies are static, so the first instance's lookup fills them for all instances.
            OnLuaReload();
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

        public static void ShowHeroGeometryRange(BattleDefine.AtkPreviewType previewType, int curGrid, int heroBaseId, BattleDefine.Dir styleInfo, float dirX, float dirZ)
        {
            if (previewType == BattleDefine.AtkPreviewType.PlaceHero)
            {
                BattleDefine.placeGeometryRangePreview.ShowInner(curGrid, heroBaseId, styleInfo, dirX, dirZ);
            }
            else if (previewType == BattleDefine.AtkPreviewType.ClickHero)
            {
                BattleDefine.heroGeometryRangePreview.ShowInner(curGrid, heroBaseId, styleInfo, dirX, dirZ);
            }
            else
            {
                // Unknown preview types are logged here, while ShowNewGeometryRange and
                // ShowPosGeometryRange ignore them silently.
                PrintUtils.LogErrorFormat("无法解析的PreviewType:{0}", previewType.ToString());
            }
        }

        public static void ShowMainRoleGeometryRange(int curGrid, RangeInfo rangeInfo, float dirX = 0, float dirZ = 0)
        {
            // forward is +1 when groupIndex is 1 and -1 otherwise. Only whether dirZ is zero
            // matters: zero keeps z at 0, and any other value is replaced by forward. Example:
            // dirX 0.5, dirZ -3 in group 1 gives the direction (0.5, 0, 1).
            var forward = battlePvpProxy.groupIndex == 1 ? 1 : -1;
            var gridPos = battleLevelProxy.GetGridPosByXYZ(curGrid);
            BattleDefine.heroGeometryRangePreview.Preview(rangeInfo, new Vector3(gridPos.x * 0.001f, gridPos.y * 0.001f , gridPos.z * 0.001f ), new Vector3(dirX, 0, dirZ == 0 ? dirZ : forward), null);
        }

        public static void ShowNewGeometryRange(BattleDefine.AtkPreviewType previewType, int curGrid, RangeInfo rangeInfo, float dirX = 0, float dirZ = 0)
        {
            var forward = battlePvpProxy.groupIndex == 1 ? 1 : -1;
            var gridPos = battleLevelProxy.GetGridPosByXYZ(curGrid);
            if (previewType == BattleDefine.AtkPreviewType.PlaceHero)
            {
                BattleDefine.placeGeometryRangePreview.Preview(rangeInfo, new Vector3(gridPos.x * 0.001f, gridPos.y * 0.001f , gridPos.z * 0.001f ), new Vector3(dirX, 0, dirZ == 0 ? dirZ : forward), null);
            }
            else if (previewType == BattleDefine.AtkPreviewType.ClickHero)
            {
                BattleDefine.heroGeometryRangePreview.Preview(rangeInfo, new Vector3(gridPos.x * 0.001f, gridPos.y * 0.001f , gridPos.z * 0.001f ), new Vector3(dirX, 0, dirZ == 0 ? dirZ : forward), null);
            }
        }
        
        public static void ShowPosGeometryRange(BattleDefine.AtkPreviewType previewType, VInt3 veci, RangeInfo rangeInfo)
        {
            if (previewType == BattleDefine.AtkPreviewType.PlaceHero)
            {
                // The position is already in thousandths and is only scaled; a zero direction is
                // passed.
                BattleDefine.placeGeometryRangePreview.Preview(rangeInfo, new Vector3(veci.x * 0.001f, veci.y * 0.001f , veci.z * 0.001f ), Vector3.zero, null);
            }
            else if (previewType == BattleDefine.AtkPreviewType.ClickHero)
            {
                BattleDefine.heroGeometryRangePreview.Preview(rangeInfo, new Vector3(veci.x * 0.001f, veci.y * 0.001f , veci.z * 0.001f ), Vector3.zero, null);
            }
        }
        
        public static void PreviewClose(BattleDefine.AtkPreviewType previewType)
        {
            if (previewType == BattleDefine.AtkPreviewType.PlaceHero) 
            {
                // The instances on BattleDefine may not exist yet, so closing is skipped when they
                // are null.
                if (BattleDefine.placeGeometryRangePreview != null) BattleDefine.placeGeometryRangePreview.PreviewCloseInner();
            }
            else if (previewType == BattleDefine.AtkPreviewType.ClickHero) 
            {
                if (BattleDefine.heroGeometryRangePreview != null) BattleDefine.heroGeometryRangePreview.PreviewCloseInner();
            }
            else
            {
                PrintUtils.LogErrorFormat("无法解析的PreviewType:{0}",previewType.ToString());
            }
        }

        public void ShowInner(int curGrid, int heroBaseId, System.Object styleInfo, float dirX, float dirZ)
        {
            // A zero base id returns before anything is hidden, so ranges already shown stay
            // visible.
            if (heroBaseId == 0)
                return;
            var forward = battlePvpProxy.groupIndex == 1 ? 1 : -1;
            var heroInfo = DT.HeroData.data_get_base[heroBaseId];
            var gridPos = battleLevelProxy.GetGridPosByXYZ(curGrid);
            var rangeInfo = heroInfo.geometry_range;
            // Every cached range is hidden first, so only this hero's shape remains. The static
            // Preview paths skip this step and leave shapes with other tags visible.
            foreach (var ra in ranges)
            {
                ra.SetActive(false);
            }
            Preview(rangeInfo, new Vector3(gridPos.x * 0.001f, gridPos.y * 0.001f , gridPos.z * 0.001f ), new Vector3(dirX, 0, dirZ == 0 ? dirZ : forward), null);
        }
        
        public void Preview(RangeInfo rangeInfo1, Vector3 pos, Vector3 dir, System.Object styleInfo)
        {
            var rangeInfo = new CompositeRangeInfo(rangeInfo1);
            // A range of type none falls back to a circle of radius 3000 before the texture is
            // chosen.
            if (rangeInfo == null ||rangeInfo.type == RangeDefine.RangeType.none)
            {
                rangeInfo.type = RangeDefine.RangeType.circle;
                rangeInfo.radius = 3000;
            }
            
            // A zero tex is filled by shape: 1001 for circle, sector, annulus and annulus_sector,
            // 1002 for obb and polygon, and 1003 for aabb. A nonzero tex is kept, and any other
            // type keeps 0.
            if (rangeInfo.tex == 0)
            {
                if (rangeInfo.type == RangeDefine.RangeType.circle ||
                    rangeInfo.type == RangeDefine.RangeType.sector ||
                    rangeInfo.type == RangeDefine.RangeType.annulus ||
                    rangeInfo.type == RangeDefine.RangeType.annulus_sector)
                {
                    rangeInfo.tex = 1001;
                }
            }

            if (rangeInfo.tex == 0)
            {
                if (rangeInfo.type == RangeDefine.RangeType.obb ||
                    rangeInfo.type == RangeDefine.RangeType.polygon)
                {
                    rangeInfo.tex = 1002;
                }
            }

            if (rangeInfo.tex == 0)
            {
                if (rangeInfo.type == RangeDefine.RangeType.aabb)
                {
                    rangeInfo.tex = 1003;
                }
            }
            CreateRange(rangeInfo, pos, dir, styleInfo);
        }

        public void CreateRange(RangeInfo rangeInfo1, Vector3 pos, Vector3 dir, System.Object styleInfo)
        {
            // The cast expects a CompositeRangeInfo, which Preview always passes.
            var rangeInfo = (CompositeRangeInfo)rangeInfo1;
            var tag = RangeBase.ParseTag(rangeInfo);
            RangeBase range = null;
            var vis = new Dictionary<int, bool>();
            // Reuse is by the tag from RangeBase.ParseTag: the loop takes the first cached range
            // whose tag matches.
            for (int i = 0; i < ranges.Count; i++)
            {
                if (range == null && ranges[i].GetTag() == tag)
                {
                    range = ranges[i];
                    vis[i] = true;
                    break;
                }
            }

            if (range == null)
            {
                // A new range is parented under BattleDefine.rangeNode, given the info and built
                // once before it is cached.
                range = RangeBase.Create(rangeInfo.type);
                range.SetParent(BattleDefine.rangeNode);
                range.SetRangeInfo(rangeInfo);
                range.CreateRange();
                ranges.Add(range);
            }
            range.SetActive(true);
            // SetRangeInfo runs again so that a reused range takes the new parameters;
            // SetTransform then places it at pos facing dir.
            range.SetRangeInfo(rangeInfo);
            range.SetTransform(pos, dir);
        }
        
        public void PreviewCloseInner()
        {
            // Ranges are only deactivated, so they stay cached for later reuse by tag.
            foreach (var r in ranges)
            {
                r.SetActive(false);
            }
        }

        public void Hide()
        {
        }

        public void OnReset()
        {
        }

        public void Destroy()
        {
        }
    }
}

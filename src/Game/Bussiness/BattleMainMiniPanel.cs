/*
 * Shows the mini battle overlay and handles the coins dropped in it. OnCreate loads one inactive
 * coin effect that CreateCoinItem clones for every drop, so drops depend on that load having
 * produced effectObject. New coins wait in aryCacheCoinItem until the cache fills or a collect
 * event arrives. They are then moved to aryFlyCoinItem, and FlyCoinItems raises a PlayFlySp event
 * per coin, plays a sound and clears the list. The panel stays invisible after show until
 * EnterComplete. It also queues creation of the transition monsters listed in config and counts
 * confirmations, so IsPreCreateMonsterCompleted can report when all of them have arrived.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using TMPro;
using Game.BussinessData;
using static Game.BussinessData.DT;
using UnityEngine.SceneManagement;
namespace Game.Bussiness
{
    public class BattleMainMiniPanel : BaseView
    {
        private float coinZ = 0f;

        /// <summary>
        /// Confirmed transition monster creations; compared with the config count and reset on
        /// hide.
        /// </summary>
        private int preCreateMonsterCount = 0;//预创建怪物的计数

        /// <summary>
        /// Template effect that coins are cloned from; deleted in __delete.
        /// </summary>
        private UIEffectLoader coinEffectLoader = null;
        private RectTransform flyItemNode;
        public RectTransform entityTopParent;
        private GameObject coinItemClone = null;
        public GameObject dialogBoxItemClone;
        public GameObject monsterEntityStandTopObject;
        private BattleMainFlyItemView battleMainFlyItemView;
        private List<BattleMiniCoinItem> aryCacheCoinItem = new List<BattleMiniCoinItem>();
        private List<BattleMiniCoinItem> aryFlyCoinItem = new List<BattleMiniCoinItem>();
        /// <summary>
        /// Batch size read once from config. The cache flushes when it already holds
        /// maxCollectCount - 1 coins and another arrives, so each automatic flight carries
        /// maxCollectCount coins; e.g. with 10, the tenth drop sends all ten.
        /// </summary>
        private int maxCollectCount = DT.MainuiData.data_const[5].GetArrayInt()[0];
        /// <summary>
        /// When true, any collect event flies every cached coin; otherwise it flies only the coins
        /// near the given grid.
        /// </summary>
        private bool isCollectAll = DT.MainuiData.data_const[6].GetArrayInt()[0] == 1;

        public BattleMainMiniPanel()
        {
            this.SetAdaptMode(UIDefine.AdaptMode.limit);
            this.SetActiveType(UIDefine.ActiveType.hide);
            this.SetAsset("Prefabs/UI/battle/battle_main_mini_panel.prefab", AssetType.Prefab);
            this.SetParent(UIDefine.canvasRoot);
        }

        protected override void OnSetViewType()
        {
            this.SetViewType(UIDefine.ViewType.Panel);
            this.SetModuleName("Battle");
        }

        /// <summary>
        /// Releases the coin template loader before base teardown.
        /// </summary>
        protected override void __delete()
        {
            if (coinEffectLoader != null)
            {
                coinEffectLoader.DeleteMe();
                coinEffectLoader = null;
            }
            base.__delete();
        }

        protected override void OnCacheObject()
        {
            // These paths must exist in the prefab, and the templates are read before any coin or
            // dialog is created.
            flyItemNode = this.FindRectTransform("fly_item_node");
            entityTopParent = this.FindRectTransform("entity_top_parent");
            coinItemClone = this.Find("template/coin_item").gameObject;
            dialogBoxItemClone = Find("template/dialogBox").gameObject;
            monsterEntityStandTopObject = Find("template/monster_entity_stand_top").gameObject;
            battleMainFlyItemView = this.CreateViewExtend<BattleMainFlyItemView>();
        }

        /// <summary>
        /// coinZ stays 0 in this class, so every coin gets local z -10 under its parent.
        /// </summary>
        private float coinZDelta = -10;

        protected override void OnBindListener()
        {

        }

        protected override void OnBindEvent()
        {
            this.BindEvent(this.PvpBattleClick);
            this.BindEvent(this.EnterComplete);
            this.BindEvent<int, Vector3>(this.CreateCoinItem);
            this.BindEvent(this.CollectAllMopUpCoin);
            this.BindEvent<int>(this.CollectMainUICoin);
            this.BindEvent(this.PreCreateTransitionMonster);
            this.BindEvent(this.IncreasePreCreateMonsterCount);
            // The answer is written into the dictionary passed in, not returned.
            this.BindEvent<Dictionary<string, object>>(this.IsPreCreateMonsterCompleted);
        }

        protected override void OnCreate()
        {
            // Published through BattleDefine.mainMiniPanel so other battle code can reach this
            // instance.
            BattleDefine.mainMiniPanel = this;
            this.OnAdaptAnomalousScreen();
            Facade.GetCtrl<BattleEnterMiniCtrl>().OnMainPanelLoaded();
            // Loaded inactive with sorting order 3; it serves only as the source for the clones
            // that CreateCoinItem activates.
            var effectArgs = new UIEffectLoaderSetting();
            effectArgs.effectId = 400370;
            effectArgs.parent = this.transform;
            effectArgs.scale = Vector3.one;
            effectArgs.active = OptResult.False;
            effectArgs.sorterOrder = 3;
            this.coinEffectLoader = new UIEffectLoader(effectArgs);
            this.coinEffectLoader.Load();
        }

        protected override void OnShow(object args = null)
        {
            // Kept invisible after show until EnterComplete fires.
            gameObject.SetSmartActive(false);
        }

        protected override void OnHide()
        {
            // Restarts the creation count for the next preload and destroys any coins still
            // cached.
            preCreateMonsterCount = 0;
            ClearAllMopUpCoin();
        }

        public void Update(int delta, int frameLerp)
        {
            // Returns early once the panel's object is gone.
            if (this.gameObject == null) return;
            battleProxy.IsBattle();
        }

        private void PvpBattleClick()
        {
            Facade.GetCtrl<BattleCtrl>().CancelOperate();
            battleProxy.isBeginBattle = true;
        }

        //入场完成之后才是可视区域
        private void EnterComplete()
        {
            gameObject.SetSmartActive(true);
        }

        private void CreateCoinItem(int grid, Vector3 pos)
        {
            Transform uiNode = null;
            // Ice world coins go under the bottom gold UI, others under the bottom UI; with no
            // such node the drop is ignored.
            if (Define.IS_ICEWORLD)
            {
                uiNode = BattleDefine.bottomGoldUI;
            }
            else
            {
                uiNode = BattleDefine.bottomUI;
            }
            if (uiNode == null)
            {
                return;
            }
            var zNodeInX = coinZ;
            zNodeInX = zNodeInX + coinZDelta;
            // The clone is parented to the node chosen and checked above.
            var coin = AssetMgrProxy.Instance.CloneGameObjectByParent(coinEffectLoader.effectObject, uiNode);
            BaseUtils.ChangeLayers(coin, KvData.Layer.customLayer3);
            var coinTransform = coin.transform;
            // The world position is applied first, then only the local z is overwritten, so x and
            // y follow the drop point and depth is fixed relative to the parent.
            coinTransform.SetPosition(pos.x, pos.y, pos.z);
            var localPos = coinTransform.localPosition;
            coinTransform.SetLocalPosition(localPos.x, localPos.y, zNodeInX);
            coin.SetActive(true);
            var item = new BattleMiniCoinItem()
            {
                x = pos.x,
                y = pos.y,
                z = pos.z,
                grid = grid,
                obj = coin,
            };
            if (aryCacheCoinItem.Count >= (maxCollectCount - 1))
            {
                foreach (var value in aryCacheCoinItem)
                {
                    aryFlyCoinItem.Add(value);
                }
                aryFlyCoinItem.Add(item);
                // FlyCoinItems reads only aryFlyCoinItem, so clearing the cache afterwards does
                // not affect this flight.
                FlyCoinItems();
                aryCacheCoinItem.Clear();
                return;
            }
            aryCacheCoinItem.Add(item);
        }
        /// <summary>
        /// 收集金币
        /// </summary>
        private void CollectMainUICoin(int grid)
        {
            if (isCollectAll == true)
            {
                foreach (var value in aryCacheCoinItem)
                {
                    aryFlyCoinItem.Add(value);
                }
                FlyCoinItems();
                aryCacheCoinItem.Clear();
            }
            else
            {
                List<int> aryIndex = new List<int>();
                for (int i = 0; i < aryCacheCoinItem.Count; i++)
                {
                    var value = aryCacheCoinItem[i];
                    // Takes coins on the given grid or one step either side; e.g. grid 5 collects
                    // coins on 4, 5 and 6.
                    if (value.grid == grid || (value.grid + 1) == grid || (value.grid - 1) == grid)
                    {
                        aryFlyCoinItem.Add(value);
                        aryIndex.Add(i);
                    }
                }
                // Removes from the highest index down, so each removal leaves the smaller indexes
                // still to be removed in place.
                for (int i = aryIndex.Count; i >= 1; i--)
                {
                    int index = aryIndex[i - 1];
                    aryCacheCoinItem.RemoveAt(index);
                }
                // Runs even when nothing matched; the main UI effect is then skipped, but the
                // sound still plays.
                FlyCoinItems();
            }
        }

        /// <summary>
        /// Raises PlayFlySp for each cached coin directly, without the main UI effect, and plays
        /// the sound only if coins were cached and no window is open.
        /// </summary>
        private void CollectAllMopUpCoin()
        {
            for (int i = 0; i < aryCacheCoinItem.Count; i++)
            {
                var value = aryCacheCoinItem[i];
                NotifyEvent("PlayFlySp", value, i);
            }
            if (aryCacheCoinItem.Count > 0 && WindowManager.Instance.GetWindowsCount() == 0)
            {
                CSSoundManager.Instance.Play(326);
            }
            aryCacheCoinItem.Clear();
        }

        /// <summary>
        /// Destroys whatever each cached coin holds (sprite, gameObject, clone), nulls each
        /// reference and then empties the cache.
        /// </summary>
        private void ClearAllMopUpCoin()
        {
            foreach (BattleMiniCoinItem value in aryCacheCoinItem)
            {
                if (value.image != null)
                {
                    RemoveSprite(value.image);
                    value.image = null;
                }
                if (value.gameObject)
                {
                    UnityEngine.GameObject.Destroy(value.gameObject);
                    value.gameObject = null;
                }
                if (value.obj != null)
                {
                    UnityEngine.GameObject.Destroy(value.obj);
                    value.obj = null;
                }
            }
            aryCacheCoinItem.Clear();
        }

        private void FlyCoinItems()
        {
            // Ice world and normal world use different main UI effects, shown only when some coin
            // flies.
            if (aryFlyCoinItem.Count > 0)
            {
                if (!Define.IS_ICEWORLD)
                {
                    Facade.GetCtrl<MainUICtrl>().ShowMainuiHangUpEffect(400401);
                }
                else
                {
                    Facade.GetCtrl<MainUICtrl>().ShowMainuiHangUpEffect(400524);
                }
            }
            for (int i = 0; i < aryFlyCoinItem.Count; i++)
            {
                var value = aryFlyCoinItem[i];
                NotifyEvent("PlayFlySp", value, i);
            }
            aryFlyCoinItem.Clear();
            CSSoundManager.Instance.Play(326);
        }

        /// <summary>
        /// Maps a point in flyItemNode local space into entity camera world space: local to canvas
        /// world, through the UI camera to the screen, then back out through the entity camera.
        /// </summary>
        private Vector3 TransformPoint(float srcX, float srcY)
        {
            Vector3 canvasPos = flyItemNode.TransformPoint(new Vector3(srcX, srcY));
            Vector3 screenPos = CameraUtils.UICamera.WorldToScreenPoint(canvasPos);
            return BattleDefine.entityCamera.ScreenToWorldPoint(screenPos);
        }

        private void PreCreateTransitionMonster()
        {
            var maxCount = 0;
            // Both half extents use the same formula and scale with height over width; e.g. with
            // height 1920 and width 1080 each is about 320.
            float halfHeightIn2x = 400 * Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH / 2.2222223f;
            float halfWidthIn2x = 400 * Define.SCREEN_HEIGHT / Define.SCREEN_WIDTH / 2.2222223f;
            var index = 0;
            foreach(var keyValue in DT.MainuiData.data_transition_monster)
            {
                var transition_monster = keyValue.Value;
                var left_bottom = TransformPoint(transition_monster.pos_x, transition_monster.pos_y + halfHeightIn2x);
                var right_top = TransformPoint(transition_monster.pos_x, transition_monster.pos_y - halfWidthIn2x);
                var base_id = transition_monster.base_id;
                // The x and z of each corner become integer thousandths, floored; e.g. 1.2345
                // becomes 1234.
                var lb_x = (int)System.Math.Floor(left_bottom.x * 1000.0f);
                var lb_y = (int)System.Math.Floor(left_bottom.z * 1000.0f);
                var rt_x = (int)System.Math.Floor(right_top.x * 1000.0f);
                var rt_y = (int)System.Math.Floor(right_top.z * 1000.0f);
                if (Define.IS_ICEWORLD)
                {
                    lb_x = IntMath.Divide(lb_x, 3);
                    lb_y = lb_y - 400 - 9600;
                    rt_y = rt_y - 400 - 8000;
                }
                index++;
                // index counts from 1 in config iteration order.
                Facade.GetCtrl<BattleFrameActionCtrl>().AddCreateMainUIManualUnit(1,index,base_id, lb_x, lb_y, rt_x, rt_y);
                maxCount++;
            }
        }

        /// <summary>
        /// Incremented once per event, and IsPreCreateMonsterCompleted compares it with the config
        /// count.
        /// </summary>
        private void IncreasePreCreateMonsterCount()
        {
            preCreateMonsterCount++;
            var count = preCreateMonsterCount;
            var maxCount = DT.MainuiData.data_transition_monster.Count;
        }

        private void IsPreCreateMonsterCompleted(Dictionary<string, object> param)
        {
            // True once the count reaches the number of configured monsters, and it stays true for
            // extra confirmations; an empty table reports true at once.
            param["status"] = preCreateMonsterCount >= DT.MainuiData.data_transition_monster.Count;
        }

        private void OnAdaptAnomalousScreen()
        {
            UIUtils.AdapterAnomalousScreen(this, this.transform);
            // With the adapt setting off, the offsets are zeroed so the panel exactly fills its
            // anchors.
            if (!Facade.GetCtrl<SettingCtrl>().IsAdaptSettingOn())
            {
                var offsetMin = Vector2.zero;
                var offsetMax = Vector2.zero;
                var rect = this.transform.GetComponent<RectTransform>();
                rect.offsetMin = offsetMin;
                rect.offsetMax = offsetMax;
            }
            if (!this.IsInAdaptMode() && KvData.supportNotch)
            {
                var notchHeight = KvData.notchHeight;
            }
        }
    }
}

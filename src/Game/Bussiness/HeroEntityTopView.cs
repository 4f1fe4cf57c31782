/*
 * A pooled UI view that follows a hero battle entity on screen and holds its star, progress, hp
 * and countdown widgets. Create takes a view from one of two pools, or builds one from the hero
 * prefab, then sets its parent and offset and shows it. Caching the child objects in OnCacheObject
 * registers the game object with HeroEntityTopContainer. The instanceId that call returns is what
 * later reset, same-star count and clear calls use. OnReset restores the flags when a view is
 * reused, and __delete drops the entity references and releases the container slot.
 */
using DG.Tweening;
using static Game.BussinessData.DT;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class HeroEntityTopView : BaseEntityTopView
    {
        /// <summary>
        /// Both the constructor's poolKey and the Pop lookups in Create use this key, so a view
        /// that returns to the pool is found again under the same name.
        /// </summary>
        public const string PoolKey = "hero_entity_top";

        bool showBlood;
        private bool isEnableBlood;
        public float lastFlyTime;
        /// <summary>
        /// lastFrame and frameFlyCount are used by GetFlyTextPos to stack fly texts that arrive
        /// close together.
        /// </summary>
        private int lastFrame;
        private float frameFlyCount;
        /// <summary>
        /// ChangeShieldValue sets this and OnReset clears it.
        /// </summary>
        bool isLastShow;
        /// <summary>
        /// The handle returned by HeroEntityTopContainer.Attach. Every later container call for
        /// this view passes it.
        /// </summary>
        int instanceId;
        /// <summary>
        /// The first int of constant entry 11. It sets the size of the star arrays and is passed to
        /// the container.
        /// </summary>
        private int heroMaxStar;

        public HeroEntityTopView()
        {
            poolKey = PoolKey;
            offsetY = 0;
            showBlood = true;
            isEnableBlood = true;
            lastFlyTime = 0;
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0;
            isLastShow = false;
            // This is read in the constructor because OnCacheObject, which runs after the
            // constructor in Create's SetObject path, sizes its arrays from it.
            heroMaxStar = BattleData.data_chess_const[11].GetArrayInt()[0];
        }

        /// <summary>
        /// References are cleared and the star animation is destroyed before the container slot is
        /// released and the base teardown runs.
        /// </summary>
        protected override void __delete()
        {
            entity = null;
            entityTrans = null;
            entityData = null;
            DestroyStarMaxAnim();
            HeroEntityTopContainer.Clear(instanceId);
            base.__delete();
        }

        protected override void OnCacheObject()
        {
            // starUpEffect has to be found first, because the glow and the numbered star children
            // are looked up beneath it.
            starUpEffect = Find("star_node/star");
            starNode = Find("star_node");
            imgStarNums = new GameObject[heroMaxStar];
            imgStarLight = new SpriteRenderer[heroMaxStar];
            imgStarGlow = starUpEffect.Find("light");
            for (int i = 0; i < heroMaxStar; i++)
            {
                // Child names start at index 3. For example, with heroMaxStar 3 the lookups are
                // Star3, Star4 and Star5.
                var childNode = starUpEffect.Find("Star" + (i + 3).ToString());
                imgStarNums[i] = childNode.gameObject;
                imgStarLight[i] = childNode.GetSpriteRendererComponent();
                imgStarLight[i].color = new Color(1, 1, 1);
            }

            progressNode = Find("progress_node");
            transProgress = Find("progress_node/img_progress");
            transProgressShield = Find("progress_node/img_shield");
            lblSameStarNum = transform.FindTextComponent("lbl_same_star_num");

            hpRoot = Find("hp_node");
            normalHpNode = Find("hp_node/normal_hp_node");
            imgNormalHp = transform.FindSpriteRendererComponent("hp_node/normal_hp_node/img_hp");
            transNormalHp = Find("hp_node/normal_hp_node/img_hp");

            countDownNode = Find("count_down_node");
            imgCountDown = countDownNode.GetNodeImageComponent("img_count_down");
            lblCountDownNum = transform.FindTextComponent("count_down_node/lbl_num");

            imgNormalHp.sprite = BattleDefine.CommonUITex["hp4"];
            maxScale = 1;
            // maxScale is set to 1 just above so that the container is registered with the same
            // scale the progress bars use.
            instanceId = HeroEntityTopContainer.Attach(this.gameObject, maxScale, heroMaxStar);
        }

        protected override void OnCreate()
        {
        }

        protected override void OnHide()
        {
        }

        private BattleBaseEntity entity;
        private Transform entityTrans;
        private HeroEntityData entityData;

        /// <summary>
        /// The cast makes any entity that is not a BattleHeroEntity throw an InvalidCastException
        /// before any field other than entity is set.
        /// </summary>
        public override void BindEntity(BattleBaseEntity entity)
        {
            this.entity = entity;
            BattleHeroEntity heroEntity = (BattleHeroEntity)entity;
            entityTrans = entity.transform;
            entityData = heroEntity.GetEntityData();

            if (DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = entity.entityData.id.ToString();
            }

            // The star node starts hidden while the star-up effect is enabled. HideStar later
            // turns the effect off.
            starNode.SetSmartActive(false);
            starUpEffect.SetSmartActive(true);

            RefreshHp();
        }

        /// <summary>
        /// Readies a pooled view for reuse. heroMaxStar and lastFlyTime are left as they are, and
        /// the container state is reset under the same instanceId.
        /// </summary>
        public override void OnReset()
        {
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0;
            isLastShow = false;
            HeroEntityTopContainer.OnReset(instanceId, maxScale);
            imgNormalHp.sprite = BattleDefine.CommonUITex["hp4"];
            countDownNode.SetSmartActive(false);
        }

        private float maxScale = 1;
        private Vector3 curPos;

        private Transform starNode;
        private Transform starUpEffect; //升星Ui动画
        private Transform imgStarGlow;
        private GameObject[] imgStarNums;
        private SpriteRenderer[] imgStarLight;
        private Text lblStarUpTips;
        private CSLeanBase animStarMax;
        private CSLeanBase starUpTipsAnimation;
        private float starUpTipsPositionY;
        private CSLeanBase mergeSkillSpecialTipsAnimation;
        private Transform mergeSkillSpecialTips;
        private Text lblMergeSkillSpecialTips;
        private Vector2 mergeSkillSpecialTipsPosition;

        private Transform infoNode;
        private RectTransform infoNodeBg;
        private Text lblInfo;

        private Transform progressNode;
        private Transform transProgress;
        private Transform transProgressShield;
        private Text lblSameStarNum;

        private Transform hpRoot;
        private Transform normalHpNode;
        private SpriteRenderer imgNormalHp;
        Transform transNormalHp;

        private Transform countDownNode;
        Image imgCountDown;
        Text lblCountDownNum;

        private void DestroyStarMaxAnim()
        {
            if (this.animStarMax != null)
            {
                this.animStarMax.Destroy();
                this.animStarMax = null;
            }
        }

        public override void SetDescActive(bool flag)
        {
        }

        public override void SetBloodState(bool flag)
        {
        }

        /// <summary>
        /// Runs only while showBlood is false. The bar is flagged when the hero is damaged or at
        /// zero hp, or whenever the global showEntityTop switch is on.
        /// </summary>
        public override void LessMaxHpShow()
        {
            if (showBlood) return;
            long maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            long hp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            bool flag = hp < maxHp || (hp == 0);
            if (BattleDefine.showEntityTop)
                flag = true;
            SetBloodState(flag);
        }

        public override void RefreshPos()
        {
            // Unity's bool conversion also treats a destroyed transform as missing.
            if (!entityTrans) return;
            // RefreshPos follows the entity only while the bar is shown and enabled.
            // ManualRefreshPos skips these flags.
            if (!showBlood || !isEnableBlood) return;
            ManualRefreshPos();
        }

        public override void ManualRefreshPos()
        {
            if (!entityTrans) return;
            // The entity's world position is mapped into UI space through the entity camera,
            // offsetY is added, and z is fixed at 0.
            curPos = GetUIPos();
            curPos.y += offsetY;
            transform.SetLocalPosition(curPos.x, curPos.y, 0);
        }

        public override Vector3 GetUIPos()
        {
            Vector3 worldPos = entityTrans.position;
            return BaseUtils.WorldToUIPoint(BattleDefine.entityCamera, worldPos);
        }

        public override void RefreshHp()
        {
        }

        /// <summary>
        /// Shield changes accumulate, so a negative value reduces the total.
        /// </summary>
        public override void ChangeShieldValue(float value)
        {
            shieldValue += value;
            isLastShow = true;
        }

        public override void SetOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
        }

        public override void SetFlyTextOffsetY(float offsetY)
        {
            flyTextOffsetY = offsetY;
        }

        public override void SetEnableBlood(bool flag)
        {
            isEnableBlood = flag;
        }

        public override Vector3 GetFlyTextPos()
        {
            Vector3 pos = GetUIPos();
            // Starts a new burst if more than 30 frames have passed since the burst began, or if 5
            // texts are already stacked. lastFrame is updated only here, so the 30-frame window is
            // counted from the first text of the burst.
            if (Time.frameCount - lastFrame > 30 || frameFlyCount >= 5)
            {
                lastFrame = Time.frameCount;
                frameFlyCount = 1;
            }
            else
            {
                frameFlyCount += 1;
                // Each later text in a burst drops 16 units below the first. The 2nd is 16 lower,
                // the 3rd 32 and the 5th 64, and the 6th starts a new burst.
                float diff = (frameFlyCount - 1) * 16;
                pos.y -= diff;
            }
            return pos;
        }

        public void StarNodeRemove()
        {
        }

        public void StarNodeReset()
        {
        }

        public void UpdateStar(int star)
        {
        }

        public void HideStar()
        {
            starUpEffect.SetSmartActive(false);
        }

        public void ChangeProgressActive(bool flag)
        {
            progressNode.SetSmartActive(flag);
        }

        public void RefreshProgress(float value)
        {
            // Only the x scale follows the value. For example, 0.5 with maxScale 1 gives a
            // half-width bar.
            transProgress.SetLocalScale(value * maxScale, maxScale, 1);
        }

        public void RefreshReviveProgress(float value)
        {
            // Revive progress reuses the hp bar transform, scaled the same way as RefreshProgress.
            transNormalHp.SetLocalScale(value * maxScale, maxScale, 1);
        }

        public void StartRevive()
        {
        }

        public void CompleteRevive()
        {

        }

        public void ChangeSameStarNum(int num)
        {
            HeroEntityTopContainer.ChangeSameStarNum(instanceId, num);
        }

        public void ShowCountDown(float ratio, int num)
        {
            // The countdown is visible only for a positive num, and ratio sets the radial fill.
            if (num > 0)
            {
                imgCountDown.fillAmount = ratio;
                lblCountDownNum.text = num.ToString();
                countDownNode.SetSmartActive(true);
            }
            else
            {
                countDownNode.SetSmartActive(false);
            }
        }
        public static HeroEntityTopView Create(float offsetY, int groupIndex)
        {
            var parent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            HeroEntityTopView view = null;
            // In the FastViewPool path a prefab instance is created only for a brand-new view. The
            // PoolManager path also creates one when a pooled view's game object has been
            // destroyed, which Unity's bool check detects.
            if (FastViewPool.Used)
            {
                view = (HeroEntityTopView)FastViewPool.Instance.Pop(PoolKey);
                if (view == null)
                {
                    view = new HeroEntityTopView();
                    view.SetObject(GameObject.Instantiate(BattleDefine.heroEntityTopObject), true);
                }
            }
            else
            {
                view = (HeroEntityTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);
                if (view == null)
                {
                    view = new HeroEntityTopView();
                }

                if (!view.gameObject)
                {
                    view.SetObject(GameObject.Instantiate(BattleDefine.heroEntityTopObject), true);
                }
            }
            // Parent, offset and Show are applied on every path, so reused views are placed the
            // same way as new ones.
            view.SetParent(parent);
            view.SetOffsetY(offsetY);
            view.Show(null);
            return view;
        }

        public override void ChangeLastingTimeRatio(float ratio)
        {
        }

        public override void SetLastingTimeActive(bool flag)
        {
        }
    }
}

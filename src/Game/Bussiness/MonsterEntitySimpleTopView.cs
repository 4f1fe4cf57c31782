/*
 * Draws a simple hit-point bar and text above a monster. The bar's layout, scaling and placement
 * are done by MonsterEntityTopContainer, addressed through the instanceId it returns when
 * OnCacheObject attaches the view's object. Create takes a view from FastViewPool or PoolManager
 * and parents it under the group's entity-top node. BindEntity picks the bar sprite by side, a
 * scale, ratio and x offset by unit category, and y offsets with an alternating 10-unit step per
 * group. RefreshHp turns current hp and shield into two bar fractions for the container, then lets
 * LessMaxHpShow decide whether the bar stays visible.
 */
namespace Game.Bussiness
{
    using UnityEngine;
    using UnityEngine.UI;
    using Game.Logic;

    public class MonsterEntitySimpleTopView : BaseMonsterEntityTopView
    {
        private const string PoolKey = "monster_entity_simple_top";

        private bool showBlood;
        private bool isEnableBlood;

        private float maxScale = 1.0f;

        public float lastFlyTime;
        private int lastFrame;
        private float frameFlyCount;
        private bool isLastShow;
        private int instanceId;

        #region ui
        private BattleBaseEntity entity;
        private Transform entityTrans;
        private EntityData entityData;

        private Transform hpRoot;
        private Text descText;
        private SpriteRenderer imgNormalHp;
        private Transform descNode;
        #endregion

        /// <summary>
        /// Indexed by entityData.groupIndex, so only groups 0 to 2 fit. Each bind in a group flips
        /// its flag, and a bind that finds the flag true adds 10 to offsetY and flyTextOffsetY.
        /// Groups 1 and 2 start true, so successive binds of this view in group 1 get +10, +0, +10
        /// and so on.
        /// </summary>
        private bool[] lastGroupEntityId = { 
            false,
            true,
            true
        };

        #region main
        public MonsterEntitySimpleTopView()
        {
            this.poolKey = PoolKey;
            offsetY = 0;

            showBlood = true;
            isEnableBlood = true;

            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0;
            isLastShow = false;
        }

        protected override void __delete()
        {
            entity = null;
            entityTrans = null;
            entityData = null;

            base.__delete();
        }

        protected override void OnCacheObject()
        {
            // Caches the bar root, bar sprite and text. The container registration happens once
            // per object, and its id is passed to every later container call.
            hpRoot = Find("hp_node");
            imgNormalHp = CustomUnityUtils.FindSpriteRendererComponent(transform, "hp_node/normal_hp_node/img_hp");

            descText = CustomUnityUtils.FindTextComponent(transform, "desc");
            descNode = Find("desc");

            maxScale = 1.0f;

            instanceId = MonsterEntityTopContainer.Attach(gameObject);
        }

        protected override void OnCreate()
        {
        }
        #endregion


        #region listener
        protected override void OnHide()
        {
        }
        #endregion

        #region entity
        public override void BindEntity(BattleBaseEntity entity)
        {
            this.entity = entity;
            this.entityTrans = entity.transform;
            this.entityData = entity.entityData;

            BattleNpcEntity npc = (BattleNpcEntity)entity;
            this.config = npc.GetConfigData();

            if (DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = entity.entityData.id.ToString();
            }

            // The own side gets sprite hp1, and every other group gets hp2.
            if (entityData.groupIndex == battlePvpProxy.groupIndex)
            {
                imgNormalHp.sprite = BattleDefine.CommonUITex["hp1"];
            }
            else
            {
                imgNormalHp.sprite = BattleDefine.CommonUITex["hp2"];
            }

            // The text starts as max hp; RefreshHp replaces it with current hp only while
            // showEntityTop is set.
            descText.text = this.entity.GetTotalAttr(BattleDefine.Attr.max_hp).ToString();
            if (BattleDefine.showEntityTop)
            {
                this.SetBloodState(true);
                this.SetDescActive(true);
            }

            // Fly text sits at hp_offset plus the first value of battle const 105; for example,
            // hp_offset 120 and a const of 30 give 150, before any +10 below.
            this.flyTextOffsetY = config.hp_offset + battleConfigProxy.Get_BattleData_data_const(105).GetArrayInt()[0];
            SetOffsetY(config.hp_offset);

            if(lastGroupEntityId[entityData.groupIndex])
            {
                offsetY += 10f;
                flyTextOffsetY += 10f;

                lastGroupEntityId[entityData.groupIndex] = false;
            }
            else
            {
                lastGroupEntityId[entityData.groupIndex] = true;
            }

            float scale = 1.0f;
            int ratio = 0;
            int offsetX = 0;
            // Only boss differs, with scale 1.6, ratio 8 and x offset 2; small monster, elite and
            // any other category use 1.2, 18 and -20.
            switch (config.unit_category_type)
            {
                case (int)BattleDefine.UnitCategoryType.small_monster:
                    scale = 1.2f;
                    ratio = 18;
                    offsetX = -20;
                    break;
                case (int)BattleDefine.UnitCategoryType.elite:
                    scale = 1.2f;
                    ratio = 18;
                    offsetX = -20;
                    break;
                case (int)BattleDefine.UnitCategoryType.boss:
                    scale = 1.6f;
                    ratio = 8;
                    offsetX = 2;
                    break;
                default:
                    scale = 1.2f;
                    ratio = 18;
                    offsetX = -20;
                    break;
            }
            maxScale = scale;

            MonsterEntityTopContainer.OnBindEntity(instanceId, maxScale, ratio, offsetX);
            // The bar is refreshed after the container takes the new scale, which it would
            // otherwise reset to full.
            this.RefreshHp();
        }

        public override void SetDescActive(bool flag)
        {
            descNode.SetSmartActive(flag);
        }

        /// <summary>
        /// While blood is disabled, a hidden bar stays hidden, but a shown bar can still be hidden.
        /// Repeating the current state does nothing.
        /// </summary>
        public override void SetBloodState(bool flag)
        {
            if (!isEnableBlood && !showBlood)
            {
                return;
            }

            if (this.showBlood == flag) return;

            hpRoot.SetSmartActive(flag);
            this.showBlood = flag;
            if (flag) this.RefreshPos();
        }

        public override void SetEnableBlood(bool flag)
        {
            // Boss units (category 4) ignore this, as in MonsterEntityTopView, so their bar can't be disabled.
            if (this.config.unit_category_type == (int)BattleDefine.UnitCategoryType.boss)
            {
                return;
            }
            this.isEnableBlood = flag;
        }

        /// <summary>
        /// Once ChangeShieldValue has set isLastShow, visibility is frozen until OnReset. Otherwise
        /// the bar shows when hp is below max, or whenever showEntityTop is set.
        /// </summary>
        public override void LessMaxHpShow()
        {
            if (isLastShow) return;

            long maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            bool flag = entity.GetTotalAttr(BattleDefine.Attr.hp) < maxHp;
            if (BattleDefine.showEntityTop)
            {
                flag = true;
            }
            this.SetBloodState(flag);
        }

        /// <summary>
        /// Also false while the bar is hidden or disabled, so RefreshPos skips such bars.
        /// </summary>
        public override bool WillShowBlood()
        {
            if (this.entityTrans == null) return false;
            if (this.showBlood == false || this.isEnableBlood == false) return false;

            return true;
        }

        /// <summary>
        /// Passes the render position, grid, offsetY, overturn flag and group to the container,
        /// which positions both the entity and the UI.
        /// </summary>
        public override void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex)
        {
            BattleNpcEntity npc = (BattleNpcEntity)entity;
            MonsterEntityTopContainer.UpdateEntityAndUI(
                npc, 
                instanceId, 
                npc.GetConfigData().base_id, 
                entity.curGrid, 
                renderPos.x, 
                renderPos.y,
                renderPos.z,
                offsetY, 
                BattleDefine.isUIOverturn, 
                groupIndex);
        }

        public override void RefreshPos()
        {
            if (!WillShowBlood()) return;
            
            ManualRefreshPos();
        }

        public override void ManualRefreshPos()
        {
            BattleNpcEntity npc = (BattleNpcEntity)entity;
            MonsterEntityTopContainer.UpdateEntityUI(npc, instanceId, npc.GetConfigData().base_id ,entity.curGrid, offsetY, BattleDefine.isUIOverturn);
        }

        /// <summary>
        /// The container writes the UI x and y; the returned Vector2 becomes a Vector3 with z 0.
        /// </summary>
        public override UnityEngine.Vector3 GetUIPos()
        {
            BattleNpcEntity npc = (BattleNpcEntity)entity;
            float posX, posY;
            MonsterEntityTopContainer.GetEntityUIPos(npc, npc.GetConfigData().base_id, entity.curGrid, BattleDefine.isUIOverturn, out posX, out posY);
            return new UnityEngine.Vector2(posX, posY);
        }

        public override void RefreshHp()
        {
            if (this.showBlood == false || this.isEnableBlood == false) return;

            float maxHp = this.entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            float curHp = this.entity.GetTotalAttr(BattleDefine.Attr.hp);

            if (BattleDefine.showEntityTop)
            {
                this.descText.text = curHp.ToString();
            }

            // A zero max hp is replaced by a tiny value so the division stays finite; the clamps
            // then keep both fractions within 0 to 1.
            if (maxHp == 0)
            {
                maxHp = 0.00001f;
            }

            float hpRatioHp = Mathf.Clamp(curHp / maxHp, 0, 1);
            float hpRatioShield = Mathf.Clamp(shieldValue / maxHp, 0, 1);

            float ratio0 = 0;
            float ratio1 = 0;

            // Hp fills from the left and shield follows it, with the shield capped at the bar end.
            // For example, with max 1000, hp 600 and shield 300, the fractions are 0.6 and 0.9.
            // With shield 500, 0.5 > 0.4, so hp is pushed back to 0.5 and the shield ends at 1.
            if (hpRatioShield > 1f - hpRatioHp)
            {
                ratio0 = 1f - hpRatioShield;
                ratio1 = 1.0f;
            }
            else
            {
                ratio0 = hpRatioHp;
                ratio1 = hpRatioHp + hpRatioShield;
            }

            // Both fractions are scaled by maxScale; for example, 0.6 and 0.9 at the boss scale
            // 1.6 give 0.96 and 1.44.
            float ratio0_world = ratio0 * maxScale;
            float ratio1_world = ratio1 * maxScale;
            MonsterEntityTopContainer.SetHpScale(instanceId, ratio0_world, maxScale, ratio1_world);
            // Runs after every drawn refresh, so a return to full hp can hide the bar.
            LessMaxHpShow();
        }

        //shieldValue为护盾的总值
        public override void ChangeShieldValue(float value)
        {
            // value is added to the running total, so a negative value lowers it; the bar shows
            // the change on the next RefreshHp. The call also freezes visibility for
            // LessMaxHpShow.
            shieldValue += value;
            isLastShow = true;
        }

        public override void SetOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
        }

        public override Vector3 GetFlyTextPos()
        {
            var pos = this.GetUIPos();
            pos.y += this.flyTextOffsetY;
            return pos;
        }

        /*
         * 重置状态
         */

        public override void OnReset()
        {
            // Clears the shield and the frozen visibility, re-enables the bar, and has the
            // container reset at the maxScale from the last bind.
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0;
            isLastShow = false;
            this.showBlood = true;
            this.isEnableBlood = true;
            MonsterEntityTopContainer.OnReset(instanceId, maxScale);
        }

        public override void ShowDialogue(int textId, int timeout)
        {
        }
        #endregion

        /*
         *根据传进来的参数，生成一个EntityTop
         *重用:
         *   1：如果缓冲池中不为空。返回
         *   2：如果为空，创建一个
         */
        public static MonsterEntitySimpleTopView Create(float offsetY, int groupIndex)
        {
            // The parent depends on groupIndex through MultiPlayer, and offsetY is not read. With
            // FastViewPool in use, the prefab is instantiated only for new views. Otherwise the
            // PoolManager base_view pool is used, and the prefab is instantiated whenever the view
            // lacks a live object; Unity's bool test treats destroyed objects as missing.
            Transform entityTopParent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            MonsterEntitySimpleTopView view = null;
            if (FastViewPool.Used)
            {
                view = (MonsterEntitySimpleTopView)FastViewPool.Instance.Pop(PoolKey);
                if (view == null)
                {
                    view = new MonsterEntitySimpleTopView();
                    view.SetObject(Object.Instantiate(BattleDefine.monsterEntitySimpleTopObject));
                }
            }
            else
            {
                view = (MonsterEntitySimpleTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);
                if (view == null)
                {
                    view = new MonsterEntitySimpleTopView();
                }
                if (!view.gameObject)
                {
                    view.SetObject(Object.Instantiate(BattleDefine.monsterEntitySimpleTopObject));
                }
            }

            view.SetParent(entityTopParent);
            view.Show();

            return view;
        }

        public override void ChangeLastingTimeRatio(float ratio)
        {
        }

        public override void SetLastingTimeActive(bool flag)
        {
        }

        public override void SetFlyTextOffsetY(float offsetY)
        {
        }
    }
}

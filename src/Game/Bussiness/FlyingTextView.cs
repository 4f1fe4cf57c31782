/*
 * Turns battle events into floating text: damage numbers above entities and life changes near the
 * player's or the opponent's life display. ShowFlyingText skips fast-forward, hidden text, no-show
 * damage and summon units, then passes the value and the entity's fly-text position to
 * FlyTextUtils. ShowLevelLifeText picks a FlyTextManager by the sign of the change, the attacker's
 * rank and whether the group is a PvP opponent, and places the text at GetRampartLifePos. That
 * position is cached per group for the cooperative and own sides. The opponent's position is
 * recomputed on every call because it depends on isPvpEnemyUILife, which EndDragCamera toggles.
 */
using System;
using System.Collections.Generic;
using ElteVex.FlyText;
using UnityEngine;

namespace Game.Bussiness
{
    public class FlyingTextView : BaseViewExtend
    {
        private int levelLifeShowNum;

        //生命数值飘字
        private Vector3Cls flyTextVec;
        /// <summary>
        /// Reused to turn flyTextVec into a Vector3 without a new allocation per call.
        /// </summary>
        private Vector3 vec3Tmp;

        /// <summary>
        /// Value of the invincible battle word, read once; ShowLevelLifeText compares against it to
        /// choose the background level.
        /// </summary>
        private int invincibleValue;

        public FlyingTextView(BaseView baseView) : base(baseView)
        {
            this.flyTextVec = new Vector3Cls();
            this.vec3Tmp = Vector3.zero;
            this.invincibleValue = BattleDefine.BattleWordValue["无敌"];
        }

        public override void OnBindEvent()
        {
            this.BindEvent(new Action<BattleDefine.FlyingText, BattleBaseEntity, BattleDefine.FlyingTextScale, long, int, BattleDefine.DmgShow, int>(ShowFlyingText));
            this.BindEvent(new Action<int, int, int, int>(ShowLevelLifeText));
            this.BindEvent(new Action<Transform, int>(ShowConsumeSpText));
            this.BindEvent(new Action(ClearFlyingText));
            this.BindEvent(new Action<LuaDirection>(StartDragCamera));
            this.BindEvent(new Action<LuaDirection>(EndDragCamera));
        }

        public override void OnShow(object arg)
        {
        }

        public override void OnHide()
        {
            // Dropping the cached life positions makes the next show recompute them, and the
            // opponent position source returns to the event-based one.
            ClearFlyingText();
            this.rampartLifeLocalPos.Clear();
            this.isPvpEnemyUILife = true;
            this.levelLifeShowNum = 0;
        }

        Dictionary<int, BaseView> flyingTextClass = new Dictionary<int, BaseView>();
        /// <summary>
        /// World positions of the life text anchor per group; only cooperative and own-group
        /// positions are stored.
        /// </summary>
        private Dictionary<int, Vector3> rampartLifeLocalPos = new Dictionary<int, Vector3>();
        /// <summary>
        /// When true, the opponent's life position comes from the "GetPvpEnemyLifePos" event; when
        /// false, it comes from projecting enemyLifeNodeTransform through the entity camera.
        /// </summary>
        private bool isPvpEnemyUILife = true;

        public void ShowFlyingText(BattleDefine.FlyingText textType, BattleBaseEntity targetEntity, BattleDefine.FlyingTextScale flyTextScale,
          long changeValue, int skillId, BattleDefine.DmgShow dmgShow, int dmgScaleLevel)
        {
            if (battlePvpProxy.isFastForward)
            {
                return;
            }
            if (BattleDefine.isHideFlyText == true)
            {
                return;
            }
            if (dmgShow == BattleDefine.DmgShow.none)
            {
                return;
            }
            // x marks a scaled hit (any dmgScaleLevel above 0), and outside cooperative battles
            // the level is raised by 3: level 0 becomes 3 with x 0, and level 2 becomes 5 with x
            // 1.
            var scale = dmgScaleLevel;
            float x = 0; //飘字特效：暴击
            float y = 0; //飘字特效：元素反应
            float z = 0; //飘字特效：元素反应（异谈）
            if (scale > 0)
            {
                x = 1; 
            }
            if (!battleProxy.IsCooperate())
            {
                scale = scale + 3;
            }
            var groupIndex = targetEntity.entityData.groupIndex;

            if (targetEntity.entityData.entityType == BattleDefine.EntityType.summon_unit)
            {
                return;
            }
            var tempPos = targetEntity.GetFlyTextPos();
            // Text for this one skill id is placed 50 units lower.
            if (skillId == 13000)
            {
                tempPos.y = tempPos.y - 50;
            }

            var isHero = targetEntity.entityData.entityType == BattleDefine.EntityType.hero;
            int heroId = 0;
            // Heroes report their config id; every other entity is cast to BattleNpcEntity, which
            // throws InvalidCastException for any other type.
            if (isHero)
            {
                heroId = ((BattleHeroEntity)targetEntity).GetConfigData().id;
            }
            else
            {
                heroId = ((BattleNpcEntity)targetEntity).GetConfigData().base_id;
            }

            // The argument order passes y and z before x, and scale is the adjusted level.
            FlyTextUtils.AddFlyText(changeValue, skillId, dmgShow, flyTextScale, y, z, x, scale, tempPos, heroId, textType);
        }

        public void ShowLevelLifeText(int groupIndex, int value, int atkEntityId, int battleWordValue)
        {
            if (battlePvpProxy.isFastForward)
            {
                return;
            }
            // Stops adding life text once levelLifeShowNum passes 300; OnHide resets it to 0.
            if (this.levelLifeShowNum > 300)
            {
                return;
            }
            var lifePlayerPos = this.GetRampartLifePos(groupIndex);
         
            // Text uses the enemy managers only in PvP and only when the group is not the local
            // player's.
            bool isPvpOpponent = battleProxy.IsPvp() && !battlePvpProxy.IsMe(groupIndex);
            // A zero change is shown as an immune marker: the text is battleWordValue, or "1" when
            // that is 0, and background level 7 is used only for the invincible word.
            if(value == 0)
            {
                var colorBgLevel = 0;
                var fontSizeLevel = 0;
                FlyTextManager managerLifeImmune = isPvpOpponent ? BattleDefine.enemyLevelLifeImmuneMgr : BattleDefine.levelLifeImmuneMgr;
                string flyValueLifeImmune = "1";
                if (battleWordValue != 0)
                {
                    flyValueLifeImmune = battleWordValue.ToString();             
                }
                if(battleWordValue == this.invincibleValue)
                {
                    colorBgLevel = 7;
                }
                FlyTextBuilder.AddCommonFlyText(managerLifeImmune, flyValueLifeImmune, lifePlayerPos.x, lifePlayerPos.y, lifePlayerPos.z, 0, 70, fontSizeLevel, 0.4f, colorBgLevel);
                return;
            }

            var type = 0;
            var commonTextUpDownLevel = -2;

            // The attacker's rank sets the style. A boss gives type 5 and vertical level 0. An
            // elite, or a base id found in dicPvpBoarId, gives 3 and -1. Any other attacker, or a
            // missing one, keeps 0 and -2.
            if (atkEntityId != 0)
            {
                var atkEntity = battleEntityProxy.GetEntity(atkEntityId);

                if (atkEntity != null)
                {
                    if (FindEntityUtils.IsBoss(atkEntity))
                    {
                        type = 5;
                        commonTextUpDownLevel = 0;
                    }
                    else if (FindEntityUtils.IsElite(atkEntity) ||
                        BattleDefine.dicPvpBoarId.ContainsKey(atkEntity.entityData.baseId))
                    {
                        type = 3;
                        commonTextUpDownLevel = -1;
                    }
                }
            }

            FlyTextManager flyTextMng = null;
            string flyValue = null;

            // Damage is negative and already carries its sign, so -120 prints as "-120"; healing
            // gets an explicit plus, so 45 prints as "+45", and always uses vertical level 0.
            if (value < 0)
            {   //掉血飘字
                flyTextMng = isPvpOpponent ? BattleDefine.enemyLevelLifeMgr : BattleDefine.levelLifeMgr;
                flyValue = value.ToString();
            }
            else
            {   //回血飘字
                flyTextMng = isPvpOpponent ? BattleDefine.enemyLevelAddLifeMgr : BattleDefine.levelAddLifeMgr;
                flyValue = "+" + value.ToString();
                commonTextUpDownLevel = 0;
            }

            FlyTextBuilder.AddCommonFlyText(flyTextMng, flyValue, lifePlayerPos.x, lifePlayerPos.y, lifePlayerPos.z, 0, 70, commonTextUpDownLevel, 0.4f, type);
        }

        public Vector3 GetRampartLifePos(int groupIndex)
        {
            Vector3 pos;
            if (this.rampartLifeLocalPos.TryGetValue(groupIndex, out pos))
            {
                return pos;
            }

            // Both the cooperative and the own-group branch follow the same path. They project a
            // world node to the screen with the entity camera, map it into flyTextParent's local
            // space with the UI camera, and apply an offset. They then move levelLifeMgrTrans
            // there and cache and return that transform's world position.
            if (battleProxy.IsCooperate())
            {
                var screenPos = BattleDefine.entityCamera.WorldToScreenPoint(BattleDefine.CooperateLifeNodeTransform.position);

                Vector2 localPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(BattleDefine.flyTextParent, screenPos, CameraUtils.GetUICamera(), out localPos);

                // The offset is (240, 60) on wide screens and (180, 60) otherwise, so a local
                // point (100, 20) becomes (340, 80) on a wide screen.
                var moveX = 240f;
                var moveY = 60f;
                if (!BaseUtils.IsWideScreen())
                {
                    moveX = 180f;
                    moveY = 60f;
                }
                localPos.x += moveX;
                localPos.y += moveY;
                CustomUnityUtils.SetLocalPosition(BattleDefine.levelLifeMgrTrans, localPos.x, localPos.y, 0f);

                var v3 = BattleDefine.levelLifeMgrTrans.position;
                // TryGetValue above ensures the key is absent, so Add does not throw on a
                // duplicate here.
                this.rampartLifeLocalPos.Add(groupIndex, v3);
                return v3;
            }
            else if (battlePvpProxy.IsMe(groupIndex))
            {
                 var screenPos = BattleDefine.entityCamera.WorldToScreenPoint(BattleDefine.LifeNodeTransform.position);

                Vector2 localPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(BattleDefine.flyTextParent, screenPos, CameraUtils.GetUICamera(), out localPos);

                var moveX = 240f;
                var moveY = 60f;
                if (!BaseUtils.IsWideScreen())
                {
                    moveX = 180f;
                    moveY = 60f;
                }
                localPos.x += moveX;
                localPos.y += moveY;
                CustomUnityUtils.SetLocalPosition(BattleDefine.levelLifeMgrTrans, localPos.x, localPos.y, 0f);

                var v3 = BattleDefine.levelLifeMgrTrans.position;
                this.rampartLifeLocalPos.Add(groupIndex, v3);
                return v3;
            }
            else 
            {
                // The opponent position is not cached, because its source switches with
                // isPvpEnemyUILife.
                var v = Vector2.zero;
                if (this.isPvpEnemyUILife)
                {
                    this.flyTextVec.x = 0;
                    this.flyTextVec.y = 0;
                    this.flyTextVec.z = 0;      
                    this.NotifyEvent("GetPvpEnemyLifePos", this.flyTextVec);
                    this.vec3Tmp.x = this.flyTextVec.x;
                    this.vec3Tmp.y = this.flyTextVec.y;
                    this.vec3Tmp.z = this.flyTextVec.z;
                    // The point the event writes is treated as a world point and converted into
                    // flyTextParent's local space, matching the projection branch.
                    v = (Vector2)BattleDefine.flyTextParent.InverseTransformPoint(this.vec3Tmp);
                }
                else
                {
                    var screenPos = BattleDefine.entityCamera.WorldToScreenPoint(BattleDefine.enemyLifeNodeTransform.position);

                    RectTransformUtility.ScreenPointToLocalPointInRectangle(BattleDefine.flyTextParent, screenPos, CameraUtils.GetUICamera(), out v);
                }

                // The opponent offset goes left and down: (-200, -60) on wide screens and (-140,
                // -60) otherwise.
                var moveX = -200f;
                var moveY = -60f;
                if (!BaseUtils.IsWideScreen())
                {
                    moveX = -140f;
                    moveY = -60f;
                }
                v.x += moveX;
                v.y += moveY;
                CustomUnityUtils.SetLocalPosition(BattleDefine.enemyLevelLifeMgrTrans, v.x, v.y, 0f);

                return BattleDefine.enemyLevelLifeMgrTrans.position;
            }
        }

        public void ShowConsumeSpText(Transform targetTransform, int value)
        {
        }

        public void ClearFlyingText()
        {
        }

        // 拖动相机
        public void StartDragCamera(LuaDirection direction)
        {
        }

        public void EndDragCamera(LuaDirection direction)
        {
            // Only Top and Bottom change the flag; any other direction leaves it as it is.
            if (direction == LuaDirection.Top)
            {
                this.isPvpEnemyUILife = true;
            }
            else if (direction == LuaDirection.Bottom)
            {
                this.isPvpEnemyUILife = false;
            }
        }
    }
}

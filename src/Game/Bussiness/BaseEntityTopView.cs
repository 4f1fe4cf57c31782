/*
 * Base classes for the UI views shown above battle entities. BaseEntityTopView registers each such
 * view as an item view in the Battle module and gives empty virtual hooks for position, buff and
 * hp updates. Subclasses must supply the UI and fly-text positions and the blood, shield,
 * lasting-time and offset setters. BaseMonsterEntityTopView adds two proxies held in static
 * fields, so all instances of every subclass share one copy of each, plus a per-instance unit
 * config.
 */
using Game.Bussiness;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public abstract class BaseEntityTopView : BaseView
    {
        public string poolKey;
        public float shieldValue = 0f;
        public float offsetY;
        public float flyTextOffsetY;

        protected override void OnSetViewType()
        {
            // The view type and module name are set here, and every subclass inherits them unless
            // it overrides this method again.
            SetViewType(UIDefine.ViewType.Item);
            SetModuleName("Battle");
        }
        protected override void OnShow(object args = null)
        {
        }
        public virtual void RefreshPos()
        {

        }
        public abstract Vector3 GetUIPos();
        public abstract Vector3 GetFlyTextPos();
        public virtual void BindEntity(BattleBaseEntity entity)
        {

        }
        public virtual void AddBuff(int buffId, int iconId)
        {

        }
        public virtual void CancelBuff(int buffId)
        {

        }

        public virtual void RefreshHp()
        {

        }
        public virtual void InitHp()
        {

        }
        public abstract void LessMaxHpShow();
        public void SetNameActive()
        {

        }
        public abstract void SetBloodState(bool flag);
        public abstract void SetDescActive(bool flag);
        public abstract void SetEnableBlood(bool flag);
        public abstract void ChangeShieldValue(float value);
        public abstract void ChangeLastingTimeRatio(float ratio);
        public abstract void SetLastingTimeActive(bool flag);
        public abstract void SetOffsetY( float offsetY);
        public abstract void SetFlyTextOffsetY( float offsetY);
        public abstract void ManualRefreshPos();
    }

    public abstract class BaseMonsterEntityTopView : BaseEntityTopView
    {
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattlePvpProxy battlePvpProxy;
        protected Game.BussinessData.UnitInfo config;

        /// <summary>
        /// Each constructor call checks the static proxies and fetches them from the Facade only
        /// while they are null. The first instance created fills them, and later instances reuse
        /// the same objects.
        /// </summary>
        public BaseMonsterEntityTopView()
        {
            if (battleConfigProxy == null)
            {
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
        }
        public virtual void ShowDialogue(int textId, int timeout)
        {

        }
        public abstract void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex);

        public abstract bool WillShowBlood();
        public virtual void Refresh(float delta)
        {
        }
    }
}

/*
 * NPC for a transition cutscene: only the order-1 entity gets a top view. Each UpdateLogic call
 * runs movement, plays "stand" once a scheduled logic frame is reached, and, after StartMove,
 * waits for the entity's z to fall to 42000 or less. At that point it rescales and shows the
 * entity once.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// NPC实体类 - 普通npc 过场动画
    /// </summary>
    public class BattleTransitionNpcEntity : BattleNpcEntity
    {
        #region 变量
        /// <summary>
        /// 是否开始冲锋
        /// </summary>
        private bool isStartMove;  
        #endregion

        #region 公共方法

        public BattleTransitionNpcEntity(EntityData entityData) : base(entityData)
        {
        }

        #region BattleNpcEntity接口
        protected override void CreateMonsterEntityTop()
        {
            // Only the order-1 entity gets the transition top view, bound to itself, and every
            // other entity gets none.
            if (currentEntityData.order == 1)
            {
                entityTop = MonsterEntityTransitionTopView.Create(0, entityData.groupIndex);
                if (entityTop != null)
                {
                    entityTop.BindEntity(this);
                }
            }
        }
        public override void DelEntityTop()
        {
            if (entityTop == null)
            {
                return;
            }
            entityTop.Destroy();
            entityTop = null;
        }
        public override void SetActive(bool flag)
        {
            if (this.gameObject != null)
            {
                this.gameObject.SetSmartActive(flag);
            }

            if (entityTop != null)
            {
                entityTop.SetBloodState(flag);
            }
        }
        public void SetEntityTopActive(bool flag)
        {
            if (entityTop != null)
            {
                entityTop.SetBloodState(flag);
            }
        }
      

        public override void UpdateLogic(int delta)
        {
            UpdateMoveLogic(delta);
            
            // Zero means no stand animation is scheduled; any other value plays it once the global
            // logic frame reaches it.
            if (playStandAnimLogicFrame != 0 && BattleDefine.logicFrame >= playStandAnimLogicFrame)
            {
                PlayAnim("stand");
            }

            // After StartMove, a z that moves from 43000 to 41900 triggers this on that frame, and
            // clearing isStartMove keeps the rescale and show from running again.
            if (isStartMove && GetPos().z <= 42000)
            {
                SetScale(700, 100000, null);
                SetScale(1000, null, 1000);
                SetActive(true);
                isStartMove = false;
            }

        }
        #endregion

        #region 
        /// <summary>
        /// Only sets the flag, and the work happens in later UpdateLogic calls.
        /// </summary>
        public void StartMove()
        {
            isStartMove = true;
        }

        #endregion
        #endregion
    }
}

/*
 * Provides an attack carrier with no visual or hit logic of its own. Create binds an empty object
 * at the data's beginPos, and UpdateLogic does nothing until SetRemove(int) is called. Removal
 * then waits delayRemoveTime before the proxy takes the carrier, and __delete disposes any entries
 * in effectPlays before base cleanup.
 */
namespace Game.Bussiness
{
    public class BattleEmptyAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Time accumulated since removal was requested; it grows only while a positive delay is
        /// pending.
        /// </summary>
        private int removeTimeCount;
        private int delayRemoveTime;
        private EmptyAtkEntityData currentEntityData;
        public BattleEmptyAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = (EmptyAtkEntityData)entityData;
            isRemove = false;
        }
        protected override void __delete()
        {
            // The loop runs over a copy of the values, so effectPlays is not being enumerated
            // while its effects are deleted; the dictionary is cleared only after all of them are
            // gone.
            EffectBase[] effectArr = new EffectBase[this.effectPlays.Values.Count];
            this.effectPlays.Values.CopyTo(effectArr, 0);

            for (int i = 0; i < effectArr.Length; i++)
            {
                effectArr[i].DeleteMe();
            }
            effectArr = null;
            this.effectPlays.Clear();

            base.__delete();
        }
        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }
        public override void Create()
        {
            this.CreateObject();
            var beginPos = currentEntityData.beginPos;
            InitPos(beginPos.x, beginPos.y, beginPos.z);

        }
        private void CreateObject()
        {
            BattleUtils.GetEmptyBound(entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("攻击空载体:[释放ID:{0}][id:{1}]", entityData.relId, entityData.id);
            }
        }

        public override void UpdateLogic(int delta)
        {
            if (!isRemove) return;
            // A delay of zero or less removes the carrier on the first update after SetRemove;
            // delay 300 with delta 100 removes it on the third update.
            if (delayRemoveTime > 0)
            {
                removeTimeCount += delta;
                if (removeTimeCount < delayRemoveTime)
                {
                    return;
                }
            }
            battleEntityProxy.RemoveAtkEntity(this, true);
        }
        public void SetRemove(int delayRemoveTime)
        {
            this.isRemove = true;
            this.delayRemoveTime = delayRemoveTime;
        }
        public override bool CanBeAttack()
        {
            return true;
        }
    }
}

/*
 * Behaviour-tree action that attaches a UnitEffect to each cached target entity, at a bone with an
 * offset, and runs for effectLength ms. The effect id can be replaced from the skill's effectParam
 * array. Effects go into effectList only when effectBreak is false, so RemoveEffect, called from
 * OnReset and on delete, deletes only those; effects created with effectBreak are not deleted by
 * this node.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;
    using UnityEngine;

    // 创建作用在目标身上的特效 
    public class ActionTargetEntityEffect : BNodeAction
    {
        // 计时
        private int timeCount = 0;

        // 持续时间
        private int lastingTime = 0;

        // 是否可以被打断
        private bool effectBreak = false;

        // 特效ObjectList
        private List<UnitEffect> effectList = new List<UnitEffect>();

        protected override void __delete()
        {
            // Deletion reuses OnReset so tracked effects are deleted before the base cleanup.
            OnReset();
            base.__delete();
        }

        public override void OnAwake()
        {

        }

        protected override void OnStart()
        {
            timeCount = 0;
            lastingTime = GetInt("effectLength");
            effectBreak = GetBool("effectBreak");
            PlayAnim();
        }

        protected void PlayAnim()
        {
            // A missing target cache means no effects; ids with no matching entity are skipped.
            var targets = GetCacheData<List<int>>("targets") ?? new List<int>();
            int delayShowTime = GetInt("delayShowTime");
            bool isTop = GetBool("isTop");
            int effectId = GetInt("effectId");
            VInt3 offsetPos = GetVInt3("offsetPos");
            int boneType = GetInt("boneType");
            int customBone = GetInt("customBone");
            bool isBreakBone = GetBool("isBreakBone");
            bool effectBreak = GetBool("effectBreak");

            GeometryEntitySkill skillObj = GetInput().skill;
            List<int> effectParam = skillObj.GetSkillParamsArrayInt("effectParam");
            if (effectParam != null)
            {
                // A non-zero id from GetMulEffectIdByParam replaces effectId; it is resolved once
                // for all targets.
                int mulEffectId = BattleUtils.GetMulEffectIdByParam(effectParam, effectId);
                if (mulEffectId != 0)
                {
                    effectId = mulEffectId;
                }
            }

            foreach (var targetId in targets)
            {
                BattleBaseEntity entity = battleEntityProxy.GetEntity(targetId);
                if (entity != null)
                {
                    // 特效的播放速度通过受击特效节点传过来(*1000)
                    int blendTime = delayShowTime;
                    // delayShowTime is used directly as the blend time in ms and scaled to seconds
                    // below.
                    int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                    string path = UtilsPath.GetSkillEffect(effectId);

                    UnitEffect unitEffect = new UnitEffect(entity.entityData.groupIndex);
                    unitEffect.SetIsTop(isTop);
                    unitEffect.SetEffectPath(path, effectId);
                    unitEffect.SetPos(offsetPos.x, offsetPos.y, offsetPos.z);
                    unitEffect.SetBone(boneType, isBreakBone);
                    unitEffect.SetTime(lastingTime * 0.001f, blendTime * 0.001f);
                    unitEffect.SetLayer(layer, false);
                    // The effect is bound to and registered on the target entity before Play.
                    unitEffect.BindEntity(entity, false);
                    entity.AddEffect(unitEffect);
                    unitEffect.Play();

                    // Only effects that are not breakable are tracked for removal.
                    if (effectBreak == false)
                    {
                        effectList.Add(unitEffect);
                    }
                }
            }
        }

        protected override BNodeState OnUpdate(int delta)
        {
            timeCount += delta;
            // Runs while elapsed time is below lastingTime and effectBreak is false; with
            // effectBreak it succeeds on the first update.
            if (timeCount < lastingTime && !effectBreak)
            {
                return BNodeState.running;
            }
            else
            {
                return BNodeState.success;
            }
        }

        // 移除特效
        protected void RemoveEffect()
        {
            foreach (var unitEffect in effectList)
            {
                unitEffect.DeleteMe();
            }
            // Cleared so a second reset or delete does not delete the same effects again.
            effectList.Clear();
        }

        // 重置数据
        public override void OnReset()
        {
            RemoveEffect();
        }
    }
}

/*
 * Triggers a merge skill between the entity in the entityId param and the one in the targetId
 * param, passing both heroes' step values, this buff's ID and its special type and value.
 */
namespace Game.Bussiness
{
    public class StarReallocateBuff : BuffBase
    {
        protected override bool OnExecute()
        {
            var entityId1 = ConfigUtils.GetParamInt(param, "entityId", 0);
            var entityId2 = ConfigUtils.GetParamInt(param, "targetId", 0);
            var attr1 = battleChessProxy.GetHeroAttr(entityId1);
            var attr2 = battleChessProxy.GetHeroAttr(entityId2);
            // The group comes from the first entity.
            var groupIndex = battleEntityProxy.GetEntity(entityId1).entityData.groupIndex;
            var star1 = attr1.step;
            var star2 = attr2.step;
            var targetStar = 0;
            if(ConfigUtils.GetParamString(configParam, "方式") == "均分")
            {
                // 均分 sets the target to (star1 + star2) divided by 2 through DivideCeil; any other
                // 方式 leaves it at 0.
                targetStar = BattleUtils.DivideCeil((star1 + star2), 2);
            }
            int buffSpecialType = ConfigUtils.GetParamInt(this.param, "buffSpecialType", 0);
            int buffSpecialValue = ConfigUtils.GetParamInt(this.param, "buffSpecialValue", 0);

            battleFrameActionCtrl.TriggerMergeSkill(entityId2, groupIndex, star2, targetStar, entityId1, buffId, buffSpecialType, buffSpecialValue);
            return true;
        }
    }
}

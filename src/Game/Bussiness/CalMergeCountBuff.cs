/*
 * Adds to a merge counter kept per group and per hero each time the buff executes. For hero id
 * 30008 only, it then looks through that hero's configured events for a merge-count threshold and
 * builds tip data that compares the current count with that threshold.
 */
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class CalMergeCountBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            var heroBaseId = bindEntity.entityData.baseId;
            var groupIndex = bindEntity.entityData.groupIndex;
            var maxMergeNum = ConfigUtils.GetParamInt(configParam, "次数", 0);
            // A missing or zero 次数 counts as one merge, so an absent param adds 1 and 次数 = 3 adds
            // 3.
            var addMergeNum = (maxMergeNum == 0) ? 1 : maxMergeNum;
            battlePvpProxy.AddMergeCount(groupIndex, heroBaseId, addMergeNum);
            var curMnergeNum = battlePvpProxy.GetMergeCount(groupIndex, heroBaseId);
            
            // Every other hero stops here after the counter update.
            if (heroBaseId != 30008) return true;
            var minPrecious = curMnergeNum;
            // The indexer needs entries for both this group and this hero, otherwise the lookup
            // throws.
            var events = battleEnterCtrl.dicGroupIndexHeroBaseIdEvents[groupIndex][heroBaseId];
            string maxMergeText = ""; 
            bool mergeEnough = false;
            foreach (var v in events)
            {
                var dicEvent = v.configParam;
                var mergeCount =  ConfigUtils.GetParamInt(dicEvent, "最大层数", 0);
                // The first event whose 条件 is 合成层数 with a nonzero 最大层数 sets the threshold. For
                // example, a count of 5 with 最大层数 3 gives minPrecious 3, text "/3" and mergeEnough
                // true, while a count of 2 gives 2, "/3" and false.
                if (ConfigUtils.GetParamString(dicEvent,"条件") == "合成层数" && mergeCount != 0)
                {
                    minPrecious = Mathf.Min(minPrecious, mergeCount);
                    maxMergeText = "/"+mergeCount;
                    mergeEnough = minPrecious>=mergeCount;
                    break;
                }
            }
            if(battlePvpProxy.IsMe(groupIndex)){
                var param = new UpdateHeroTipsItemParam(){
                    currentDesc = minPrecious,
                    targetDesc=maxMergeText,
                    isEnough = mergeEnough
                };
            }
            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}

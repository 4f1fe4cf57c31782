/*
 * Grants a rogue hero pick, either at once or at a set round. When "回合" is not 0, it subscribes to
 * round_start and acts only when the round matches. When it is 0, OnExecute acts directly.
 * GetRogue queues either the fixed "英雄ID" hero or a random pick of "数量" heroes at "星级", and then
 * marks the event for removal.
 */
using LitJson;

namespace Game.Bussiness
{
    public class GetRogueEvent : EventBase
    {
        private int round;
        
        public override void OnAwake()
        {
            PrintUtils.LogTable("GetRogueEvent config", config);
            this.round = GetInt("回合");
            if (this.round != 0)
            {
                BattleEventParam bEvent = new BattleEventParam
                {
                    eventId = this.eventId, 
                    callParam = OnRoundStartEvent, 
                };
                this.AddEvent(BattleDefine.Event.round_start, bEvent);
            }
        }

        protected override OptResult OnExecute()
        {
            if (this.round == 0)
            {
                GetRogue();
            }
            return OptResult.True;
        }
        
        private long OnRoundStartEvent(BattleEventCallParam _params, int eventtype)
        {
            BattleEventRoundStartCallParam param = (BattleEventRoundStartCallParam) _params;
            if (param.round == this.round)
            {
                GetRogue();
            }
            return 0L;
        }

        private void GetRogue()
        {
            int heroId = ConfigUtils.GetParamInt(this.configParam, "英雄ID", 0);
            if (heroId != 0)
            {
                // 固定英雄
                SingleRogueFrameAction action = BattleFrameActionData.GetSingleRogue(groupIndex, heroId, 0, 0, false, GetString("描述"));
                // The fixed hero is queued as a local frame action 4 logic frames after
                // BattleDefine.logicFrame.
                battleFrameActionCtrl.AddLocalFrameAction(BattleDefine.logicFrame + 4, action, false);
                SetRemove(true);
            }
            else
            {
                // 随机英雄
                int heroNum = GetInt("数量", 1);
                int heroStep = GetInt("星级", 1);
                
                string dType = GetString("类型");
                // Multi-select is used only for the exact value "多选".
                bool isM = dType == "多选";
                
                // The random pick uses battlePvpProxy.groupIndex, while the fixed path uses this
                // event's groupIndex.
                battleFrameActionCtrl.AddSingleRogue(battlePvpProxy.groupIndex, 0, heroNum, heroStep, isM);
                SetRemove(true);
            }
        }
    }
}

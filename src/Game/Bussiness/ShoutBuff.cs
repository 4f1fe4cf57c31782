/*
 * With 类型 set, turns a guild-challenge boss UI flag on while the buff lives: 掉宝箱 drives the leave
 * indicator and 狂暴 the rage indicator. Without 类型, it shows the 文本 speech bubble at the entity's
 * render position.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ShoutBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            if (ConfigUtils.ExistsParam(configParam, "类型")) {
                var type = ConfigUtils.GetParamString(configParam, "类型");
                // 类型 values other than these two send no event.
                if (type == "掉宝箱") {
                    battleFacade.NotifyEvent("ChangeGuildChallengeBossLeaveActive", true);
                }
                else if (type == "狂暴") {
                    battleFacade.NotifyEvent("ChangeGuildChallengeBossRageActive", true);
                }
            }
            else {
                var text = ConfigUtils.GetParamString(configParam, "文本");
                var param = new Dictionary<string, object>();
                param["pos"] = bindEntity.GetRenderPos();
                param["desc"] = text;
                battleFacade.NotifyEvent("ShowEntityShout", param);
            }
            return true;
        }

        protected override void OnDestroy()
        {
            // Mirrors OnExecute so the flag set there is turned off; the plain-text case has
            // nothing to undo.
            if (ConfigUtils.ExistsParam(configParam, "类型")) {
                var type = ConfigUtils.GetParamString(configParam, "类型");
                if (type == "掉宝箱") {
                    battleFacade.NotifyEvent("ChangeGuildChallengeBossLeaveActive", false);
                }
                else if (type == "狂暴") {
                    battleFacade.NotifyEvent("ChangeGuildChallengeBossRageActive", false);
                }
            }
        }
    }
}

/*
 * Singleton that routes notices to the Lua NoticeManager and keeps two one-shot C# callbacks, one
 * for confirm and one for cancel. The display calls look up the global Lua NoticeManager table and
 * its Instance field on each call. ConfirmTips, FloatTipsByString and ShowServerNotice return
 * silently if the table, the instance or the function is missing; SetHideConfirmTips does no such
 * checks. Callbacks are stored by the Register methods and cleared by the Unregister methods, by a
 * single run of the Invoke methods, and, for submit only, by CloseConfrimTips.
 */
using System;
using LuaInterface;
using Game.Logic;

namespace Game.Bussiness
{
    public class NoticeManager : BaseClass
    {
        /// <summary>
        /// Created eagerly; the constructor is private, so this field holds the only instance.
        /// </summary>
        public static NoticeManager Instance = new NoticeManager();

        /// <summary>
        /// Only the latest registration is kept: registering again replaces the earlier action.
        /// </summary>
        private Action confirmSubmitFunc;
        private Action confirmCancelFunc;

        private GameContext ctx = GameContext.GetInstance();

        private NoticeManager()
        {

        }

        public void PreLoad()
        {
           
        }

        public void ConfirmTips(NoticeConfirmData confirmData)
        {
            // A new Lua table is built from the NoticeConfirmData chunk. Only the eight fields set
            // below reach Lua, so the callbacks, timers, toggle and asset data on confirmData are
            // not passed.
            var data = new LuaTableProxy("NoticeConfirmData").GetChunk();

            // The style enum is sent as its integer value.
            data["type"] = (int)confirmData.type;
            data["lineSpacing"] = confirmData.lineSpacing;
            data["content"] = confirmData.content;
            data["sureLabel"] = confirmData.sureLabel;
            data["sureLabel2"] = confirmData.sureLabel2;
            data["cancelLabel"] = confirmData.cancelLabel;
            data["contentAnchor"] = confirmData.contentAnchor;
            data["hideMonthCardTip"] = confirmData.hideMonthCardTip;

            var tableNotice = ctx.LuaState["NoticeManager"] as LuaTable;
            if (tableNotice != null)
            {
                var tableNoticeINstance = tableNotice["Instance"] as LuaTable;
                if (tableNoticeINstance != null)
                {
                    // ConfirmTips is read from the class table and called with the instance as
                    // self, while the two methods below read their function from the instance
                    // itself.
                    var func = tableNotice.GetLuaFunction("ConfirmTips");
                    if (func != null)
                    {
                        func.Call(tableNoticeINstance, data);
                    }
                }
            }
        }

        public void CloseConfrimTips()
        {
            // Clears only the submit callback; a registered cancel callback stays in place.
            UnRegisterConfirmSubmitAction();
        }

        public void FloatTipsByString(string msg)
        {
            var tableNotice = ctx.LuaState["NoticeManager"] as LuaTable;
            if (tableNotice != null)
            {
                var tableNoticeINstance = tableNotice["Instance"] as LuaTable;
                if (tableNoticeINstance != null)
                {
                    var func = tableNoticeINstance["FloatTipsByString"] as LuaFunction;
                    if (func != null)
                    {
                        func.Call(tableNoticeINstance, msg);
                    }
                }
            }
        }

        public void ShowServerNotice(LuaTable data)
        {

            var tableNotice = ctx.LuaState["NoticeManager"] as LuaTable;
            if (tableNotice != null)
            {
                var tableNoticeINstance = tableNotice["Instance"] as LuaTable;
                if (tableNoticeINstance != null)
                {
                    var func = tableNoticeINstance["ShowServerNotice"] as LuaFunction;
                    if (func != null)
                    {
                        func.Call(tableNoticeINstance, data);
                    }
                }
            }
        }

        public void SetHideConfirmTips(bool flag)
        {
            var tableNotice = ctx.LuaState["NoticeManager"] as LuaTable;
            // Unlike the methods above, this has no null checks: a missing NoticeManager table or
            // Instance field makes it throw.
            var tableNoticeINstance = tableNotice["Instance"] as LuaTable;
            // Sets a field on the Lua instance instead of calling a function.
            tableNoticeINstance["hideConfirmTips"] = flag;
        }

        public void RegisterConfirmSubmitAction(Action func)
        {
            confirmSubmitFunc = func;
        }

        public void UnRegisterConfirmSubmitAction()
        {
            confirmSubmitFunc = null;
        }

        public void RegisterConfirmCancelAction(Action func)
        {
            confirmCancelFunc = func;
        }

        public void UnRegisterConfirmCancelAction()
        {
            confirmCancelFunc = null;
        }

        public void InvokeConfirmSubmit()
        {
            if (confirmSubmitFunc != null)
            {
                // The action runs before the field is cleared, so each registration fires at most
                // once. If the action registers a new submit action while it runs, the null
                // assignment that follows discards it; if the action throws, the field is not
                // cleared.
                confirmSubmitFunc();
                confirmSubmitFunc = null;
            }
        }

        public void InvokeConfirmCancel()
        {
            if (confirmCancelFunc != null)
            {
                // Same order as the submit path: run first, then clear, so a cancel action
                // registered during the run is discarded.
                confirmCancelFunc();
                confirmCancelFunc = null;
            }
        }

    }
}

/*
 * Registry of UI panels keyed by panel name, letting the guide find a node inside a registered
 * panel by path.
 */
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class PlayerGuideUINodeCtrl : Controller
    {
        Dictionary<string, BaseView> dicPanel = new Dictionary<string, BaseView>();
        
        public PlayerGuideUINodeCtrl(Facade facade) : base(facade) { }
        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }

        public void CleanAllPanel()
        {
        }

        public void RegisterPanel(BaseView panel)
        {
            if (DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogFormat("新手注册面板: ({0})", panel.name);
            }
            // Registering a second panel with the same name replaces the first.
            dicPanel[panel.name] = panel;
        }
        
        public RectTransform GetUINode(string uiName, string nodePath)
        {
            BaseView panel;
            // An unregistered UI name logs and returns null, so callers must handle null.
            if (!dicPanel.TryGetValue(uiName, out panel))
            {
                PrintUtils.LogColorFormat("还不存在UI[{0}]", uiName);
                return null;
            }
            // The found transform is cast to RectTransform.
            return (RectTransform) panel.Find(nodePath);
        }
    }
}

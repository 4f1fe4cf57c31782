/*
 * Fetches battle templates over HTTP and replays a chosen one as a battle. The list request stores
 * the template array and raises a UI event. The detail request stores the parsed template and
 * turns its seeds, equipment and general entries into a Lua table sent through the PVP proxy,
 * queuing rogue indices along the way. After BeginUpdateTemplate, Update runs a throttled state
 * machine: it opens grids, then places heroes from the layout matching the selected battle type,
 * then applies the queued rogues. ResetData clears this state only when a template battle was in
 * use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using Newtonsoft.Json;
using UnityEngine;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;
using Newtonsoft.Json.Linq;

namespace Game.Bussiness
{
    public class BattleTemplateCtrl : Controller
    {
        private BattlePvpProxy          battlePvpProxy;
        private BattleFrameActionCtrl   battleFrameActionCtrl;
        private BattleLevelProxy        battleLevelProxy;
        private BattleRogueCtrl         battleRogueCtrl;
        private BattleOverCtrl          battleOverCtrl;
        private BattleEnterCtrl         battleEnterCtrl;
        /// <summary>
        /// Supplies the LuaState that SendBeginBattleMsg uses to build every outgoing table.
        /// </summary>
        public  GameContext ctx = GameContext.GetInstance();

        //适用的网格(左2*1的网格)
        private int[] aryGroudOneGrids = new int[]{159, 171, 172, 183, 184, 195, 196, 197, 207, 208, 209, 219, 220, 221, 231, 232, 233};
        //适用左2*1的网格
        private Dictionary<int, int> dicGroupOneGridOfGroup = new Dictionary<int, int>();
        
        /// <summary>
        /// Starts as Online; ChangeTemplateUrlModel flips it and GetTemplateUrl picks the base
        /// address from it.
        /// </summary>
        private TemplateUrlModel templateUrlModel = TemplateUrlModel.Online;

        /// <summary>
        /// Field names match the JSON keys, so JsonConvert fills them by name.
        /// </summary>
        public class TemplateListResponse
        {
            public int count;
            public bool success;
            public Template[] templates;
        }
            
        public class Template
        {
            public string description;
            public string id;
            public string name;
        }
            
        public class TemplateDetailResponse
        {
            public bool success;
            public TemplateDetail template;
        }
            
        /// <summary>
        /// Each JArray list holds positional entries whose meaning depends on index. equip_list
        /// entries are read as [eqm_id, enhance_level, attrs, entries, gems]. A layouts entry is
        /// read as [battleType, positions]. An events entry has its event id at index 1.
        /// </summary>
        public class TemplateDetail
        {
            public int battle_seed;
            public int other_seed;
            public int crit_rate;
            public string description;
            [JsonProperty("equip_list")]
            public List<JArray> equip_list;
            public string id;
            public string name;
            [JsonProperty("events")]
            public List<JArray> events;
            [JsonProperty("general_list")]
            public List<JArray> general_list;
            [JsonProperty("layouts")]
            public List<JArray> layouts;
        }

        private Template[] aryTemplates;
        private TemplateDetail templateDetail;

        /// <summary>
        /// Set by RequestTemplateById. Read by GetHeroPositions to pick a layout, and by Update,
        /// GetCoopEventList and CreateCoopEvent to enable the battle-type-2 behaviour.
        /// </summary>
        private int selectBattleType;                   //当前选择的 测试 battletype
        private int selectLevelId;                      //当前选择的 关卡
        private int selectMonHpRatio;                   //当前选择的 关卡斯怪物血量比例
        private bool isDebug;                           //是否测试战斗

        public bool beginUpdateTemplate;                //是否开始更新布置战斗
        /// <summary>
        /// Set true only by BeginUpdateTemplate; ResetData does nothing unless it is true.
        /// </summary>
        public bool isUseTemplateBattle;                //使用模版战斗布置 (这个布尔值 将影响系统 是否发送hero 的完整性 功能)

        /// <summary>
        /// Filled by SendBeginBattleMsg from general entries of type 3 with a positive val.
        /// Consumed in order by the UseRogue step and cleared by ResetData.
        /// </summary>
        private List<int> aryRogueList = new List<int>();
        
        #region 布置战斗

        /// <summary>
        /// Update walks these states in declared order: OpenGird, then CallHero, then UseRogue,
        /// then back to None.
        /// </summary>
        private enum UpdataStatus
        {
            None,
            OpenGird,  // 开放网格
            CallHero,  // 布置武将
            UseRogue,  // 使用天赋
        }

        private UpdataStatus    updataStatus;
        /// <summary>
        /// Position inside the current step's list. It is reset to 0 on every state change so the
        /// next step starts from its first entry.
        /// </summary>
        private int             updateStatusIndex;
        /// <summary>
        /// Cached result of GetHeroPositions; null means no layout has been resolved yet.
        /// </summary>
        private List<List<int>> curHeroPositions;
        /// <summary>
        /// Countdown reduced by Update's delta; while it is positive, Update does nothing else.
        /// </summary>
        private int             updataActionTime;
        public BattleTemplateCtrl(Facade facade) : base(facade)
        {
            for (int i = 0; i < aryGroudOneGrids.Length; i++)
            {
                dicGroupOneGridOfGroup.Add(aryGroudOneGrids[i], 1);
            }
        }

        /// <summary>
        /// Each reference is fetched only while still null, so references that already exist are
        /// kept across a reload.
        /// </summary>
        public override void OnLuaReload()
        {
            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            if (battleFrameActionCtrl == null)
            {
                battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            }
            if (battleLevelProxy == null)
            {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            if (battleRogueCtrl == null)
            {
                battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            }
            if (battleOverCtrl == null)
            {
                battleOverCtrl = Facade.GetCtrl<BattleOverCtrl>();
            }
            if (battleEnterCtrl == null)
            {
                battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            }
        }
        public override void ResetData()
        {
            if (isUseTemplateBattle)
            {
                // Besides clearing template data, this also sets the PVP proxy frame back to 0 and
                // stops the state machine.
                scEventInfos.Clear();
                isUseTemplateBattle = false;
                battlePvpProxy.frame               = 0;
                beginUpdateTemplate = false;
                updataStatus = UpdataStatus.None;
                updateStatusIndex  = 0;
                curHeroPositions = null;
                aryRogueList.Clear();
                
                aryTemplates = null;
                templateDetail = null;
                foreach (var v in aryEvents)
                {
                    if (v != null)
                    {
                        // Each created coop event is flagged for removal before the list is
                        // emptied, so a later CreateCoopEvent starts from nothing.
                        v.SetRemove(true);
                    }
                }
                aryEvents.Clear();
            }
        }
        public override void OnInitialize()
        { 
            OnLuaReload();
        }

        /// <summary>
        /// Scans every layout and keeps the last one whose first element equals selectBattleType.
        /// For example, with layouts [[1,A],[2,B]] and battle type 2 it returns B. It returns null
        /// if layouts is null or nothing matches. templateDetail must already be set.
        /// </summary>
        public List<List<int>> GetHeroPositions()
        {
            if (curHeroPositions == null)
            {
                var layouts = templateDetail.layouts;
                if (layouts != null)
                {
                    foreach (JArray item in layouts)
                    {
                        if ((int)item[0] == selectBattleType)
                        {
                            curHeroPositions = item[1].ToObject<List<List<int>>>();
                        }
                    }
                }
            }

            return curHeroPositions;
        }

        /// <summary>
        /// Does one action per pass. Each pass sets the countdown back to 66, and later calls
        /// subtract delta until it runs out, which spaces out the actions.
        /// </summary>
        public void Update(int delta)
        {
            if (!beginUpdateTemplate)
            {
                return;
            }
            
            //为了debug好看点，分帧做
            if (updataActionTime > 0)
            {
                updataActionTime -= delta;
                return;
            }
            updataActionTime = 66;
            
            if (updataStatus == UpdataStatus.OpenGird)
            {
                var curGridGroups = GetHeroPositions();
                if (curGridGroups != null)
                {
                    // Advances the index past each entry whose grid can already be placed. It
                    // opens the first grid that cannot be placed and breaks, so at most one grid
                    // opens per pass. For example, with three entries where only the third is not
                    // placeable, one pass opens the third grid, leaves the index at 3 and switches
                    // to CallHero.
                    for (int i  = updateStatusIndex; i < curGridGroups.Count; i++)
                    {
                        ++updateStatusIndex;
                        var gridInfo = curGridGroups[i];
                        int newSize  = dicGroupOneGridOfGroup.ContainsKey(gridInfo[0]) ? 1 : 2;
                        bool isHas = battleLevelProxy.CanPlaceGrid(BattleDefine.PlaceType.highland, gridInfo[0], newSize);
                        if (!isHas)
                        {
                            battleFrameActionCtrl.AddOpenGrid(gridInfo[0], 0, newSize, true, 0, 0);
                            break;
                        }
                    }
                    
                    // The switch to CallHero happens once the index has passed every layout entry.
                    if (updateStatusIndex >= curGridGroups.Count)
                    {
                        updateStatusIndex = 0;
                        updataStatus = UpdataStatus.CallHero;
                    }
                }
                else
                {
                    // With no matching layout, the whole run stops here and the hero and rogue
                    // steps are skipped.
                    updateStatusIndex = 0;
                    updataStatus = UpdataStatus.None;
                    beginUpdateTemplate = false;
                }
            }
            else if (updataStatus == UpdataStatus.CallHero)
            {
                var curGridGroups = GetHeroPositions();
                // Places one hero per pass. It passes entry elements 0, 1 and 2 with the size from
                // the grid dictionary. After the last entry, one pass only switches to UseRogue.
                if (updateStatusIndex < curGridGroups.Count)
                {
                    var callHeroInfo = curGridGroups[updateStatusIndex++];
                    int newSize = dicGroupOneGridOfGroup.ContainsKey(callHeroInfo[0]) ? 1 : 2;
                    battleFrameActionCtrl.AddPlaceRoleIntegrateAction(callHeroInfo[0], callHeroInfo[1], newSize, true, BattleDefine.HeroSource.Change, 0, callHeroInfo[2],false);
                }
                else
                {
                    updateStatusIndex = 0;
                    updataStatus = UpdataStatus.UseRogue;
                }
            }
            else if (updataStatus == UpdataStatus.UseRogue)
            {
                // Applies one queued rogue per pass locally. In battle type 2 it also sends the
                // same rogue as a common op through the PVP proxy.
                if (updateStatusIndex < aryRogueList.Count)
                {
                    int rogueIndex = aryRogueList[updateStatusIndex++];
                    battleRogueCtrl.UseRogue(rogueIndex, 1, 1, BattleDefine.UseRogueType.normal, 0, 0, 0);
                    if (selectBattleType == 2)
                    {
                        UseRogueFrameAction useRogueData = BattleFrameActionData.GetUseRogue(rogueIndex, 1, 2, 1, 0, 0, 0);
                        battlePvpProxy.SendMyCommonOp(useRogueData);
                    }
                }
                else
                {
                    // The rogue list is exhausted, so the template run is finished and Update
                    // returns early from then on.
                    updateStatusIndex = 0;
                    updataStatus = UpdataStatus.None;
                    beginUpdateTemplate = false;
                }
            }
        }
        
        #endregion 布置战斗
        /// <summary>
        /// 请求所有模版
        /// </summary>
        public void RequestAllTemplate()
        {
            // The result arrives through the two callbacks; the URL depends on the current
            // templateUrlModel.
            string templateUrl = GetTemplateUrl();
            HttpClient httpClient = new HttpClient();
            httpClient.SendRequest(templateUrl, OnRequestAllTemplateSuccess, OnRequestAllTemplateError);
        }
        
        /// <summary>
        /// aryTemplates is stored and the view event raised only when parsing succeeds and success
        /// is true. A parsed response with success false changes nothing.
        /// </summary>
        private void OnRequestAllTemplateSuccess(string jsonString)
        {
            TemplateListResponse response = JsonConvert.DeserializeObject<TemplateListResponse>(jsonString);
            if (response != null)
            {
                if (response.success)
                {
                    aryTemplates = response.templates;
                    Debug.LogErrorFormat("请求解析成功： {0} {1}", aryTemplates != null, jsonString);
                    NotifyEvent("ShowTemplateDebugView");
                }
            }
            else
            {
                Debug.LogErrorFormat("请求解析失败： {0}", jsonString);
            }
        }
        
        private void OnRequestAllTemplateError(string text)
        {
            Debug.LogError("请求所有模版失败： " + text);
        }
        
        /// <summary>
        /// 请求特定模板
        /// </summary>
        public void RequestTemplateById(string id, int battleType, int levelId, int monHpRatio, bool isDebug)
        {
            string templateUrl = GetTemplateUrl();
            templateUrl = templateUrl + "/" + id;
            HttpClient httpClient = new HttpClient();
            selectBattleType = battleType;
            selectLevelId = levelId;
            selectMonHpRatio = monHpRatio;
            this.isDebug = isDebug;
            httpClient.SendRequest(templateUrl, OnRequestOneTemplateSuccess, OnRequestOneTemplateError);
        }
        
        /// <summary>
        /// On success the template is stored and the begin-battle message is sent at once. The
        /// layout steps still wait for BeginUpdateTemplate.
        /// </summary>
        private void OnRequestOneTemplateSuccess(string jsonString)
        {
            TemplateDetailResponse response = JsonConvert.DeserializeObject<TemplateDetailResponse>(jsonString);
            if (response != null)
            {
                if (response.success)
                {
                    templateDetail = response.template;
                    Debug.LogErrorFormat("请求特定模板解析成功： {0} {1}", templateDetail != null, jsonString);
                    SendBeginBattleMsg();
                }
            }
            else
            {
                Debug.LogErrorFormat("请求解析失败： {0}", jsonString);
            }
        }
        
        private void OnRequestOneTemplateError(string text)
        {
            Debug.LogError("请求单个模版失败： " + text);
        }

        /// <summary>
        /// 获取所有模版
        /// </summary>
        public Template[] GetAllTemplates()
        {
            return aryTemplates;
        }

        /// <summary>
        ///  获取当前模版详情
        /// </summary>
        public TemplateDetail GetCurTemplateDetail()
        {
            return templateDetail;
        }
        
        /// <summary>
        /// 开始更新布置战斗
        /// </summary>
        public void BeginUpdateTemplate()
        {
            beginUpdateTemplate = true;
            isUseTemplateBattle = true;
            battlePvpProxy.isRobot = false;
            updataStatus = UpdataStatus.OpenGird;
            NotifyEvent("ShowTempalteCoopBuff");

            if (isDebug)
            {
                MemoryCollector.Instance.EndCollector();
            }
        }

        /// <summary>
        /// 发送开始战斗
        /// </summary>
        public void SendBeginBattleMsg()
        {
            var table = ctx.LuaState.NewTable();
            table["level_id"] = selectLevelId;
            table["battle_seed"] = templateDetail.battle_seed;
            table["misc_seed"] = templateDetail.other_seed;
            table["crit_rate"] = templateDetail.crit_rate;
            
            var eqm_list = ctx.LuaState.NewTable();
            var equipList = templateDetail.equip_list;
            if (equipList != null)
            {
                int equipIndex = 1;
                foreach (var item in equipList)
                {
                    var equipInfo = ctx.LuaState.NewTable();
                    equipInfo["eqm_id"] = (int)item[0];
                    equipInfo["enhance_level"] = (int)item[1];
                    
                    var attrInfos = ctx.LuaState.NewTable();
                    if (item[2] != null && item[2].Type != JTokenType.Null)
                    {
                        List<List<int>> aryInfo1 = item[2].ToObject<List<List<int>>>();
                        for (int i = 0; i < aryInfo1.Count; i++)
                        {
                            var temp = aryInfo1[i];
                            var attrInfo = ctx.LuaState.NewTable();
                            attrInfo["name"] = temp[0];
                            attrInfo["val"] = temp[1];
                            attrInfos[i + 1] = attrInfo;
                        }
                    }
                    equipInfo["attr_list"] = attrInfos;
                    
                    var entryInfos = ctx.LuaState.NewTable();
                    if (item[3] != null && item[3].Type != JTokenType.Null)
                    {
                        List<List<int>> aryInfo2 = item[3].ToObject<List<List<int>>>();
                        for (int i = 0; i < aryInfo2.Count; i++)
                        {
                            var temp = aryInfo2[i];
                            var entryInfo = ctx.LuaState.NewTable();
                            entryInfo["name"] = temp[0];
                            entryInfo["val"] = temp[1];
                            entryInfos[i + 1] = entryInfo;
                        }
                    }
                    equipInfo["entry_list"] = entryInfos;
                    
                    var gemInfos = ctx.LuaState.NewTable();
                    if (item[4] != null && item[4].Type != JTokenType.Null)
                    {
                        List<List<int>> aryInfo4 = item[4].ToObject<List<List<int>>>();
                        for (int i = 0; i < aryInfo4.Count; i++)
                        {
                            var temp = aryInfo4[i];
                            var gemInfo = ctx.LuaState.NewTable();
                            gemInfo["name"] = temp[0];
                            gemInfo["val"] = temp[1];
                            gemInfos[i + 1] = gemInfo;
                        }
                    }
                    equipInfo["gem_list"] = gemInfos;
                    eqm_list[equipIndex] = equipInfo;
                    equipIndex++;
                }
            }
            table["eqm_list"] = eqm_list;
            
            var generalList = templateDetail.general_list;
            var general_list = ctx.LuaState.NewTable();
            if (generalList != null)
            {
                int generalIndex = 1;
                // Each general entry is read as [typeCode, [[key, val, [[k, v], ...]], ...]].
                // "val" is written only when it is positive, and "args" only for a non-empty list.
                // For type 3 with a positive val, each arg key is queued as a rogue. For example,
                // [3, [[5, 1, [[12,0],[13,0]]]]] queues rogues 12 and 13.
                foreach (var item in generalList)
                {
                    var generalInfo = ctx.LuaState.NewTable();
                    int typeCode = (int)item[0];
                    generalInfo["type"] = typeCode;

                    var extra_argsList = ctx.LuaState.NewTable();
                    List<JArray> aryKeyVals = item[1].ToObject<List<JArray>>();
                    int index = 1;
                    foreach (var aryKeyVal in aryKeyVals)
                    {
                        var extra_args = ctx.LuaState.NewTable();
                        int key1 = (int)aryKeyVal[0];
                        extra_args["key"] = key1;
                        int val = (int)aryKeyVal[1];
                        if (val > 0)
                        {
                            extra_args["val"] = val;
                        }

                        if (aryKeyVal[2] != null && aryKeyVal[2].Type != JTokenType.Null)
                        {
                            List<List<int>> aryInfo3 = aryKeyVal[2].ToObject<List<List<int>>>();
                            if (aryInfo3.Count > 0)
                            {
                                var args = ctx.LuaState.NewTable();
                                for (int i = 0; i < aryInfo3.Count; i++)
                                {
                                    var temp = aryInfo3[i];
                                    var argInfo = ctx.LuaState.NewTable();
                                    argInfo["key"] = temp[0];
                                    argInfo["val"] = temp[1];
                                    
                                    //挖掘使用天赋
                                    if (typeCode == 3 && val > 0)
                                    {
                                        aryRogueList.Add(temp[0]);
                                    }
                                    args[i + 1] = argInfo;
                                }
                                extra_args["args"] = args;
                            }
                        }
                        extra_argsList[index] = extra_args;
                        index++;
                    }
                    generalInfo["extra_args"] = extra_argsList;
                    general_list[generalIndex] = generalInfo;
                    generalIndex++;
                }
            }
            table["general_list"] = general_list;
            battlePvpProxy.SendMsg16499(table);
        }

        /// <summary>
        /// 结束模版战斗
        /// </summary>
        public void OverTemplateBattle()
        {
            ResetData();
            battleOverCtrl.ForceOverBattle();
            ViewManager.Instance.CloseAllView();
            WindowManager.Instance.CloseAllWindow();
            CommonBgManager.Instance.HideCommonBg();
            battleOverCtrl.ResetUICamera();
            WindowManager.Instance.CheckEmptyWindow();
            Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().ShowBattleSkillPreview();
            Facade.GetCtrl<PlayerBattleGuideCtrl>().EnterMainUIDirect(true);
        }
        
        /// <summary>
        /// 获取事件列表
        /// </summary>
        private List<ScEventInfo> scEventInfos = new List<ScEventInfo>();
        /// <summary>
        /// Built lazily and cached until ResetData clears it. It fills only for battle type 2,
        /// taking each event id from index 1 with fix_value 0. For other types it returns an empty
        /// list. templateDetail must be set.
        /// </summary>
        public List<ScEventInfo> GetCoopEventList()
        {
            if (scEventInfos.Count == 0)
            {
                if (templateDetail.events != null &&  selectBattleType == 2)
                {
                    for (int i = 0; i < templateDetail.events.Count; i++)
                    {
                        JArray item = templateDetail.events[i];
                        ScEventInfo info = new ScEventInfo();
                        info.event_id = (int)item[1];
                        info.fix_value = 0;
                        scEventInfos.Add(info);
                    }
                }
            }

            return scEventInfos;
        }
        
        /// <summary>
        /// 机器人事件
        /// </summary>
        private List<EventBase> aryEvents = new List<EventBase>();
	    /// <summary>
	    /// Runs only while a type-2 template run is active. A fix_value of 0 becomes 1. Each event
	    /// is created with groupIndex 1 and kept in aryEvents so ResetData can flag it for removal.
	    /// </summary>
	    public void CreateCoopEvent()
	    {
		    if (beginUpdateTemplate && selectBattleType == 2)
		    {
			    List<ScEventInfo> aryRobotEvents = GetCoopEventList();
			    foreach (ScEventInfo val in aryRobotEvents)
			    {
				    int fixIndex = 1;
				    if (val.fix_value != 0)
				    {
					    fixIndex = val.fix_value;
				    }

				    Dictionary<string, object> dict = new Dictionary<string, object>();
				    dict.Add("fixValue", fixIndex);
				    dict.Add("groupIndex", 1);
				    EventBase evt = EventBase.Create(val.event_id, dict);
				    aryEvents.Add(evt);
			    }
		    }
	    }

        public enum TemplateUrlModel
        {
            Test,
            Online,
        }

        /// <summary>
        /// Chooses between the two fixed base addresses by templateUrlModel; any value other than
        /// Test gives the online one.
        /// </summary>
        private string GetTemplateUrl()
        {
            if (this.templateUrlModel == TemplateUrlModel.Test)
            {
                return "http://203.0.113.16:5000/templates/api";
            }
            else
            {
                return "http://203.0.113.81:6777/templates/api";
            }
        }

        public TemplateUrlModel GetTemplateUrlModel()
        {
            return templateUrlModel;
        }
        
        public void ChangeTemplateUrlModel()
        {
            if (this.templateUrlModel == TemplateUrlModel.Test)
            {
                templateUrlModel = TemplateUrlModel.Online;
            }
            else
            {
                templateUrlModel = TemplateUrlModel.Test;
            }
        }
    }
}

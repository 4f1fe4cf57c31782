/*
 * Drives the in-battle hero detail panel. When an event asks to show a hero or the player's
 * role-strategy unit, it fills the portrait, name, career tips, skill tabs and live attack,
 * cooldown and damage text from the battle proxies and static tables. ShowHeroView and
 * ShowRoleStrategyView set the shared entityId, groupIndex and isShowHero/isShowRoleStrategy
 * fields, which Refresh reads to redraw only the matching mode. Choosing a skill tab stores the
 * logic damage and cooling skill ids and a description template, and UpdateHeroRealTimeData needs
 * these before it draws anything. Closing happens in two steps, career tips first and then the
 * whole panel, and it also clears the random-change button and the merge-count display used for a
 * few specific heroes.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;
using UnityEngine.UI;
namespace Game.Bussiness {
    /// <summary>
    /// Gets all node references in OnCacheObject, so that must run before any show or refresh
    /// method; the handlers bound in OnBindEvent and OnBindListener are its entry points.
    /// </summary>
    public class BattleHeroView:BaseViewExtend{
        /// <summary>
        /// Set when either panel mode is shown and cleared only by the full close in
        /// OnCloseClicked; Refresh does nothing while it is false.
        /// </summary>
        private bool isActive;
        private RectTransform heroNode;
        private RectTransform descContent;
        private Text lblSkillName;
        private Text lblSkillDesc;
        private Text lblHeroName;
        private Text lblCoolDown;
        private Image imgHeroQuality;
        private Image imgHeroIcon;
        private RectTransform heroTab;
        private RectTransform roleStrategyNode;
        private RectTransform roleStrategyTab;
        private RectTransform roleStrategyTabLock;
        private Button btnCloseHeroNode;
        private RectTransform careerTipsNode;
        private RectTransform imgTipsBg;
        /// <summary>
        /// Starting size of the tips background, read once from the layout and passed to
        /// SetTextAdaptBg on every hero show.
        /// </summary>
        private Vector2 imgTipsBgSize;
        private Image imgTipsCareer;
        private Text lblTipsCareerName;
        private Text lblTipsCareerDesc;
        private RectTransform careerNode;
        private Image imgCareer;
        private HyperlinkText lblCareerName;
        private List<SkillTabItem> arySkillTabItem=new List<SkillTabItem>();
        private RectTransform heroItemNode;
        /// <summary>
        /// Group of the shown entity; ShowHeroView takes it from the hero, ShowRoleStrategyView
        /// from the event argument.
        /// </summary>
        private int groupIndex;
        private bool isShowRoleStrategy;
        private bool isShowHero;
        /// <summary>
        /// Id of the hero last passed to ShowHeroView, stored before the null check, so it is kept
        /// even when the lookup fails.
        /// </summary>
        private int entityId;
        /// <summary>
        /// Rows of the current hero step's skill_lev table; each row is read as [skillId, level],
        /// and level 0 marks a skill not yet unlocked.
        /// </summary>
        private int[][] arySkillData;
        /// <summary>
        /// Null until a skill tab is chosen and reset to null by OnHide; UpdateHeroRealTimeData
        /// returns early while either id is null and treats a value of 0 as no cooldown to show.
        /// </summary>
        private int?logicDmgSkillId;
        private int?logicCoolingSkillId;
        /// <summary>
        /// Description template of the selected skill with %s turned into {0}, refilled with the
        /// damage text on every real-time update.
        /// </summary>
        private string skillDesc;
        private RectTransform heroParentNode;
        private RectTransform btnRandomChangeHero;
        private RectTransform attrNode;
        private Text lblAttrValue;
        private Text lblAttrRaise;
        private List<AttrItem> attrItems=new List<AttrItem>();
        /// <summary>
        /// Width of the career node as laid out, used as the base whenever long attack numbers
        /// narrow it.
        /// </summary>
        private float careerNodeWidth;
        public BattleHeroView(BaseView baseView):base(baseView){ }
        public override void OnCacheObject() { 
            //View绑定的过程不允许随意调换层级顺序，因为涉及许多对象引用的查找
            heroNode=FindRectTransform("battle_run_node/hero_node_parent/hero_node");
            descContent=FindRectTransform(heroNode,"desc_node/scroll/content");
            lblSkillName=CustomUnityUtils.FindTextComponent(heroNode,"desc_node/lbl_name");
            lblSkillDesc=CustomUnityUtils.FindTextComponent(descContent,"lbl_desc");
            lblHeroName=CustomUnityUtils.FindTextComponent(heroNode,"hero_item/lbl_name");
            lblCoolDown=CustomUnityUtils.FindTextComponent(heroNode,"desc_node/lbl_cooldown");
            attrNode=(RectTransform)heroNode.Find("attr_node");
            lblAttrValue=CustomUnityUtils.FindTextComponent(attrNode,"lbl_value");
            lblAttrRaise=CustomUnityUtils.FindTextComponent(attrNode,"lbl_value/lbl_raise");
            careerNode=(RectTransform)heroNode.Find("career_node");
            careerNodeWidth=careerNode.sizeDelta.x;
            imgCareer=CustomUnityUtils.GetNodeImageComponent(careerNode,"img_career");
            lblCareerName=careerNode.Find("text").GetComponent<HyperlinkText>();
            heroItemNode=(RectTransform)heroNode.Find("hero_item");
            imgHeroQuality=CustomUnityUtils.GetNodeImageComponent(heroItemNode,"img_quality");
            imgHeroIcon=CustomUnityUtils.GetNodeImageComponent(heroItemNode,"icon");
            heroTab=(RectTransform)heroNode.Find("tab");
            roleStrategyNode=(RectTransform)heroNode.Find("role_strategy_node");
            roleStrategyTab=(RectTransform)heroNode.Find("role_strategy_tab");
            roleStrategyTabLock=(RectTransform)heroNode.Find("role_strategy_tab/lock");
            btnCloseHeroNode=CustomUnityUtils.GetNodeButtonComponent(baseView.transform,"battle_run_node/hero_node_parent/btn_hero_close");
            heroParentNode=FindRectTransform("battle_run_node/hero_node_parent");
            btnRandomChangeHero=(RectTransform)heroParentNode.Find("btn_random_change_hero");
            //找技能Tab
            for(int i=1; i <= 3; ++i){
                // Tabs come from tab/btn1 to tab/btn3 in order, so the list holds three items
                // whose indexes 0..2 match the skill rows UpdateHeroSkill uses.
                SkillTabItem item=new SkillTabItem();
                item.transform=(RectTransform)heroNode.Find("tab/btn"+i);
                item.icon=CustomUnityUtils.GetNodeImageComponent(item.transform,"icon");
                item.selectNode=(RectTransform)item.transform.Find("select");
                item.lockNode=(RectTransform)item.transform.Find("lock");
                item.btn=CustomUnityUtils.GetButtonComponent(item.transform);
                this.arySkillTabItem.Add(item);
            }
            //找职业提示
            careerTipsNode=(RectTransform)heroNode.Find("career_tips_node");
            imgTipsBg=(RectTransform)careerTipsNode.Find("bg");
            imgTipsBgSize=imgTipsBg.sizeDelta;
            imgTipsCareer=CustomUnityUtils.GetNodeImageComponent(careerTipsNode,"img_career");
            lblTipsCareerName=CustomUnityUtils.FindTextComponent(careerTipsNode,"lbl_name");
            lblTipsCareerDesc=CustomUnityUtils.FindTextComponent(careerTipsNode,"lbl_desc");
            // Both nodes end up active here; OnShow deactivates them again, and later shows turn
            // them on as needed.
            heroNode.SetSmartActive(true);
            careerTipsNode.SetSmartActive(true);
        }
        public override void OnBindListener() {
            btnCloseHeroNode.SetClick(this.OnCloseClicked);
            // The portrait and the career node share one handler, so clicking either toggles the
            // career tips.
            heroItemNode.GetButtonComponent().SetClick(this.OnShowHeroClicked);
            this.careerNode.GetButtonComponent().SetClick(this.OnShowHeroClicked);
            btnRandomChangeHero.GetButtonComponent().SetClick(this.OnPlayRandomChangeSkill);
        }
        public override void OnBindEvent() {
            // ShowHeroView receives an entity id, RefreshRound a round number and
            // ShowRoleStrategyView a group index.
            this.BindEvent<System.Int32>(this.ShowHeroView);
            this.BindEvent(this.HideHeroView);
            this.BindEvent<System.Int32>(this.RefreshRound);
            this.BindEvent<int>(this.ShowRoleStrategyView);
        }
        public override void OnCreate() { }
        /// <summary>
        /// Every show starts with the panel, the career tips and the random-change button hidden.
        /// </summary>
        public override void OnShow(object args) {
            heroNode.SetSmartActive(false);
            careerTipsNode.SetSmartActive(false);
            btnRandomChangeHero.SetSmartActive(false);
        }
        public override void OnHide() {
            // Clearing the skill ids makes UpdateHeroRealTimeData a no-op until ChangeHeroSkillTab
            // runs again; OnCloseClicked then closes the tips if open, or else the whole panel.
            logicDmgSkillId=null;
            logicCoolingSkillId=null;
            this.OnCloseClicked();
        }
        /// <summary>
        /// Switches the shared panel to role-strategy mode: attributes are filled first, then
        /// hero-only parts are hidden and the strategy parts shown, and the flags make Refresh
        /// redraw only this mode.
        /// </summary>
        private void ShowRoleStrategyView(int groupIndex) {
            this.groupIndex=groupIndex;
            this.UpdateRoleStrategyData();
            heroItemNode.SetSmartActive(false);
            heroTab.SetSmartActive(false);
            careerNode.SetSmartActive(false);
            roleStrategyNode.SetSmartActive(true);
            roleStrategyTab.SetSmartActive(true);
            this.isActive=true;
            this.isShowRoleStrategy=true;
            this.isShowHero=false;
            heroNode.SetSmartActive(true);
            btnCloseHeroNode.SetSmartActive(true);
        }
        ///点击重新获取技能
        private void OnPlayRandomChangeSkill() {
            // The group comes from the PvP proxy, not from the group of the shown hero.
            int groupIndex=battlePvpProxy.groupIndex;
            BattleRoleStrategyEntity roleStrategyEntity=battleChessProxy.GetRoleStrategyEntity(groupIndex);
            if(roleStrategyEntity!=null){
                Dictionary<string,object>echoData=battleHeroEchoAttributeCtrl.GetSkillRandomChangeHeroElem(groupIndex);
                if(echoData!=null){
                    int changeTimes=ConfigUtils.GetParamInt(echoData,"changeTimes",0);
                    int limitStep=ConfigUtils.GetParamInt(echoData,"limitStep",0);
                    BattleBaseEntity heroEntity=battleEntityProxy.GetEntity(this.entityId);
                    // Same three conditions as ShowHeroRandomChangeBtn: uses left, hero step at or
                    // below limitStep, and the hero not already in the random_change_hero state;
                    // e.g. changeTimes 1 with limitStep 2 passes at step 2 but not at step 3.
                    if(changeTimes > 0&&limitStep >= heroEntity.entityData.step&&!heroEntity.IsState(BattleDefine.EntityState.random_change_hero)){
                        int skillId=ConfigUtils.GetParamInt(echoData,"skillId",0);
                        int targetBuffId=ConfigUtils.GetParamInt(echoData,"targetBuffId",0);
                        SkillRandomChangeHeroFrameAction op=BattleFrameActionData.GetSkillRandomChangeHero(groupIndex,roleStrategyEntity.entityData.id,heroEntity.entityData.id,skillId,targetBuffId);
                        battlePvpProxy.SendMyHeroOp(op);
                        // The remaining uses are decremented in the echo dictionary and written
                        // back with SetSpecAttr after the operation is sent, e.g. 2 becomes 1.
                        echoData["changeTimes"]=changeTimes-1;
                        battleHeroEchoAttributeCtrl.SetSpecAttr(987674,echoData,groupIndex);
                        this.OnCloseClicked();
                        battleReportCtrl.BuildReportRobotData(BattleDefine.RobotReportActionType.randomChange,heroEntity.curGrid,BattleDefine.RobotReportDataType[1],null);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the random-change button only when IsMe holds for the hero's group and the same
        /// conditions as OnPlayRandomChangeSkill hold.
        /// </summary>
        private void ShowHeroRandomChangeBtn(BattleBaseEntity heroEntity) {
            int groupIndex=heroEntity.entityData.groupIndex;
            if(battlePvpProxy.IsMe(groupIndex)){
                BattleRoleStrategyEntity roleStrategyEntity=battleChessProxy.GetRoleStrategyEntity(groupIndex);
                if(roleStrategyEntity!=null){
                    EntityData roleStrategyData=roleStrategyEntity.entityData;
                    Dictionary<string,object>echoData=battleHeroEchoAttributeCtrl.GetSkillRandomChangeHeroElem(groupIndex);
                    if(echoData!=null){
                        int changeTimes=ConfigUtils.GetParamInt(echoData,"changeTimes",0);
                        int limitStep=ConfigUtils.GetParamInt(echoData,"limitStep",0);
                        if(changeTimes > 0&&limitStep >= heroEntity.entityData.step&&!heroEntity.IsState(BattleDefine.EntityState.random_change_hero)){
                            // The hero's render position goes from world to screen through the
                            // battle entity camera, then from screen into heroParentNode local
                            // space through the UI camera, and the button is placed 120 units
                            // above that point.
                            var heroEntityPos=battleEntityProxy.GetEntity(this.entityId).GetRenderPos();
                            Vector3 screenPos=BattleDefine.entityCamera.WorldToScreenPoint(heroEntityPos);
                            RectTransformUtility.ScreenPointToLocalPointInRectangle(heroParentNode,screenPos,CameraUtils.GetUICamera(),out Vector2 localPos);
                            CustomUnityUtils.SetAnchoredPosition((RectTransform)btnRandomChangeHero.transform,localPos.x,localPos.y+120);
                            btnRandomChangeHero.SetSmartActive(true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills static info, then builds the skill tabs (which selects tab 0 and runs a first
        /// real-time update) and runs the update again. After that it switches the panel to hero
        /// mode and fills the career texts. Last come the hero-specific merge counts and the
        /// random-change button.
        /// </summary>
        private void ShowHeroView(int entityId) {
            this.entityId=entityId;
            var hero=(BattleHeroEntity)battleEntityProxy.GetEntity(entityId);
            if(hero==null)return;
            this.groupIndex=hero.entityData.groupIndex;
            HeroInfo heroInfo=hero.GetConfigData();
            //品质
            string url=string.Format("Textures/Icon/Single/mixed/{0}.png","quality_"+heroInfo.quality);
            // e.g. quality 3 gives Textures/Icon/Single/mixed/quality_3.png.
            this.SetSprite(imgHeroQuality,url);
            // The icon id depends on the group as well as the hero id, so the same hero can show a
            // different portrait per group.
            int iconId=BattleUtils.GetHeroIconId(heroInfo.id,this.groupIndex);
            this.SetSprite(imgHeroIcon,string.Format("Textures/Icon/Single/hero_half_draw/{0}.png",iconId));
            lblHeroName.text=heroInfo.name;
            //技能
            this.UpdateHeroSkill();
            //技能可变信息
            this.UpdateHeroRealTimeData();
            heroItemNode.SetSmartActive(true);
            heroTab.SetSmartActive(true);
            careerNode.SetSmartActive(true);
            roleStrategyNode.SetSmartActive(false);
            roleStrategyTab.SetSmartActive(false);
            // Flags are set after the data refresh, and Refresh from now on redraws hero data
            // only.
            this.isActive=true;
            this.isShowRoleStrategy=false;
            this.isShowHero=true;
            heroNode.SetSmartActive(true);
            btnCloseHeroNode.SetSmartActive(true);
            string desc=Facade.GetCtrl<HeroCtrl>().GetCareerDesc(heroInfo.career);
            desc=Facade.GetCtrl<HeroCtrl>().GetColorDesc(desc,"5ee743");
            lblTipsCareerName.text=HeroEnum.TagToCareerName[heroInfo.career];
            // Table text stores line breaks as a backslash followed by n; these are turned into
            // real newlines before display.
            lblTipsCareerDesc.text=desc.Replace("\\n","\n");
            imgTipsCareer.SetSpriteSameAtlas(HeroEnum.CareerIconName[heroInfo.career]);
            imgCareer.SetSpriteSameAtlas(HeroEnum.CareerIconName[heroInfo.career]);
            // The career name is wrapped in an href tag for HyperlinkText, with its inner text
            // colour set separately on the next line.
            lblCareerName.text=string.Format("<href=#>{0}</href>",HeroEnum.TagToCareerName[heroInfo.career]);
            lblCareerName.innerTextColor=new Color32(207,226,229,255);
            // Resizes the tips background from the saved size to fit the description, growing
            // toward the bottom.
            UIUtils.SetTextAdaptBg(imgTipsBg,imgTipsBgSize,lblTipsCareerDesc,LuaDirection.Bottom,new Vector2(0,60)); //第5个参数是估算的header+footer的高度
            int heroBaseId=hero.entityData.baseId;
            // Some base ids send ShowHeroMergeCount with a mode value (1 or 2) and a count. For
            // 30037 the count is the overlay number of buff 1270011, or 0 without the buff. For
            // 30039 it is the summed steps of all heroes with that id in the group, for 40004 the
            // venom count, and for 40007 the live-hero heroCount.
            if(heroBaseId==30037){
                int dragonsoulBuffId=1270011;

                int num=0;
                var dragonsoulBuff=hero.GetBuffById(dragonsoulBuffId);
                if(dragonsoulBuff!=null){
                    num=dragonsoulBuff.GetOverlayNum();
                }
                this.NotifyEvent("ShowHeroMergeCount",hero,2,num);
            } else if(heroBaseId==30039){
                // The pooled list is filled, summed and returned to the pool; e.g. two heroes of
                // this id at steps 2 and 3 give 5.
                List<BattleHeroEntity>heroList=FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(this.groupIndex,heroList,0,false);
                int totalStep=0;
                foreach(var h in heroList){
                    if(h.entityData.baseId==heroBaseId){
                        totalStep+=h.entityData.step;
                    }
                }
                FindHeroEntityPool.Release(heroList);
                this.NotifyEvent("ShowHeroMergeCount",hero,1,totalStep);
            } else if(heroBaseId==40004){
                int num=battleDataProxy.GetVenomOverNum(this.groupIndex);
                this.NotifyEvent("ShowHeroMergeCount",hero,2,num);
            } else if(heroBaseId==40007){ //哥斯拉
                BattleLiveHeroElement liveHeroElement=battleLiveHeroDataCtrl.GetHeroData(this.groupIndex,heroBaseId);
                ///显示合成数量
                this.NotifyEvent("ShowHeroMergeCount",hero,1,liveHeroElement.heroCount);
            }
            ///显示是否
            this.ShowHeroRandomChangeBtn(hero);
        }
        private void UpdateHeroSkill() {
            BattleHeroAttr attr = battleChessProxy.GetHeroAttr(entityId);
            // The step-up key is the config id followed by the step as decimal text, e.g. id 1001
            // at step 3 gives 10013.
            int index = int.Parse(string.Format("{0}{1}",attr.config.id,attr.baseData.step));
            HeroStepUpInfo stepUpInfo = DT.HeroData.data_step_up[index];
            AssertExUtils.IsNotNull(stepUpInfo,"无法通过[index:{0}]找到HeroData.data_step_up",index);
            arySkillData = stepUpInfo.skill_lev;
            // Runs over all tabs with i from 1. Tabs beyond the number of skill rows are hidden,
            // and each shown tab's icon is the config icon followed by i, e.g. icon 501 on tab 2
            // gives 5012.
            for(int i=1;i<=arySkillTabItem.Count;i++) {
                int idx = i-1;
                SkillTabItem item = arySkillTabItem[idx];
                if(i <= arySkillData.Length) {
                    string url = string.Format("Textures/Icon/Single/hero_skill_icon/{0}.png",attr.config.icon.ToString()+i.ToString());
                    item.transform.SetSmartActive(true);
                    item.selectNode.SetSmartActive(false);
                    this.SetSprite(item.icon,url);
                    // A level of 0 shows the lock, but the tab stays clickable.
                    item.lockNode.SetSmartActive(arySkillData[idx][1] == 0);
                    // The click passes the zero-based row index to ChangeHeroSkillTab.
                    item.btn.SetClick(this.ChangeHeroSkillTab,idx);
                } else {
                    item.transform.SetSmartActive(false);
                }
            }
            // Selecting the first tab sets the skill ids and template, so at least one skill row
            // is needed here.
            this.ChangeHeroSkillTab(0);
        }
        private void ChangeHeroSkillTab(int index) {
            int[] ary = arySkillData[index];
            int skillId = ary[0];
            // Locked skills (level 0) are looked up at level 1, and the key is skill id then level
            // as text: skill 12200 at level 2 gives 122002.
            int lv = ary[1] == 0 ? 1:ary[1];
            int skillKey = int.Parse(skillId.ToString()+lv.ToString());
            SkillLevUpInfo skillLevUpInfo = battleProxy.GetSkillLevUpInfo(skillKey);
            // These ids, not the tab's skillId, decide which skills the real-time update reads
            // damage and cooldown from.
            logicDmgSkillId=skillLevUpInfo.logic_dmg_skill_id;
            logicCoolingSkillId=skillLevUpInfo.logic_cooling_skill_id;
            //出战的技能id指向1级技能,数值展示要修改为替身使者1级
            if(battleProxy.IsCooperate()) {
                switch(logicDmgSkillId) {
                    case 12201:
                        logicDmgSkillId = 12200;
                        break;
                    case 12600:
                        logicDmgSkillId = 12608;
                        break;
                }
                switch(logicCoolingSkillId) {
                    case 12201:
                        logicCoolingSkillId = 12200;
                        break;
                    case 12600:
                        logicCoolingSkillId = 12608;
                        break;
                }
            }
            lblSkillName.text=skillLevUpInfo.name;
            // %s is changed to {0} so StringUtils.FormatLua can insert the damage text later.
            skillDesc=skillLevUpInfo.desc.Replace("%s","{0}");
            //设置未解锁
            int needLv = 0;
            // For a locked skill, steps 1 to 100 are scanned with the same id-plus-step key,
            // stopping at the first missing step. needLv becomes the first step whose row has this
            // skill with a level above 0, e.g. a skill first unlocked at step 3 gives 3. If none
            // is found, needLv stays 0 and no unlock text is added.
            if(ary[1] == 0) {
                BattleHeroAttr attr = battleChessProxy.GetHeroAttr(entityId);
                for(int i=1;i <= 100;++i) {
                    HeroStepUpInfo stepUpInfo;
                    if(!DT.HeroData.data_step_up.TryGetValue(int.Parse(attr.config.id+i.ToString()),out stepUpInfo)) break;
                    int[][] tarAry = stepUpInfo.skill_lev;
                    for(int j = 0;j < tarAry.Length;j++) {
                        int[] subAry = tarAry[j];
                        if(subAry[0] == skillId && subAry[1] > 0) {
                            needLv = i;
                            break;
                        }
                    }
                    if(needLv != 0) {
                        break;
                    }
                }
            }
            // Overwrites the name and template set above, appending the locked marker and the
            // required level.
            if(needLv != 0) {
                lblSkillName.text = skillLevUpInfo.name+T.TI18N("<color=#db5755>（未解锁）</color>");
                skillDesc = skillLevUpInfo.desc.Replace("%s","{0}")+string.Format(T.TI18N("\n<color=#AEAEAE>（英雄{0}级解锁）</color>"),needLv);
            }
            // Only the chosen tab's select node is shown.
            for(int i=0;i<arySkillTabItem.Count;i++) {
                arySkillTabItem[i].selectNode.SetSmartActive(index == i);
            }
            //技能可变信息
            this.UpdateHeroRealTimeData();
        }
        /// <summary>
        /// Fills role-strategy mode from the group's strategy entity and leaves everything
        /// unchanged if there is none; Refresh also calls it while this mode is shown.
        /// </summary>
        private void UpdateRoleStrategyData() {
            BattleRoleStrategyEntity roleStrategyEntity=battleChessProxy.GetRoleStrategyEntity(groupIndex);
            if(roleStrategyEntity==null)return;
            //ATK
            double atkBase=roleStrategyEntity.GetBaseAttr(BattleDefine.Attr.phy_atk,0);
            int base_p=(int)atkBase;
            lblAttrValue.text=base_p.ToString();
            // The bonus is total minus base attack, both cast to int, and shown as (+n) or (-n),
            // e.g. base 120 and total 150 give (+30); a zero bonus hides the label.
            int p=(int)roleStrategyEntity.GetTotalAttr(BattleDefine.Attr.phy_atk,0,0)-base_p;
            if(p!=0){
                lblAttrRaise.SetSmartActive(true);
                lblAttrRaise.text=string.Format("({0}{1})",p>0?"+":"-",Mathf.Abs(p));
            } else{
                lblAttrRaise.SetSmartActive(false);
            }
            //动态调整显示
            int baseAtkDigits=StringUtils.GetNumberDigits(base_p);
            int atkBonusDigits=StringUtils.GetNumberDigits(p);
            // When base and bonus digits together exceed 7, the career node is 16 narrower than
            // its saved width per extra digit, e.g. 5 and 3 digits give 16 narrower; at 7 or fewer
            // the width is not changed here.
            if(baseAtkDigits+atkBonusDigits>7){
                int width=(baseAtkDigits+atkBonusDigits-7)*-16;
                careerNode.SetSizeDeltaWidth(this.careerNodeWidth+width);
            }
            //Cooling cd的显示比较特殊添加、s等文字显示上以及ss
            if(roleStrategyEntity.GetEntityData().canAtk){
                // The strategy skill id is fixed at 50001, and ComputeShowWaitTime runs before the
                // show wait times are read.
                int skillId=50001;
                GeometryEntitySkill skill=roleStrategyEntity.GetSkillById(skillId);
                skill.ComputeShowWaitTime();
                float baseCd=0,coolCd=0;
                // Config times are in milliseconds, e.g. cooling_time 5000 gives 5.0; when both
                // cooling_time and interval_time are 0 the cooldown shows 0.0.
                if(skill.GetConfig().cooling_time!=0){// 持续冷却类
                    baseCd=skill.GetConfig().cooling_time/1000f;
                    coolCd=skill.GetCoolingTime()/1000f;
                } else if(skill.GetConfig().interval_time!=0){
                    baseCd=skill.showBaseNeedWaitTime/1000f;
                    coolCd=skill.showNeedWaitTime/1000f;
                }
                float cdDif=coolCd-baseCd;
                if(cdDif!=0){
                    // Only a positive difference gets a + sign because a negative one formats with
                    // its own minus, e.g. base 5.0 and current 4.5 show 5.0 then -0.5s.
                    lblCoolDown.text=string.Format(T.TI18N("冷却：<color=#e3771f>{0:F1}</color><color=#5ee743>{1}{2:F1}s</color>"),baseCd,cdDif>0?"+":"",cdDif);
                }else{
                    lblCoolDown.text=string.Format(T.TI18N("冷却：<color=#e3771f>{0:F1}s</color>"),baseCd);
                }
                lblCoolDown.SetSmartActive(true);
                lblSkillName.text=roleStrategyEntity.skillName;
                lblSkillDesc.text=roleStrategyEntity.skillDesc;
                roleStrategyTabLock.SetSmartActive(false);
            } else{//国王天赋解锁
                lblSkillName.text=roleStrategyEntity.skillName+T.TI18N("<color=#db5755>（未解锁）</color>");
                lblSkillDesc.text=roleStrategyEntity.skillDesc+T.TI18N("\n<color=#AEAEAE>（国王天赋解锁）</color>");
                lblCoolDown.SetSmartActive(false);
                roleStrategyTabLock.SetSmartActive(true);
            }
            // The scroll content is kept 428 wide and 40 taller than the description's preferred
            // height, so it must follow the final text.
            this.descContent.SetSizeDelta(428,this.lblSkillDesc.preferredHeight+40);
        }
        /// <summary>
        /// Each call redraws only the mode recorded by the last show; after a full close isActive
        /// is false and nothing is done.
        /// </summary>
        public void Refresh(float delta) {
            if(!isActive)return;
            if(this.isShowHero)this.UpdateHeroRealTimeData();
            else if(this.isShowRoleStrategy)this.UpdateRoleStrategyData();
        }
        private void UpdateHeroRealTimeData() {
            BattleHeroEntity heroEntity=(BattleHeroEntity)battleEntityProxy.GetEntity(entityId);
            if(heroEntity==null) return;
            // Needs a tab selection first, since OnHide clears these ids.
            if(!logicDmgSkillId.HasValue||!logicCoolingSkillId.HasValue)return;
            //ATK
            int baseAtk=0;
            int atkBonus=0;
            int heroBaseId=0;
            // A failure in the attack block is logged and ends the update, skipping cooldown,
            // description and mark.
            try{
                var attr=battleChessProxy.GetHeroAttr(entityId);
                heroBaseId=heroEntity.entityData.baseId;
                
                double atkBase=heroEntity.GetBaseAttr(BattleDefine.Attr.phy_atk,0);
                int base_p=(int)atkBase;
                baseAtk=base_p;
                lblAttrValue.text=base_p.ToString();
                int p=(int)heroEntity.GetTotalAttr(BattleDefine.Attr.phy_atk,0,0)-base_p;
                atkBonus=p;
                if(p!=0){
                    lblAttrRaise.SetSmartActive(true);
                    lblAttrRaise.text=string.Format("({0}{1})",p>0?"+":"-",Mathf.Abs(p));
                } else{
                    lblAttrRaise.SetSmartActive(false);
                }
            } catch(System.Exception e){
                PrintUtils.LogErrorFormat("UpdateHeroRealTimeData1时报错[message:{0}]",e.Message);
                Debug.LogException(e);
                return;
            }
            //动态调整显示
            int baseAtkDigits=StringUtils.GetNumberDigits(baseAtk);
            int atkBonusDigits=StringUtils.GetNumberDigits(atkBonus);
            // Same digit rule and 16-per-digit narrowing as in role-strategy mode.
            if(baseAtkDigits+atkBonusDigits>7){
                int width=(baseAtkDigits+atkBonusDigits-7)*-16;
                careerNode.SetSizeDeltaWidth(this.careerNodeWidth+width);
            }
            //实战伤害加成
            try{
                GeometryEntitySkill dmgSkill=null;GeometryEntitySkill coolSkill=null;
                // If either id is 0, the cooldown is hidden and dmgSkill stays null, so the damage
                // text below falls back to 0% with a neutral factor. A missing skill object
                // instead logs and stops the update.
                if(logicDmgSkillId!=0 && logicCoolingSkillId!=0){
                    dmgSkill=heroEntity.GetSkillById(logicDmgSkillId.Value);
                    if(dmgSkill==null){
                        Debug.LogErrorFormat("无法通过技能Id[{0}]获取到技能",logicDmgSkillId);
                        return;
                    }
                    coolSkill=heroEntity.GetSkillById(logicCoolingSkillId.Value);
                    if(coolSkill==null){
                        Debug.LogErrorFormat("无法通过技能Id[{0}]获取到技能",logicCoolingSkillId);
                        return;
                    }
                    dmgSkill.ComputeShowWaitTime();
                    coolSkill.ComputeShowWaitTime();
                    float baseCd=0,coolCd=0;
                    // The cooldown text is taken from coolSkill only; dmgSkill's wait times are
                    // computed but not read for it.
                    if(coolSkill.GetConfig().cooling_time!=0){// 持续冷却类
                        baseCd=coolSkill.GetConfig().cooling_time*1f/1000;
                        coolCd=coolSkill.GetCoolingTime()*1f/1000;
                    } else if(coolSkill.GetConfig().interval_time!=0){
                        baseCd=coolSkill.showBaseNeedWaitTime*1f/1000;
                        coolCd=coolSkill.showNeedWaitTime*1f/1000;
                    }
                    float cdDif=coolCd-baseCd;
                    if(cdDif!=0){
                        lblCoolDown.text=string.Format(T.TI18N("冷却：<color=#e3771f>{0:F1}s</color><color=#5ee743>{1}{2:F1}s</color>"),baseCd,cdDif>0?"+":"",cdDif);
                    }else{
                        lblCoolDown.text=string.Format(T.TI18N("冷却：<color=#e3771f>{0:F1}s</color>"),baseCd);
                    }
                    lblCoolDown.SetSmartActive(true);
                }else{
                    lblCoolDown.SetSmartActive(false);
                }
                int hitEchoDmg=dmgSkill!=null?dmgSkill.GetConfig().dmg_factor:0; ///默认攻击的buff中读取绑定在此攻击节点的效果:TotalAtk攻击力百分比
                //再计算星级加成
                int starDmgRatio=battlePvpProxy.GetHeroStarDmgRatio(heroEntity.entityData.groupIndex,heroBaseId,heroEntity.entityData.step); ///在默认攻击的基础上对星级进行修正
                // The damage factor is scaled by the star ratio over 100000, so a ratio of 100000
                // leaves it unchanged, e.g. 1500 stays 1500 and a ratio of 120000 gives 1800.
                hitEchoDmg=IntMath.Divide(hitEchoDmg*starDmgRatio,100000);
                //额外伤害加成技能节点
                int skillExtraDmgFactor=dmgSkill!=null?heroEntity.GetSkillExtraDmgFactor(dmgSkill.skillId):1000;
                //额外伤害加成，注意这里是先乘再减
                int extraDmgFactor=heroEntity.GetHeroExtraDmgFactor();
                string appendDesc="";
                // Both extra factors are per-mille with 1000 as neutral. Factors 1000 and 1200
                // give dmgAdd 1200, and with hitEchoDmg 1500 the extra text is 1500*200/10000 =
                // +30%. Below 1000 the value is negative and carries its own sign, and exactly
                // 1000 adds nothing.
                int dmgAdd=IntMath.Divide(skillExtraDmgFactor*extraDmgFactor,1000);
                if(dmgAdd>1000){
                    appendDesc=string.Format("+{0}%",IntMath.Divide(hitEchoDmg*(dmgAdd-1000),10000));
                } else if(dmgAdd<1000){
                    appendDesc=string.Format("{0}%",IntMath.Divide(hitEchoDmg*(dmgAdd-1000),10000));
                }
                //减法运算,注意浮动话要和加成-1%
                int dispHitEchoDmg=hitEchoDmg!=0?IntMath.Divide(hitEchoDmg,10):0; ///显示的保留整数
                // The base value shown is hitEchoDmg divided by 10, e.g. 1500 shows 150%, followed
                // by the coloured extra text, and this string fills the template from
                // ChangeHeroSkillTab.
                string dispStr=string.Format("<color=#e3771f>{0}%</color><color=#5ee743>{1}</color>",dispHitEchoDmg,appendDesc);
                ///技能描述替换
                lblSkillDesc.text=StringUtils.FormatLua(skillDesc,dispStr);
                ///独特战斗描述替换
                if(heroBaseId==30037){
                    // This and the following hero cases reuse the counts sent as merge counts in
                    // ShowHeroView; they are appended to the description, except the 40007 line,
                    // which is put before it.
                    int dragonsoulBuffId=1270011;
                    int num=0;
                    var dragonsoulBuff=heroEntity.GetBuffById(dragonsoulBuffId);
                    if(dragonsoulBuff!=null){
                        num=dragonsoulBuff.GetOverlayNum();
                    }
                    string str=string.Format(T.TI18N("\n【龙魂层数：<color=#5ee743>{0}</color>】"),num);
                    lblSkillDesc.text+=str;
                }else if(heroBaseId==40004){
                    int num=battleDataProxy.GetVenomOverNum(this.groupIndex);
                    string str=string.Format("\n【吞噬层数：<color=#5ee743>{0}</color>】",num);
                    lblSkillDesc.text+=str;
                }else if(heroBaseId==30039){
                    List<BattleHeroEntity>heroList=FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(this.groupIndex,heroList,0,false);
                    int totalStep=0;
                    foreach(var h in heroList){
                        if(h.entityData.baseId==heroBaseId){
                            totalStep+=h.entityData.step;
                        }
                    }
                    FindHeroEntityPool.Release(heroList);
                    string str=string.Format(T.TI18N("\n【总星数：<color=#5ee743>{0}</color>】"),totalStep);
                    lblSkillDesc.text+=str;
                } else if(heroBaseId==40007){ //哥斯拉，需要特殊处理
                    var godzillaDmg=IntMath.Divide(heroEntity.GetEntityData().showGodzillaAtkSpeedDmg,10); //注意实际上100*世界攻速增幅对伤害的百分比
                    var speedBase=40700; ///特性ID：世界攻速
                    var addAtSpeed=heroEntity.GetTotalAttr(BattleDefine.Attr.atk_speed,0,speedBase);
                    var atSpeed=heroEntity.GetBaseAttr(BattleDefine.Attr.atk_speed,0);
                    // Bonus attack speed is shown as a percent of base, e.g. base 1000 and total
                    // 1500 give 50; the damage figure is showGodzillaAtkSpeedDmg divided by 10.
                    var addSpeedRatio=IntMath.Divide((addAtSpeed-atSpeed)*100,atSpeed);
                    string str=string.Format(T.TI18N("【已获得<color=#5ee743>{0}%</color>攻速，转化为<color=#5ee743>{1}%</color>最终伤害】\n"),addSpeedRatio,godzillaDmg);
                    lblSkillDesc.text=str+lblSkillDesc.text;
                }
                // Resized after every text change, so the appended hero lines are included.
                this.descContent.SetSizeDelta(428,this.lblSkillDesc.preferredHeight+40);
                //技能显示和范围光圈
                //BattleHeroView在初始化或者显示的时候不会设置格子标记光圈的位置，但是会修改
                if(!BattleDefine.originMark.gameObject.activeSelf){
                    TinyPosF posInSelfCoord=BattleUtils.GetGridShowPosXZ(heroEntity.curGrid,heroEntity.entityData.groupIndex);
                    float logicOffsetY=BattleDefine.LogicOffsetY.notCanPlaceMark*0.001f;
                    BattleDefine.originMark.SetLocalPosition(posInSelfCoord.x,logicOffsetY,posInSelfCoord.z+0.1f);
                    BattleDefine.originMark.SetSmartActive(true); ///碰撞系统那里会把它隐藏掉
                }
            } catch(System.Exception exptions){
                // A failure here is logged, leaving the texts as far as they were updated.
                PrintUtils.LogErrorFormat("UpdateHeroRealTimeData2时报错[message:{0}]",exptions.Message);
                Debug.LogException(exptions);
            }
        }
        /// <summary>
        /// Each call closes one level. If the career tips are open, only they are hidden and the
        /// panel stays. Otherwise the panel, close button and origin mark are hidden and isActive
        /// is cleared. Range previews, the random-change button and the merge count are cleared
        /// either way.
        /// </summary>
        private void OnCloseClicked() {
            if(BattleDefine.heroAtkRangePreview!=null)BattleDefine.heroAtkRangePreview.PreviewClose();
            PlaceGeometryRangePreview.PreviewClose(BattleDefine.AtkPreviewType.ClickHero);
            if(this.careerTipsNode.gameObject.activeSelf){
                this.careerTipsNode.SetSmartActive(false);
            } else{
                heroNode.SetSmartActive(false);
                btnCloseHeroNode.SetSmartActive(false);
                BattleDefine.originMark.SetSmartActive(false);
                this.isActive=false;
            }
            this.btnRandomChangeHero.SetSmartActive(false);
            this.NotifyEvent("HideHeroMergeCount");
        }
        /// <summary>
        /// Only PvP battles close the panel on a new round; other battle types keep it open.
        /// </summary>
        private void RefreshRound(int round) {
            if(battleProxy.battleType==BattleDefine.BattleType.pvp){
                OnCloseClicked();
            }
        }
        //战斗结束，会触发hero数据清理，所以必须要隐藏展示
        private void HideHeroView() {
            OnCloseClicked();
        }
        /// <summary>
        /// Toggles the career tips; the panel itself is not changed.
        /// </summary>
        private void OnShowHeroClicked() {
            if(this.careerTipsNode.gameObject.activeSelf){
                this.careerTipsNode.SetSmartActive(false);
            } else{
                this.careerTipsNode.SetSmartActive(true);
                return;
            }
        }
        /// <summary>
        /// Holds the nodes of one skill tab, filled once in OnCacheObject.
        /// </summary>
        private class SkillTabItem {
            public RectTransform transform;
            public GameObject obj;
            public Image icon;
            public Button btn;
            public RectTransform selectNode;
            public RectTransform lockNode;
        }
        private class AttrItem {
            public RectTransform transform;
            public Text lblValue;
            public Text lblRaise;
        }
    }
}

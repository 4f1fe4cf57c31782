/*
 * Debug panel for requesting a battle from a chosen template and cooperate level. When its event
 * fires, it labels the model button with the current template URL model, loads the template list
 * and resets the selection display. The user picks a template from a toggled list. Typing a stage
 * number collects the matching level ids into levelIds and selects the first one, and a second
 * toggled list allows picking another. Send checks both choices, passes them with the debug flag
 * to BattleTemplateCtrl and hides the panel. Both lists reuse pooled rows by position.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class BattleTemplateDebugView : BaseView
    {
        private BattleTemplateCtrl battleTemplateCtrl;
        /// <summary>
        /// Row in the template list, holding the cloned object and the child widgets found by name.
        /// </summary>
        public class BattleTemplateItem
        {
            public GameObject obj;
            public RectTransform transform;
            public Text lblName;
            public Button btnSelect;
            public Text lblDesc;
            public int index;
        }
        public class BattleLevelItem
        {
            public GameObject obj;
            public RectTransform transform;
            public Button btnSelect;
            public Text lblDesc;
        }
        List<BattleTemplateItem> templateItems = new List<BattleTemplateItem>();
        List<BattleLevelItem> levelItems=new List<BattleLevelItem>();
		/// <summary>
		/// Index into aryTemplates, not a template id; -1 means nothing is chosen, which blocks
		/// sending.
		/// </summary>
		private int selectId = -1;
		/// <summary>
		/// Chosen cooperate level id; a value of 0 or less blocks sending.
		/// </summary>
		private int selectLevelId;

        private BattleTemplateCtrl.Template[] aryTemplates;

        private RectTransform templateDebugNode;
        private RectTransform scrTemplate;
        private RectTransform templateContent;
        private GameObject templateGameObject;
        private RectTransform scrLevel;
        private RectTransform levelContent;
        private GameObject levelGameObject;
        private RectTransform templateName;
        private RectTransform battleTypeName;

        private RectTransform monsterHpRatio;
        private RectTransform modelText;
        private RectTransform debugText;
        private RectTransform btnSelectLevel;
        private RectTransform selectLevelText;
        private InputField layerInput;
        bool isDebug;
        /// <summary>
        /// Level ids whose stage matches the last whole number typed in the layer input; null until
        /// the first such entry.
        /// </summary>
        List<int> levelIds;

        public BattleTemplateDebugView() {
			// Loads the panel prefab and parents the view under the top canvas from WindowManager;
			// the controller is then taken from the Facade if the field is null.
			this.SetAsset("Prefabs/UI/battle/battle_template_panel.prefab", AssetType.Prefab);
            SetParent(WindowManager.Instance.GetTopCanvas().transform);

            this.battleTemplateCtrl = battleTemplateCtrl ?? Facade.GetCtrl<BattleTemplateCtrl>();
        }

        protected override void __delete()
        {
            base.__delete();

            // The cloned template rows are destroyed and their pool emptied.
            foreach (var item in this.templateItems)
            {
                GameObject.Destroy(item.obj);
            }
            this.templateItems.Clear();
            ///..................................清理输入框的监听
            if (this.layerInput != null)
            {
                this.layerInput.onEndEdit.RemoveAllListeners();
            }
        }
        protected override void OnSetViewType()
        {
            SetViewType(UIDefine.ViewType.Panel);
            SetModuleName("Battle");
        }

		protected override void OnCacheObject() {
			this.templateDebugNode = FindRectTransform("Main");
			scrTemplate = FindRectTransform(templateDebugNode, "scr_template");
			templateContent = FindRectTransform(scrTemplate, "content");
			templateGameObject = FindRectTransform(scrTemplate, "item_template").gameObject;

			scrLevel = FindRectTransform(templateDebugNode, "scr_level");
			levelContent = FindRectTransform(scrLevel, "content");
			levelGameObject = FindRectTransform(scrLevel, "item_level").gameObject;
            this.templateName = FindRectTransform(templateDebugNode, "template/template_name");
			battleTypeName = FindRectTransform(templateDebugNode, "battle_type/battle_type_name");
            layerInput = FindRectTransform(templateDebugNode, "layer/txt_input").GetComponent<InputField>();
			monsterHpRatio = FindRectTransform(templateDebugNode, "monster_hp_ratio/txt_input");

			modelText = FindRectTransform(this.templateDebugNode, "btn_model/text");
			debugText=FindRectTransform(this.templateDebugNode, "btn_debug/text");
            btnSelectLevel = FindRectTransform(this.templateDebugNode, "btn_select_level");
            selectLevelText = FindRectTransform(this.templateDebugNode, "select_level/select_level_id");

			//对输入的光标监听是否改变
			BaseUtils.AddWxInput(layerInput);
            // OnEndEdit runs when the user finishes editing the field, turning the typed stage
            // into candidate level ids.
            this.layerInput.onEndEdit.AddListener(OnEndEdit);
		}

        protected override void OnBindListener()
        {
            templateDebugNode.GetNodeButtonComponent("btn_send").SetClick(OnSendClicked);
            templateDebugNode.GetNodeButtonComponent("btn_select").SetClick(OnSelectTemplateClicked);
            templateDebugNode.GetNodeButtonComponent("btn_model").SetClick(OnChangeTemplateModelClicked);
            templateDebugNode.GetNodeButtonComponent("btn_debug").SetClick(OnChangeDebug);
            templateDebugNode.GetNodeButtonComponent("btn_select_level").SetClick(OnSelectLevelId);

            // A click on the node named panel closes the view.
            this.Find("panel").GetComponent<Button>().SetClick(OnCloseClick);
        }

        protected override void OnBindEvent()
        {
			BindEvent(ShowTemplateDebugView);
        }

        /// <summary>
        /// Each show clears the template choice, closes both lists, hides the level button and
        /// turns debug off. The labels are refreshed only when ShowTemplateDebugView runs.
        /// </summary>
        protected override void OnShow(object args)
        {    
                selectId = -1;
			    scrTemplate.SetSmartActive(false);
                scrLevel.SetSmartActive(false);
                this.btnSelectLevel.SetSmartActive(false);
                this.isDebug = false;
        }


        protected override void OnHide()
        {
            this.scrTemplate.SetSmartActive(false);
            this.scrLevel.SetSmartActive(false);
		}
        public void ShowTemplateDebugView()
        {
           var urlMode= battleTemplateCtrl.GetTemplateUrlModel();
           // The model label follows the current URL model, so it is redrawn after every model
           // change.
           this.modelText.GetComponent<Text>().text = urlMode == BattleTemplateCtrl.TemplateUrlModel.Online ? "当前正式" : "当前测试";

			// Templates are fetched again on every call, so the list can change after a model
			// switch; selectId indexes into this array.
			aryTemplates = battleTemplateCtrl.GetAllTemplates();
            UpdateSelectTemplate();
        }
        public void UpdateSelectTemplate()
        {
			string _info = "";
			if (selectId >= 0)
			{
				// For example, a template with id 1001 and name X shows as "1001 X".
				_info = string.Format("{0} {1}", aryTemplates[selectId].id, aryTemplates[selectId].name);
			}
			else
			{
				_info = "请输入模板";
			}
			this.templateName.transform.GetComponent<Text>().text = _info;
            this.battleTypeName.transform.GetComponent<Text>().text = "暂时默认合作本";
            // Setting the text from code does not raise onEndEdit. The level id drops to 0 below,
            // and sending stays blocked until a stage is typed again or a level is picked from the
            // level list.
            this.layerInput.text = "1";
            this.debugText.GetComponent<Text>().text =this.isDebug?"调试中":"关闭调试";
            this.selectLevelId = 0;
            this.selectLevelText.GetComponent<Text>().text = this.selectLevelId.ToString();
        }
        public void UpdateTemplate() {
            foreach (var item in this.templateItems)
            {
                item.obj.SetSmartActive(false);
            }
            int itemNum = 0;
            // Loads the templates on demand if the list is opened before ShowTemplateDebugView has
            // run.
            if (aryTemplates==null)
            {
                aryTemplates = battleTemplateCtrl.GetAllTemplates();
            }
            foreach (var id in aryTemplates)
            {
                int i = itemNum;

                BattleTemplateItem item = i < templateItems.Count ? templateItems[i] : null;
                if (item == null)
                {
                    item = new BattleTemplateItem();
                    item.obj = GameObject.Instantiate(templateGameObject);
                    item.transform = item.obj.GetComponent<RectTransform>();
                    item.transform.SetParentNormalizedScale(templateContent, 0.9f, 0.9f);
                    item.lblName = item.transform.Find("lbl_name").GetComponent<Text>();
                    item.btnSelect = item.transform.Find("btn_select").GetComponent<Button>();
                    item.lblDesc = item.transform.Find("lbl_desc").GetComponent<Text>();
                    this.templateItems.Add(item);
                }
                
                // The row position is passed as the selection, matching how selectId indexes
                // aryTemplates.
                item.btnSelect.SetClick(ChangeTemplateSelect, i);
				item.lblName.text = string.Format("{0} {1}", id.id, id.name);
                item.lblDesc.text = id.description;
                item.obj.SetSmartActive(true);

                ++itemNum;
            }
        }
        public void ChangeTemplateSelect(int index) {
            // Picking closes the list and redraws the summary, which also resets the layer text
            // and the level id.
            scrTemplate.SetSmartActive(false);
            selectId = index;
            UpdateSelectTemplate();
        }
        public void OnSendClicked()
        {
            if (selectId<0)
            {
                NoticeManager.Instance.FloatTipsByString("请选择模板");
                return;
            }
          
            // A level id of 0 or less counts as unset, which is the state after every template
            // change.
            if (this.selectLevelId <= 0)
            {
                NoticeManager.Instance.FloatTipsByString("关卡id为空");
                return;
            }
            // The template's id, not its index, is sent along with the chosen level and the debug
            // flag.
            battleTemplateCtrl.RequestTemplateById(aryTemplates[selectId].id, 2,this.selectLevelId,1, this.isDebug);
			Hide();
		}
        private void OnEndEdit(string txt)
        {
            int levelStage;
            // Text that is not a whole number leaves the previous level list and choice as they
            // were.
            if (!int.TryParse(txt, out levelStage))
                return;
           
               // A new list replaces the old one, so ids from an earlier stage do not remain.
               this.levelIds = new List<int>();
            
            // Collects every cooperate level key whose value equals the typed stage, in the
            // table's enumeration order. For example, typing 3 gathers all keys mapped to 3.
            foreach (var item in Game.BussinessData.DT.DungeonData.data_get_cooperate_level)
            {
                if (item.Value == levelStage)
                {
                    this.levelIds.Add(item.Key);

                }
            }
            // With no match, the list is empty, but selectLevelId, its label and the level button
            // keep their old state. With matches, the first one becomes the choice, and the level
            // button shows only when there is more than one.
            if (levelIds.Count > 0)
            {
                this.selectLevelId = levelIds[0];
                this.selectLevelText.GetComponent<Text>().text = this.selectLevelId.ToString();
                this.btnSelectLevel.SetSmartActive(levelIds.Count>1 ? true:false);
            }
        }
        public void OnSelectTemplateClicked()
        {
            // The button toggles the list, and rows are rebuilt only when it opens.
            if (!this.scrTemplate.gameObject.activeSelf)
            {
                this.scrTemplate.SetSmartActive(true);
                this.UpdateTemplate();
            }
            else
            {
                this.scrTemplate.SetSmartActive(false);
            }
        }
        void OnCloseClick()
        {
            Hide();
        }
		void OnChangeTemplateModelClicked()
		{
            // After the URL model switches, the old index could point at a different template, so
            // the selection is cleared and the list reloaded.
            battleTemplateCtrl.ChangeTemplateUrlModel();
            selectId = -1;
            ShowTemplateDebugView();
        }
        void OnChangeDebug()
        {
            // Flips only the flag and its label; the flag is read when sending.
            this.isDebug = !this.isDebug;
            this.debugText.GetComponent<Text>().text = this.isDebug?"调试中" : "关闭调试";
        }
        /// <summary>
        /// 更新选择关卡列表
        /// </summary>
        void UpdateLevelList()
        {
            foreach (var item in this.levelItems)
            {
                item.obj.SetSmartActive(false);
            }
            // levelIds stays null until a whole number is entered, and until then every row stays
            // hidden.
            if (this.levelIds!=null)
            {
                for (int levelIndex = 0; levelIndex < this.levelIds.Count; levelIndex++)
                {
                    int levelId = this.levelIds[levelIndex];
                    BattleLevelItem item = levelIndex < levelItems.Count ? levelItems[levelIndex] : null;
                    if (item == null)
                    {
                        item = new BattleLevelItem();
                        item.obj = GameObject.Instantiate(levelGameObject);
                        item.transform = item.obj.GetComponent<RectTransform>();
                        item.transform.SetParentNormalizedScale(levelContent, 0.9f, 0.9f);
                        item.btnSelect = item.transform.Find("btn_select").GetComponent<Button>();
                        item.lblDesc = item.transform.Find("lbl_desc").GetComponent<Text>();
                        this.levelItems.Add(item);
                    }

                    // Unlike the template list, the level id itself is bound to the click, not the
                    // row index.
                    item.btnSelect.SetClick(ChangeSelectLevel, levelId);
                    item.lblDesc.text = levelId.ToString();
                    item.obj.SetSmartActive(true);
                }
            }
           
            
        }
        void ChangeSelectLevel(int levelId)
        {
            scrLevel.SetSmartActive(false);
            this.selectLevelId = levelId;
            this.selectLevelText.GetComponent<Text>().text = levelId.ToString();
        }
        void OnSelectLevelId()
        {
            // Toggles like the template list; rows are rebuilt from the current levelIds each time
            // it opens.
            if (!this.scrLevel.gameObject.activeSelf)
            {
                this.scrLevel.SetSmartActive(true);
              this.UpdateLevelList();
            }
            else
            {
                this.scrLevel.SetSmartActive(false);
            }
        }
    }
}

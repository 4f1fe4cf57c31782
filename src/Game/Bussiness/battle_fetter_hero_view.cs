/*
 * Debug panel for the hero placed on a tapped grid. It shows a quality background, the hero's
 * name, four attribute rows with a base value and a signed bonus, and recycled scroll lists of
 * passives and buffs. The bound ShowFetterHeroView(grid) event stores unionId and heroStaticData,
 * UpdateHeroData sets the static visuals, and UpdateHeroRealTimeData pulls live values. Refresh
 * repeats only the live part while the panel is open. The loop callbacks index the snapshot lists,
 * so each loop's max count is set from its list.
 */
using System;
using System.Collections.Generic;
using Game.Bussiness;
using Game.BussinessData;
using static Game.BussinessData.DT;
using Game.Logic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Bussiness{
	public class BattleFetterHeroItem
	{
		public GameObject obj;
        public RectTransform transform;
		public Text lblBaseAttr;
		public Text lblExtraAttr;
	}
	public class BattleFetterHeroView : BaseViewExtend
	{
		/// <summary>
		/// Icon item created once in OnCreate and destroyed, together with both loops, in __delete.
		/// </summary>
		private HeroItem heroItem;
		/// <summary>
		/// Rebuilt from the entity on every live update, and PassiveLoopCallback indexes it
		/// directly.
		/// </summary>
		private List<Passive> heroPassiveList = new List<Passive>();
		private List<BuffBase> heroBuffList = new List<BuffBase>();

		/// <summary>
		/// Four rows, filled in the order attack, crit, attack speed, crit damage.
		/// </summary>
		private List<BattleFetterHeroItem> attrbuteItems = new List<BattleFetterHeroItem>();

		private RectTransform fetterHeroNode;

		private RectTransform top;
		private Image imgTopBg;
		private RectTransform iconNode;
		private Text lblName;
		private RectTransform attributeArea;
		private RectTransform scrPassive;
		private RectTransform passiveContent;
		private RectTransform scrBuff;
		private RectTransform buffContent;


		private GameObject itemTemplate;

		private Button btnCloseFetterHero;

		private LoopScrollView<BattleMonsterAttrItem> passiveLoop;
		private LoopScrollView<BattleMonsterAttrItem> buffLoop;
		/// <summary>
		/// Entity id of the shown hero. A grid of 0 leaves it and heroStaticData unchanged, so the
		/// previous hero is shown again.
		/// </summary>
		private int unionId;
		private HeroInfo heroStaticData;

		public BattleFetterHeroView(BaseView baseView) : base(baseView)
		{
		}
		/// <summary>
		/// Each reference is set to null after release, so a repeated delete skips it.
		/// </summary>
		protected override void __delete()
		{
			if (this.heroItem != null)
			{
				this.heroItem.Destroy();
				this.heroItem = null;
			}

			if (this.passiveLoop != null)
			{
				this.passiveLoop.DeleteMe();
				this.passiveLoop = null;
			}


			if (this.buffLoop != null)
			{
				this.buffLoop.DeleteMe();
				this.buffLoop = null;
			}
			base.__delete();
		}

		public override void OnCacheObject()
		{
			this.fetterHeroNode = FindRectTransform("debug_node/fetter_hero_node");

			this.top = FindRectTransform(this.fetterHeroNode, "top");
			this.imgTopBg = this.top.GetNodeImageComponent("bg");

			this.iconNode = FindRectTransform(this.top, "icon_node");
			this.lblName = this.top.FindTextComponent("lbl_name");

			this.attributeArea = FindRectTransform(this.fetterHeroNode, "attribute");
			this.attrbuteItems = new List<BattleFetterHeroItem>();
			// i runs from 1 to 4 to match the node names item1 to item4, which land at list
			// indexes 0 to 3.
			for (int i = 1; i <= 4; i++)
			{
				BattleFetterHeroItem attrItem = new BattleFetterHeroItem();
				attrItem.transform = this.FindRectTransform(this.fetterHeroNode, "attribute/attr_items/item" + i);
				attrItem.obj = attrItem.transform.gameObject;
                attrItem.lblBaseAttr = attrItem.transform.FindTextComponent("lbl_base_attr");
                attrItem.lblExtraAttr = attrItem.transform.FindTextComponent("lbl_base_attr/lbl_extra_attr");
				this.attrbuteItems.Add(attrItem);
			}

			this.scrPassive = FindRectTransform(this.fetterHeroNode, "scr_passive");
			this.passiveContent = FindRectTransform(this.scrPassive, "content");
			this.scrBuff = FindRectTransform(this.fetterHeroNode, "scr_buff");
			this.buffContent = FindRectTransform(this.scrBuff, "content");


			this.itemTemplate = this.fetterHeroNode.FindNodeGameObject("item_template");
			// The template stays hidden and is passed to both loops as their row template.
			this.itemTemplate.SetSmartActive(false);

			// The close button sits outside fetterHeroNode and is found from the base view root.
			// It is shown and hidden together with the panel.
			this.btnCloseFetterHero = this.baseView.transform.GetNodeButtonComponent("debug_node/btn_fetter_hero_close");
		}

		public override void OnBindListener()
		{
			this.btnCloseFetterHero.SetClick(this.OnCloseClicked);

			this.top.GetNodeButtonComponent("btn_print_attr").SetClick(this.OnPrintAttrClicked);
		}

		public override void OnBindEvent()
		{
			this.BindEvent<int>(this.ShowFetterHeroView);
		}

		public override void OnCreate()
		{
			// Relies on OnCacheObject having already found iconNode, the scroll roots and the
			// template.
			this.CreateHeroIconItem();
			this.CreateLoop();
		}

		public override void OnShow(object args)
		{
			// Every show starts with the panel closed.
			this.OnCloseClicked();
		}

		public override void OnHide()
		{

		}

		private void CreateHeroIconItem()
		{
			heroItem = HeroItem.Create();
			heroItem.ChangeLevelActive(false);
			var item = heroItem.transform;
			item.SetParent(iconNode);
			item.localScale = Vector3.one;
			item.localPosition = Vector3.zero;
			item.localEulerAngles = Vector3.zero;
			item.gameObject.SetActive(true);

		}
		private void CreateLoop()
		{
			// Returns early only when both loops exist; otherwise both are created.
			if (this.passiveLoop != null && this.buffLoop != null)
			{ return; }
            // 被动
            var setting1 = new LoopScrollViewSetting<BattleMonsterAttrItem>
            {
                targetSelf = this,
                root = this.scrPassive.transform,
                startCorner = StartCorner.top,
                cellSizeX = 300,
                cellSizeY = 25,
                constraintCount = 1,
                template = this.itemTemplate,
                callback = this.PassiveLoopCallback,
                content = passiveContent,
            };
			this.passiveLoop = LoopScrollView<BattleMonsterAttrItem>.Create(setting1);

            // buff
            var setting2 = new LoopScrollViewSetting<BattleMonsterAttrItem>
            {
                targetSelf = this,
                root = this.scrBuff.transform,
                startCorner = StartCorner.top,
                cellSizeX = 300,
                cellSizeY = 25,
                constraintCount = 1,
                template = this.itemTemplate,
                callback = this.BuffLoopCallback,
                content = buffContent,
            };
			this.buffLoop = LoopScrollView<BattleMonsterAttrItem>.Create(setting2);
		}

		private void PassiveLoopCallback(BattleMonsterAttrItem item, int index)
		{
			// index stays within the list because the loop's max count was set from its Count.
			var passiveData = this.heroPassiveList[index];
			MonsterAttrItemData itemData = new MonsterAttrItemData();
			itemData.passive = passiveData;
			item.UpdateData(itemData);
		}

		private void BuffLoopCallback(BattleMonsterAttrItem item, int index)
		{
			var buffData = this.heroBuffList[index];
			MonsterAttrItemData itemData = new MonsterAttrItemData();
			itemData.buff = buffData;
			item.UpdateData(itemData);
		}

		
		private void ShowFetterHeroView(int grid)
		{
			// Own-side grid attributes (second argument 1) are checked before the other side (2).
			// If both sides are empty, the earlier hero stays.
			if (grid != 0)
			{
				var selfGridAttr = battleLevelProxy.GetGridAttr(grid, 1);
				var enemyGridAttr = battleLevelProxy.GetGridAttr(grid,2);
				if (selfGridAttr.placeEntityId != 0)
				{
					var attr = battleChessProxy.GetHeroAttr(selfGridAttr.placeEntityId);
					this.heroStaticData = DT.HeroData.data_get_base[attr.baseData.base_id];
					this.unionId = selfGridAttr.placeEntityId;
				}
				else if(enemyGridAttr.placeEntityId != 0)
				{
					var attr = battleChessProxy.GetHeroAttr(enemyGridAttr.placeEntityId);
					this.heroStaticData = DT.HeroData.data_get_base[attr.baseData.base_id];
					this.unionId = enemyGridAttr.placeEntityId;
				}
			}

			this.UpdateHeroData();

			fetterHeroNode.gameObject.SetActive(true);
			btnCloseFetterHero.gameObject.SetActive(true);
		}

		private void UpdateHeroData()
		{
			// The sprite name ends with the quality number, e.g. quality 3 gives
			// battle_fetter_hero_quality_3.
			this.imgTopBg.SetSpriteSameAtlas("battle_fetter_hero_quality_" + this.heroStaticData.quality, false);
			this.lblName.text = this.heroStaticData.name;

			this.UpdateHeroRealTimeData();
		}

		private void UpdateHeroRealTimeData()
		{
			    var entity = battleEntityProxy.GetEntity(this.unionId) as BattleHeroEntity;
			    // If the id no longer maps to a hero entity, the method returns and leaves the
			    // previous labels and lists in place.
			    if (entity == null)
			    { return; }
			    var baseAtk = (float)entity.GetBaseAttr(BattleDefine.Attr.phy_atk);
			    // The bonus is total minus base. For example, base 100 and total 130 show 100 and
			    // (+30). A negative bonus prints its own minus sign, and a zero bonus leaves the
			    // label empty.
			    var diffAtk = entity.GetTotalAttr(BattleDefine.Attr.phy_atk) - baseAtk;
			    this.attrbuteItems[0].lblBaseAttr.text = baseAtk.ToString();
			    this.attrbuteItems[0].lblExtraAttr.text = diffAtk == 0 ? "" : string.Format("({0}{1})", diffAtk > 0 ? "+" : "", (diffAtk).ToString());

			    var baseCrit = (float)entity.GetBaseAttr(BattleDefine.Attr.crit);
			    // Crit is in tenths of a percent, and ten_thousandth_crit divided by 10 is added
			    // to the bonus. For example, base 50, total 80 and extra 200 give 5% and (+5%).
			    var extraAbilCrit = entity.GetAttr(BattleDefine.Attr.ten_thousandth_crit) /10;
			    var diffCrit = (float)entity.GetTotalAttr(BattleDefine.Attr.crit) + extraAbilCrit - baseCrit;
			    this.attrbuteItems[1].lblBaseAttr.text = ((float)entity.GetBaseAttr(BattleDefine.Attr.crit) / 10).ToString() + "%";
			    this.attrbuteItems[1].lblExtraAttr.text = diffCrit == 0 ? "" : string.Format("({0}{1}%)", diffCrit > 0 ? "+" : "", (diffCrit/10).ToString());

			    var baseSpeed = (float)entity.GetBaseAttr(BattleDefine.Attr.atk_speed);
			    var diffSpeed = entity.GetTotalAttr(BattleDefine.Attr.atk_speed) - baseSpeed;
			    // Attack speed is stored per thousand. For example, base 1250 shows 1.25/s, and a
			    // bonus of 250 shows (+0.25/s).
			    this.attrbuteItems[2].lblBaseAttr.text = (((float)entity.GetBaseAttr(BattleDefine.Attr.atk_speed)) / 1000).ToString("F2") + "/s" ;
			    this.attrbuteItems[2].lblExtraAttr.text = diffSpeed == 0 ? "" : string.Format("({0}{1}/s)", diffSpeed > 0 ? "+" : "", (diffSpeed/1000).ToString("F2"));

			    var baseCritDmg = (float)entity.GetBaseAttr(BattleDefine.Attr.crit_dmg);
			    var diffCritDmg = entity.GetTotalAttr(BattleDefine.Attr.crit_dmg) - baseCritDmg;
			    // Uses the same tenths-of-percent scale as crit, so 1500 shows 150%.
			    this.attrbuteItems[3].lblBaseAttr.text = ((float)entity.GetBaseAttr(BattleDefine.Attr.crit_dmg) / 10).ToString() + "%";
			    this.attrbuteItems[3].lblExtraAttr.text = diffCritDmg == 0 ? "" : string.Format("({0}{1}%)", diffCritDmg > 0 ? "+" : "", (diffCritDmg/10).ToString());

			    this.heroPassiveList = new List<Passive>();
			    foreach (var kv in entity.dicPassive.Items())
			    {
			        this.heroPassiveList.Add(kv.Value);
			    }
			    // The scroll position is read before the rebuild and restored after StartLoop, so
			    // a live refresh does not jump back to the top.
			    var pos = this.passiveLoop.GetPos();
			    this.passiveLoop.SetMaxCount(this.heroPassiveList.Count);
			    this.passiveLoop.ResetLoop(false);
			    this.passiveLoop.StartLoop();
				this.passiveLoop.JumpIndexByPos(pos.x, pos.y);

			    this.heroBuffList= new List<BuffBase>();
			    foreach (var kv in entity.buffList.Items())
			    {
			        this.heroBuffList.Add(kv.Value);
			    }
				var pos1 = this.buffLoop.GetPos();
			    this.buffLoop.SetMaxCount(this.heroBuffList.Count);
			    this.buffLoop.ResetLoop(false);
			    this.buffLoop.StartLoop();
				this.buffLoop.JumpIndexByPos(pos1.x, pos1.y);
		}

		public void Refresh()
		{
			// When DebugUtils.IS_DEBUG is false, or while the panel is hidden, nothing is
			// recomputed.
			if (!DebugUtils.IS_DEBUG) { return; }
			if (!fetterHeroNode.gameObject.activeSelf)
			{
				return;
			}
			this.UpdateHeroRealTimeData();
		}

		private void OnCloseClicked()
		{
			fetterHeroNode.gameObject.SetActive(false);
			btnCloseFetterHero.gameObject.SetActive(false);

			// 关闭时清理预览范围
			PlaceGeometryRangePreview.PreviewClose(BattleDefine.AtkPreviewType.ClickHero);
		}

		private void OnPrintAttrClicked()
		{
			// Looks up any entity by unionId, not only heroes, and returns when none is found.
			var entity = battleEntityProxy.GetEntity(this.unionId);
			if (entity == null)
			{ return; }
            //技能参数表
			var skillDic = new Dictionary<int, Dictionary<string, DynamicValueInfo>>();
            //技能树技能参数表
            var skillTreeNodeDic = new Dictionary<int, Dictionary<int, object>>();
            // Only skills with non-empty parameter tables are recorded, keyed by skillId. A later
            // skill with the same id overwrites the earlier entry.
            foreach (var kv in entity.actionSkills.Items())
            {
                if (kv.skillParams.Count > 0)
                {
                    skillDic[kv.skillId] = kv.skillParams;
                }
                var treeNodeParams = kv.GetSkillTreeNodeParams();
                if (treeNodeParams.Count > 0)
                {
                    skillTreeNodeDic[kv.skillId] = treeNodeParams;
                }
            }
            
            //属性表
			var attr = entity.entityData.attr.Clone();
            // The attribute table is cloned before logging, while specialAttr is logged as it is.
            PrintUtils.LogTable("英雄属性", attr);

            //特殊属性表
            PrintUtils.LogTable("英雄特殊属性", entity.entityData.specialAttr);

            PrintUtils.LogTable("技能参数", skillDic);
            PrintUtils.LogTable("技能树参数", skillTreeNodeDic);
        }
    }
}

/*
 * Shows a debug panel listing the monsters of both battle sides, plus a detail panel for one
 * selected monster and its buffs. Refresh takes elapsed time from its caller. When IS_DEBUG is set
 * and the panel is toggled on, it rebuilds both monster lists from battleEntityProxy about every
 * 0.1 seconds, resizes the two scroll lists while keeping their positions, and then refreshes the
 * detail panel. Clicking a monster row stores its entity id in showDetailId, and the detail is
 * looked up again by that id on each refresh. CreateLoop reads the nodes and templates cached by
 * OnCacheObject, so it needs them set first.
 */
using System.Collections.Generic;
using System;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
	public class BattleMonsterAttrView : BaseViewExtend
	{
		/// <summary>
		/// Seconds summed since the last rebuild. Refresh does its work only once this reaches 0.1.
		/// </summary>
		private float refreshTime;
		/// <summary>
		/// Whether the monster panel is toggled on. Refresh returns at once while this is false.
		/// </summary>
		private bool isShow;
		/// <summary>
		/// Entity id shown in the detail panel, 0 when none is selected.
		/// </summary>
		private int showDetailId;

		private RectTransform monsterAttrNode;
		private RectTransform scrOppositeMonster;
		private RectTransform oppositeMonsterContent;
		private RectTransform scrSelfMonster;
		private RectTransform selfMonsterContent;
		private GameObject monsterItemTemplate;

		private RectTransform monsterDetailNode;
		private Text lblName;
		private RectTransform lblAlive;
		private RectTransform lblDie;
		private Text lblLevel;
		private Text lblId;
		private Text lblHp;
		private Text lblHpParam1;
		private Text lblHpParam2;
		private Text lblHpParam3;
		private Text lblAttack;
		private Text lblAtkParam1;
		private Text lblAtkParam2;
		private Text lblAtkParam3;
		private Text lblShield;
		private Text lblSpeed;
		private Text lblPingpongCount;
		private RectTransform scrBuff;
		private RectTransform buffContent;
		private GameObject buffItemTemplate;
		private Button btnFoldHide;
		private Text lblAllResist;

		public BattleMonsterAttrView(BaseView baseView) : base(baseView)
		{
			this.refreshTime = 0;
			this.isShow = false;
			this.showDetailId = 0;
		}

		protected override void __delete()
		{
			base.__delete();
		}

		public override void OnCacheObject()
		{
			// All later paths are relative to this node, so they must match the prefab hierarchy
			// beneath it.
			monsterAttrNode = FindRectTransform("debug_node/monster_attr_node");
			scrOppositeMonster = FindRectTransform(monsterAttrNode, "opposite_node/scr_opposite_monster");
			oppositeMonsterContent = FindRectTransform(scrOppositeMonster, "content");
			scrSelfMonster = FindRectTransform(monsterAttrNode, "self_node/scr_self_monster");
			selfMonsterContent = FindRectTransform(scrSelfMonster, "content");
			monsterItemTemplate = monsterAttrNode.FindNodeGameObject("monster_item_template");
			// The template is hidden so that only rows created by the scroll lists are visible.
			monsterItemTemplate.SetSmartActive(false);

			monsterDetailNode = FindRectTransform(monsterAttrNode, "monster_detail_node");
			lblName = monsterDetailNode.FindTextComponent("lbl_name");
			lblAlive = FindRectTransform(monsterDetailNode, "lbl_alive");
			lblDie = FindRectTransform(monsterDetailNode, "lbl_die");
			lblLevel = monsterDetailNode.FindTextComponent("lbl_level");
			lblId = monsterDetailNode.FindTextComponent("lbl_id");
			lblHp = monsterDetailNode.FindTextComponent("lbl_hp");
			lblHpParam1 = monsterDetailNode.FindTextComponent("lbl_hp_param1");
			lblHpParam2 = monsterDetailNode.FindTextComponent("lbl_hp_param2");
			lblHpParam3 = monsterDetailNode.FindTextComponent("lbl_hp_param3");
			lblAttack = monsterDetailNode.FindTextComponent("lbl_attack");
			lblAtkParam1 = monsterDetailNode.FindTextComponent("lbl_atk_param1");
			lblAtkParam2 = monsterDetailNode.FindTextComponent("lbl_atk_param2");
			lblAtkParam3 = monsterDetailNode.FindTextComponent("lbl_atk_param3");
			lblShield = monsterDetailNode.FindTextComponent("lbl_shield");
			lblSpeed = monsterDetailNode.FindTextComponent("lbl_speed");
			lblAllResist = monsterDetailNode.FindTextComponent("lbl_all_resist");
			lblPingpongCount = monsterDetailNode.FindTextComponent("lbl_pingpong_count");
			scrBuff = FindRectTransform(monsterDetailNode, "scr_buff");
			buffContent = FindRectTransform(scrBuff, "content");
			buffItemTemplate = monsterDetailNode.FindNodeGameObject("buff_item_template");
			buffItemTemplate.SetSmartActive(false);

			btnFoldHide = monsterAttrNode.GetNodeButtonComponent("btn_fold_hide");
		}

		public override void OnBindListener()
		{
			btnFoldHide.SetClick(OnFolderClicked);
			// Clicking the detail background calls ChangeMonsterDetailActive with false and null.
			// With false, the null entity is cast but never read.
			monsterDetailNode.GetNodeButtonComponent("bg").SetClick(ChangeMonsterDetailActive, false, null);
		}

		public override void OnBindEvent()
		{
			this.BindEvent(new Action(ChangeBattleMonsterAttrViewActive));
			// Receives the (true, entity) notification raised when a row in BattleMonsterAttrItem
			// is clicked.
			this.BindEvent(new Action<bool, object>(ChangeMonsterDetailActive));
		}

		public override void OnCreate()
		{
			CreateLoop();
		}

		public override void OnShow(object args)
		{
			// Each show starts with both panels hidden and nothing selected, so a toggle event is
			// needed before Refresh does anything.
			this.refreshTime = 0;
			this.isShow = false;
			this.showDetailId = 0;
			monsterAttrNode.SetSmartActive(false);
			this.monsterDetailNode.SetSmartActive(false);
		}

		public override void OnHide()
		{

		}

		// 对方怪物列表
		private List<BattleNpcEntity> oppositeMonsterEntitys = new List<BattleNpcEntity>();
		private LoopScrollView<BattleMonsterAttrItem> oppositeMonsterLoop;
		// 我方怪物列表
		private List<BattleNpcEntity> selfMonsterEntitys = new List<BattleNpcEntity>();
		private LoopScrollView<BattleMonsterAttrItem> selfMonsterLoop;
		private LoopScrollView<BattleMonsterAttrItem> buffLoop;

		/// <summary>
		/// Builds the three scroll lists. Each guard returns as soon as its list already exists, so
		/// repeated calls after a full first run create nothing new.
		/// </summary>
		public void CreateLoop()
		{
			// 对方怪物
			if (this.oppositeMonsterLoop != null)
			{
				return;
			}
			LoopScrollViewSetting<BattleMonsterAttrItem> setting = new LoopScrollViewSetting<BattleMonsterAttrItem>();
			setting.targetSelf = this;
			setting.root = this.scrOppositeMonster.transform;
			setting.startCorner = StartCorner.top;
			setting.paddingLeft = 0;
			setting.paddingTop = 0;
			setting.spacingX = 0;
			setting.spacingY = 0;
			// Monster rows are 242 by 30 in a single column, and buff rows below are 230 by 25.
			setting.cellSizeX = 242;
			setting.cellSizeY = 30;
			setting.constraintCount = 1;
			setting.template = this.monsterItemTemplate;
			// The callback fills a row by index from oppositeMonsterEntitys, so that list must
			// match the count given to SetMaxCount.
			setting.callback = OppositeMonsterLoopCallback;
			setting.content = oppositeMonsterContent;
			this.oppositeMonsterLoop = LoopScrollView<BattleMonsterAttrItem>.Create(setting);

			// 我方怪物
			if (this.selfMonsterLoop != null)
			{
				return;
			}
			LoopScrollViewSetting<BattleMonsterAttrItem> selfSetting = new LoopScrollViewSetting<BattleMonsterAttrItem>();
			selfSetting.targetSelf = this;
			selfSetting.root = this.scrSelfMonster.transform;
			selfSetting.startCorner = StartCorner.top;
			selfSetting.paddingLeft = 0;
			selfSetting.paddingTop = 0;
			selfSetting.spacingX = 0;
			selfSetting.spacingY = 0;
			selfSetting.cellSizeX = 242;
			selfSetting.cellSizeY = 30;
			selfSetting.constraintCount = 1;
			selfSetting.template = this.monsterItemTemplate;
			selfSetting.callback = SelfMonsterLoopCallback;
			selfSetting.content = selfMonsterContent;
			this.selfMonsterLoop = LoopScrollView<BattleMonsterAttrItem>.Create(selfSetting);

			if (this.buffLoop != null)
			{
				return;
			}
			LoopScrollViewSetting<BattleMonsterAttrItem> loopSetting = new LoopScrollViewSetting<BattleMonsterAttrItem>();
			loopSetting.targetSelf = this;
			loopSetting.root = this.scrBuff.transform;
			loopSetting.startCorner = StartCorner.top;
			loopSetting.paddingLeft = 0;
			loopSetting.paddingTop = 0;
			loopSetting.spacingX = 0;
			loopSetting.spacingY = 0;
			loopSetting.cellSizeX = 230;
			loopSetting.cellSizeY = 25;
			loopSetting.constraintCount = 1;
			loopSetting.template = this.buffItemTemplate;
			loopSetting.callback = BuffLoopCallback;
			loopSetting.content = buffContent;
			this.buffLoop = LoopScrollView<BattleMonsterAttrItem>.Create(loopSetting);
		}

		/// <summary>
		/// This relies on index staying below the count Refresh passes to SetMaxCount, which is the
		/// Count of this same list.
		/// </summary>
		void OppositeMonsterLoopCallback(BattleMonsterAttrItem item, int index)
		{
			BattleNpcEntity entity = this.oppositeMonsterEntitys[index];
			MonsterAttrItemData data = new MonsterAttrItemData();
			data.entity = entity;
			item.UpdateData(data);
		}

		void SelfMonsterLoopCallback(BattleMonsterAttrItem item, int index)
		{
			BattleNpcEntity entity = this.selfMonsterEntitys[index];
			MonsterAttrItemData data = new MonsterAttrItemData();
			data.entity = entity;
			item.UpdateData(data);
		}

		// 临时的显示列表
		private List<BuffBase> showDetailBuffs = new List<BuffBase>();
		/// <summary>
		/// The data has only buff set, so the row takes its buff branch and shows stacks or time.
		/// </summary>
		void BuffLoopCallback(BattleMonsterAttrItem item, int index)
		{
			BuffBase buffBase = this.showDetailBuffs[index];
			MonsterAttrItemData data = new MonsterAttrItemData();
			data.buff = buffBase;
			item.UpdateData(data);
		}

		/// <summary>
		/// Throttles by summing delta and discarding the remainder. With delta 0.016 per call, six
		/// calls reach 0.096 and return early, and the seventh reaches 0.112, rebuilds, and resets
		/// the sum to 0.
		/// </summary>
		public void Refresh(float delta)
		{
			// 宏控制只有在debug时才会被计算
			if (!DebugUtils.IS_DEBUG)
			{
				return;
			}

			if (!this.isShow)
			{
				return;
			}
			refreshTime += delta;
			if (refreshTime < 0.1f)
			{
				return;
			}
			refreshTime = 0;
			// New lists are made instead of clearing the old ones, so the callbacks index the
			// lists built on this pass.
			this.oppositeMonsterEntitys = new List<BattleNpcEntity>();
			this.selfMonsterEntitys = new List<BattleNpcEntity>();

			// The opposite side is the monster sub-list under pkGroupIndex, and the own side is
			// the one under groupIndex. Every value is cast to BattleNpcEntity.
			var energyDict = battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.pkGroupIndex);
			FifoMap<int, BattleBaseEntity>.MyNodeCollection nodeCollection = energyDict.Items();
			foreach (var item in nodeCollection)
			{
				BattleNpcEntity entity = (BattleNpcEntity)item.Value;
				this.oppositeMonsterEntitys.Add(entity);
			}

			var monsterDict = battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.groupIndex);
			FifoMap<int, BattleBaseEntity>.MyNodeCollection nodeCollection2 = monsterDict.Items();
			foreach (var item in nodeCollection2)
			{
				BattleNpcEntity entity = (BattleNpcEntity)item.Value;
				this.selfMonsterEntitys.Add(entity);
			}

			// 刷新二级面板信息
			Vector2 pos = this.oppositeMonsterLoop.GetPos();
			// The position read just before the reset is passed back to JumpIndexByPos after
			// StartLoop, so the list keeps its place across rebuilds instead of returning to the
			// top.
			this.oppositeMonsterLoop.SetMaxCount(this.oppositeMonsterEntitys.Count);
			this.oppositeMonsterLoop.ResetLoop(false); // 强制刷新一次，否则会出现bug 
			this.oppositeMonsterLoop.StartLoop();
			this.oppositeMonsterLoop.JumpIndexByPos(pos.x, pos.y);

			pos = this.selfMonsterLoop.GetPos();
			this.selfMonsterLoop.SetMaxCount(this.selfMonsterEntitys.Count);
			this.selfMonsterLoop.ResetLoop(false); // 强制刷新一次，否则会出现bug 
			this.selfMonsterLoop.StartLoop();
			this.selfMonsterLoop.JumpIndexByPos(pos.x, pos.y);

			// The detail panel refreshes on the same 0.1 second beat, after both lists.
			this.RefreshMonsterDetail();
		}

		/// <summary>
		/// 点击面板按钮
		/// </summary>
		void ChangeBattleMonsterAttrViewActive()
		{
			// Each event flips the state rather than setting it. The new state is also stored in
			// the static BattleDefine.isShowMonsterDetail.
			this.isShow = !this.isShow;
			this.monsterAttrNode.gameObject.SetSmartActive(this.isShow);
			BattleDefine.isShowMonsterDetail = this.isShow;
		}

		private bool isOpen = false;
		void OnFolderClicked()
		{
			// Switches between two fixed layouts. Open puts the list at x 0 and the detail at x
			// -474, and closed shifts both by 242, to 242 and -716.
			this.isOpen = !this.isOpen;
			this.monsterAttrNode.SetAnchoredPosition(isOpen ? 0 : 242, 143);
			this.monsterDetailNode.SetAnchoredPosition(isOpen ? -474 : -716, 0);
		}

		/// <summary>
		/// 刷新怪物细节
		/// </summary>
		void ChangeMonsterDetailActive(bool flag, object entityObj)
		{
			// The entity is read only when flag is true. With false, the entity may be null,
			// showDetailId becomes 0, and the panel hides.
			BattleNpcEntity entity = (BattleNpcEntity)entityObj;
			this.showDetailId = flag ? entity.entityData.id : 0;
			this.isShowDetail = flag;
			this.monsterDetailNode.SetSmartActive(flag);
			RefreshMonsterDetail();
		}

		bool isShowDetail;

		/// <summary>
		/// Looks the entity up by showDetailId on every call instead of keeping a reference, so the
		/// labels follow the live entity.
		/// </summary>
		private void RefreshMonsterDetail()
		{
			BattleNpcEntity entity = (BattleNpcEntity)battleEntityProxy.GetEntity(this.showDetailId);
			if (entity != null)
			{
				// The buffs are copied into a new list so that BuffLoopCallback indexes a snapshot
				// of this refresh.
				this.showDetailBuffs = new List<BuffBase>();

				FifoMap<int, BuffBase>.MyNodeCollection nodeCollection = entity.buffList.Items();
				foreach (var item in nodeCollection)
				{
					this.showDetailBuffs.Add(item.Value);
				}

				this.lblName.text = entity.GetConfigData().unit_name;
				// Shows attrCalLev when it is non-zero, otherwise lev.
				this.lblLevel.text = "等级: " + (entity.GetEntityData().attrCalLev != 0 ? entity.GetEntityData().attrCalLev : entity.GetEntityData().lev);
				this.lblId.text = "ID: " + entity.entityData.baseId;
				this.lblHp.text = "生命值: " + entity.GetAttr(BattleDefine.Attr.hp) + "/" + entity.GetAttr(BattleDefine.Attr.max_hp);
				this.lblHpParam1.text = "基础血量系数: " + entity.GetConfigData().hp_factor;
				// The server ratio is stored per groupIndex and divided by 1000, so a stored 1500
				// shows as 1.5. The dictionary must contain the entity's groupIndex.
				this.lblHpParam2.text = "服务端血量系数: " + ((float)battlePvpProxy.dicGroupIndexMonsterHpRatio[entity.entityData.groupIndex] / 1000);
				this.lblHpParam3.text = "关卡波次血量系数: " + entity.GetEntityData().hpFactor;
				this.lblAttack.text = "攻击力: " + entity.GetTotalAttr(BattleDefine.Attr.phy_atk);
				this.lblAtkParam1.text = "基础攻击系数: " + entity.GetConfigData().phy_atk;
				this.lblAtkParam2.text = "服务端攻击系数: " + battlePvpProxy.dicGroupIndexMonsterAtkRatio[entity.entityData.groupIndex] / 1000f;
				this.lblAtkParam3.text = "关卡波次攻击系数: " + entity.GetEntityData().phyFactor;
				// An entity without an entityTop shows a shield of 0.
				if (entity.entityTop != null)
				{
					this.lblShield.text = "护盾值:  " + entity.GetEntityTop().shieldValue;
				}
				else
				{
					this.lblShield.text = "护盾值: " + 0;
				}
				this.lblSpeed.text = "移速: " + entity.GetTotalAttr(BattleDefine.Attr.move_speed);
				this.lblAllResist.text = "全抗率: " + entity.GetTotalAttr(BattleDefine.Attr.all_resist);

				this.lblPingpongCount.text = "乒乓球次数: " + entity.GetEntityData().pingPongCount;
				this.lblAlive.SetSmartActive(true);
				this.lblDie.SetSmartActive(false);
				// Uses the same save, reset and restore sequence as the monster lists, sized by
				// the buffs copied above.
				Vector2 pos = this.buffLoop.GetPos();
				this.buffLoop.SetMaxCount(this.showDetailBuffs.Count);
				this.buffLoop.ResetLoop(false); // 强制刷新一次，否则会出现bug
				this.buffLoop.StartLoop();
				this.buffLoop.JumpIndexByPos(pos.x, pos.y);
			}
			else
			{
				// Only the id and the alive and dead labels change here. The other labels and the
				// buff list keep their last values.
				this.showDetailId = 0;
				this.lblAlive.SetSmartActive(false);
				this.lblDie.SetSmartActive(true);
			}
		}
	}
}

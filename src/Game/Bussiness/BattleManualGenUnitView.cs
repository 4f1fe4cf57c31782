/*
 * Debug controls that spawn a unit by id and level, and that can freeze every monster. GenUnit
 * reads the two fields, saves them to prefs for OnShow to restore, builds a
 * CreateOppositeUnitFrameAction and passes it to the manual unit generator. The click-to-spawn
 * button only flips BattleDefine.isClickGenUnit. The tap itself arrives through the bound (posX,
 * posZ) event, which spawns through GenUnit and then re-routes the unit from the tapped grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Bussiness;
using Game.Logic;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
	public class BattleManualGenUnitView : BaseViewExtend
	{
		private InputField txtId;
		private InputField txtLevel;
		private RectTransform manualGenUnitNode;
		private RectTransform imgActiveClickGenUnit;

		public BattleManualGenUnitView(BaseView baseView) : base(baseView)
		{
		}
		protected override void __delete()
		{
			base.__delete();
		}

		public override void OnCacheObject()
		{
			this.manualGenUnitNode = FindRectTransform("debug_node/manual_gen_unit_node");
			this.txtId = this.manualGenUnitNode.GetNodeInputFieldComponent("txt_id");
			this.txtLevel = this.manualGenUnitNode.GetNodeInputFieldComponent("txt_lev");
			this.imgActiveClickGenUnit = this.manualGenUnitNode.Find("btn_click_gen_unit/img_active") as RectTransform;
			BaseUtils.AddWxInput(this.txtId);
			BaseUtils.AddWxInput(this.txtLevel);
		}

		public override void OnBindListener()
		{
			this.manualGenUnitNode.GetNodeButtonComponent("btn_gen_unit").SetClick(OnGenUnitClicked);
			this.manualGenUnitNode.GetNodeButtonComponent("btn_click_gen_unit").SetClick(OnClickGenUnitClicked);
			this.manualGenUnitNode.GetNodeButtonComponent("btn_stop_monster_move").SetClick(OnStopMonsterMoveClicked);
		}

		public override void OnBindEvent()
		{
			this.BindEvent<int, int>(OnClickGenUnit);
		}

		public override void OnCreate()
		{
		}

		public override void OnShow(object args)
		{
			// The node starts hidden. A stored value of 0 means nothing was saved, so that field
			// keeps whatever text it already had.
			this.manualGenUnitNode.SetSmartActive(false);
			var debugId = WxGameHelper.GetPrefsInt("debugManualGenUnitId", 0);
			if (debugId != 0)
			{
				txtId.text = debugId.ToString();
			}
			var debugLevel = WxGameHelper.GetPrefsInt("debugManualGenUnitLevel", 0);
			if (debugLevel != 0)
			{
				txtLevel.text = debugLevel.ToString();
			}
		}

		public override void OnHide()
		{
		}

		private BattleNpcEntity GenUnit()
		{
			var strId = txtId.text;
			var strLevel = txtLevel.text;
			// An empty id or level shows a float tip and returns null, which OnClickGenUnit treats
			// as nothing spawned.
			if (strId == "")
			{
				NoticeManager.Instance.FloatTipsByString("未输入怪物id");
				return null;
			}
			else if (strLevel == "")
			{
				NoticeManager.Instance.FloatTipsByString("未输入怪物等级");
				return null;
			}
			var id = System.Convert.ToInt32(strId);
			var level = System.Convert.ToInt32(strLevel);

			// Both values are stored before the message is built, so the next OnShow refills the
			// fields with them.
			WxGameHelper.SetPrefsInt("debugManualGenUnitId", id);
			WxGameHelper.SetPrefsInt("debugManualGenUnitLevel", level);

			var groupIndex = battlePvpProxy.groupIndex;
			var msg = new CreateOppositeUnitFrameAction
            {
                groupIndex = groupIndex,
                baseId = id,
                level = level,
                round = battlePvpProxy.round,
                gateId = battlePvpProxy.curGateId,
                // 特别注意，这里生成怪物的路线消息时，后续有各种变化
                lineId = battlePvpProxy.GetChangeLine(groupIndex, 4), // line 4, as BattleFrameActionCtrl.ManualCreateMonster
                // 怪物索引还要考虑回合中炸弹怪
                gridIndex = 1,
                // 生成只是可能会用到关卡传送，因此不需要传送特效
                hasTransmitEffect = false,
				isDebugGenUnit = true,
            };
			// For a unit whose category is boss, the line chosen above is replaced by the one
			// SetBossLine returns. The out list of original lines is not used here.
			var unitData = UnitData.data_unit_data[id];
			if (unitData.unit_category_type == (int)BattleDefine.UnitCategoryType.boss)
			{
				List<int> originalLineList;
				msg.lineId = battlePvpProxy.SetBossLine(groupIndex, 45, id, 0, out originalLineList);
			}
			return battlePvpCtrl.GetManualGenUnit().CreateUnit(msg);
		}

		private void OnGenUnitClicked()
		{
			GenUnit();
		}

		private void OnClickGenUnitClicked()
		{
			// The flag lives on BattleDefine rather than on this view, and the indicator image
			// mirrors it after each flip.
			BattleDefine.isClickGenUnit = !BattleDefine.isClickGenUnit;
			this.imgActiveClickGenUnit.SetSmartActive(BattleDefine.isClickGenUnit);
			if (BattleDefine.isClickGenUnit)
			{
				NoticeManager.Instance.FloatTipsByString("开启点击发怪");
			}
			else
			{
				NoticeManager.Instance.FloatTipsByString("关闭点击发怪");

			}
		}

		/// <summary>
		/// Spawns a unit and moves it to the tapped position. If no path from that grid is found,
		/// the unit is set to disable_move, otherwise that state is cleared.
		/// </summary>
		private void OnClickGenUnit(int posX, int posZ)
		{
			// A null result means GenUnit has already shown a tip, so nothing else happens.
			var entity = GenUnit();
			if (entity == null)
			{
                return;
			}
			entity.InitPos(posX, BattleDefine.offsetY, posZ);
			var grid = battleLevelProxy.PosToGrid(posX, posZ);
			var groupIndex = entity.entityData.groupIndex;
			List<int> pathList;
			// The line id is kept even when pathList is null, and it is still passed to the AI
			// below with the reachable flag set to false.
			var lineId = battlePvpProxy.SetSpecLine(groupIndex, grid, entity.GetEntityData().baseId, entity.GetEntityData().tempRouteIndex, false, out pathList);
			if (pathList == null)
			{
				entity.SetState(BattleDefine.EntityState.disable_move);
			}
			else
			{
				entity.ClearState(BattleDefine.EntityState.disable_move);
			}
			// Only a unit that has a MoveAutoAi gets the new line, marked as a Target route type.
			var ai = entity.GetAI((int)AIDefine.NameToId.MoveAutoAi) as MoveAutoAi;
			if (ai != null)
			{
				ai.ChangeAILine(lineId, grid, pathList != null, BattleDefine.MoveRouteLineType.Target);
			}
			// Grid and range are refreshed after the position change. Then the jump state is
			// cleared and the current logic frame is recorded as the last state frame, before the
			// unit is allowed to move.
			entity.UpdateGrid();
			entity.UpdateRange();
			entity.ClearState(BattleDefine.EntityState.jump);
			entity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
			entity.SetMovable(true);
		}

		private void OnStopMonsterMoveClicked()
		{
			var list = new List<BattleBaseEntity>();
			// Monsters of both the pk group and the own group are gathered into one list first,
			// and each then has isMovable set to false. Nothing in this view sets it back.
			foreach(var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.pkGroupIndex).Items())
			{
				list.Add(kv.Value);
			}
			foreach(var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, battlePvpProxy.groupIndex).Items())
			{
				list.Add(kv.Value);
			}
			foreach(var entity in list)
			{
				entity.isMovable = false;
			}
		}
	}
}

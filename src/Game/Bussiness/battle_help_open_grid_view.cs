/*
 * Debug overlay that marks each grid a hammer could open. Each mark is labelled with the summed
 * size of the group's show lines after a preview refresh, or with a blocked text when the grid is
 * neither a barrier nor has a path. ChangeHelpOpenGridActive flips visibility and refreshes on
 * open. The bound UpdateHelpOpenGridView also refreshes while the node is visible. Markers are
 * pooled: itemList holds those on screen, itemPool holds the idle ones, and GetItem moves them
 * across.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Bussiness;
using Game.Logic;

namespace Game.Bussiness
{
	public class BattleHelpOpenGridItem
	{
		public GameObject obj;
        public RectTransform transform;
		public Text lblLineGridNum;
	}

	public class BattleHelpOpenGridView : BaseViewExtend
	{

		private RectTransform helpOpenGridNode;
		private Text lblOptimalSolution;

		private GameObject itemTemplate;

		private LinkedList<BattleHelpOpenGridItem> itemPool = new LinkedList<BattleHelpOpenGridItem>();
		private List<BattleHelpOpenGridItem> itemList = new List<BattleHelpOpenGridItem>();
		public BattleHelpOpenGridView(BaseView baseView) : base(baseView)
		{
		}
		/// <summary>
		/// Destroys markers in both collections, since each marker object sits in exactly one of
		/// them.
		/// </summary>
		protected override void __delete()
		{
			foreach(var kv in this.itemPool)
			{
				GameObject.Destroy(kv.obj);
			}
			foreach(var kv in this.itemList)
			{
				GameObject.Destroy(kv.obj);
			}
			this.itemPool.Clear();
			this.itemList.Clear();
			base.__delete();
		}

		public override void OnCacheObject()
		{
			this.helpOpenGridNode = FindRectTransform("debug_node/help_open_grid_node");
			this.lblOptimalSolution = this.helpOpenGridNode.FindTextComponent("optimal_solution/text");
			this.itemTemplate = this.helpOpenGridNode.FindNodeGameObject("item_template");
		}

		public override void OnBindListener()
		{
		}

		public override void OnBindEvent()
		{
			this.BindEvent(this.ChangeHelpOpenGridActive);
			this.BindEvent(this.UpdateHelpOpenGridView);
		}

		public override void OnCreate()
		{
		}

		public override void OnShow(object args)
		{
			this.helpOpenGridNode.SetSmartActive(false);
		}
		public override void OnHide()
		{
		}

		private void ChangeHelpOpenGridActive()
		{
			var isActive = !this.helpOpenGridNode.gameObject.activeSelf;
			this.helpOpenGridNode.SetActive(isActive);
			if (isActive)
			{
				this.UpdateHelpOpenGridView();
			}
		}

		private void UpdateHelpOpenGridView()
		{
			if (!DebugUtils.IS_DEBUG) { return; }
			if (!this.helpOpenGridNode.gameObject.activeSelf)
			{ return; }
			var groupIndex = battlePvpProxy.groupIndex;

			// All current markers go back to the pool, hidden, before the list is rebuilt.
			foreach(var item in itemList)
			{
				this.itemPool.AddLast(item);
				item.obj.SetActive(false);
			}
			this.itemList.Clear();

            PrintUtils.LogError("self.BattleLevelProxy.selfCanOpenGridNum:" + battleLevelProxy.selfCanOpenGridNum);
			// With no grids left to open, the node stays visible but shows no markers.
			if (battleLevelProxy.selfCanOpenGridNum <= 0)
			{
				return;
			}

			var gridList = new List<int>();
			// The empty list is sent through the event, and each grid it holds afterwards gets one
			// marker.
			this.NotifyEvent("GetCanUseHammerGridList", gridList);

			foreach(var gridIndex in gridList)
			{
				var item = this.GetItem();
				var gridPos = battleLevelProxy.GetGridPosByVint3(gridIndex);
				// The grid's world position goes through the battle entity camera to screen space.
				// Then the UI camera maps it into the node's local space to place the marker.
				var screenPos = BattleDefine.entityCamera.WorldToScreenPoint(gridPos.vec3);
				UnityEngine.Vector2 anchoredPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(this.helpOpenGridNode, screenPos, CameraUtils.GetUICamera(), out anchoredPos);

				item.transform.SetAnchoredPosition(anchoredPos.x, anchoredPos.y);
				var isBarrier = battleChessProxy.GetBarrierStrategyEntityByGrid(gridIndex, groupIndex) != null;
				// A grid with no barrier strategy entity counts as locked. So the test reduces to:
				// the grid is a barrier, or HasPath is true for it.
				var isLock = !isBarrier;
				if (isBarrier || (isLock && battlePvpProxy.HasPath(groupIndex, gridIndex)))
				{
					if (isBarrier)
					{
						// One preview field is set for this grid before RefreshMonsterLine, and
						// both fields are reset to 0 after the loop.
						battleLevelProxy.previewDestoryBarrierGrid = gridIndex;
					}
					else if (isLock)
					{
						battleLevelProxy.previewUnlockGrid = gridIndex;
					}
					battleLevelProxy.RefreshMonsterLine(groupIndex);
					var gridLineTotalNum = 0;
					List<int> lastShowLineIds;
					if (battleLevelProxy.dicGroupIndexlastShowLineIds.TryGetValue(groupIndex, out lastShowLineIds))
					{
						List<VInt3> gridList1 = new List<VInt3>();
						foreach(var showLineId in lastShowLineIds)
						{
							List<int> relevanceShowLine;
							List<List<int>> modifyRelevanceShowLine;
							relevanceShowLine = battlePvpProxy.GetShowLine(groupIndex, showLineId, false, out modifyRelevanceShowLine, gridList1);
							// Counts are summed over every show line of the group, e.g. two lines
							// of 7 and 5 grids give 12.
							gridLineTotalNum += relevanceShowLine.Count;
						}
						item.lblLineGridNum.text = gridLineTotalNum.ToString();
					}
				}
				else
				{
					item.lblLineGridNum.text = T.TI18N("堵死");
				}

				item.obj.SetActive(true);

				this.itemList.Add(item);
			}

			battleLevelProxy.previewDestoryBarrierGrid = 0;
			battleLevelProxy.previewUnlockGrid = 0;

			this.helpOpenGridNode.SetSmartActive(true);
		}

		private BattleHelpOpenGridItem GetItem()
		{
			BattleHelpOpenGridItem item = null;
			// Reuses the first pooled marker. Only an empty pool instantiates a new marker from
			// the template under the node.
			if (this.itemPool.Count > 0)
			{
				item = this.itemPool.First.Value;
				this.itemPool.RemoveFirst();
			}
			else
			{
				item = new BattleHelpOpenGridItem();
				item.obj = GameObject.Instantiate(this.itemTemplate);
				item.transform = item.obj.transform.GetComponent<RectTransform>();
				item.lblLineGridNum = item.transform.Find("lbl_line_grid_num").GetComponent<Text>();
				item.transform.SetParentNormalized(this.helpOpenGridNode);
			}
			item.obj.SetSmartActive(true);
			return item;
		}
	}
}

/*
 * Holds the board state for the battle's chess setup phase for two camps, keyed by group index 1
 * and 2. It tracks hero attribute copies, hero grid positions and per-camp strategy entities:
 * ramparts, barriers, hero platforms, effect grounds, scene objects, the role strategy and the
 * empty strategy. Each kind of strategy entity is stored twice, once in a list for iteration and
 * once in a grid-keyed map for lookup, and the Append and Remove methods keep both in step.
 * SetHeroGrid pushes each placement to the hero entity, the level grid positions and the AI
 * controller. OnInitialize must resolve the collaborating proxies before any other call, and
 * ResetData rebuilds every per-battle map.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
	/// <summary>
	/// 战役(战棋布置阶段)
	/// </summary>
	public class BattleChessProxy : Proxy
	{
		// 避免被翻译，需要都用变量
		private List<BattleBaseEntity> cooperateStrategyEntitys1 = null; // common.rampart_index_coop 配置开启的实体
		/// <summary>
		/// Per-camp caches filled by the first cooperate-mode call to GetRealRampartStrategyEntitys
		/// and nulled by ResetData. Null means "not built yet", which is different from an empty
		/// list.
		/// </summary>
		private List<BattleBaseEntity> cooperateStrategyEntitys2 = null; // common.rampart_index_coop 配置开启的实体
		
		/// <summary>
		/// Keyed by unionId. Entries are never removed during a battle: RemoveHero only flags them,
		/// so lookups still find removed heroes.
		/// </summary>
		public Dictionary<int, BattleHeroAttr> dicHero = new Dictionary<int, BattleHeroAttr>(); //所有带布置的英雄
		
		/// <summary>
		/// unionId to grid, written by SetHeroGrid and read by GetHeroGrid. It is not split by camp
		/// because unionIds are generated per camp already.
		/// </summary>
		private Dictionary<int, int> dicHeroIdToGrid = new Dictionary<int, int>();
		
		/// <summary>
		/// Holds at most one role strategy per camp. AppendRoleStrategy overwrites any earlier one.
		/// </summary>
		private Dictionary<int, BattleRoleStrategyElement> dicRoleStrategy = new Dictionary<int, BattleRoleStrategyElement>(); // <groupIndex,BattleRoleStrategyElement>
		/// <summary>
		/// Holds at most one empty strategy per camp. A later append for the same group replaces
		/// the earlier one.
		/// </summary>
		private Dictionary<int, BattleStrategyEntity> dicEmptyStrategy = new Dictionary<int, BattleStrategyEntity>();
		
		/// <summary>
		/// This and the following per-camp structures are created with exactly the keys 1 and 2.
		/// The indexer lookups in this class throw KeyNotFoundException for any other group index.
		/// </summary>
		private Dictionary<int, List<BattleStrategyEntity>> dicRampartStrategy = new Dictionary<int, List<BattleStrategyEntity>>()
		{
			{ 1, new List<BattleStrategyEntity>() }, 
			{ 2, new List<BattleStrategyEntity>() }
		};

		/// <summary>
		/// Barriers in append order for each camp. The grid-keyed twin lets removal and lookup by
		/// grid avoid scanning the list.
		/// </summary>
		private Dictionary<int, List<BattleStrategyEntity>> dicBarrierStrategy = new Dictionary<int, List<BattleStrategyEntity>>()
		{
			{ 1, new List<BattleStrategyEntity>() }, 
			{ 2, new List<BattleStrategyEntity>() }
		};

		/// <summary>
		/// Every hero platform registered for a camp, whether opened or not. Opened ones are also
		/// tracked in dicOpenedHeroPlatformStrategy.
		/// </summary>
		private Dictionary<int, List<BattleStrategyEntity>> dicHeroPlatformStrategy = new Dictionary<int, List<BattleStrategyEntity>>()
		{
			{ 1, new List<BattleStrategyEntity>() }, 
			{ 2, new List<BattleStrategyEntity>() }
		};

		/// <summary>
		/// Effect grounds per camp, mirrored by dicGridToEffectGroundStrategy.
		/// </summary>
		private Dictionary<int, List<BattleStrategyEntity>> dicEffectGroundStrategy = new Dictionary<int, List<BattleStrategyEntity>>() {
			{ 1, new List<BattleStrategyEntity>() }, 
			{ 2, new List<BattleStrategyEntity>() }
		};

		/// <summary>
		/// Scene objects per camp, mirrored by dicGridToSceneObjectStrategy.
		/// </summary>
		private Dictionary<int, List<BattleStrategyEntity>> dicSceneObjectStrategy = new Dictionary<int, List<BattleStrategyEntity>>() {
			{ 1, new List<BattleStrategyEntity>() }, 
			{ 2, new List<BattleStrategyEntity>() }
		};

		/// <summary>
		/// Holds the placement record for each hero. The group index inside each element is used to
		/// find the matching entry in dicGridToHeroId when the record is removed.
		/// </summary>
		public Dictionary<int, ReadyPlaceElement> dicHeroIdToPlaceInfo = new Dictionary<int, ReadyPlaceElement>(); // 保存英雄占位的相关信息<英雄id,ReadyPlaceElement>
		/// <summary>
		/// Reverse of dicHeroIdToPlaceInfo per camp. AddPlaceInfoByBattle and SetHeroGrid both
		/// write it, and RemovePlaceInfo and ChangePlaceHeroGrid delete from it.
		/// </summary>
		public Dictionary<int, Dictionary<int, int>> dicGridToHeroId = new Dictionary<int, Dictionary<int, int>>() // 获取格子上的英雄信息<groupIndex,<gridId,heroId>>
		{
			{ 1, new Dictionary<int, int>() }, 
			{ 2, new Dictionary<int, int>() }
		};
		
		/// <summary>
		/// Keyed by the entity's curGrid at append time. An entity that moves afterwards is still
		/// found under its old grid.
		/// </summary>
		private Dictionary<int, Dictionary<int,BattleStrategyEntity>> dicGridToRampartStrategy = new Dictionary<int, Dictionary<int,BattleStrategyEntity>>() // 获取格子上的机关<groupIndex,<gridId,Rampart>>
		{
			{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
			{ 2, new Dictionary<int, BattleStrategyEntity>() }
		};
		/// <summary>
		/// Every barrier lands here. Puddle barriers are also registered in
		/// dicGridToKillerStrategy.
		/// </summary>
		private Dictionary<int, Dictionary<int,BattleStrategyEntity>> dicGridToBarrierStrategy = new Dictionary<int, Dictionary<int,BattleStrategyEntity>>() // 获取格子上的障碍<groupIndex,<gridId,barrier>>
		{
			{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
			{ 2, new Dictionary<int, BattleStrategyEntity>() }
		};
		/// <summary>
		/// Subset of the barrier map holding only entities whose baseId is the puddle id. It is
		/// filled and cleared together with dicGridToBarrierStrategy.
		/// </summary>
		private Dictionary<int, Dictionary<int,BattleStrategyEntity>> dicGridToKillerStrategy = new Dictionary<int, Dictionary<int,BattleStrategyEntity>>() // 获取格子上的杀手<groupIndex,<gridId,barrier>>
		{
			{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
			{ 2, new Dictionary<int, BattleStrategyEntity>() }
		};
		/// <summary>
		/// Lookup for hero platforms by grid. IsHeroPlatformByGrid additionally checks the subtype
		/// of the entity found here.
		/// </summary>
		private Dictionary<int, Dictionary<int, BattleStrategyEntity>> dicGridToHeroPlatformStrategy = new Dictionary<int, Dictionary<int, BattleStrategyEntity>>() // 获取格子上的机关资源台<groupIndex,<gridId,heroPlatform>>
		{
			{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
			{ 2, new Dictionary<int, BattleStrategyEntity>() }
		};
		/// <summary>
		/// Grid lookup used by GetEffectGroundStrategyEntityByGrid and ExistStrategyInGrid.
		/// </summary>
		private Dictionary<int, Dictionary<int, BattleStrategyEntity>> dicGridToEffectGroundStrategy = new Dictionary<int, Dictionary<int, BattleStrategyEntity>>() // 获取格子上的效果地面<groupIndex,<gridId,effectGround>>
		{
			{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
			{ 2, new Dictionary<int, BattleStrategyEntity>() }
		};
		/// <summary>
		/// Grid lookup used by GetSceneObjectStrategyEntityByGrid and ExistStrategyInGrid.
		/// </summary>
		private Dictionary<int, Dictionary<int, BattleStrategyEntity>> dicGridToSceneObjectStrategy = new Dictionary<int, Dictionary<int, BattleStrategyEntity>>() // 获取格子上的场景物件<groupIndex,<gridId,sceneObject>>
		{
			{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
			{ 2, new Dictionary<int, BattleStrategyEntity>() }
		};

		/// <summary>
		/// Public, and cleared in place by ResetData instead of being replaced, so references held
		/// elsewhere stay attached to the live maps. Entries are keyed by grid and added or removed
		/// by SetOpenedHeroPlatformStrategy.
		/// </summary>
		public Dictionary<int, FifoMap<int, BattleStrategyEntity>> dicOpenedHeroPlatformStrategy = new Dictionary<int, FifoMap<int, BattleStrategyEntity>>() // 已开启的机关资源台<groupIndex,<gridId,heroPlatform>>
		{
			{ 1, new FifoMap<int, BattleStrategyEntity>() }, 
			{ 2, new FifoMap<int, BattleStrategyEntity>() },
		};
		
		/// <summary>
		/// Natures recorded per camp and hero baseId. One baseId can collect several natures
		/// through SetHeroNature.
		/// </summary>
		private Dictionary<int, Dictionary<int, HashSet<HeroEnum.Nature>>> dicGroupIndexHeroIdNature = new Dictionary<int, Dictionary<int, HashSet<HeroEnum.Nature>>>() // 阵营,baseId,技能类型集合
		{
			{ 1, new Dictionary<int, HashSet<HeroEnum.Nature>>() }, 
			{ 2, new Dictionary<int, HashSet<HeroEnum.Nature>>() }, 
		};
		
		/// <summary>
		/// Grids that count as the rampart area outside cooperate mode. Only the keys are checked,
		/// never the bool values.
		/// </summary>
		private Dictionary<int, bool> dicRampartGrid = new Dictionary<int, bool>() // 战棋机关格Id map
		{
			{114, true},
			{115, true},
			{116, true},
			{117, true},
			{118, true},
			{119, true},
			{120, true},
		};
		
		/// <summary>
		/// Rampart-area grids used instead of dicRampartGrid when BattleProxy reports cooperate
		/// mode.
		/// </summary>
		private Dictionary<int, bool> dicCooperateRampartGrid = new Dictionary<int, bool>() // 仅在合作联机才会使用的战棋机关格id map
		{
			{246, true},
			{247, true},
			{248, true},
		};
		
		/// <summary>
		/// Compared against an opened platform's grid to capture midHeroPlatformEntity outside
		/// cooperate mode. This grid is one of the keys in dicRampartGrid.
		/// </summary>
		private int midRampartGrid = 117; // 中间机关位置格子Id
		/// <summary>
		/// Cooperate-mode counterpart of midRampartGrid, and one of the keys in
		/// dicCooperateRampartGrid.
		/// </summary>
		private int midCooperateRampartGrid = 247; // 合作联机的中间机关位置格子Id
		
		/// <summary>
		/// Set only when a platform on the mode's middle grid is opened. Nothing in this class
		/// clears it.
		/// </summary>
		private BattleStrategyEntity midHeroPlatformEntity; // 中间机关使用的资源台引用
		/// <summary>
		/// Cached from BattleProxy by InitData and set back to false by ResetData.
		/// </summary>
		private bool isCooperate;
		
		/// <summary>
		/// Supplies the camp-scoped unionIds that key dicHero.
		/// </summary>
		BattleUnionIdGenerateCtrl battleUnionIdGenerateCtrl;
		
		BattleAiCtrl battleAiCtrl;
		
		BattleEntityProxy battleEntityProxy;
		
		BattleLevelProxy battleLevelProxy;
		
		BattleConfigProxy battleConfigProxy;

		BattleProxy battleProxy;
		
		/// <summary>
		/// Collaborators are not resolved here. OnInitialize, through OnLuaReload, must run before
		/// any method that uses them.
		/// </summary>
		public BattleChessProxy(Facade facade) : base(facade) { }

		/// <summary>
		/// 重置数据，战役结束时需要执行reset
		/// </summary>
		public override void ResetData()
		{
			// Empties hero, grid and placement data so the next battle starts clean. The fixed
			// rampart grid tables and mid grid ids are left as configured.
			dicHero.Clear();
			dicHeroIdToGrid.Clear();
			dicRoleStrategy.Clear();
			dicEmptyStrategy.Clear();
			// The nested per-camp structures are replaced with fresh instances holding keys 1 and
			// 2 again, rather than cleared one list at a time. References obtained before the
			// reset keep the old contents.
			dicRampartStrategy = new Dictionary<int, List<BattleStrategyEntity>>()
			{
				{ 1, new List<BattleStrategyEntity>() }, 
				{ 2, new List<BattleStrategyEntity>() }
			};
			dicBarrierStrategy = new Dictionary<int, List<BattleStrategyEntity>>()
			{
				{ 1, new List<BattleStrategyEntity>() }, 
				{ 2, new List<BattleStrategyEntity>() }
			};
			dicHeroPlatformStrategy = new Dictionary<int, List<BattleStrategyEntity>>()
			{
				{ 1, new List<BattleStrategyEntity>() }, 
				{ 2, new List<BattleStrategyEntity>() }
			};
			dicEffectGroundStrategy = new Dictionary<int, List<BattleStrategyEntity>>()
			{
				{ 1, new List<BattleStrategyEntity>() }, 
				{ 2, new List<BattleStrategyEntity>() }
			};
            dicSceneObjectStrategy = new Dictionary<int, List<BattleStrategyEntity>>() {
	            { 1, new List<BattleStrategyEntity>() },
	            { 2, new List<BattleStrategyEntity>() }
            };
			dicHeroIdToPlaceInfo.Clear();
			dicGridToHeroId = new Dictionary<int, Dictionary<int, int>>() // 获取格子上的英雄信息<groupIndex,<gridId,heroId>>
			{
				{ 1, new Dictionary<int, int>() }, 
				{ 2, new Dictionary<int, int>() }
			};
			dicGridToRampartStrategy = new Dictionary<int, Dictionary<int,BattleStrategyEntity>>() // 获取格子上的机关<groupIndex,<gridId,Rampart>>
			{
				{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
				{ 2, new Dictionary<int, BattleStrategyEntity>() }
			};
			dicGridToBarrierStrategy = new Dictionary<int, Dictionary<int,BattleStrategyEntity>>() // 获取格子上的障碍<groupIndex,<gridId,barrier>>
			{
				{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
				{ 2, new Dictionary<int, BattleStrategyEntity>() }
			};
			dicGridToKillerStrategy = new Dictionary<int, Dictionary<int,BattleStrategyEntity>>() // 获取格子上的杀手<groupIndex,<gridId,barrier>>
			{
				{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
				{ 2, new Dictionary<int, BattleStrategyEntity>() }
			};
			dicGridToHeroPlatformStrategy = new Dictionary<int, Dictionary<int, BattleStrategyEntity>>() // 获取格子上的机关资源台<groupIndex,<gridId,heroPlatform>>
			{
				{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
				{ 2, new Dictionary<int, BattleStrategyEntity>() }
			};
			dicGridToEffectGroundStrategy = new Dictionary<int, Dictionary<int, BattleStrategyEntity>>() // 获取格子上的效果地面<groupIndex,<gridId,effectGround>>
			{
				{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
				{ 2, new Dictionary<int, BattleStrategyEntity>() }
			};
			dicGridToSceneObjectStrategy = new Dictionary<int, Dictionary<int, BattleStrategyEntity>>() // 获取格子上的场景物件<groupIndex,<gridId,sceneObject>>
			{
				{ 1, new Dictionary<int, BattleStrategyEntity>() }, 
				{ 2, new Dictionary<int, BattleStrategyEntity>() }
			};
			// Cleared in place instead of reallocated, unlike the maps above, because this field
			// is public and may be held by other code.
			dicOpenedHeroPlatformStrategy[1].Clear();
			dicOpenedHeroPlatformStrategy[2].Clear();
			// Nulling the caches makes the next cooperate-mode GetRealRampartStrategyEntitys call
			// rebuild them from the new battle's data.
			cooperateStrategyEntitys1 = null;
			cooperateStrategyEntitys2 = null;
			dicGroupIndexHeroIdNature = new Dictionary<int, Dictionary<int, HashSet<HeroEnum.Nature>>>() // 阵营,baseId,技能类型集合
			{
				{ 1, new Dictionary<int, HashSet<HeroEnum.Nature>>() }, 
				{ 2, new Dictionary<int, HashSet<HeroEnum.Nature>>() }, 
			};
			isCooperate = false;
		}
		
		/// <summary>
		/// The union-id controller is re-fetched on every call. The other collaborators are fetched
		/// only when still null, so they keep their first resolved instance across reloads.
		/// </summary>
		public override void OnLuaReload()
		{
			battleUnionIdGenerateCtrl = Facade.GetCtrl<BattleUnionIdGenerateCtrl>();
			battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
			battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
			battleAiCtrl = battleAiCtrl ?? Facade.GetCtrl<BattleAiCtrl>();
			battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
			if(battleProxy == null) battleProxy = Facade.GetProxy<BattleProxy>();
		}
		
		public override void OnInitialize()
		{
			// Resolves all collaborators. Every other method depends on them being set.
			OnLuaReload();
		}
		
		/// <summary>
		/// 基础数据初始化
		/// </summary>
		public void InitData()
		{
			// Requires battleProxy, so it must run after OnInitialize. Most methods here ask
			// battleProxy directly instead of reading this cached value.
			isCooperate = battleProxy.IsCooperate();
		}

		/// <summary>
		/// 布阵时传入基础的英雄属性 & 阵营标识
		/// 相当于执行了 AddHero
		/// </summary>
		public BattleHeroAttr CreateHeroAttr(BattleHeroAttr heroAttr, int groupIndex) {
			// Registers a per-camp copy of the given attributes under a freshly generated unionId
			// and returns that copy. The caller's object is not stored.
			PrintUtils.LogColorFormat("BattleChessProxy.CreateHeroAttr(heroAttr[{0}], groupIndex[{1}])", heroAttr.baseData.base_id, groupIndex);
			int unionId = battleUnionIdGenerateCtrl.Generate(heroAttr.baseData.base_id, groupIndex);
			BattleHeroAttr attrClone = CloneUtils.Copytab(heroAttr);
			// The copy starts with empty attribute and skill-level dictionaries, whatever the
			// source held.
			attrClone.attrDict = new Dictionary<string, int>();
			attrClone.skillLevs = new Dictionary<int, int>();
			attrClone.groupIndex = groupIndex;
			attrClone.unionId = unionId;
			// The indexer assignment overwrites any earlier entry if the generator returns an id
			// already present.
			dicHero[unionId] = attrClone;
			return attrClone;
		}

		/// <summary>
		/// Returns null for an unknown unionId. Heroes flagged by RemoveHero are still returned.
		/// </summary>
		public BattleHeroAttr GetHeroAttr(int unionId) {
			BattleHeroAttr heroAttr;
			if(!dicHero.TryGetValue(unionId, out heroAttr)) {
				return null;
			}
			return heroAttr;
		}

		/// <summary>
		/// Soft delete: the attributes stay in dicHero and only the removed flag is set.
		/// IsVaildHero is the check that honours it. Unknown ids are ignored.
		/// </summary>
		public void RemoveHero(int unionId)
		{
			BattleHeroAttr battleHeroAttr;
			if (dicHero.TryGetValue(unionId, out battleHeroAttr))
			{
				battleHeroAttr.removed = true;
			}
		}

		/// <summary>
		/// True only when the hero is registered and has not been flagged by RemoveHero.
		/// </summary>
		public bool IsVaildHero(int unionId)
		{
			BattleHeroAttr battleHeroAttr;
			if (!dicHero.TryGetValue(unionId, out battleHeroAttr))
			{
				return false;
			}

			if (battleHeroAttr.removed)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks only the natures recorded through SetHeroNature. groupIndex must be 1 or 2, since
		/// the outer indexer throws for any other value.
		/// </summary>
		public bool HasNatureByBaseId(int groupIndex, int baseId, HeroEnum.Nature nature)
		{
			if (dicGroupIndexHeroIdNature[groupIndex].ContainsKey(baseId) && dicGroupIndexHeroIdNature[groupIndex][baseId].Contains(nature))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns false for an unknown unionId or a hero with no recorded natures. It does not
		/// fall back to the hero's own nature field the way HasNature does.
		/// </summary>
		public bool HasNatureByUnionId(int unionId, HeroEnum.Nature nature)
		{
			BattleHeroAttr battleHeroAttr;
			if (dicHero.TryGetValue(unionId, out battleHeroAttr))
			{
				HashSet<HeroEnum.Nature> natures;
				if (!dicGroupIndexHeroIdNature[battleHeroAttr.groupIndex].TryGetValue(battleHeroAttr.baseData.base_id, out natures))
				{
					return false;
				}
				return natures.Contains(nature);
			}
			return false;
		}
		
		/// <summary>
		/// When nothing has been recorded for this camp and baseId, it falls back to comparing the
		/// attribute's own nature. Once any nature is recorded, only the recorded set counts, even
		/// if heroAttr.nature differs.
		/// </summary>
		public bool HasNature(BattleHeroAttr heroAttr, HeroEnum.Nature nature) {
			HashSet<HeroEnum.Nature> natures;
			if(!dicGroupIndexHeroIdNature[heroAttr.groupIndex].TryGetValue(heroAttr.baseData.base_id, out natures)) {
				return heroAttr.nature == nature;
			}
			return natures.Contains(nature);
		}
		
		// 设置英雄的类型(分组 + baseId 维度)
		public void SetHeroNature(int groupIndex, int baseId, HeroEnum.Nature nature)
		{
			// Adds to the existing set, so natures accumulate. For example, setting Nature A and
			// then B for the same baseId makes both checks true, and nothing here removes them.
			HashSet<HeroEnum.Nature> natures;
			if (dicGroupIndexHeroIdNature[groupIndex].TryGetValue(baseId, out natures))
			{
				natures.Add(nature);
				return;
			}
			dicGroupIndexHeroIdNature[groupIndex][baseId] = new HashSet<HeroEnum.Nature>()
			{
				nature
			};
		}

		/// <summary>
		/// 设置英雄的位置信息
		/// </summary>
		public void SetHeroGrid(int unionId, int grid)
		{
			// The unionId must belong to a BattleHeroEntity, otherwise the cast throws. The entity
			// is moved to the grid's world x and z before its top position is refreshed, so UI
			// anchored there follows it.
			var heroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(unionId);
			heroEntity.SetGrid(grid, 0, 0);
			var gridPos = battleLevelProxy.GetGridPosByXYZ(grid);
			heroEntity.SetEntityPos(gridPos.x, gridPos.z);
			heroEntity.ManualRefreshEntityTopPos();

			dicHeroIdToGrid[unionId] = grid;
			// The camp comes from the entity, not from a parameter. The hero's previous grid entry
			// is not removed here; ChangePlaceHeroGrid removes it before calling this, and
			// SwapPlaceHeroGrid overwrites both grids.
			dicGridToHeroId[heroEntity.entityData.groupIndex][grid] = unionId;

			var battleHeroEntity = heroEntity;
			EntityData entityData = battleHeroEntity.entityData;
			// Keeps the AI controller's board view in step, passing along the entity's step and
			// baseId with the new grid.
			battleAiCtrl.SetAiHeroGrid(unionId, grid, entityData.groupIndex, entityData.step, entityData.baseId);
		}
		
		public void RemoveHeroGrid(int unionId, int groupIndex)
		{
			// Only the hero-to-grid map and the AI entry are cleared. Any dicGridToHeroId entry is
			// left as is; RemovePlaceInfo clears that.
			dicHeroIdToGrid.Remove(unionId);
			battleAiCtrl.RemoveAiHeroGrid(unionId, groupIndex);
		}

		/// <summary>
		/// Returns 0 for a hero that has no grid recorded, so callers treat 0 as "not placed".
		/// </summary>
		public int GetHeroGrid(int unionId)
		{
			int grid;
			if (!dicHeroIdToGrid.TryGetValue(unionId, out grid))
			{
				return 0;
			}
			return grid;
		}


		/// <summary>
		/// 添加英雄准备占位信息数据
		/// </summary>
		public void AddPlaceInfoByBattle(int grid, int unionId, BattleDefine.EnterDir dir)
		{
			// Builds the placement record for a hero and indexes it both by unionId and by grid in
			// the hero's camp.
			var m = new ReadyPlaceElement();
			m.id = unionId;
			m.grid = grid;
			m.dir = dir;
			
			BattleBaseEntity battleBaseEntity = battleEntityProxy.GetEntity(unionId);
			// The entity must already exist in BattleEntityProxy, because the camp used for
			// dicGridToHeroId is read from it.
			AssertExUtils.IsNotNull(battleBaseEntity, "无法通过entityId[{0}]获取到entity", unionId);
			m.entity = battleBaseEntity;
			m.groupIndex = battleBaseEntity.entityData.groupIndex;
			
			// Re-adding a hero replaces its record. The grid entry of the earlier record is not
			// cleared here.
			dicHeroIdToPlaceInfo[unionId] = m;
			dicGridToHeroId[m.groupIndex][grid] = unionId;
		}
		
		/// <summary>
		/// Removes the placement record and its grid entry together. Unknown ids are ignored.
		/// </summary>
		public void RemovePlaceInfo(int unionId)
		{
			ReadyPlaceElement placeInfo;
			if (!dicHeroIdToPlaceInfo.TryGetValue(unionId, out placeInfo))
			{
				return;
			}
			dicHeroIdToPlaceInfo.Remove(unionId);
			dicGridToHeroId[placeInfo.groupIndex].Remove(placeInfo.grid);
		}

		/// <summary>
		/// Does nothing when no hero is recorded on that grid for the camp.
		/// </summary>
		public void RemovePlaceInfoByGrid(int grid, int groupIndex)
		{
			int unionId;
			if (dicGridToHeroId[groupIndex].TryGetValue(grid, out unionId))
			{
				RemovePlaceInfo(unionId);
			}
		}

		/// <summary>
		/// Reports only entries in dicGridToHeroId, so a grid filled only by a strategy entity
		/// counts as free here.
		/// </summary>
		public bool ExistPlaceInfoByGrid(int grid, int groupIndex)
		{
			return dicGridToHeroId[groupIndex].ContainsKey(grid);
		}

		/// <summary>
		/// Returns null when the hero has no placement record.
		/// </summary>
		public ReadyPlaceElement GetPlaceInfo(int unionId)
		{
			ReadyPlaceElement elem;
			if (!dicHeroIdToPlaceInfo.TryGetValue(unionId, out elem))
			{
				return null;
			}
			return elem;
		}

		/// <summary>
		/// The grid must be occupied in that camp; the dictionary indexer throws
		/// KeyNotFoundException otherwise.
		/// </summary>
		public ReadyPlaceElement GetPlaceInfoByGrid(int grid, int groupIndex)
		{
			int heroId = dicGridToHeroId[groupIndex][grid];
			return GetPlaceInfo(heroId);
		}
		
		/// <summary>
		/// Returns 0 when the grid holds no hero in that camp.
		/// </summary>
		public int GetHeroUnionIdByGrid(int grid, int groupIndex)
		{
			int unionId;
			if (!dicGridToHeroId[groupIndex].TryGetValue(grid, out unionId))
			{
				return 0;
			}
			return unionId;
		}

		/// <summary>
		/// Requires an existing placement record, since heroInfo is used without a null check. The
		/// old grid key is removed first so the camp map does not keep pointing the vacated grid at
		/// this hero.
		/// </summary>
		public void ChangePlaceHeroGrid(int unionId, int grid)
		{
			var heroInfo = GetPlaceInfo(unionId);
			dicGridToHeroId[heroInfo.groupIndex].Remove(heroInfo.grid);
			heroInfo.grid = grid;
			SetHeroGrid(unionId, grid);
		}

		/// <summary>
		/// Both grids must hold heroes in the given camp. The heroes trade grids and entry
		/// directions. For example, A on grid 10 facing left and B on grid 12 facing right end with
		/// A on 12 facing right and B on 10 facing left.
		/// </summary>
		public void SwapPlaceHeroGrid(int grid1, int grid2, int groupIndex)
		{
			var heroInfo1 = GetPlaceInfoByGrid(grid1, groupIndex);
			var heroInfo2 = GetPlaceInfoByGrid(grid2, groupIndex);
			var tmpDir = heroInfo1.dir;
			var cacheDir2 = heroInfo2.dir;
			heroInfo1.dir = cacheDir2;
			heroInfo2.dir = tmpDir;
			heroInfo1.grid = grid2;
			heroInfo2.grid = grid1;
			// Each SetHeroGrid call overwrites the grid-to-hero entry for the target grid, so both
			// entries end up correct with no separate removal.
			SetHeroGrid(heroInfo1.id, heroInfo1.grid);
			SetHeroGrid(heroInfo2.id, heroInfo2.grid);
		}

		/// <summary>
		/// 添加空放机关数据
		/// </summary>
		public void AppendEmptyStrategy(int groupIndex, BattleStrategyEntity strategyEntity)
		{
			// One empty strategy per camp. A later call replaces the earlier entity.
			dicEmptyStrategy[groupIndex] = strategyEntity;
		}

		public BattleStrategyEntity GetEmptyStrategyEntity(int groupIndex) {
			BattleStrategyEntity battleStrategyEntity;
			// Requires AppendEmptyStrategy to have run for this group; the assertion reports it
			// otherwise.
			AssertExUtils.IsTrue(dicEmptyStrategy.TryGetValue(groupIndex, out battleStrategyEntity), "为啥groupIndex[{0}]没有空放机关的数据？", groupIndex);
			return battleStrategyEntity;
		}

		public void AppendRoleStrategy(int groupIndex, BattleRoleStrategyEntity strategyEntity, StrategyPvpEvent strategyEvent)
		{
			// Pairs the entity with the event object that the ReleaseSkill methods use for this
			// camp.
			BattleRoleStrategyElement elem = new BattleRoleStrategyElement();
			
			elem.entity = strategyEntity;
			elem.events = strategyEvent;
			dicRoleStrategy[groupIndex] = elem;
		}
		
		/// <summary>
		/// Returns null when the camp has no role strategy. AddPvpStrategyEntityAtk and
		/// ExistStrategyInGrid depend on this.
		/// </summary>
		public BattleRoleStrategyEntity GetRoleStrategyEntity(int groupIndex)
		{
			BattleRoleStrategyElement elem;
			if (!dicRoleStrategy.TryGetValue(groupIndex, out elem))
			{
				return null;
			}
			return elem.entity;
		}
		
		public void AppendRampartStrategy(int groupIndex, BattleStrategyEntity strategyEntity)
		{
			// Adds to both the list and the grid map, keyed by curGrid at this moment.
			dicRampartStrategy[groupIndex].Add(strategyEntity);
			dicGridToRampartStrategy[groupIndex][strategyEntity.curGrid] = strategyEntity;
		}
		
		/// <summary>
		/// Returns the live list, so callers see later appends and removals. A fresh empty list is
		/// returned only for a group other than 1 or 2.
		/// </summary>
		public List<BattleStrategyEntity> GetRampartStrategyEntitys(int groupIndex)
		{
			List<BattleStrategyEntity> elemList;
			if (!dicRampartStrategy.TryGetValue(groupIndex, out elemList))
			{
				return new List<BattleStrategyEntity>();
			}
			return elemList;
		}
		
		/// <summary>
		/// 按战役规则，获取到最终能在战斗中使用的所有机关资源台
		/// </summary>
		public List<BattleBaseEntity> GetRealRampartStrategyEntitys(int groupIndex, List<BattleBaseEntity> aryEntityList = null) {
			// Appends to the caller's list when one is passed, without clearing it first. The
			// order is opened platforms standing on the mode's rampart grids, then every rampart
			// entity.
			aryEntityList = aryEntityList ?? new List<BattleBaseEntity>();

			// Cooperate mode builds the camp's result once and caches it. Later calls copy the
			// cached list, so platforms opened or ramparts changed afterwards are not seen until
			// ResetData nulls the cache.
			if(battleProxy.IsCooperate()) {
				if(groupIndex == 1) {
					if(cooperateStrategyEntitys1 == null) {
						cooperateStrategyEntitys1 = new List<BattleBaseEntity>();
						// Opened platforms are taken in the order FifoMap.Items yields them. Each
						// is kept only if its grid appears in CopRampartGrids, and the break stops
						// a duplicate add if the grid appears twice.
						foreach (var bm in this.dicOpenedHeroPlatformStrategy[groupIndex].Items())
						{
							BattleStrategyEntity battleStrategyEntity = bm.Value;
							for (int i = 0; i < BattleDefine.CopRampartGrids.Length; i++)
							{
								if (battleStrategyEntity.curGrid == BattleDefine.CopRampartGrids[i])
								{
									aryEntityList.Add(battleStrategyEntity);
									cooperateStrategyEntitys1.Add(battleStrategyEntity);
									break;
								}
							}
						}
						foreach (var battleStrategyEntity in this.GetRampartStrategyEntitys(groupIndex))
						{
							aryEntityList.Add(battleStrategyEntity);
							cooperateStrategyEntitys1.Add(battleStrategyEntity);
						}
					} else {
						foreach(var battleStrategyEntity in cooperateStrategyEntitys1) {
							aryEntityList.Add(battleStrategyEntity);
						}
					}
				} else if(groupIndex == 2) {
					if(cooperateStrategyEntitys2 == null) {
						cooperateStrategyEntitys2 = new List<BattleBaseEntity>();
						foreach (var bm in this.dicOpenedHeroPlatformStrategy[groupIndex].Items())
						{
							BattleStrategyEntity battleStrategyEntity = bm.Value;
							for (int i = 0; i < BattleDefine.CopRampartGrids.Length; i++)
							{
								if (battleStrategyEntity.curGrid == BattleDefine.CopRampartGrids[i])
								{
									aryEntityList.Add(battleStrategyEntity);
									cooperateStrategyEntitys2.Add(battleStrategyEntity);
									break;
								}
							}
						}
						foreach (var battleStrategyEntity in this.GetRampartStrategyEntitys(groupIndex))
						{
							aryEntityList.Add(battleStrategyEntity);
							cooperateStrategyEntitys2.Add(battleStrategyEntity);
						}
					} else {
						foreach(var battleStrategyEntity in cooperateStrategyEntitys2) {
							aryEntityList.Add(battleStrategyEntity);
						}
					}
				}
			} else {
				// Outside cooperate mode nothing is cached, and the result is rebuilt from current
				// state with RampartGrids. For example, opened platforms on grids g1 and g2 where
				// only g1 is listed, plus ramparts r1 and r2, give [platform on g1, r1, r2].
				foreach (var bm in this.dicOpenedHeroPlatformStrategy[groupIndex].Items())
				{
					BattleStrategyEntity battleStrategyEntity = bm.Value;
					for (int i = 0; i < BattleDefine.RampartGrids.Length; i++)
					{
						if (battleStrategyEntity.curGrid == BattleDefine.RampartGrids[i])
						{
							aryEntityList.Add(battleStrategyEntity);
							break;
						}
					}
				}

				foreach (var battleStrategyEntity in this.GetRampartStrategyEntitys(groupIndex))
				{
					aryEntityList.Add(battleStrategyEntity);
				}
			}

			return aryEntityList;
		}
		
		/// <summary>
		/// Returns null when no rampart is recorded on the grid for that camp.
		/// </summary>
		public BattleStrategyEntity GetRampartStrategyEntityByGrid(int grid, int groupIndex)
		{
			BattleStrategyEntity strategyEntity;
			if (!dicGridToRampartStrategy[groupIndex].TryGetValue(grid, out strategyEntity))
			{
				return null;
			}
			return strategyEntity;
		}

		/// <summary>
		/// Matches by entity id rather than reference and removes only the first match. The grid
		/// key used is the stored entity's current curGrid. Unregistered entities are ignored.
		/// </summary>
		public void RemoveRampartStrategyEntity(BattleStrategyEntity entity)
		{
			var groupIndex = entity.entityData.groupIndex;
			var entitylist = dicRampartStrategy[groupIndex];
			for (var i = 0; i < entitylist.Count; i++)
			{
				var elemEntity = entitylist[i];
				if (elemEntity.entityData.id == entity.entityData.id)
				{
					entitylist.RemoveAt(i);
					dicGridToRampartStrategy[groupIndex].Remove(elemEntity.curGrid);
					return;
				}
			}
		}
		
		/// <summary>
		/// Every barrier goes into the list and the barrier grid map. Only puddles are also indexed
		/// as killers.
		/// </summary>
		public void AppendBarrierStrategy(int groupIndex, BattleStrategyEntity strategyEntity)
		{
			dicBarrierStrategy[groupIndex].Add(strategyEntity);
			dicGridToBarrierStrategy[groupIndex][strategyEntity.curGrid] = strategyEntity;
			if (strategyEntity.entityData.baseId == BattleDefine.CommonStrategyIds.puddle)
			{
				dicGridToKillerStrategy[groupIndex][strategyEntity.curGrid] = strategyEntity;
			}
		}
		
		/// <summary>
		/// Returns the live list. A fresh empty list is returned only for an unknown group.
		/// </summary>
		public List<BattleStrategyEntity> GetBarrierStrategyEntitys(int groupIndex)
		{
			List<BattleStrategyEntity> elemList;
			if (!dicBarrierStrategy.TryGetValue(groupIndex, out elemList))
			{
				return new List<BattleStrategyEntity>();
			}
			return elemList;
		}

		public BattleStrategyEntity GetBarrierStrategyEntityByGrid(int grid, int groupIndex)
		{
			BattleStrategyEntity strategyEntity;
			if (!dicGridToBarrierStrategy[groupIndex].TryGetValue(grid, out strategyEntity))
			{
				return null;
			}
			return strategyEntity;
		}

		/// <summary>
		/// Returns null unless a puddle barrier was appended on that grid.
		/// </summary>
		public BattleStrategyEntity GetKillerStrategyEntityByGrid(int grid, int groupIndex)
		{
			BattleStrategyEntity strategyEntity;
			if (!dicGridToKillerStrategy[groupIndex].TryGetValue(grid, out strategyEntity))
			{
				return null;
			}
			return strategyEntity;
		}
		
		/// <summary>
		/// Matches by entity id. Removing the killer key as well keeps the killer map a subset of
		/// the barrier map; for non-puddle barriers that removal has no effect.
		/// </summary>
		public void RemoveBarrierStrategyEntity(BattleBaseEntity entity)
		{
			var entitylist = dicBarrierStrategy[entity.entityData.groupIndex];
			for (var i = 0; i < entitylist.Count; i++)
			{
				var elemEntity = entitylist[i];
				if (elemEntity.entityData.id == entity.entityData.id)
				{
					entitylist.RemoveAt(i);
					dicGridToBarrierStrategy[elemEntity.entityData.groupIndex].Remove(elemEntity.curGrid);
					dicGridToKillerStrategy[elemEntity.entityData.groupIndex].Remove(elemEntity.curGrid);
					return;
				}
			}
		}
		
		/// <summary>
		/// Registers the platform for lookup by grid. Whether it is opened is tracked separately by
		/// SetOpenedHeroPlatformStrategy.
		/// </summary>
		public void AppendHeroPlatformStrategy(int groupIndex, BattleStrategyEntity strategyEntity)
		{
			dicHeroPlatformStrategy[groupIndex].Add(strategyEntity);
			dicGridToHeroPlatformStrategy[groupIndex][strategyEntity.curGrid] = strategyEntity;
		}
		
		/// <summary>
		/// Groups 1 and 2 always exist after construction or ResetData, so the assertion fires only
		/// for other indices.
		/// </summary>
		public List<BattleStrategyEntity> GetHeroPlatformStrategyEntitys(int groupIndex)
		{
			List<BattleStrategyEntity> elemList;
			var ret = dicHeroPlatformStrategy.TryGetValue(groupIndex, out elemList);
			AssertExUtils.IsTrue(ret, "为啥groupIndex[{0}]没有英雄高台的数据？", groupIndex);
			if (!ret)
			{
				return new List<BattleStrategyEntity>();
			}
			return elemList;
		}

		/// <summary>
		/// 设置开启/关闭的机关资源台
		/// </summary>
		public void SetOpenedHeroPlatformStrategy(BattleStrategyEntity entity, bool isOpen) {
			// Open and close are keyed by the entity's current grid and camp. Closing removes by
			// grid only, so the entity's grid must not have changed since it was opened.
			var groupIndex = entity.entityData.groupIndex;
			var dicPlatform = dicOpenedHeroPlatformStrategy[groupIndex];
			if (isOpen) {
				dicPlatform.PushBack(entity.curGrid, entity);
				// Checks the mode live through battleProxy to decide which middle grid identifies
				// the shared middle platform.
				if (battleProxy.IsCooperate()) {
					if (entity.curGrid == midCooperateRampartGrid) {
						midHeroPlatformEntity = entity;
					}
				}
				else {
					if (entity.curGrid == midRampartGrid) {
						// midRampartGrid位置的资源台是中间的资源台
						midHeroPlatformEntity = entity;
					}
				}
			}
			else
			{
				dicPlatform.Remove(entity.curGrid);
			}
		}
		
		/// <summary>
		/// Returns null when no platform is registered on the grid for that camp.
		/// </summary>
		public BattleStrategyEntity GetHeroPlatformStrategyEntityByGrid(int grid, int groupIndex)
		{
			BattleStrategyEntity strategyEntity;
			if (!dicGridToHeroPlatformStrategy[groupIndex].TryGetValue(grid, out strategyEntity))
			{
				return null;
			}
			return strategyEntity;
		}

		/// <summary>
		/// Finding an entity on the grid is not enough: it must also have the hero_platform
		/// subtype.
		/// </summary>
		public bool IsHeroPlatformByGrid(int grid, int groupIndex) {
			var platform = GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
			return platform != null && platform.entityData.subType == BattleDefine.EntitySubType.hero_platform;
		}

		public void AppendEffectGroundStrategy(int groupIndex, BattleStrategyEntity strategyEntity)
		{
			dicEffectGroundStrategy[groupIndex].Add(strategyEntity);
			dicGridToEffectGroundStrategy[groupIndex][strategyEntity.curGrid] = strategyEntity;
		}
		
		/// <summary>
		/// Unlike the other list getters, this returns null instead of an empty list for an unknown
		/// group.
		/// </summary>
		public List<BattleStrategyEntity> GetEffectGroundStrategyEntitys(int groupIndex)
		{
			List<BattleStrategyEntity> elemList;
			if (!dicEffectGroundStrategy.TryGetValue(groupIndex, out elemList))
			{
				return null;
			}
			return elemList;
		}

		/// <summary>
		/// Returns null when no effect ground is recorded on the grid.
		/// </summary>
		public BattleStrategyEntity GetEffectGroundStrategyEntityByGrid(int grid, int groupIndex)
		{
			BattleStrategyEntity strategyEntity;
			if (!dicGridToEffectGroundStrategy[groupIndex].TryGetValue(grid, out strategyEntity))
			{
				return null;
			}
			return strategyEntity;
		}
		
		/// <summary>
		/// Matches by entity id, removes the first match from the list and its grid key, and
		/// ignores unregistered entities.
		/// </summary>
		public void RemoveEffectGroundStrategyEntity(BattleBaseEntity entity)
		{
			var entitylist = dicEffectGroundStrategy[entity.entityData.groupIndex];
			for (var i = 0; i < entitylist.Count; i++)
			{
				var elemEntity = entitylist[i];
				if (elemEntity.entityData.id == entity.entityData.id)
				{
					entitylist.RemoveAt(i);
					dicGridToEffectGroundStrategy[entity.entityData.groupIndex].Remove(elemEntity.curGrid);
					return;
				}
			}
		}

		/// <summary>
		/// Same dual indexing as the other strategy kinds, keyed by curGrid at append time.
		/// </summary>
		public void AppendSceneObjectStrategy(int groupIndex, BattleStrategyEntity strategyEntity) {
			dicSceneObjectStrategy[groupIndex].Add(strategyEntity);
			dicGridToSceneObjectStrategy[groupIndex][strategyEntity.curGrid] = strategyEntity;
		}
		
		/// <summary>
		/// Returns the live list. The assertion and empty-list fallback apply only to groups other
		/// than 1 and 2.
		/// </summary>
		public List<BattleStrategyEntity> GetSceneObjectStrategyEntitys(int groupIndex) {
			List<BattleStrategyEntity> elemList;
			var ret = dicSceneObjectStrategy.TryGetValue(groupIndex, out elemList);
		
			AssertExUtils.IsTrue(ret, "为啥groupIndex[{0}]没有英雄高台的数据？", groupIndex);
			if (!ret)
			{
				return new List<BattleStrategyEntity>();
			}
			return elemList;
		}
		
		/// <summary>
		/// Returns null when no scene object is recorded on the grid.
		/// </summary>
		public BattleStrategyEntity GetSceneObjectStrategyEntityByGrid(int grid, int groupIndex) {
			BattleStrategyEntity strategyEntity;
			if (!dicGridToSceneObjectStrategy[groupIndex].TryGetValue(grid, out strategyEntity)) {
				return null;
			}
			return strategyEntity;
		}

		/// <summary>
		/// Matches by entity id and drops both the list entry and its grid key.
		/// </summary>
		public void RemoveSceneObjectStrategyEntity(BattleBaseEntity entity) {
			var entitylist = dicSceneObjectStrategy[entity.entityData.groupIndex];
			for(var i = 0; i < entitylist.Count; i++)
			{
				var elemEntity = entitylist[i];
				if(elemEntity.entityData.id == entity.entityData.id)
				{
					entitylist.RemoveAt(i);
					dicGridToSceneObjectStrategy[entity.entityData.groupIndex].Remove(elemEntity.curGrid);
					return;
				}
			}
		}

		/// <summary>
		/// addRate is in thousandths and is applied to the configured base attack, not the current
		/// value, so repeated calls replace the bonus instead of stacking it. For example, base 200
		/// with addRate 150 gives 200 + 30000/1000 = 230. The camp must already have a role
		/// strategy.
		/// </summary>
		public void AddPvpStrategyEntityAtk(int groupIndex, int addRate) {
			var battleRoleStrategyEntity = GetRoleStrategyEntity(groupIndex);
			StrategyUnitInfo strategyUnitInfo = battleConfigProxy.Get_StrategyUnit_data_strategy_unit(battleRoleStrategyEntity.entityData.baseId);
			StrategyBaseAttrInfo strategyBaseAttrInfo = battleConfigProxy.Get_StrategyUnit_data_strategy_base_attr(strategyUnitInfo.attr_id);
			int addAtkValue = BattleUtils.Divide(strategyBaseAttrInfo.phy_atk * addRate, 1000);
			battleRoleStrategyEntity.entityData.attr[BattleDefine.Attr.phy_atk] = strategyBaseAttrInfo.phy_atk + addAtkValue;
		}

		public void ReleaseSkillWithRoleStrategy(int groupIndex, int skillId, List<int> targetEntityIds, int targetGrid, BattlePvpStrategySkillParam skillParams)
		{
			BattleRoleStrategyElement battleRoleStrategyElement;
			// Requires AppendRoleStrategy for the camp. The skill is passed to that camp's event
			// object unchanged.
			AssertExUtils.IsTrue(dicRoleStrategy.TryGetValue(groupIndex, out battleRoleStrategyElement), "释放技能时，为啥groupIndex[{0}]没有常驻机关的数据？", groupIndex);
			battleRoleStrategyElement.events.ReleaseSkill(skillId, targetEntityIds, targetGrid, skillParams);
		}
		
		public void ReleaseSkillWithRoleStrategyOfHero(int groupIndex, int skillId, BattleHeroEntity heroEntity, List<int> targetEntityIds, int targetGrid, BattlePvpStrategySkillParam skillParams)
		{
			BattleRoleStrategyElement battleRoleStrategyElement;
			var ret = dicRoleStrategy.TryGetValue(groupIndex, out battleRoleStrategyElement);
			AssertExUtils.IsTrue(ret, "释放技能时，为啥groupIndex[{0}]没有常驻机关的数据？", groupIndex);
			if (!ret)
			{
				return;
			}

			AssertExUtils.IsNotNull(skillParams, "skillParams不能为空");
			// Role-type damage is handed to the role-strategy release path with no target list and
			// grid 0. Every other damage type goes through the hero-specific event with the given
			// hero.
			if (skillParams.damageType == BattleDefine.PvpStrategySkillType.Role)
			{
				ReleaseSkillWithRoleStrategy(groupIndex, skillId, null, 0, skillParams);
				return;
			}
			battleRoleStrategyElement.events.ReleaseSkillOfHero(skillId, heroEntity, targetEntityIds, skillParams);
		}
		
		public bool ExistStrategyInGrid(int groupIndex, int grid)
		{
			// The role strategy is matched by its current grid. Every other kind is matched
			// through its grid map. Killers need no separate check because each puddle is also in
			// the barrier map.
			BattleBaseEntity entity = GetRoleStrategyEntity(groupIndex);
			if (entity != null && entity.curGrid == grid)
			{
				return true;
			}
			entity = GetRampartStrategyEntityByGrid(grid, groupIndex);
			if (entity != null)
			{
				return true;
			}
			entity = GetBarrierStrategyEntityByGrid(grid, groupIndex);
			if (entity != null)
			{
				return true;
			}
			entity = GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
			if (entity != null)
			{
				return true;
			}
			entity = GetEffectGroundStrategyEntityByGrid(grid, groupIndex);
			if (entity != null)
			{
				return true;
			}
			entity = GetSceneObjectStrategyEntityByGrid(grid, groupIndex);
			if (entity != null)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// 是否为机关区的格子
		/// </summary>
		public bool IsRampartGrid(int groupIndex, int grid) {
			// groupIndex is not consulted. The set of area grids depends only on whether
			// BattleProxy currently reports cooperate mode.
			if (battleProxy.IsCooperate()) {
				return dicCooperateRampartGrid.ContainsKey(grid);
			}
			return dicRampartGrid.ContainsKey(grid);
		}
	}
}

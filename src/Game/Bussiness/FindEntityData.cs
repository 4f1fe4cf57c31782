/*
 * Holds the request objects used to search for skill targets, stack pools that recycle them and
 * their result lists, and GeometrySkillSelector, which picks a skill for an entity and runs the
 * range search. GetRelSkill walks an entity's skills and fills a pooled FindData. It passes that
 * to SkillFirstFindEntity, which copies it into a pooled FindEntityParam, adds position and
 * direction, and asks GeometryFindEntity.GetEntityByRange to fill a list of entity ids. The
 * SkillFindEntity overloads take the same route through SkillFindEntityInner, but from explicit
 * arguments. Every pool's Initialize and GeometrySkillSelector.Initialize must run before the
 * other static methods, because the pool stacks and cached proxies stay null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
	/// 几何技能选择返回结果
	/// 选择到目标要释放的技能

	public class GeometrySkillFindResult
	{
		/** 技能id*/
		public GeometryEntitySkill skill;
		/** 目标*/
		public List<int> entitys;
	}

	public class GridFindData
	{
		/** 基础配置*/
		public Game.BussinessData.SkillInfo baseConfig;
		/** 等级配置*/
		public Game.BussinessData.SkillLevInfo levConfig;
		/** 施放的目标*/
		public BattleBaseEntity findEntity;
		/** 目标范围格子*/
		public List<int> rangeGrids;
		/** 排除目标id*/
		public int excludeEntityId = 0;
		/** 目标数量*/
		public int num = 0;
		/** 过滤目标*/
		public HashSet<int> passEntitys;

		public BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.none;
		public BattleDefine.TargetPriorityType secondPriorityType = BattleDefine.TargetPriorityType.none;

		public bool isNotFull = false;

		public void Reset()
		{
		}
	}

	/// <summary>
	/// Carries one skill's search request from GetRelSkill to SkillFirstFindEntity. It is pooled
	/// through FindDataPool, and SkillFirstFindEntity returns it to the pool itself unless
	/// notAddPool is set.
	/// </summary>
	public class FindData
	{
		/** 基础配置*/
		public Game.BussinessData.SkillInfo baseConfig;
		/** 等级配置*/
		public Game.BussinessData.SkillLevInfo levConfig;

		/** 施放的目标*/
		public bool isAtkEntity = false;
		/// <summary>
		/// Kept private so that it is read only through the getters, where isAtkEntity decides
		/// which cast applies.
		/// </summary>
		private IEntityAble findEntity;
		/** 攻击范围*/
		public Game.BussinessData.RangeInfo rangeParam;
		/** 伤害范围*/
		public Game.BussinessData.RangeInfo dmgRange;

		/** 技能配置*/
		public GeometrySkillBase skill;
		/** 排除目标id*/
		public int excludeEntityId = 0;
		/** 攻击方坐标*/
		public SkillRelTransInfo transInfo;
		/** 额外目标数量*/
		public int extraTargetNum = 0;
		/** 目标数量*/
		public int num = 0;
		/** 目标数量*/
		public int targetNum = 0;
		/** 圆心格子*/
		public int centerGrid = 0;
		/** 优先精英怪或boss*/
		public bool priorityEliteAndBoss = false;

		/// <summary>
		/// The value 0 means SkillFirstFindEntity falls back to the level config's priority_type
		/// (or second_priority_type). A nonzero value is cast to BattleDefine.TargetPriorityType
		/// and overrides it.
		/// </summary>
		public int priorityType = 0;
		public int secondPriorityType = 0;
		public bool noPriorityEliteAndBoss = false;
		/// <summary>
		/// When true, SkillFirstFindEntity leaves this object out of the pool. The caller can then
		/// run a second search with it and must release it afterwards, as GetRelSkill does.
		/// </summary>
		public bool notAddPool = false;
		public int isSummonPriority = 0;

		public IEntityAble GetFindEntity()
		{
			if (!isAtkEntity) return GetCommonEntity();
			return GetAtkEntity();
		}

		/// 设置目标
		public void SetEntity(IEntityAble entity)
		{
			findEntity = entity;
			// The flag comes from IsSkillTree. True means later reads go through GetAtkEntity and
			// cast to BattleBaseAtkEntity; false means they go through GetCommonEntity and cast to
			// BattleBaseEntity.
			isAtkEntity = entity.IsSkillTree();
		}

		/// 拿目标
		public BattleBaseEntity GetCommonEntity()
		{
			// The assert catches a getter used against the stored flag before the cast runs.
			AssertExUtils.IsTrue(!isAtkEntity, "获取失败，entity是BattleBaseAtkEntity!");
			return (BattleBaseEntity) findEntity;
		}

		/// 拿目标
		public BattleBaseAtkEntity GetAtkEntity()
		{
			AssertExUtils.IsTrue(isAtkEntity, "获取失败，entity是BattleBaseEntity!");
			return (BattleBaseAtkEntity) findEntity;
		}

		public void Reset()
		{
			// Called by FindDataPool.Release so that the next Get starts from default values.
			baseConfig = null;
			levConfig = null;

			/** 施放的目标*/
			isAtkEntity = false;
			findEntity = null;
			rangeParam = null;
			dmgRange = null;
			skill = null;
			excludeEntityId = 0;
			transInfo = null;
			extraTargetNum = 0;
			num = 0;
			targetNum = 0;
			centerGrid = 0;
			priorityEliteAndBoss = false;
			priorityType = 0;
			secondPriorityType = 0;
			noPriorityEliteAndBoss = false;
			notAddPool = false;
		}
	}

	/// find的池子
	public static class FindDataPool
	{
		/// <summary>
		/// Stays null until Initialize runs. Get and Release both dereference it.
		/// </summary>
		private static Stack<FindData> pool;

		/// 初始化
		public static void Initialize(int count)
		{
			pool = new Stack<FindData>();
			for (int i = 0; i < count; i++)
			{
				pool.Push(new FindData());
			}
		}

		/// 拿
		public static FindData Get()
		{
			// Pops a pooled instance when one is left. With BattleDefine.isPrintDataPool on, it
			// logs an error whenever 6 or fewer remain before the pop, as a low-stock warning. An
			// empty pool makes a new instance, and Release later pushes it too, so the stack can
			// grow. For example, Initialize(10) followed by 11 Gets and 11 Releases leaves 11 in
			// the pool.
			if (pool.Count > 0)
			{
				if (BattleDefine.isPrintDataPool)
				{
					if (pool.Count <= 6)
					{
						PrintUtils.LogErrorFormat("FindData 爆了 {0}", pool.Count);
					}
				}
				return pool.Pop();
			}
			return new FindData();
		}

		/// 还
		public static void Release(FindData param)
		{
			// A null argument is ignored. Otherwise the object is Reset before being pushed. There
			// is no duplicate check, so releasing the same instance twice puts it in the stack
			// twice, and two later Gets would return it.
			if (param == null) return;
			param.Reset();
			pool.Push(param);
		}
	}

	/// <summary>
	/// Works like FindDataPool for FindEntityParam, and Release calls its Reset.
	/// </summary>
	public static class FindEntityParamPool
	{
		private static Stack<FindEntityParam> pool;

		/// 初始化
		public static void Initialize(int count)
		{
			pool = new Stack<FindEntityParam>();
			for (int i = 0; i < count; i++)
			{
				pool.Push(new FindEntityParam());
			}
		}

		/// 拿
		public static FindEntityParam Get()
		{
			if (pool.Count > 0)
			{
				if (BattleDefine.isPrintDataPool)
				{
					if (pool.Count <= 6)
					{
						PrintUtils.LogErrorFormat("FindEntityParam 爆了 {0}", pool.Count);
					}
				}
				return pool.Pop();
			}
			return new FindEntityParam();
		}

		/// 还
		public static void Release(FindEntityParam param)
		{
			if (param == null) return;
			param.Reset();
			pool.Push(param);
		}
	}

	/// <summary>
	/// Works like FindDataPool but recycles entity lists, which are cleared on Release rather than
	/// Reset.
	/// </summary>
	public static class FindEntityPool
	{
		private static Stack<List<BattleBaseEntity>> pool;

		/// 初始化
		public static void Initialize(int count)
		{
			pool = new Stack<List<BattleBaseEntity>>();
			for (int i = 0; i < count; i++)
			{
				pool.Push(new List<BattleBaseEntity>());
			}
		}

		/// 拿
		public static List<BattleBaseEntity> Get()
		{
			if (pool.Count > 0)
			{
				if (BattleDefine.isPrintDataPool)
				{
					if (pool.Count <= 6)
					{
						PrintUtils.LogErrorFormat("List<BattleBaseEntity> 爆了 {0}", pool.Count);
					}
				}
				return pool.Pop();
			}
			return new List<BattleBaseEntity>();
		}

		/// 还
		public static void Release(List<BattleBaseEntity> param)
		{
			if (param == null) return;
			param.Clear();
			pool.Push(param);
		}
	}

	/// <summary>
	/// Same pattern as FindEntityPool, for lists of BattleNpcEntity.
	/// </summary>
	public static class FindNpcEntityPool
	{
		private static Stack<List<BattleNpcEntity>> pool;

		/// 初始化
		public static void Initialize(int count)
		{
			pool = new Stack<List<BattleNpcEntity>>();
			for (int i = 0; i < count; i++)
			{
				pool.Push(new List<BattleNpcEntity>());
			}
		}

		/// 拿
		public static List<BattleNpcEntity> Get()
		{
			if (pool.Count > 0)
			{
				if (BattleDefine.isPrintDataPool)
				{
					if (pool.Count <= 6)
					{
						PrintUtils.LogErrorFormat("List<BattleNpcEntity> 爆了 {0}", pool.Count);
					}
				}
				return pool.Pop();
			}
			return new List<BattleNpcEntity>();
		}

		/// 还
		public static void Release(List<BattleNpcEntity> param)
		{
			if (param == null) return;
			param.Clear();
			pool.Push(param);
		}
	}

	/// <summary>
	/// Same pattern as FindEntityPool, for lists of BattleHeroEntity.
	/// </summary>
	public static class FindHeroEntityPool
	{
		private static Stack<List<BattleHeroEntity>> pool;

		/// 初始化
		public static void Initialize(int count)
		{
			pool = new Stack<List<BattleHeroEntity>>();
			for (int i = 0; i < count; i++)
			{
				pool.Push(new List<BattleHeroEntity>());
			}
		}

		/// 拿
		public static List<BattleHeroEntity> Get()
		{
			if (pool.Count > 0)
			{
				if (BattleDefine.isPrintDataPool)
				{
					if (pool.Count <= 6)
					{
						PrintUtils.LogErrorFormat("List<BattleHeroEntity> 爆了 {0}", pool.Count);
					}
				}
				return pool.Pop();
			}
			return new List<BattleHeroEntity>();
		}

		/// 还
		public static void Release(List<BattleHeroEntity> param)
		{
			if (param == null) return;
			param.Clear();
			pool.Push(param);
		}
	}

	/// <summary>
	/// Supplies the id lists that the SkillFindEntity overloads fill when no list is passed in.
	/// Such a list returns here only if the caller releases it.
	/// </summary>
	public static class FindListIntPool
	{
		private static Stack<List<int>> pool;

		/// 初始化
		public static void Initialize(int count)
		{
			pool = new Stack<List<int>>();
			for (int i = 0; i < count; i++)
			{
				pool.Push(new List<int>());
			}
		}

		/// 拿
		public static List<int> Get()
		{
			if (pool.Count > 0)
			{
				if (BattleDefine.isPrintDataPool)
				{
					if (pool.Count <= 6)
					{
						PrintUtils.LogErrorFormat("List<int> 爆了 {0}", pool.Count);
					}
				}
				return pool.Pop();
			}
			return new List<int>();
		}

		/// 还
		public static void Release(List<int> param)
		{
			if (param == null) return;
			param.Clear();
			pool.Push(param);
		}
	}

	/// 寻找目标参数
	public class FindEntityParam
	{
		/** 目标类型*/
		public BattleDefine.TargetType targetType;
		/** 目标数量*/
		public int targetNum;
		/** 是否移除不满足条件的目标*/
		public List<Game.BussinessData.SkillTargetFilterInfo> targetFilter;
		/** 施放的目标*/
		public bool isAtkEntity = false;
		/// <summary>
		/// Written by either SetEntity overload and read back through GetEntity, GetCommonEntity or
		/// GetAtkEntity according to isAtkEntity.
		/// </summary>
		private IEntityAble entity;
		/** 所属对立分组*/
		public BattleDefine.EntityGroup group;
		/** 攻击方坐标*/
		public SkillRelTransInfo transInfo;
		/** 目标优先级类型*/
		public BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.none;
		public BattleDefine.TargetPriorityType secondTargetPriorityType = BattleDefine.TargetPriorityType.none;
		/** 过滤目标*/
		public HashSet<int> passEntitys;
		/** 排除目标id*/
		public int excludeEntityId = 0;
		/** 是否优先嘲讽*/
		public bool prioritySneer = false;
		/** 按目标最近的点来计算*/
		public bool toTargetNear = false;
		/** 不允许限满残*/
		public bool isNotFull = false;
		/** 技能id*/
		public int skillId = 0;
		/** 技能等级*/
		public int skillLev = 0;
		/** 攻击次数, 0为全部 */
		public int atkNum = 0;
		/** 伤害范围*/
		public Game.BussinessData.RangeInfo dmgRange;
		/** 技能配置*/
		public GeometrySkillBase skill;
		/** 等级配置*/
		public Game.BussinessData.SkillLevInfo levConfig;
		/** 具体操作类型*/
		public FindEntityDefine.OperateType operateType;
		/** 额外目标数量*/
		public int extraTargetNum;
		/** 是否忽略障碍物*/
		public bool isIgnoreObstacles;
		/** 是否弹道*/
		public int isBallistic;
		/** 属性伤害类型*/
		public int attrDmgType;
		/** 攻击类型*/
		public BattleDefine.AtkType atkType;
		/** 圆心格子*/
		public int centerGrid = 0;
		/** 为技能寻找目标*/
		public bool isSkillFirstFind = false;
		/** 为被动寻找目标*/
		public bool isFindTop = false;
		/** 优先精英怪或boss*/
		public bool priorityEliteAndBoss = false;
		/** 特殊目标筛选标识*/
		public int specSign = 0;
		/** 最后一个选择的目标Id*/
		public int lastTargetEntityId = 0;
		/** 快速寻找目标, 优先使用最近目标*/
		public bool isQuickFindTarget = false;
		/** 优先距离大的格子, 先打后排*/
		public bool isSelectMaxGrid = false;
		/** 被动id*/
		public int passiveId = 0;
		/** 被动技能范围步数*/
		public int passiveRangeStep = 0;
		/** 技能等级*/
		public int buffLev;

		// 排除目标id
		public List<int> excludeEntityIds;
		/// <summary>
		/// The collections here are cleared on Reset but never replaced. excludeEntityIds holds the
		/// caller's list, so it is set to null before release instead of being cleared.
		/// </summary>
		public HashSet<int> lowPriority;
		/** 不优先精英怪或boss*/
		public bool noPriorityEliteAndBoss;
		public int isSummonPriority;
		/** 怪物的群体攻击检测范围*/
		public bool isMonsterRangeAttack;

		public void Reset()
		{
			// Restores every field that a search fills in. group goes to ignore rather than a real
			// side. transInfo goes to null, so the next search allocates a fresh
			// SkillRelTransInfo.
			targetType = BattleDefine.TargetType.none;
			targetNum = 0;
			targetFilter = null;
			/** 施放的目标*/
			isAtkEntity = false;
			entity = null;
			/** 所属对立分组*/
			group = BattleDefine.EntityGroup.ignore;
			/** 攻击方坐标*/
			transInfo = null;
			targetPriorityType = BattleDefine.TargetPriorityType.none;
			secondTargetPriorityType = BattleDefine.TargetPriorityType.none;
			passEntitys?.Clear();
			excludeEntityId = 0;
			prioritySneer = false;
			toTargetNear = false;
			isNotFull = false;
			/** 技能id*/
			skillId = 0;
			/** 技能等级*/
			skillLev = 0;
			atkNum = 0;
			/** 伤害范围*/
			dmgRange = null;
			skill = null;
			levConfig = null;
			operateType = FindEntityDefine.OperateType.none;
			extraTargetNum = 0;
			isIgnoreObstacles = false;
			isBallistic = 0;
			attrDmgType = 0;
			atkType = BattleDefine.AtkType.none;
			centerGrid = 0;
			isSkillFirstFind = false;
			isFindTop = false;
			priorityEliteAndBoss = false;
			specSign = 0;
			lastTargetEntityId = 0;
			isQuickFindTarget = false;
			isSelectMaxGrid = false;
			passiveId = 0;
			passiveRangeStep = 0;
			buffLev = 0;

			// 排除目标id
			excludeEntityIds?.Clear();
			lowPriority?.Clear();
			noPriorityEliteAndBoss = false;
			isSummonPriority = 0;
			isMonsterRangeAttack = false;
		}

		/// 拿目标
		public IEntityAble GetEntity()
		{
			if (!isAtkEntity) return GetCommonEntity();
			return GetAtkEntity();
		}

		/// 设置目标
		public void SetEntity(IEntityAble entity, bool isAtkEntity)
		{
			// Takes the flag from the caller instead of calling IsSkillTree. SkillFirstFindEntity
			// uses this overload to carry FindData's flag across unchanged.
			this.entity = entity;
			this.isAtkEntity = isAtkEntity;
		}

		/// 设置目标
		public void SetEntity(IEntityAble entity)
		{
			this.entity = entity;
			isAtkEntity = entity.IsSkillTree();
		}

		/// 拿目标
		public BattleBaseEntity GetCommonEntity()
		{
			AssertExUtils.IsTrue(!isAtkEntity, "获取失败，entity是BattleBaseAtkEntity!");
			return (BattleBaseEntity) entity;
		}

		/// 拿目标
		public BattleBaseAtkEntity GetAtkEntity()
		{
			AssertExUtils.IsTrue(isAtkEntity, "获取失败，entity是BattleBaseEntity!");
			return (BattleBaseAtkEntity) entity;
		}
	}

	/// 几何技能选择器
	public class GeometrySkillSelector
	{
		/// <summary>
		/// The private constructor means the selector is used only through its static members.
		/// </summary>
		private GeometrySkillSelector()
		{
		}

		// 初始化
		public static void Initialize()
		{
			// The ?? assignments fetch each proxy only once, so repeated Initialize calls keep the
			// cached instances.
			battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
			battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
			battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
			battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
			if (battleProxy == null)
			{
				battleProxy = Facade.GetProxy<BattleProxy>();
			}
		}

		/// 根据实体寻找可用技能
		/// isState是否接收状态检测
		/// excludeEntityId 排除目标
		/// canAttack 不能攻击也可以攻击
		/// priorityEntityId 优先选这个目标, 这个目标不确保释放技能
		/// extraTargetNum 额外目标数量
		public static GeometrySkillFindResult GetRelSkill(BattleBaseEntity entity, int excludeEntityId = 0, int priorityEntityId = 0, bool canAttack = false, int extraTargetNum = 0)
		{
			// An entity that cannot attack gets the shared findResultNull, whose skill and entitys
			// are both null, unless canAttack forces the search.
			if (!entity.CanTakeAttack() && !canAttack) return findResultNull;
			bool isState = entity.IsState(BattleDefine.EntityState.rel_skill);

			List<GeometryEntitySkill> skills = entity.GetSkills();
			GeometryEntitySkill useSkill = null;
			List<int> targets = null;

			bool isDefaultSearchNextTarget = true;
			// 三国金玉副本, 人必须打玉, 玉血量不满引擎不放技能, 优先选择最近的进行攻击
			bool isGoldDungeon = battleProxy.IsSingleGoldDungeon();
			// Only in the gold dungeon can a priority target turn quick targeting off. There it
			// stays on only if that entity exists, has data, is valid and is not a boss. Elsewhere
			// isDefaultSearchNextTarget stays true.
			if (priorityEntityId != 0 && isGoldDungeon)
			{
				var priorityEntity = battleEntityProxy.GetEntity(priorityEntityId);

				isDefaultSearchNextTarget = priorityEntity != null && priorityEntity.entityData != null && priorityEntity.isValid && !FindEntityUtils.IsBoss(priorityEntity);
			}

			for (int i = 0; i < skills.Count; i++)
			{
				GeometryEntitySkill attackSkill = skills[i];

				// Skills with skill_type 100 are released inside the loop, and the loop then moves
				// on to the next skill. Any other skill that finds targets ends the loop and is
				// returned, so one call can release several type-100 skills before returning one
				// other skill.
				var isAtkSkill = attackSkill.GetBaseConfig().skill_type == 100;

				bool IsReady = false;
				bool res;
				int skillRampartLength;
				res = dicSkillIdRampartLength.TryGetValue(attackSkill.skillId,out skillRampartLength);
				var sneer  = entity.GetStateInt(BattleDefine.EntityState.sneer);
				var sneerEntity = battleEntityProxy.GetEntity(sneer);
				// A skill counts as ready only when the entity has no live sneer entity, its id is
				// in dicSkillIdRampartLength, and entity.rampartLength is nonzero and above the
				// table value. For skill 800003 (value 4), rampartLength 5 marks it ready and 3
				// does not.
				if (sneerEntity == null && res && entity.rampartLength != 0)
				{
					if (entity.rampartLength > skillRampartLength)
					{
						IsReady = true;
					}
				}

				// While the entity is in rel_skill state, a non-type-100 skill is skipped here or
				// at the next check. A ready skill is always skipped at the next check.
				if ((isState && !IsReady) && !isAtkSkill) continue;

				if (attackSkill.IsDisable() || 
				    !attackSkill.CanRelease() || 
				    !attackSkill.CheckoutPreCond() || IsReady)
				{
					continue;
				}

				// 搜索目标
				//		如果优先选目标，则直接选
				List<int> findTarget = null;
				// The quick path uses the priority entity as the only target without a range
				// search. It applies when that entity is given, passed the gold dungeon check, and
				// the skill allows quick finding.
				if (isDefaultSearchNextTarget && priorityEntityId != 0 && attackSkill.AllowQuickFindTarget())
				{
					findTarget = new List<int>();
					findTarget.Add(priorityEntityId);
				}
				else
				{
					// 这里强制从Cfg获取配置, 不从技能配置里面获取配置, 否则会造成技能洗点后也会修改目标个数
					int targetNum = attackSkill.GetTargetNum(true);

					// 燃血诅咒/脉动球启动攻防寻找目标
					int setPriorityType = attackSkill.GetSkillParamsInt("setPriorityType");
					int setSecondPriorityType = attackSkill.GetSkillParamsInt("setSecondPriorityType");

					FindData findData = FindDataPool.Get();
					findData.rangeParam = attackSkill.GetAtkRange();
					findData.baseConfig = attackSkill.GetBaseConfig();
					findData.levConfig = attackSkill.GetConfig();
					findData.SetEntity(entity);
					findData.dmgRange = attackSkill.GetDmgRange();
					findData.skill = attackSkill;
					findData.excludeEntityId = excludeEntityId;
					findData.targetNum = targetNum;
					findData.extraTargetNum = extraTargetNum;
					findData.priorityEliteAndBoss = true;

					var startPos = entity.GetPos();
					findData.centerGrid = battleLevelProxy.PosToGrid(startPos.x, startPos.z);
					findData.isSummonPriority = attackSkill.GetSkillParamsInt("isSummonPriority");
					if (setPriorityType != 0 && setSecondPriorityType != 0)
					{
						// 当前有目标
						if (priorityEntityId != 0)
						{
							findTarget = new List<int>();
							findTarget.Add(priorityEntityId);
						}
						else
						{
							// First pass of two. Setting targetNum to 0 makes SkillFirstFindEntity
							// fall back to config.target_num. notAddPool keeps findData out of the
							// pool so that it can be searched again below.
							findData.priorityType = setPriorityType;
							findData.secondPriorityType = setSecondPriorityType;
							findData.targetNum = 0;
							findData.noPriorityEliteAndBoss = true;
							findData.notAddPool = true;
							findTarget = SkillFirstFindEntity(findData);
							if (findTarget.Count > 0)
							{
								int findTargetId = findTarget[0];
								var target = battleEntityProxy.GetEntity(findTargetId);
								long curHp = target.GetAttr(BattleDefine.Attr.hp);
								long maxHp = target.GetAttr(BattleDefine.Attr.max_hp);
								// 三国金玉副本，人物优先打玉，血量低于20%修改优先顺序为，直线血量最少
								if (curHp < BattleHelper.CalPctValue(maxHp, 20))
								{
									// On this branch only the top target is kept and stored as the
									// entity's lastAtkEntityId.
									entity.lastAtkEntityId = findTargetId;
									findTarget.Clear();
									findTarget.Add(findTargetId);
								}
								else
								{
									// Otherwise the priority overrides are cleared, the configured
									// count is restored, and findTarget is refilled by a second
									// search that reuses the same findData.
									findData.priorityType = 0;
									findData.secondPriorityType = 0;
									findData.targetNum = targetNum;
									findTarget.Clear();
									SkillFirstFindEntity(findData, findTarget);
								}
							}
							// Both passes ran with notAddPool set, so the object is returned to
							// the pool here, whether or not the first pass found anything.
							FindDataPool.Release(findData);
						}
					}
					else
					{
						// Without the two priority params, SkillFirstFindEntity releases findData
						// itself.
						findTarget = SkillFirstFindEntity(findData);
					}
				}

				// A skill marked IsNotTargetRelease goes ahead with an empty target list.
				if (findTarget.Count > 0 || attackSkill.IsNotTargetRelease())
				{
					if (isAtkSkill)
					{
						attackSkill.Release(findTarget, null);
					}
					else
					{
						useSkill = attackSkill;
						targets = findTarget;
						break;
					}
				}
			}

			// Returns findResultNull when no skill other than type 100 was chosen, even if
			// type-100 skills were released during the loop.
			if (useSkill == null) return findResultNull;
			return new GeometrySkillFindResult()
			{
				skill = useSkill,
				entitys = targets
			};
		}

		/// 根据攻击目标寻找可用技能
		public static GeometryEntitySkill GetRelSkillByAtkEntity(int entityId, int atkEntityId)
		{
			var entity = battleEntityProxy.GetEntity(entityId);
			if (entity == null || !entity.CanTakeAttack())
			{
				return null;
			}

			var atkEntity = battleEntityProxy.GetEntity(atkEntityId);
			if (atkEntity == null || !atkEntity.CanBeAttack())
			{
				return null;
			}

			var skillList = entity.GetSkills();
			List<GeometryEntitySkill> availableSkillList = new List<GeometryEntitySkill>();
			// Keeps enabled, releasable skills whose configured target_type accepts the attacker
			// as a target.
			for (int i = 0; i < skillList.Count; i++)
			{
				var skill = skillList[i];
				if (skill.IsDisable() || !skill.CanRelease())
				{
					continue;
				}

				if (FindEntityUtils.IsTargetType(entity, (BattleDefine.TargetType) skill.GetConfig().target_type, atkEntity))
				{
					availableSkillList.Add(skill);
				}
			}

			GeometryEntitySkill resultSkill = null;
			for (int i = 0; i < availableSkillList.Count; i++)
			{
				GeometryEntitySkill skill = availableSkillList[i];
				var skillInfo = skill.GetBaseConfig();
				if (resultSkill == null)
				{
					resultSkill = skill;
					continue;
				}

				var resultSkillInfo = resultSkill.GetBaseConfig();
				// The strict comparison keeps the earlier skill on a tie. Priorities 3, 5, 5
				// select the second skill, and an empty list returns null.
				if (skillInfo.priority > resultSkillInfo.priority)
				{
					resultSkill = skill;
				}
			}

			return resultSkill;
		}

		/// 客户端寻找目标
		public static List<int> SkillFindEntity(BattleBaseAtkEntity findEntity, Game.BussinessData.RangeInfo rangeParam,
			GeometrySkillBase skill, SkillRelTransInfo transInfo, List<int> rangeEntitys = null, int? targetNum = null,
			BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.none,
			BattleDefine.TargetType targetType = BattleDefine.TargetType.none, int lastTargetEntityId = 0, List<int> excludeEntityIds = null, bool isQuickFindTarget = false)
		{
			// When no list is passed, the results go into a list from FindListIntPool.
			if (rangeEntitys == null)
			{
				rangeEntitys = FindListIntPool.Get();
			}

			// An invalid entity gets the list back unchanged, without a search.
			if (!findEntity.isValid)
			{
				return rangeEntitys;
			}

			FindEntityParam findParam = FindEntityParamPool.Get();
			findParam.SetEntity(findEntity);

			// The result list is filled in place by SkillFindEntityInner and returned from this
			// overload.
			return SkillFindEntityInner(findParam, rangeEntitys, rangeParam, skill, transInfo, targetNum, targetPriorityType, targetType, lastTargetEntityId, excludeEntityIds, isQuickFindTarget);
		}

		/// 客户端寻找目标
		public static List<int> SkillFindEntity(BattleBaseEntity findEntity, Game.BussinessData.RangeInfo rangeParam,
			GeometrySkillBase skill, SkillRelTransInfo transInfo, List<int> rangeEntitys = null, int? targetNum = null,
			BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.none,
			BattleDefine.TargetType targetType = BattleDefine.TargetType.none, int lastTargetEntityId = 0, List<int> excludeEntityIds = null)
		{
			if (rangeEntitys == null)
			{
				rangeEntitys = FindListIntPool.Get();
			}

			if (!findEntity.isValid)
			{
				return rangeEntitys;
			}

			FindEntityParam findParam = FindEntityParamPool.Get();
			findParam.SetEntity(findEntity);

			// This overload passes no isQuickFindTarget, so quick finding happens only if the
			// skill config asks for it.
			return SkillFindEntityInner(findParam, rangeEntitys, rangeParam, skill, transInfo, targetNum, targetPriorityType, targetType, lastTargetEntityId, excludeEntityIds);
		}

		private static List<int> SkillFindEntityInner(FindEntityParam findParam, List<int> rangeEntitys, Game.BussinessData.RangeInfo rangeParam,
			GeometrySkillBase skill, SkillRelTransInfo transInfo, int? targetNum,
			BattleDefine.TargetPriorityType targetPriorityType = BattleDefine.TargetPriorityType.none,
			BattleDefine.TargetType targetType = BattleDefine.TargetType.none, int lastTargetEntityId = 0, List<int> excludeEntityIds = null, bool isQuickFindTarget = false)
		{
			IEntityAble findEntity = findParam.GetEntity();

			Game.BussinessData.SkillLevInfo config = skill.GetConfig();
			// Explicit arguments win over the level config. A non-none targetType or
			// targetPriorityType is used directly, and none falls back to the config. The second
			// priority always comes from the config.
			findParam.targetType = (BattleDefine.TargetType) (targetType != BattleDefine.TargetType.none ? (int) targetType : config.target_type);
			// A null targetNum uses skill.GetTargetNum(). An explicit 0 is kept as 0.
			findParam.targetNum = (targetNum != null) ? targetNum.Value : skill.GetTargetNum();
			findParam.targetFilter = skill.GetTargetFilter();
			findParam.targetPriorityType = (BattleDefine.TargetPriorityType) (targetPriorityType!= BattleDefine.TargetPriorityType.none ? (int) targetPriorityType : config.priority_type);
			findParam.secondTargetPriorityType = (BattleDefine.TargetPriorityType) config.second_priority_type;
			findParam.group = findEntity.GetGroup();

			findParam.skillId = config.id;
			findParam.skillLev = config.lev;
			// 快速寻找目标, 优先最近目标 (先打后排)
			findParam.isQuickFindTarget = isQuickFindTarget || config.quick_find_target == 1;
			findParam.atkType = (BattleDefine.AtkType) skill.GetBaseConfig().atk_type;
			findParam.isBallistic = skill.GetBaseConfig().is_ballistic;
			findParam.attrDmgType = skill.GetBaseConfig().dmg_type;
			findParam.specSign = config.spec_sign;
			findParam.lastTargetEntityId = lastTargetEntityId;
			findParam.excludeEntityIds = excludeEntityIds;
			// Reset sets transInfo to null, so a pooled param normally allocates a new one here.
			if (findParam.transInfo == null)
			{
				findParam.transInfo = new SkillRelTransInfo();
			}

			bool isCustomTrans = transInfo != null;
			// With a custom transform, the position and direction are copied and centerGrid is
			// taken from its x and z. Without one, centerGrid keeps the 0 from Reset.
			if (transInfo != null)
			{
				findParam.transInfo.posX = transInfo.posX;
				findParam.transInfo.posY = transInfo.posY;
				findParam.transInfo.posZ = transInfo.posZ;
				findParam.transInfo.dirX = transInfo.dirX;
				findParam.transInfo.dirZ = transInfo.dirZ;
				findParam.centerGrid = battleLevelProxy.PosToGrid(transInfo.posX, transInfo.posZ);
				findParam.transInfo.atkStep = transInfo.atkStep;
			}

			FindEntityDefine.OperateType operateType;
			// dmg_type 2 selects a heal search, and every other value selects an attack search.
			if (config.dmg_type == 2)
			{
				operateType = FindEntityDefine.OperateType.heal;
			}
			else
			{
				operateType = FindEntityDefine.OperateType.atk;
			}

			if (!isCustomTrans)
			{
				VInt3 pos = findEntity.GetPos();
				findParam.transInfo.posX = pos.x;
				findParam.transInfo.posY = pos.y;
				findParam.transInfo.posZ = pos.z;
				VInt3 forward = findEntity.GetForward();
				findParam.transInfo.dirX = forward.x;
				findParam.transInfo.dirZ = forward.z;
			}

			// GetEntityByRange appends matching entity ids to rangeEntitys, which is also this
			// method's return value.
			GeometryFindEntity.GetEntityByRange(findParam, rangeParam, operateType, rangeEntitys);
			if (BattleDefine.isShowGeometryFindRange)
			{
				if (findEntity.IsSkillTree() || !findEntity.IsMonster())
				{
					// Position values are multiplied by 0.001 for the preview, so posX 1500 is
					// drawn at 1.5.
					BattleDefine.heroGeometryRangePreview.Preview(rangeParam, new Vector3(findParam.transInfo.posX * 0.001f, findParam.transInfo.posY * 0.001f, findParam.transInfo.posZ * 0.001f), new Vector3(findParam.transInfo.dirX, 0, findParam.transInfo.dirZ), null);
				}
			}

			findParam.excludeEntityIds = null;
			FindEntityParamPool.Release(findParam);

			return rangeEntitys;
		}

		/// 优先寻找目标
		public static List<int> SkillFirstFindEntity(FindData data)
		{
			// Allocates a fresh list on each call instead of taking one from FindListIntPool.
			List<int> rangeEntitys = new List<int>();
			SkillFirstFindEntity(data, rangeEntitys);
			return rangeEntitys;
		}

		/// 优先寻找目标
		public static void SkillFirstFindEntity(FindData data, List<int> rangeEntitys)
		{
			Game.BussinessData.SkillInfo baseConfig = data.baseConfig;
			Game.BussinessData.SkillLevInfo config = data.levConfig;
			IEntityAble findEntity = data.GetFindEntity();
			FindEntityParam findParam = FindEntityParamPool.Get();
			findParam.targetType = (BattleDefine.TargetType) config.target_type;
			// A targetNum of 0 falls back to config.target_num, and extraTargetNum is then added.
			// With targetNum 0, target_num 3 and extraTargetNum 2, up to 5 targets are requested.
			findParam.targetNum = data.targetNum != 0 ? data.targetNum : config.target_num;

			if (data.extraTargetNum != 0)
			{
				findParam.extraTargetNum = data.extraTargetNum;
				findParam.targetNum = findParam.targetNum + data.extraTargetNum;
			}

			findParam.targetFilter = data.skill.GetTargetFilter();
			findParam.targetPriorityType = (BattleDefine.TargetPriorityType) (data.priorityType != 0 ? data.priorityType : config.priority_type);
			findParam.secondTargetPriorityType = (BattleDefine.TargetPriorityType) (data.secondPriorityType != 0 ? data.secondPriorityType : config.second_priority_type);
			// The two-argument overload keeps FindData's flag, so the entity is cast the same way
			// as it was stored.
			findParam.SetEntity(findEntity, data.isAtkEntity);
			findParam.group = findEntity.GetGroup();
			findParam.dmgRange = data.dmgRange;
			findParam.skill = data.skill;
			findParam.levConfig = config;

			findParam.skillId = baseConfig.id;
			findParam.skillLev = data.skill.skillLev;
			findParam.excludeEntityId = data.excludeEntityId;
			// centerGrid is copied from data as is. Unlike SkillFindEntityInner, a custom
			// transInfo does not recompute it.
			findParam.centerGrid = data.centerGrid;
			findParam.isSkillFirstFind = true;
			findParam.atkType = (BattleDefine.AtkType) baseConfig.atk_type;
			findParam.isBallistic = baseConfig.is_ballistic;
			findParam.attrDmgType = baseConfig.dmg_type;
			findParam.specSign = config.spec_sign;
			findParam.priorityEliteAndBoss = data.priorityEliteAndBoss;
			findParam.noPriorityEliteAndBoss = data.noPriorityEliteAndBoss;
			findParam.isSummonPriority = data.isSummonPriority;

			if (findParam.transInfo == null)
			{
				findParam.transInfo = new SkillRelTransInfo();
			}

			bool isCustomTrans = data.transInfo != null;
			if (isCustomTrans)
			{
				findParam.transInfo.posX = data.transInfo.posX;
				findParam.transInfo.posY = data.transInfo.posY;
				findParam.transInfo.posZ = data.transInfo.posZ;
				findParam.transInfo.dirX = data.transInfo.dirX;
				findParam.transInfo.dirZ = data.transInfo.dirZ;
			}

			FindEntityDefine.OperateType operateType = FindEntityDefine.OperateType.none;
			if (config.dmg_type == 2)
			{
				operateType = FindEntityDefine.OperateType.heal;
			}
			else
			{
				operateType = FindEntityDefine.OperateType.atk;
			}

			if (!isCustomTrans)
			{
				VInt3 pos = findEntity.GetPos();
				findParam.transInfo.posX = pos.x;
				findParam.transInfo.posY = pos.y;
				findParam.transInfo.posZ = pos.z;
				VInt3 forward = findEntity.GetForward();
				findParam.transInfo.dirX = forward.x;
				findParam.transInfo.dirZ = forward.z;
			}

			GeometryFindEntity.GetEntityByRange(findParam, data.rangeParam, operateType, rangeEntitys);
			if (BattleDefine.isShowGeometryFindRange)
			{
				if (findEntity.IsSkillTree() || !findEntity.IsMonster())
				{
					BattleDefine.heroGeometryRangePreview.Preview(data.rangeParam, new Vector3(findParam.transInfo.posX * 0.001f, findParam.transInfo.posY * 0.001f, findParam.transInfo.posZ * 0.001f), new Vector3(findParam.transInfo.dirX, 0, findParam.transInfo.dirZ), null);
				}
			}

			// Unless notAddPool is set, data is Reset and back in the pool when this method
			// returns, so the caller must not read it afterwards.
			if (!data.notAddPool)
			{
				FindDataPool.Release(data);
			}
			FindEntityParamPool.Release(findParam);
		}

		/// 是否需要方向
		public static bool IsNeedDir(Game.BussinessData.RangeDefine.RangeType rangeType)
		{
			if (rangeType == Game.BussinessData.RangeDefine.RangeType.obb) return true;
			if (rangeType == Game.BussinessData.RangeDefine.RangeType.sector) return true;
			if (rangeType == Game.BussinessData.RangeDefine.RangeType.annulus_sector) return true;
			return false;
		}

		// 缓存数据来自表SkillInfo
		static Dictionary<int,int> dicSkillIdRampartLength = new Dictionary<int, int>()
		{
			{800001, 1},         /* 谋情野心， 被攻击们会变成反击兵 */
			{800002, 2},         /* 哥布林野牛冲， 被攻击们会变成反击兵 */  
			{800003, 4},         /* 超级反远程兵 变成一个反击兵  */ 
			{800005, 5},         /* 两个反近战兵 */ 
			{800006, 6},         /* 两个反近战兵 */            
			{800007, 2},         /* 哥布林野牛冲， 被攻击们会变成反击兵 */   
			{810000, 1},         /* 三国 蜀 */            
			{810001, 4},         /* 三国 魏 */  
			{810011, 1},         /* 怪物护盾 */            
			{810012, 2},         /* 怪物护盾 */            
			{810013, 4},         /* 怪物护盾 */            
			{810014, 2},         /* 怪物护盾 */            
			{810015, 2},         /* 怪物护盾 */ 		
		};

		private static BattleEntityProxy battleEntityProxy;
		private static BattleConfigProxy battleConfigProxy;
		private static BattleMonsterGridCtrl battleMonsterGridCtrl;
		private static BattleLevelProxy battleLevelProxy;
		private static BattleProxy battleProxy;
		/// <summary>
		/// Shared instance with null fields, returned whenever GetRelSkill finds no skill. Being
		/// public and static, every caller sees the same object.
		/// </summary>
		public static GeometrySkillFindResult findResultNull = new GeometrySkillFindResult();
	}
}

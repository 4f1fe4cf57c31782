/*
 * Defines the base for scene and battle events. Create looks up an event's config row and builds
 * the matching subclass through EventFactory. It then binds an entity, initialises the event from
 * config and a param dictionary, runs one zero-length update, registers it with battleEntityProxy,
 * and recursively creates any appended child events. Each UpdateLogic call advances elapsed time,
 * runs the subclass update and fires OnExecute once the configured interval has accumulated. It
 * then decides removal from timeout, execution count or a subclass check, and cascades removal to
 * children. Proxies and controllers are cached in static fields shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;
using static Game.BussinessData.DT;
using Game.BussinessData;

namespace Game.Bussiness
{
	public class EventBase:BaseClass
	{
		/// <summary>
		/// The field initializer draws the next value from the static counter, so ids grow by one
		/// per instance created and start at 1 after ResetUniqueId.
		/// </summary>
		public int id = GetUniqueId();
		protected static int uniqueId = 0;
		protected bool enable = true;
		public int frame = 0;
		public int eventId = 0;
		protected int execNum = 0;
		protected int realTime = 0;
		/// <summary>
		/// Lifetime in the same units as delta. A value of 0 or less means no timeout, and -1 also
		/// lets reaching config.max_num remove the event (see CheckRemove).
		/// </summary>
		public int lastTimeMax = 0;
		public int grid = 0;
		protected bool isRemove = false;
		protected bool stopUpdate = false;
		protected int groupIndex = default;
		protected int fixValue = default;
		protected int intervalNum = default;
		/// <summary>
		/// 1-based position in config.exec_interval_time; the current wait is the entry at
		/// intervalIndex - 1.
		/// </summary>
		protected int intervalIndex = 1;
		/// <summary>
		/// Time accumulated toward the next execution, compared with needIntervalTime in
		/// CheckoutExecute.
		/// </summary>
		public int intervalTime = default;
		public int needIntervalTime = default;
		protected int noticeId = default;
		protected int rogueId = default;
		protected bool isCountRogueEarning = false;
		/// <summary>
		/// Events created from config.appends. An entry is null when its creation failed, which is
		/// why CheckRemoveChild uses a null-conditional call.
		/// </summary>
		protected List<EventBase> childs = new List<EventBase>();
		public List<SceneEffect> effectList = new List<SceneEffect>();
		protected BattleBaseEntity bindEntity = default;
		protected RangeInfo ranges;
		protected int[] extraRanges;
		protected Dictionary<string, object> param;
		protected EventMetaData metaData;
		public LevelEventInfo config;
		public Dictionary<string, DynamicValueInfo> configParam;
		protected int triggerEnergy = 0;
		protected bool isRampartStrategyRel = false;
		protected int defenseId = 0;
		public long reduceLife = 0;
		public int curCount = 0;
		public int timeCount = 0;
		public long nextTriggerLife = 0;
		public int elvesReleaseCount = default;
		public int againReleaseCount = default;
		//PVP用 当前吸收伤害护盾值
		public long curShield = 0;
		//PVP用 当前地雷使用次数
		public int curAddLandmineTimes = 0;
		//PVP用 地雷最后一次刷新时机
		public int updateAddLandmineTime = 0;
		/// <summary>
		/// Listeners registered through AddEvent, keyed by event type. There is one entry per type,
		/// so adding a type again replaces the stored param.
		/// </summary>
		protected Dictionary<int, BattleEventParam> events = new Dictionary<int, BattleEventParam>();
		/// <summary>
		/// These are shared by all instances and filled lazily by OnLuaReload; once set, they are
		/// never fetched again.
		/// </summary>
		protected static BattleProxy battleProxy = default;
		protected static BattleLevelProxy battleLevelProxy = default;
		protected static BattleEventCtrl battleEventCtrl = default;
		protected static BattleEntityProxy battleEntityProxy = default;
		protected static BattleFacade battleFacade = default;
		protected static BattleConfigProxy battleConfigProxy = default;
		protected static BattlePvpProxy battlePvpProxy = default;
		protected static BattleChessProxy battleChessProxy = default;
		protected static BattleLiveHeroDataCtrl battleLiveHeroDataCtrl = default;
		protected static BattleRogueCtrl battleRogueCtrl = default;
		protected static BattleFrameActionCtrl battleFrameActionCtrl = default;
		protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl = default;
		protected static BattleMonsterGridCtrl battleMonsterGridCtrl = default;
		protected static BattleAiCtrl battleAiCtrl = default;
		protected static BattleCtrl battleCtrl = default;
		protected static BattlePvpCtrl battlePvpCtrl = default;
		protected static BattleResultProxy battleResultProxy = default;
		protected static BattleHeroSpecialAttributeCtrl battleHeroSpecialAttributeCtrl = default;
		protected static BattleEnterCtrl battleEnterCtrl = default;
		protected static BattleTowerCtrl battleTowerCtrl = default;
		protected static BattleStrategyProxy battleStrategyProxy = default;
		protected static BattleEffectCtrl battleEffectCtrl = default;
		protected static BattleLockStepCtrl battleLockStepCtrl = default;
		protected static BattleDataProxy battleDataProxy = default;

		public EventBase()
		{
			// Fills any static proxy or controller that is still null, so the first instance
			// constructed populates them for all later ones.
			OnLuaReload();
		}

		protected override void __delete()
		{
			// Deletes every scene effect spawned through LoadEffect or LoadRandGridEffect before
			// base cleanup.
			foreach (var item in effectList)
			{
				item.DeleteMe();
			}
			effectList.Clear();
			base.__delete();
		}

		protected virtual void OnLuaReload()
		{
			// Each line fetches only when the cached static is null; the ?? form and the if-null
			// form below behave the same.
			battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
			battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
			battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
			battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
			battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
			battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
			battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
			battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
			battleLiveHeroDataCtrl = battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
			battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
			battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
			battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
			battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
			battleAiCtrl = battleAiCtrl ?? Facade.GetCtrl<BattleAiCtrl>();
			battleCtrl = battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
			battlePvpCtrl = battlePvpCtrl ?? Facade.GetCtrl<BattlePvpCtrl>();
			if(battleResultProxy == null){ 	battleResultProxy = Facade.GetProxy<BattleResultProxy>();	}
			if(battleHeroSpecialAttributeCtrl == null){ 	battleHeroSpecialAttributeCtrl = Facade.GetCtrl<BattleHeroSpecialAttributeCtrl>();	}
			if(battleEnterCtrl == null){ 	battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();	}
			if(battleTowerCtrl == null){ 	battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();	}
			if(battleStrategyProxy == null){ 	battleStrategyProxy = Facade.GetProxy<BattleStrategyProxy>();	}
			if(battleEffectCtrl == null){ 	battleEffectCtrl = Facade.GetCtrl<BattleEffectCtrl>();	}
			if(battleLockStepCtrl == null){ 	battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();	}
			battleDataProxy = battleDataProxy ?? Facade.GetProxy<BattleDataProxy>();
		}

		/// <summary>
		/// Per-tick driver that does nothing once removed or paused. The execution attempt comes
		/// before the removal check, so an event whose timeout is reached this tick still gets that
		/// tick's execution.
		/// </summary>
		public void UpdateLogic(int delta)
		{
			if (isRemove) { return; }
			if (stopUpdate) { return; }
			realTime += delta;
			OnUpdate(delta);
			CheckoutExecute(delta);
			CheckRemove();
		}
		#region 参数信息
		//初始化事件
		public void InitEvent(int eventId, Dictionary<string, object> param)
		{
			this.eventId = eventId;
			this.config = DT.LevelEventData.data_event_data[eventId];
			this.param = param;
			configParam = this.config.param;
			// fixValue defaults to 1 when absent. grid, ranges and groupIndex must be set before
			// LoadEffect because it reads them.
			this.groupIndex = ConfigUtils.GetParamInt(param, "groupIndex");
			this.fixValue = ConfigUtils.GetParamInt(param, "fixValue", 1);
			this.rogueId = ConfigUtils.GetParamInt(param, "rogueId");
			this.isCountRogueEarning = ConfigUtils.GetParamBool(param, "isCountRogueEarning");
			this.grid = ConfigUtils.GetParamInt(param, "grid");
			this.ranges = ConfigUtils.GetParamRangeInfo(param, "ranges");
			LoadEffect();
			intervalNum = config.exec_interval_time.Length;
			// With no interval entries, needIntervalTime stays 0, so every update passes the
			// interval test in CheckoutExecute.
			if (intervalNum > 0)
			{
				needIntervalTime = config.exec_interval_time[intervalIndex - 1];
			}
			lastTimeMax = config.last_time;
			defenseId = ConfigUtils.GetParamInt(param, "defenseId");
			// Rampart-linked events take their trigger energy from the defense row named by
			// defenseId.
			if (ConfigUtils.GetParamBool(param, "isRampartStrategyRel"))
			{
				isRampartStrategyRel = true;
				var defenseInfo = DT.DefenseData.data_get_defense_base[defenseId];
				triggerEnergy = defenseInfo.weapon_skin_trigger_energy;
			}
		}

		public HashSet<int> GetGrids()
		{
			var grid = this.grid;
			// Returns null when no grid is set; otherwise it expands grid by the range offsets
			// into a set, while GetGridsByList returns the same grids as a list.
			if (grid == 0) { return null; }
			return BattleUtils.GetRangeGridsByDict(grid, ranges.range.ToArrayArrayInt());
		}

		public List<int> GetGridsByList()
		{
			var grid = this.grid;
			if (grid == 0) { return null; }
			return BattleUtils.GetRangeGrids(grid, ranges.range.ToArrayArrayInt());
		}

		#endregion
		#region Remove相关
		public bool CheckRemove()
		{
			// Returns false once the event is already removed, so removal is reported only on the
			// call that first sets it.
			if (isRemove) { return false; }
			bool isTimeout = IsTimeout();
			// The count limit removes the event only when lastTimeMax is -1. For example, max_num
			// 3 with lastTimeMax -1 removes it after the third execution. With lastTimeMax 5000 it
			// stops executing after three runs but stays until realTime reaches 5000.
			bool isMaxNum = (lastTimeMax == -1 && IsMaxNum());
			bool checkRemove = OnCheckRemove();
			isRemove = isTimeout || checkRemove || isMaxNum;
			CheckRemoveChild();
			return isRemove;
		}

		//持续时间到了就销毁
		public bool IsTimeout()
		{
			if (lastTimeMax <= 0)
			{
				return false;
			}
			return realTime >= lastTimeMax;
		}

		//执行一定次数就销毁
		public bool IsMaxNum()
		{
			if (config.max_num <= 0)
			{
				return false;
			}
			return execNum >= config.max_num;
		}
		public int GetMaxNum()
		{
			return config.max_num;
		}
		public int GetRemainNum()
		{
			// With max_num 0 (no limit) this yields -execNum.
			return config.max_num - execNum;
		}
		/// <summary>
		/// Setting true also marks all children; passing false clears only this event's flag, and
		/// children keep theirs.
		/// </summary>
		public void SetRemove(bool flag = true)
		{
			isRemove = flag;
			CheckRemoveChild();
		}

		public void CheckRemoveChild()
		{
			if (!isRemove) { return; }
			for (int i = 0; i < childs.Count; i++)
			{
				childs[i]?.SetRemove(true);
			}
		}

		public bool IsRemove()
		{
			return isRemove;
		}

		public void Remove()
		{
			if(noticeId > 0)
			{
				battleEntityProxy.GetEvent(noticeId);
			}
			// Unregisters every listener in events before the subclass OnDestroy and DeleteMe run.
			RemoveEvent(0);
			OnDestroy();
			DeleteMe();
		}
		#endregion
		#region Update相关
		/// <summary>
		/// Example with exec_interval_time [1000, 500] and delta 300: after four ticks intervalTime
		/// is 1200, so it executes, keeps the 200 overflow and moves to the 500 wait. It executes
		/// again on the very next tick (200+300), and the last entry then repeats.
		/// </summary>
		public void CheckoutExecute(int delta)
		{
			if (IsMaxNum()){ return; }
			if (!IsEnable()){ return; }
			intervalTime += delta;
			if (intervalTime < needIntervalTime) { return; }
			if (!OnCheckExecute())
			{
				// Undoes this tick's increment so time does not build up while OnCheckExecute
				// refuses; the event retries on each later tick.
				intervalTime -= delta;
				return;
			}
			intervalTime -= needIntervalTime;
			SetIntervalIndex();
			// Only results other than OptResult.False count toward max_num, though the interval is
			// consumed either way.
			if (OnExecute() != OptResult.False)
			{
				execNum++;
			}
		}

		public void SetIntervalIndex()
		{
			if (intervalNum <= 0) { return; }
			// Stops at the last entry, which then applies to every later execution.
			if (intervalIndex >= intervalNum) 
			{ 
				return; 
			}
			intervalIndex += 1;
			needIntervalTime = config.exec_interval_time[intervalIndex - 1];
		}
		public void AddExecNum()
		{
			execNum += 1;
		}

		public void ChangeLastTime(int addTime)
		{
			lastTimeMax += addTime;
		}
		#endregion

		#region 特效相关
		/// <summary>
		/// Places one effect at grid when effect_place_type is 0, or one per grid from GetGrids
		/// otherwise. Nothing happens without an effect id or a grid.
		/// </summary>
		public void LoadEffect()
		{
			if (config.effect_id == 0) { return; }
			if (grid == 0) { return; }
			if (config.effect_place_type == 0)
			{
				var effect = new SceneEffect(groupIndex);
				var pos = battleLevelProxy.GetGridPosByXYZ(grid);
				effect.Play(pos.vec3, config.effect_id);
				effectList.Add(effect);
			}
			else
			{
				var gridArr = GetGrids();
				foreach (var item in gridArr)
				{
					var effect = new SceneEffect(groupIndex);
					var pos = battleLevelProxy.GetGridPosByXYZ(item);
					effect.Play(pos.vec3, config.effect_id);
					effectList.Add(effect);
				}
			}
		}

		/// <summary>
		/// Spawns one effect per given grid id, ignoring the event's own grid; these effects join
		/// effectList and are deleted with the event.
		/// </summary>
		public void LoadRandGridEffect(int[] ranges)
		{
			if (config.effect_id == 0) { return; }
			foreach (var item in ranges)
			{
				var effect = new SceneEffect(groupIndex);
				var pos = battleLevelProxy.GetGridPosByXYZ(item);
				effect.Play(pos.vec3, config.effect_id);
				effectList.Add(effect);
			}
		}

		/// <summary>
		/// Registers clickable grids for this eventId, using the same single-grid or range choice
		/// as LoadEffect, and only when an effect is configured.
		/// </summary>
		public void InitClickGrids()
		{
			if (config.effect_id == 0) { return; }
			if (config.effect_place_type == 0)
			{
				battleLevelProxy.AddClickEventGrid(grid, eventId);
			}
			else
			{
				var gridArr = GetGrids();
				foreach (var item in gridArr)
				{
					battleLevelProxy.AddClickEventGrid(item, eventId);
				}
			}
		}

		public void SetEffectActive(bool flag)
		{
			foreach (var item in effectList)
			{
				item.SetActive(flag);
			}
		}

		public bool ExistEffect()
		{
			return effectList.Count > 0;
		}

		#endregion

		#region 事件相关
		//添加事件
		public void AddEvent(int eventType, BattleEventParam eventParam)
		{
			// Points the param's base callback at this instance's wrapper, so BattleEventCtrl
			// calls the wrapper, which re-checks registration and removal before forwarding to the
			// subclass callback.
			events[eventType] = eventParam;
			AssertExUtils.IsTrue(eventParam.callParam != null || eventParam.callParamFloat != null || eventParam.callParam != null, 
				"事件类型{0}没有注册回调函数", eventType);
			if (eventParam.callParam != null)
			{
				eventParam.callBase = OnBaseEvent;
			}
			else if(eventParam.callParamFloat != null)
			{
				eventParam.callBaseFloat = OnBaseEventFloat;
			}
			else if(eventParam.callParam != null)
			{
				eventParam.callBase = OnBaseEventLong;
			}
			battleEventCtrl.AddListener(eventType, eventParam);
		}

		/// <summary>
		/// Returns 0 without forwarding when the type is no longer registered or the event is
		/// removed. Unlike the float and long variants, it still forwards when disabled or at max
		/// count.
		/// </summary>
		public long OnBaseEvent(BattleEventCallParam param, int eventType) 
		{
			BattleEventParam eventParam;
			if (!events.TryGetValue(eventType, out eventParam)) { return 0; }
			if (IsRemove()) { return 0; }
			var callFunc = eventParam.callParam;
			return callFunc(param, eventType);
		}


		public float OnBaseEventFloat(BattleEventCallParam param, int eventType) 
		{
			BattleEventParam eventParam;
			if (!events.TryGetValue(eventType, out eventParam)) { return 0; }
			if (IsRemove()) { return 0; }
			// The float wrapper also returns 0 while disabled or after max_num executions.
			if (IsMaxNum()) { return 0; }
			if (!IsEnable()) { return 0; }
			var callFunc = eventParam.callParamFloat;
			return callFunc(param, eventType);
		}

		public long OnBaseEventLong(BattleEventCallParam param, int eventType) 
		{
			BattleEventParam eventParam;
			if (!events.TryGetValue(eventType, out eventParam)) { return 0; }
			if (IsRemove()) { return 0; }
			if (IsMaxNum()) { return 0; }
			if (!IsEnable()) { return 0; }
			var callFunc = eventParam.callParam;
			return callFunc(param, eventType);
		}


		//清除事件  0全部
		public void RemoveEvent(int eventType)
		{
			// A positive type removes that single listener; 0 or any negative value unregisters
			// every listener and empties events.
			if (eventType > 0)
			{
				BattleEventParam eventParam;
				if (!events.TryGetValue(eventType, out eventParam)) { return; }
				battleEventCtrl.RemoveListener(eventType, eventParam);
				events.Remove(eventType);
			}
			else
			{
				foreach (var item in events)
				{
					battleEventCtrl.RemoveListener(item.Key, item.Value);
				}
				events.Clear();
			}
		}
		#endregion

		public void SetEnable(bool flag)
		{
			enable = flag;
		}

		public bool IsEnable()
		{
			return enable;
		}

		public void SetStopUpdate(bool flag)
		{
			stopUpdate = flag;
		}

		public void ResetCoolingTime()
		{
			// Sets the accumulated time to the full wait, so the next CheckoutExecute passes the
			// interval test even with delta 0.
			intervalTime = needIntervalTime;
		}

		public virtual void ResetAngelBigSkillCoolingTime()
		{

		}

		public bool ExistsParams(string key)
		{
			return configParam.ContainsKey(key);
		}

		/// <summary>
		/// This and the config accessors below return false or null for a missing key instead of
		/// throwing.
		/// </summary>
		public bool GetBool(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return false;
			}
			return valueObj.GetBool();
		}

		public string GetString(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetString();
		}

		protected IntMixArray GetIntMixArray(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetIntMixArray();
		}

		protected List<IntMixArray> GetListIntMixArray(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetListIntMixArray();
		}

		public List<int> GetIntList(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetArrayInt();
		}

		public List<string> GetStringList(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetArrayString();
		}

		protected List<List<int>> GetInt2DList(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetArrayArrayInt();
		}

		protected List<List<List<int>>> GetInt3DList(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetArrayArrayArrayInt();
		}

		protected List<Dictionary<string, object>> GetListDictionary(string key)
		{
			DynamicValueInfo valueObj;
			if (!configParam.TryGetValue(key, out valueObj))
			{
				return null;
			}
			return valueObj.GetListDictionary();
		}

		protected List<List<int>> TryGetInt2DArray(string key)
		{
			if(configParam.TryGetValue(key, out DynamicValueInfo valueObj))
			{
				return valueObj.GetArrayArrayInt();
			}
			return null;
		}

		public string TryGetString(string key)
		{
			// Unlike GetString, this also returns null when the stored value is not of String
			// type.
			if (configParam.TryGetValue(key, out DynamicValueInfo valueObj) && valueObj.type == DynamicValueType.String)
			{
				return valueObj.GetString();
			}
			return null;
		}

		/// <summary>
		/// A missing key returns defaultValue, while an exception from the conversion is logged
		/// with eventId and yields 0, not defaultValue.
		/// </summary>
		public int GetInt(string key, int defaultValue = 0)
		{
			try
			{
				DynamicValueInfo valueObj;
				if (configParam.TryGetValue(key, out valueObj))
				{
					return valueObj.GetInt();
				}
				else if (defaultValue != 0) { return defaultValue; }
				return 0;
			}
			catch (System.Exception e)
			{
				PrintUtils.LogErrorFormat("EventId[{0}] GetInt error:{1}", eventId, e.Message);
			}
			return 0;
		}

		/// <summary>
		/// Reads from the creation param dictionary, not from configParam.
		/// </summary>
		public int GetParamInt(string key)
		{
			return ConfigUtils.GetParamInt(param, key);
		}
		#region 逻辑代码
		protected virtual void OnUpdate(int delta) { }
		/// <summary>
		/// The base version returns False, so an event that does not override it never increments
		/// execNum.
		/// </summary>
		protected virtual OptResult OnExecute() { return OptResult.False; }
		public virtual void OnAwake() { }
		protected virtual bool OnCheckRemove() { return false; }
		protected virtual bool OnCheckExecute() { return true; }
		protected virtual void OnDestroy() { }
		#endregion

		public virtual void BindEntity(BattleBaseEntity entity)
		{
			bindEntity = entity;
		}

		#region 静态方法
		public static int GetUniqueId()
		{
			// Pre-increments the shared counter and returns the new value, for example 1 on the
			// first call after ResetUniqueId.
			return uniqueId = uniqueId + 1;
		}

		public static void ResetUniqueId()
		{
			uniqueId = 0;
		}

		/// <summary>
		/// Logs and returns null when the event id has no config row or the factory yields no
		/// instance; the lookup from event type to class name is asserted.
		/// </summary>
		public static EventBase Create(int eventId, Dictionary<string, object> param = null)
		{
			param = param ?? new Dictionary<string, object>();
			if (!DT.LevelEventData.data_event_data.TryGetValue(eventId, out var eventConf))
			{
				var grid = ConfigUtils.GetParamInt(param, "grid");
				PrintUtils.LogErrorFormat("场景事件不存在[关卡id:{0}][格子:{1}][事件id:{2}]", battleProxy.levelId, grid, eventId);
				return null;
			}

			AssertExUtils.IsTrue(EventDefine.Index.TryGetValue(eventConf.event_type, out var className), "无法根据[{0}]获取到Event Class", eventConf.event_type);
			var eventItem = EventFactory.Instance.CreateEvent(className);
			if (eventItem == null)
			{
				var grid = ConfigUtils.GetParamInt(param, "grid");
				PrintUtils.LogErrorFormat("未知场景事件类型[关卡id.{0}][格子.{1}][事件id.{2}][事件类型.{3}]",
					battleProxy.levelId, grid, eventId, eventConf.event_type);
				return null;
			}
			//事件绑定怪物或掉落物
			var bindEntity = ConfigUtils.GetParamEntity(param, "entity");
			// Binding happens before InitEvent and OnAwake, so subclasses can read bindEntity
			// there.
			eventItem.BindEntity(bindEntity);
			//初始化
			eventItem.InitEvent(eventId, param);
			eventItem.OnAwake();
			// This zero-delta update runs the first execution check at once, so an event with a
			// zero first interval executes on creation unless OnAwake paused it.
			eventItem.UpdateLogic(0);
			battleEntityProxy.AddEvent(eventItem);
			//追加事件列表
			foreach (var item in eventConf.appends)
			{
				// Children receive the same param dictionary and are created recursively; a failed
				// child is still appended as null.
				var childEvent = Create(item, param);
				eventItem.childs.Add(childEvent);
			}
			return eventItem;
		}


		#endregion
	}
}

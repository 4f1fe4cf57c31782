/*
 * Ends battles and carries them from the last frame to the result screen. IsOver asks
 * BattleResultCtrl whether the battle has ended, or forces an exception result. It then marks the
 * proxies, plays an end animation, sends the over message unless surrendering, and starts a timer
 * that waits for the server's result data in battleProxy.resultData. DelayOver and
 * ReturnResultData then open a Lua result window chosen by battle type. If no data arrives,
 * OverTimeout shows a retry dialog that reconnects a limited number of times before returning to
 * the main view. OverBattle and OverBattleInner tear down all battle state, and
 * CloseBattleResultWindow fires the Lua battle_over event and restores the main UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using LuaInterface;
using Game.Logic;
using Game.BussinessData;



namespace Game.Bussiness
{
	/// <summary>
	/// State here lives across one battle's ending: the two TimerAction fields, the pvpOverAnim
	/// tween handle and the isShowResult and battleResultData values are read and replaced by
	/// several of the methods below.
	/// </summary>
	public class BattleOverCtrl : Controller
	{
		// 最大上行请求错误次数
		private int maxConnectCheckOverCount = 5;
		// 最大下行请求错误次数
		private int disConnectCheckOverCount = 2;
		// 当前发送提交次数 1 下行，2 3 上行
		private int currentCheckOverCount = 1;

		/// <summary>
		/// Created by OnConfirmSubmit to call OverTimeout again after a delay, and removed through
		/// StopOverTimeout before any replacement is made.
		/// </summary>
		private TimerAction overTimeoutTimer = null;

		// 是否已经展示战斗结果
		private bool isShowResult = false;

		private TimerAction replayDataTimer;

		/// <summary>
		/// Public flag that stays true from the start of OverBattleInner until its reset block has
		/// run through the scale restore, so it stays true if an earlier reset call throws.
		/// </summary>
		public bool overError;
		// 总的一个相机动画
		private CSLeanBase overCameraAnim;
		// 耗时的相机动画
		private CSLeanBase cameraAnim;
		// PVP结束时的双方UI展示动画
		private CSLeanBase pvpOverAnim;

		// 延时结束的标识
		private TimerAction delayOverTimerActive;
		// 延时结束的标识
		private TimerAction delayOverTimer;
		// 检测回合是否结算结束的计时器
		private TimerAction checkFinishTimer;
		// 战斗结算的数据
		public BattleResultDataParam battleResultData = null;
		// 是否正在执行动画
		private bool isPlayingAnim = false;

		/// <summary>
		/// Singleton context used for the main camera's position and for the Lua state when calling
		/// into Lua.
		/// </summary>
		private GameContext ctx = GameContext.GetInstance();

		/// <summary>
		/// Cached collaborators, filled only by OnLuaReload; they are null until OnInitialize or a
		/// Lua reload has run.
		/// </summary>
		BattleProxy battleProxy; BattlePvpProxy battlePvpProxy; BattleEntityProxy battleEntityProxy; PlayerGuideCtrl playerGuideCtrl;
		BattleOverCtrl battleOverCtrl; BattleFrameActionCtrl battleFrameActionCtrl;  BattleEventCtrl battleEventCtrl;  BattlePvpCtrl battlePvpCtrl;  BattleFrameOpCtrl battleFrameOpCtrl; 
		BattleAiCtrl battleAiCtrl;  BattleMonsterGridCtrl battleMonsterGridCtrl; BattleProfilerCtrl battleProfilerCtrl; BattleResultCtrl battleResultCtrl;
		BattleCtrl battleCtrl; BattleChessProxy battleChessProxy; BattleResultProxy battleResultProxy; BattleTemplateCtrl battleTemplateCtrl;
		public BattleOverCtrl(Facade facade) : base(facade)
		{

		}

		/// <summary>
		/// Looks up every cached controller and proxy again from the Facade, so references stay
		/// current after a Lua reload; OnInitialize reuses it for first setup.
		/// </summary>
		public override void OnLuaReload()
		{
			battleProxy = Facade.GetProxy<BattleProxy>();
			battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
			playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();
			battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
			battleOverCtrl = Facade.GetCtrl<BattleOverCtrl>();
			battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
			battleEventCtrl = Facade.GetCtrl <BattleEventCtrl>();
			battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
			battleFrameOpCtrl = Facade.GetCtrl <BattleFrameOpCtrl>();
			battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
			battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
			battleProfilerCtrl = Facade.GetCtrl<BattleProfilerCtrl>();
			battleResultCtrl = Facade.GetCtrl<BattleResultCtrl>();
			battleCtrl = Facade.GetCtrl<BattleCtrl>();
			battleChessProxy = Facade.GetProxy<BattleChessProxy>();
			battleResultProxy = Facade.GetProxy<BattleResultProxy>();
			battleTemplateCtrl = Facade.GetCtrl<BattleTemplateCtrl>();
        }
		public override void OnInitialize()
		{
			OnLuaReload();
		}

		/// <summary>
		/// Guarded entry: OverBattleInner clears isBattle, so a second call after a battle has been
		/// torn down returns at once. ForceOverBattle with a reason calls OverBattleInner directly
		/// and skips this guard.
		/// </summary>
		public void OverBattle(bool anewBattle = false, BattleOverParam overParam = null)
		{
			// 战斗已结束
			if (!battleProxy.isBattle) {
				return;
			}
			OverBattleInner(anewBattle, overParam);
		}

		/// <summary>
		/// Tears the battle down. With anewBattle true it also restores main UI parts and keeps the
		/// local frame file and chat hook untouched. Any exception inside the try is logged, and
		/// the reset steps after the throwing call are skipped.
		/// </summary>
		private void OverBattleInner(bool anewBattle = false, BattleOverParam overParam = null)
		{

			if (DebugUtils.IS_DEBUG)
			{
				PrintUtils.LogFormat("结束战斗, battleType.{0}, anewBattle.{1}", battleProxy.battleType, anewBattle);
			}

			bool isWindows = BaseUtils.IsWindowsPlayer();
			// Raised before any reset so that outside code can tell whether the teardown reached
			// its end; cleared again once the flags and panel scale are restored.
			overError = true;
			RestartGc();
			currentCheckOverCount = 1;
			// Cleared before the try, so even if a reset call throws, OverBattle will not run this
			// teardown a second time.
			battleProxy.isBattle = false;
			battleProxy.isBeginBattle = false;
			isShowResult = false;
			// 关闭逻辑随机数
			BattleDefine.viewRandom = false;
			BattleDefine.logicRandom = false;
			if (BattleDefine.rootNode != null)
			{
				BattleDefine.rootNode.SetActive(false);
			}

			if (BattleDefine.mainPanel != null)
			{
				BattleDefine.mainPanel.Hide();
			}
			// Removing both timers here prevents a pending OnCheckFinish or OverTimeout from
			// firing into the state being reset.
			StopCheckFinishTimer();
			StopOverTimeout();


			try
			{
				// 取消帧操作队列
				battleProfilerCtrl.ResetData();
				MultiPlayer.Instance.ResetData();
				Facade.GetCtrl<PlayerBattleGuideCtrl>().ResetData();
				Facade.GetCtrl<BattleFrameOpCtrl>().ResetData();
				Facade.GetCtrl<BattleEventCtrl>().ResetData();
				Facade.GetCtrl<BattleLockStepCtrl>().ResetData();
				Facade.GetProxy<BattleProxy>().ResetData();
				Facade.GetProxy<BattleEntityProxy>().ResetData();
				Facade.GetProxy<BattleConfigProxy>().ResetData();
				Facade.GetProxy<BattleStrategyProxy>().ResetData();
				Facade.GetProxy<BattleSceneProxy>().ResetData();
				Facade.GetProxy<BattleResultProxy>().ResetData();
				Facade.GetProxy<BattlePvpProxy>().ResetData();
				Facade.GetProxy<BattleDataProxy>().ResetData();
				Facade.GetCtrl<BattleFrameActionCtrl>().ResetData();
				Facade.GetCtrl<BattleHitResultCtrl>().ResetData();
				Facade.GetCtrl<BattleEnterCtrl>().ResetData();
				Facade.GetCtrl<BattleResultCtrl>().ResetData();
				Facade.GetCtrl<BattleTickCtrl>().ResetData();
				Facade.GetCtrl<BattleAiCtrl>().ResetData();
				Facade.GetCtrl<BattleCtrl>().ResetData();
				Facade.GetCtrl<BattlePvpCtrl>().ResetData();
				Facade.GetProxy<BattleChessProxy>().ResetData();
				Facade.GetCtrl<BattleUnionIdGenerateCtrl>().ResetData();
				Facade.GetCtrl<BattleMonsterSpecTypeCtrl>().ResetData();
				Facade.GetCtrl<BattleMonsterCopSpecTypeCtrl>().ResetData();
				Facade.GetCtrl<BattleMonsterGridCtrl>().ResetData();
				Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().ResetData();
				Facade.GetCtrl<BattleLiveHeroDataCtrl>().ResetData();
				Facade.GetCtrl<BattleAtkRangeCtrl>().ResetData();
				Facade.GetCtrl<BattleRogueCtrl>().ResetData();
				Facade.GetCtrl<BattleAttrChangeCtrl>().ResetData();
				Facade.GetCtrl<BattleHeroEchoAttributeCtrl>().ResetData();
				Facade.GetCtrl<BattleReportCtrl>().ResetData();
				Facade.GetCtrl<BattleGuildChallengeCtrl>().ResetData();
				Facade.GetCtrl<BattleChristmasChallengeCtrl>().ResetData();
				Facade.GetProxy<BattleLevelProxy>().ResetData();
				Facade.GetCtrl<BattleTowerCtrl>().ResetData();
				Facade.GetCtrl<BattleTemplateCtrl>().ResetData();

				GeometryFindEntity.ResetData();

				AIManager.Instance.ResetData();
				Facade.GetCtrl<BattlePvpCtrl>().RemoveWaitEnterUnits(true);
				UnitDieAction.Remove();
				TposeManager.Instance.ResetData();
				MonsterEntityTopContainer.ResetData();
				LogicUtils.ResetData();
				// 重置
				Facade.GetProxy<BattleEntityProxy>().ResetUniqueId();
				EventBase.ResetUniqueId();
				EffectBase.ResetUniqueId();
				BuffBase.ResetUniqueId();
				Passive.ResetUniqueId();
				MapEffect.Instance.ClearEffect();

				BattleDefine.timeScale = 1.0f;
				BattleDefine.vertexAnimationSpeed = 1.0f;
				BattleDefine.isSlowTime = false;
				BattleDefine.isGuidePause = false;
				BattleDefine.framePause = false;
				Facade.GetCtrl<BattleCtrl>().ResetTimeScale();
				BattleDefine.isSimulateBattle = false;
				// Captured before the flag is cleared because the UI visibility and background
				// music choices below depend on whether this was a hero skill preview.
				var oldHeroSkillPreview = BattleDefine.isHeroSkillPreview;
				BattleDefine.isHeroSkillPreview = false;
				BattleDefine.isWatchBattle = false;
				BattleDefine.isPauseGenUnit = false;
				BattleDefine.isUseDebugAction = false;
				BattleDefine.isCheat = false;
				BattleDefine.isSuspectCheat = false;
				BattleDefine.isHideFlyText = false;
				BattleDefine.isHideHitEffect = false;
				BattleDefine.openGridNotLimit = false;
				if (BattleDefine.miniMapCamera != null)
				{
					BattleDefine.miniMapCamera.gameObject.SetActive(false);
				}
				if (BattleDefine.mainPanel != null && !BaseUtils.IsNull(BattleDefine.mainPanel.transform))
				{
					CustomUnityUtils.SetLocalScale(BattleDefine.mainPanel.transform, 1.0f, 1.0f, 1.0f);
				}
				overError = false;
				LightmapManager.Instance.OpenRelease(true);
				EffectManager.Instance.ResetData();
				battleProxy.resultData = null;
				battleProxy.strResultData = null;
				battleProxy.overAniming = false;
				PrintUtils.LogFormat("oldHeroSkillPreview:{0}", oldHeroSkillPreview);
				Facade.GetCtrl<MainUICtrl>().ChangeFPSActive(true);
				Facade.GetCtrl<MainUICtrl>().ShowTopMask(false);
				// For a restart the top, bottom and info parts of the main UI are shown again,
				// except after a hero skill preview, where they stay hidden.
				if (anewBattle)
				{
					bool bHidden = oldHeroSkillPreview;
					Facade.GetCtrl<MainUICtrl>().ShowInfoVisiable(!bHidden);
					Facade.GetCtrl<MainUICtrl>().TopShow(!bHidden);
					Facade.GetCtrl<MainUICtrl>().BottomShow(!bHidden);
				}
				// A preview stops the background music; any other battle switches to the fixed
				// music id passed to PlayBGM.
				if (oldHeroSkillPreview)
				{
					// HeroSkillPreviewWindow主动调用停止背景音乐
					CSSoundManager.Instance.StopBGM();
				}
				else
				{
					CSSoundManager.Instance.PlayBGM(510);
				}
				battleEntityProxy.ClearAllEntity();
				Facade.GetCtrl<BattleEffectCtrl>().ResetData();
				AnimationManager.RemoveAllVerticesAnimation();
				FastEffectPool.Instance.ClearAll();
				FastEmptyPool.Instance.ClearAll();
				FastFlyItemPool.Instance.ClearAll();
				FastTposeAnimPool.Instance.ClearAll();
				FastTposeClonePool.Instance.ClearAll();
				FastTposeModelPool.Instance.ClearAll();
				FastVertModelPool.Instance.ClearAll();
				FastTposeTexPool.Instance.ClearAll();
				FastTposeMeshPool.Instance.ClearAll();
				FlyingItemBuilder.ClearFlyingItemAnimPools();
				FlyTextUtils.ClearFlyTextMgr();
				MapEffect.Instance.ShowBoxClean();
				if (!BaseUtils.IsNull(BattleDefine.pvpEndDialogNode1))
				{
					CustomUnityUtils.SetLocalScale(BattleDefine.pvpEndDialogNode1, 0.0f, 0.0f, 1.0f);
				}
				if (!BaseUtils.IsNull(BattleDefine.pvpEndDialogNode2))
				{
					CustomUnityUtils.SetLocalScale(BattleDefine.pvpEndDialogNode2, 0.0f, 0.0f, 1.0f);
				}
				if (!BaseUtils.IsNull(BattleDefine.flyTextParent))
				{
					// Walks the children from last to first through GetChild(i - 1); with 3
					// children it touches indices 2, 1 and 0.
					for (int i = BattleDefine.flyTextParent.childCount; i >= 1; i--)
					{
						ToLuaShortcut.SetSmartActive(BattleDefine.flyTextParent.GetChild(i - 1), false);
					}
				}
				if (!BaseUtils.IsNull(BattleDefine.flyTextTopParent))
				{
					for (int i = BattleDefine.flyTextTopParent.childCount; i >= 1; i--)
					{
						ToLuaShortcut.SetSmartActive(BattleDefine.flyTextTopParent.GetChild(i - 1), false);
					}
				}
				if (!BaseUtils.IsNull(BattleDefine.effectNode1))
				{
					for (int i = BattleDefine.effectNode1.childCount; i >= 1; i--)
					{
						GameObject.Destroy(BattleDefine.effectNode1.GetChild(i - 1).gameObject);
					}
				}
				if (!BaseUtils.IsNull(BattleDefine.effectNode2))
				{
					for (int i = BattleDefine.effectNode2.childCount; i >= 1; i--)
					{
						GameObject.Destroy(BattleDefine.effectNode2.GetChild(i - 1).gameObject);
					}
				}
				// Destroys any end-of-battle tween still running so its callbacks cannot act on
				// entities that have already been cleared.
				if (pvpOverAnim != null)
				{
					pvpOverAnim.Destroy();
					pvpOverAnim = null;
				}
				isPlayingAnim = false;
				if (BattleDefine.LifeNodeCg != null)
				{
					BattleDefine.LifeNodeCg.alpha = 0;
				}
				if (BattleDefine.LifeNodeTransform != null)
				{
					ToLuaShortcut.SetSmartActive(BattleDefine.LifeNodeTransform, false);
				}

				// 取消延迟刷新
				CSModuleManager.Instance.SetDelayUpdateModel(false);
				// Only a full exit removes the local frame file and runs the chat hook; a restart
				// keeps both.
				if (!anewBattle)
				{
					BattleFrameOpUtils.DeleteLocalFrameFile();
				}
				if (!anewBattle)
				{
					Facade.GetProxy<ChatProxy>().BattleOverChatFun();
				}

				// 释放所有资源
				if (KvData.WebIos)
				{
					// When KvData.WebIos is set, all loaded assets are unloaded as well.
					AssetUnloadManager.Instance.DoUnloadAll(true);
				}
			}
			catch (System.Exception ex)
			{
				// Logs both the message and the full exception; the remaining reset steps are not
				// retried.
				PrintUtils.LogErrorFormat("OverBattle时出现异常[message:{0}]", ex.Message);
				Debug.LogException(ex);
			}
		}

		/**
		 * 判断战斗是否结束
		 * isSurrender 主动结束战斗
		 * isException 战斗异常结束战斗
		 * isForce     强制结束战斗，不等待结果
		 * return
		 * BattleResult.exception
		 **/
		public BattleOverResultParam IsOver(int lastTime, bool isSurrender = false, bool isException = false, bool isForce = false)
		{
			// Starts as not over with result none. This value is returned unchanged for a
			// surrender after the battle has ended, for a hero skill preview unless all three
			// flags are set, and whenever the result check says the battle continues.
			BattleOverResultParam battleOverResultParam = new BattleOverResultParam();
			battleOverResultParam.isOver = false;
			battleOverResultParam.result = BattleDefine.BattleResult.none;
			// A surrender request that arrives after the battle is already marked over does
			// nothing here; ForceOverBattle still goes on to tear the battle down.
			if (isSurrender && battleProxy.isBattleOver)
			{
				return battleOverResultParam;
			}
			// During a hero skill preview only the call with surrender, exception and force all
			// true (as ForceOverBattle makes) goes on; any other call returns not over.
			if (BattleDefine.isHeroSkillPreview)
			{
				if (isSurrender && isException && isForce)
				{

				}
				else
				{
					return battleOverResultParam;
				}
			}
			// PVP, cooperate and single battles all use the same result check; an unknown battle
			// type is logged and keeps isOver false, so the method returns just below.
			if (!isException)
			{
				if (battleProxy.IsPvp())
				{
					battleOverResultParam = battleResultCtrl.CheckBattleResult();
				}else if (battleProxy.IsCooperate())
				{
					battleOverResultParam = battleResultCtrl.CheckBattleResult();
				}
				else if (battleProxy.IsSingle())
				{
					battleOverResultParam = battleResultCtrl.CheckBattleResult();
				}
				else
				{
					PrintUtils.LogError("未实现的战斗类型：" + battleProxy.battleType.ToString());
				}
			}
			else
			{
				battleOverResultParam.isOver = true;
				battleOverResultParam.result = BattleDefine.BattleResult.exception;
			}

			if (!battleOverResultParam.isOver)
			{
				return battleOverResultParam;
			}

			// A template battle is handed to BattleTemplateCtrl and returns as over without
			// marking the proxy, animating or sending anything.
			if (battleTemplateCtrl.isUseTemplateBattle)
			{
				battleTemplateCtrl.OverTemplateBattle();
				return battleOverResultParam;
			}
			battleProxy.isBattleOver = true;
			battleProxy.battleResult = battleOverResultParam.result;
			// 清除震动动画，实际上震动灭有影响什么
			NotifyEvent("ClearShakeAnim");
			// 隐藏3倍速度提示
			NotifyEvent("HideMonsterSpeedupNode");
			if (DebugUtils.IS_DEBUG)
			{
				PrintUtils.LogColorFormat("BattleOverCtrl:IsOver(battleType={0}, isOver={1}, result={2}, isException={3}, isForce={4}, isSurrender={5})", battleProxy.battleType, battleOverResultParam.isOver, battleOverResultParam.result, isException, isForce, isSurrender);
				PrintUtils.LogColorFormat("selfLife={0}, enemyLife={1}", battlePvpProxy.GetSelfLife(), battlePvpProxy.GetEnemyLife());
			}
			battleEntityProxy.HideSkillAndBuff();

			// 运行垃圾回收
			RestartGc();

			// 异常跳过播放战斗结果动画
			if (!isException)
			{
				// Exceptions skip the animation. PVP plays the strategy animation and a
				// non-cooperate single battle plays the single-role animation, while cooperate
				// battles play none.
				if (battleProxy.IsPvp())
				{
					ShowPvpOverStrategyAnim(battleOverResultParam.result);
				}
				else if (!battleProxy.IsCooperate() && battleProxy.IsSingle())
				{
					ShowSingleOverAnim(battleOverResultParam.result);
				}
			}
			UnitDieAction.Stop();
			// 关闭提示框
			NoticeManager.Instance.CloseConfrimTips();
			NotifyEvent("ChangeLoadingViewActive", false);
			battleCtrl.ResetTimeScale();
			battleProxy.isBeginBattle = false;
			NotifyEvent("ClearFlyingText");
			// While overAniming is true, ReturnResultData returns without opening a window;
			// DelayOver clears it once the animation or timer is done.
			battleProxy.overAniming = true;
			// Each entity still registered under its id receives OnBattleOver.
			foreach (var tempValue in battleEntityProxy.entityList.Items())
			{
				BattleBaseEntity battleBaseEntity = tempValue.Value;
				if (battleEntityProxy.ExistEntity(battleBaseEntity.entityData.id))
				{
					battleBaseEntity.OnBattleOver();
				}
			}
			// Only a non-surrender end reports to the server: the operation hash is cleared and
			// the last frame time is stored before BattlePvpProxy sends the message. Surrenders,
			// including both ForceOverBattle overloads, send nothing from here.
			if (!isSurrender)
			{
				//发送服务端战斗结束消息
				battleProxy.opMd5 = "";
				battleProxy.battleLastTime = lastTime;
				SendOver();
			}

			// 写入测试时需要的数据
			MemoryCollector.Instance.WriteFile();
			// 如果存在检测结果数据的计时器
			StopCheckFinishTimer();
			// 正常战斗结束
			if (!isException && !isForce)
			{
				// A normal non-PVP end polls with OnCheckFinish through a timer created as
				// AddTimer(2, 2f, ...) in every branch. PVP win and loss start their timer from
				// the end of the strategy tween instead. Exception or force calls DelayOver at
				// once; with isForce true and no result data that call does nothing further.
				if (!battleProxy.IsPvp())
				{
					if (battleProxy.IsPve())
					{
						checkFinishTimer = TimerManager.Instance.AddTimer(2, 2f, OnCheckFinish);
					}
					else if (battleProxy.IsSingleMode())
					{
						checkFinishTimer = TimerManager.Instance.AddTimer(2, 2f, OnCheckFinish);
					}
					else
					{
						checkFinishTimer = TimerManager.Instance.AddTimer(2, 2f, OnCheckFinish);
					}
				}
			}
			else
			{
				// 直接回到原始状态
				DelayOver(isForce);
			}
			NotifyEvent("OverBattle");
			if (!battleProxy.IsPvp())
			{
				MapClick.Instance.BattleOver();
			}
			CSSoundManager.Instance.ClearAllSound();
			Facade.GetCtrl<MainUICtrl>().SetDoTweenVisible(true);
			// Returned as over; the only over case that returns earlier is the template battle.
			battleOverResultParam.isOver = true;
            return battleOverResultParam;
		}

		/// <summary>
		/// 重置镜头参数
		/// </summary>
		public void ResetUICamera()
		{
			// Reapplies the frame settings and turns HDR off on the entity camera when it exists.
			Facade.GetCtrl<SettingCtrl>().UpdateFrame();
			if (BattleDefine.entityCamera != null)
			{
				BattleDefine.entityCamera.allowHDR = false;
			}
		}

		/// <summary>
		/// With all three flags, IsOver takes the exception path: no animation, no server message,
		/// and DelayOver(true). If result data is present, that can already open the forced path
		/// and run OverBattle(true). The OverBattle call here then returns at once because isBattle
		/// was cleared.
		/// </summary>
		public void ForceOverBattle()
		{
			IsOver(Facade.GetCtrl<BattleLockStepCtrl>().GetNextFrameTime(), true, true, true);
			// 重置UI的相机参数
			ResetUICamera();
			OverBattle(true);
		}

		/// <summary>
		/// 强制退出战斗
		/// </summary>
		/// <param name="reson">退出原因</param>
		public void ForceOverBattle(BattleDefine.ErrorReson reson)
		{
			// A timeout reason tears down as a restart (anewBattle true); any other reason does a
			// full exit that deletes the local frame file and runs the chat hook. Both bypass the
			// isBattle guard.
			IsOver(Facade.GetCtrl<BattleLockStepCtrl>().GetNextFrameTime(), true, true, true);
			// 重置UI的相机参数
			ResetUICamera();
			if (reson == BattleDefine.ErrorReson.Timeout)
			{
				OverBattleInner(true);
			}
			else
			{
				OverBattleInner();
			}
		}

		/// <summary>
		/// Only a loss animates: both role entities play "dead"; a win leaves them as they are.
		/// </summary>
		private void ShowPveOverAnim(BattleDefine.BattleResult result)
		{
			bool isWin = result == BattleDefine.BattleResult.win;
			int selfIndex = battlePvpProxy.groupIndex;
			int oppositeIndex = battlePvpProxy.pkGroupIndex;
			BattleRoleStrategyEntity selfEntity = battleChessProxy.GetRoleStrategyEntity(selfIndex);
			BattleRoleStrategyEntity oppositeEntity = battleChessProxy.GetRoleStrategyEntity(oppositeIndex);
			if (!isWin)
			{
				selfEntity.PlayAnim("dead", 0.0f, false);
				oppositeEntity.PlayAnim("dead", 0.0f, false);
			}
		}
		/// <summary>
		/// A win plays "trick"; every other result, including draw and exception, plays "dead".
		/// </summary>
		private void ShowSingleOverAnim(BattleDefine.BattleResult result)
		{
			bool isWin = result == BattleDefine.BattleResult.win;
			int selfIndex = battlePvpProxy.groupIndex;
			BattleRoleStrategyEntity selfEntity = battleChessProxy.GetRoleStrategyEntity(selfIndex);
			if (isWin)
			{
				selfEntity.PlayAnim("trick", 0.0f, false);
			}
			else
			{
				selfEntity.PlayAnim("dead", 0.0f, false);
			}
		}
		/// <summary>
		/// Any running end tween is destroyed first so pvpOverAnim holds one handle. A draw wraps
		/// both deaths in a sequence, while a win or loss hides the main panel and plays a single
		/// callback killing the losing side.
		/// </summary>
		private void ShowPvpOverAnim(BattleDefine.BattleResult result)
		{
			bool isWin = result == BattleDefine.BattleResult.win;
			bool isDraw = result == BattleDefine.BattleResult.draw;
			int selfIndex = battlePvpProxy.groupIndex;
			int oppositeIndex = battlePvpProxy.pkGroupIndex;
			BattleRoleStrategyEntity selfEntity = battleChessProxy.GetRoleStrategyEntity(selfIndex);
			BattleRoleStrategyEntity oppositeEntity = battleChessProxy.GetRoleStrategyEntity(oppositeIndex);
			// 如果已经在执行这个动画
			if (pvpOverAnim != null)
			{
				pvpOverAnim.Destroy();
				pvpOverAnim = null;
			}
			CSLeanBase callback = null;
			if (isDraw)
			{
				callback = new CSCallBackTween(delegate
				{
					selfEntity.PlayAnim("dead", 0.0f, false);
					oppositeEntity.PlayAnim("dead", 0.0f, false);
				});
				pvpOverAnim = new CSSequenceTween(callback);
				pvpOverAnim.Play();
			}
			else
			{
				float slectTop = CameraUtils.GetScreenOrthographicSize();
				if (isWin)
				{
					if (BattleDefine.mainPanel != null)
					{
						BattleDefine.mainPanel.Hide();
					}
					callback = new CSCallBackTween(delegate
					{
						oppositeEntity.PlayAnim("dead", 0.0f, false);
					});
					pvpOverAnim = callback;
					pvpOverAnim.Play();
				}
				else
				{
					if (BattleDefine.mainPanel != null)
					{
						BattleDefine.mainPanel.Hide();
					}
					callback = new CSCallBackTween(delegate
					{
						selfEntity.PlayAnim("dead", 0.0f, false);
					});
					pvpOverAnim = callback;
					pvpOverAnim.Play();
				}
			}
		}
		/// <summary>
		/// Tweens a value from 0 to 1 over 1.5 s with ease-in-out. Each step shrinks the
		/// orthographic size by 2 * value and moves the camera z from 31.5 by 4 * value, forward on
		/// a win and back on a loss. At value 0.5 z is 33.5 or 29.5, and at the end the size is the
		/// start size minus 2. A draw only stops the previous tween.
		/// </summary>
		private void ShowPvpOverCameraAnim(BattleDefine.BattleResult result)
		{
			bool isWin = result == BattleDefine.BattleResult.win;
			bool isDraw = result == BattleDefine.BattleResult.draw;
			int selfIndex = battlePvpProxy.groupIndex;
			int oppositeIndex = battlePvpProxy.pkGroupIndex;
			BattleRoleStrategyEntity selfEntity = battleChessProxy.GetRoleStrategyEntity(selfIndex);
			BattleRoleStrategyEntity oppositeEntity = battleChessProxy.GetRoleStrategyEntity(oppositeIndex);
			// 如果已经在执行这个动画
			if (pvpOverAnim != null)
			{
				pvpOverAnim.Destroy();
				pvpOverAnim = null;
			}
			if (!isDraw)
			{
				float slectTop = CameraUtils.GetScreenOrthographicSize();
				int endZ = 4;
				float duration = 1.5f;

				if (isWin)
				{
					if (BattleDefine.mainPanel != null)
					{
						BattleDefine.mainPanel.Hide();
					}
					System.Action<float> action = delegate(float value)
					{
						CameraUtils.SetAllOrthographicSize(slectTop - 2 * value);
						CustomUnityUtils.SetLocalPosition(BattleDefine.entityCamera.transform, 0.0f, 23.5f, 31.5f + endZ * value);
					};
					CSToFloatValueTween tween = new CSToFloatValueTween(0, 1, duration, action);
					tween.SetEase(LeanTweenType.easeInOutQuad);
					tween.SetTimeScale(false);
					tween.Play();
					pvpOverAnim = tween;
				}
				else
				{
					if (BattleDefine.mainPanel != null)
					{
						BattleDefine.mainPanel.Hide();
					}
					System.Action<float> action = delegate(float value)
					{
						CameraUtils.SetAllOrthographicSize(slectTop - 2 * value);
						CustomUnityUtils.SetLocalPosition(BattleDefine.entityCamera.transform, 0.0f, 23.5f, 31.5f - endZ * value);
					};
					CSToFloatValueTween tween = new CSToFloatValueTween(0, 1, duration, action);
					tween.SetEase(LeanTweenType.easeInOutQuad);
					tween.SetTimeScale(false);
					tween.Play();
					pvpOverAnim = tween;
				}
			}
		}
		private void ShowPvpOverStrategyAnim(BattleDefine.BattleResult result)
		{
			bool isWin = result == BattleDefine.BattleResult.win;
			bool isDraw = result == BattleDefine.BattleResult.draw;
			int selfIndex = battlePvpProxy.groupIndex;
			int oppositeIndex = battlePvpProxy.pkGroupIndex;
			BattleRoleStrategyEntity selfEntity = battleChessProxy.GetRoleStrategyEntity(selfIndex);
			BattleRoleStrategyEntity oppositeEntity = battleChessProxy.GetRoleStrategyEntity(oppositeIndex);
			// A draw plays "dead" on both role entities, skipping any that are null, and starts no
			// tween here.
			if (isDraw)
			{
                if (selfEntity != null)
                {
					selfEntity.PlayAnim("dead", 0.0f, false);
                }
                if (oppositeEntity != null)
                {
					oppositeEntity.PlayAnim("dead", 0.0f, false);
                }
			}
			else if (isWin)
			{
				// 对方角色播放死亡动作
                if (oppositeEntity != null)
                {
                    // The defeated role starts its death clip at speed 0.01, nearly frozen, and
                    // the tween below ramps the speed back up to 1.
                    oppositeEntity.PlayAnim("dead", 0.0f, false);
                    oppositeEntity.SetAnimSpeed(0.01f);

                }
                // 向上移动摄像机
                float top = CameraUtils.GetPvpMapTop();
				// Camera travel time is 0.07 s per unit of z distance with a floor of 0.4 s. A
				// distance of 10 gives 0.7 s, and a distance of 4 gives 0.28, which is raised to
				// 0.4.
				float duration = Math.Abs(ctx.MainCamera.transform.localPosition.z - top) * 0.07f;
				if (duration < 0.4)
				{
					duration = 0.4f;
				}
				UnityAction cancelOperateAndDragCamerAnim = delegate {
					MapClick.Instance.CancelOperate();
					MapClick.Instance.RemoveDragCameraAnim();
				};
				UnityAction startCheckFinishTimer = delegate {
					checkFinishTimer = TimerManager.Instance.AddTimer(4, 0.8f, OnCheckFinish);
				};
				System.Action<float> action = delegate (float val) {
					if (oppositeEntity != null)
					{
						oppositeEntity.SetAnimSpeed(val);
					}
				};
				// The dialog node is activated at zero scale so the tween can grow it to full
				// size.
				BattleDefine.pvpEndDialogNode2.gameObject.SetActive(true);
				CustomUnityUtils.SetLocalScale(BattleDefine.pvpEndDialogNode2, 0.0f, 0.0f, 1.0f);
				// 先延时，等待移动镜头结束
				(pvpOverAnim = new CSSequenceTween(new CSDelayTween(duration + 0.2f),
				// 开始动画
				new CSCallBackTween(cancelOperateAndDragCamerAnim),
				// 动画结束时计时
				new CSParallelTween(
					new CSToFloatValueTween(0, 1, 1.5f, action),
					new CSSequenceTween(
						new CSScaleTween(BattleDefine.pvpEndDialogNode2, 1.0f, 0.2f),
						new CSDelayTween(2.5f),
						new CSScaleTween(BattleDefine.pvpEndDialogNode2, 0f, 0.1f),
						new CSActiveTween(BattleDefine.pvpEndDialogNode2.gameObject, false)
					)
				), new CSCallBackTween(startCheckFinishTimer))).Play();
				// The camera move starts alongside the tween, whose first step waits duration +
				// 0.2 s so that input is cancelled only after the move has finished. The tween's
				// final callback starts the check-finish timer, which is why PVP does not start
				// one in IsOver.
				MapClick.Instance.MoveCamera(top, LuaDirection.Bottom, duration, LeanTweenType.easeOutQuad, false);
			}
			else
			{
				// Loss mirrors the win branch with the own role, the first dialog node and a move
				// toward the entity camera's z.
				if (selfEntity != null)
				{
					selfEntity.PlayAnim("dead", 0.0f, false);
					selfEntity.SetAnimSpeed(0.01f);
					
				}

				// 向下移动摄像机
				float bottom = CameraUtils.GetEntityCameraZ();
				// Same timing rule as the win branch: 0.07 s per unit of distance, at least 0.4 s.
				float duration = Math.Abs(ctx.MainCamera.transform.localPosition.z - bottom) * 0.07f;
				if (duration < 0.4f)
				{
					duration = 0.4f;
				}
				UnityAction cancelOperateAndDragCamerAnim = delegate {
					MapClick.Instance.CancelOperate();
					MapClick.Instance.RemoveDragCameraAnim();
				};
				UnityAction startCheckFinishTimer = delegate {
					checkFinishTimer = TimerManager.Instance.AddTimer(4, 0.8f, OnCheckFinish);
				};
				System.Action<float> action = delegate (float val) {
					if (selfEntity != null)
					{
						selfEntity.SetAnimSpeed(val);
					}
				};
				BattleDefine.pvpEndDialogNode1.gameObject.SetActive(true);
				CustomUnityUtils.SetLocalScale(BattleDefine.pvpEndDialogNode1, 0.0f, 0.0f, 1.0f);
				// 先延时，等待移动镜头结束
				(pvpOverAnim = new CSSequenceTween(new CSDelayTween(duration + 0.2f),
				// 开始动画
				new CSCallBackTween(cancelOperateAndDragCamerAnim),
				// 动画结束时计时
				new CSParallelTween(
					new CSToFloatValueTween(0, 1, 1.5f, action),
					new CSSequenceTween(
						new CSScaleTween(BattleDefine.pvpEndDialogNode1, 1.0f, 0.2f),
						new CSDelayTween(2.5f),
						new CSScaleTween(BattleDefine.pvpEndDialogNode1, 0f, 0.1f),
						new CSActiveTween(BattleDefine.pvpEndDialogNode1.gameObject, false)
					)
				), new CSCallBackTween(startCheckFinishTimer))).Play();
				MapClick.Instance.MoveCamera(bottom, LuaDirection.Top, duration, LeanTweenType.easeOutQuad, false);

            }
		}

		// 重新开启逻辑帧GC
		private void RestartGc()
		{
		}

		/// <summary>
		/// 检查其回合是否已经完成，用于一些无法中断播放中的动画需要手动增加一个判断战斗当前是否可以结束的方法
		/// </summary>
		/// <param name="obj"></param>
		private void OnCheckFinish(object obj)
		{
			// Result data that has already arrived ends the wait at once. Without data, the tick
			// on which the timer's count reads 0 also calls DelayOver, which then shows the retry
			// dialog through OverTimeout.
			if (battleProxy.resultData != null)
			{
				DelayOver(false);
				return;
			}
			if (checkFinishTimer != null && checkFinishTimer.count == 0 && battleProxy.resultData == null)
			{
				DelayOver(false);
			}
		}
		/// <summary>
		/// 延时结束战斗
		/// </summary>
		private void DelayOver(bool isForce)
		{
			// Clearing overAniming here is what allows ReturnResultData to get past its animation
			// check.
			StopCheckFinishTimer();
			battleProxy.overAniming = false;
			if (battleProxy.resultData != null)
			{
				ReturnResultData(isForce);
			}
			else
			{
				// A forced end without result data stops here with no retry dialog.
				if (isForce == false) {
					OverTimeout();
				}
			}
		}
		/// <summary>
		/// 返回战斗数据
		/// </summary>
		private void ReturnResultData(bool isForce)
		{
			try
			{
				// Before anything else it closes confirm panels, drops the reconnect registration
				// made by OnConfirmSubmit and stops the retry timer.
				NotifyEvent("CancelConfirmPanel");
				//取消重连圈圈
				battlePvpProxy.UnRegisterOverReconnect();

				StopOverTimeout();
				if (DebugUtils.IS_DEBUG)
				{
					PrintUtils.LogColorFormat("isShowResult={0}, overAniming.{1}", isShowResult, battleProxy.overAniming);
				}
				// isShowResult is set once a result window has been created, so later calls from
				// the timer or retry path do not open a second one.
				if (isShowResult) {
					return;
				}
				if (battleProxy.overAniming)
				{
					// 动画播放完后会自动再次调用该方法
					return;
				}
				try
				{
					// Hiding the panel has its own try so a failure there still lets the result
					// window open.
					if (BattleDefine.mainPanel != null)
					{
						BattleDefine.mainPanel.Hide();
					}
				}
				catch (Exception ex)
				{
					PrintUtils.LogErrorFormat("BattleOverCtrl Hide All Window Exception:" + ex.Message);
					Debug.LogException(ex);
				}
				OpenBattleResultWindow(battleProxy.strResultData, isForce);
			}
			catch (System.Exception ex2)
			{
				// Errors are logged and swallowed, leaving the battle in its current state.
				PrintUtils.LogErrorFormat("BattleOverCtrl ReturnResultData Exception[{0}]", ex2.Message);
				Debug.LogException(ex2);
				return;
			}
		}

		/// <summary>
		/// 打开结果界面
		/// </summary>
		/// <param name="jsonData">来源lua层的战斗信息</param>
		/// <param name="isForce">是否强制退出</param>
		/// <returns></returns>
		private void OpenBattleResultWindow(string jsonData, bool isForce)
		{
			PrintUtils.LogColor("OpenBattleResultWindow");
			if (DebugUtils.IS_DEBUG)
			{
				PrintUtils.LogTable("BattleOverCtrl:OpenBattleResultWindow args", jsonData);
				PrintUtils.LogColorFormat("BattleOverCtrl.OpenBattleResultWindow(isForce={0})", isForce);
			}
			// The per-player result key is reset to 0 first; only a single mission overwrites it
			// with the numeric battle result.
			string prefsKeyBattleResult = BaseUtils.GetSelfId() + "_battleResult";
			WxGameHelper.SetPrefsInt(prefsKeyBattleResult, 0);

			StopOverTimeout();
			NoticeManager.Instance.SetHideConfirmTips(true);
			NoticeManager.Instance.CloseConfrimTips();

			if (Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding())
			{
				Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattleEnterResultWindow");
			}
			if (!isForce)
			{
				// 设置具体参数
				battleResultData = new BattleResultDataParam();
				battleResultData.levelId = battleProxy.levelId;
				battleResultData.battleType = battleProxy.battleType;
				battleResultData.battleResult = battleProxy.battleResult;
				battleResultData.round = battlePvpProxy.round;
				battleResultData.groupIndex = battlePvpProxy.groupIndex;
				battleResultData.pkGroupIndex = battlePvpProxy.pkGroupIndex;
				battleResultData.heroAllDmgs = battleResultProxy.heroAllDmgs;
				battleResultData.life = battlePvpProxy.GetSelfLife();
				battleResultData.maxLife = battlePvpProxy.GetSelfMaxLife();
				battleResultData.dicRogueNum = Facade.GetCtrl<BattleRogueCtrl>().dicHeroRogueNum;
				battleResultData.battleEggItemId = battleProxy.battleEggItemId;
				battleResultData.battleEggDifficult = battleProxy.battleEggDifficult;
				// 保存phone端本地数据
				if (battleProxy.IsSingleMission())
				{
					WxGameHelper.SetPrefsInt(prefsKeyBattleResult, (int)battleProxy.battleResult);
					CreateBattleResultWindow("BattleMissionResultWindow", jsonData);
				}
				else if (battleProxy.IsArenaPvp() && battleProxy.resultData != null && battleProxy.resultData.level_result.battle_type != 3)
				{
					CreateBattleResultWindow("BattlePvpResultWindow", jsonData);
				}
				else if (battleProxy.IsCooperate())
				{
					if (battleProxy.IsEasterEggCooperate())
					{
						CreateBattleResultWindow("BattleEasterEggResultWindow", jsonData);
					}
					else
					{
						if (this.UseNewCoopResultWindow())
						{
							CreateBattleResultWindow("BattleCoopWinResultWindow", jsonData);
						}
						else
						{
							CreateBattleResultWindow("BattleCoopResultWindow", jsonData);
						}
					}
				}
				else if (battleProxy.IsSingleGoldDungeon())
				{
					CreateBattleResultWindow("BattleMineResultWindow", jsonData);
				}
				else if (battleProxy.IsSingleGuildChallenge())
				{

					CreateBattleResultWindow("BattleGuildResultWindow", jsonData);

				}
				else if (battleProxy.IsSingleWeekChallenge())
				{
					CreateBattleResultWindow("BattleFrontlineResultWindow", jsonData);
				}
				else if (battleProxy.IsSingleTower())
				{
					CreateBattleResultWindow("BattleTowerResultWindowV2", jsonData);
				}
				else if (battleProxy.IsGuildPvp())
				{
					CreateBattleResultWindow("BattleGuildWarResultWindow", jsonData);
				}
				else if (battleProxy.IsMinePvp())
				{
					CreateBattleResultWindow("BattleMineSeekResultWindow", jsonData);
				}
				else if (battleProxy.IsCrossPvp())
				{
					CreateBattleResultWindow("BattleCrossPvpResultWindow", jsonData);
				}
				else if(battleProxy.IsSingleChristmasChallenge())
				{
					CreateBattleResultWindow("BattleChristmasResultWindow", jsonData);
				}
				else
				{
					// 特殊类型直接通过处理
					ResetUICamera();
					// The result data is captured before OverBattle(true), because the teardown
					// sets battleProxy.resultData to null.
					var bd = battleProxy.resultData;
					OverBattle(true);
					// With a null window name the close path fires the battle_over event for the
					// snapshot just built and then re-shows the current window.
					CloseBattleResultWindow(null, null);
					// For battle_type 3 a floating tip names the second fighter, and the text
					// depends on whether the result equals 1. No window is opened, so isShowResult
					// stays false.
					if (bd != null && bd.level_result.battle_type == 3)
					{
						if (bd.result == 1)
						{
							NoticeManager.Instance.FloatTipsByString(string.Format(T.TI18N("切磋战胜了<color=#86E067>{0}</color>"), bd.fighter_info[1].name));
						}
						else
						{
							NoticeManager.Instance.FloatTipsByString(string.Format(T.TI18N("完成了和<color=#86E067>{0}</color>的切磋"), bd.fighter_info[1].name));
						}
						bd = null;
					}
					return;
				}
				// Marks the result as shown so ReturnResultData will not open another window.
				isShowResult = true;
			}
			else
			{
				// A forced end opens no window: it restores the camera, tears down as a restart
				// and lets WindowManager check for an empty window.
				ResetUICamera();
				OverBattle(true);
				// 强制关闭窗口会出现空窗口
				WindowManager.Instance.CheckEmptyWindow();
			}
		}

		/// <summary>
		/// 关闭结果界面
		/// </summary>
		public void CloseBattleResultWindow(Dictionary<string, object> param, string windowName)
		{
			// Fires the Lua event first, which also clears battleResultData, so it fires once per
			// snapshot.
			FireBattleOverEvent();
			try
			{
				if (windowName == "BattleMissionResultWindow")
				{
					Facade.GetCtrl<MissionCtrl>().OnMissionChallengeActive(true);
				}

				MainUICtrl mainUICtrl = Facade.GetCtrl<MainUICtrl>();
				// Whether the main UI exists is read before windows change; if it does not, the
				// player is sent into the main UI directly instead of the skill preview.
				bool isMainUICreated = mainUICtrl != null && mainUICtrl.IsMainUICreated();
				if (WindowManager.Instance != null)
				{
					if (!string.IsNullOrEmpty(windowName))
					{
						// 关闭指定窗口并不显示
						WindowManager.Instance.CloseWindow(windowName);
					}
					else
					{
						// 当前显示的界面
						string curWindow = WindowManager.Instance.GetCurWindow();
						// 目前的关闭不会立即回收
						WindowManager.Instance.tempShowWindow(curWindow);
					}
				}
				if (isMainUICreated)
				{
					Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().ShowBattleSkillPreview();
				}
				else
				{
					// 主界面之前还没开启
					MainUICtrl mainUICtrl2 = Facade.GetCtrl<MainUICtrl>();
					if (mainUICtrl2 != null && !mainUICtrl2.IsMainUICreated())
					{
						Facade.GetCtrl<PlayerBattleGuideCtrl>().EnterMainUIDirect(true);
					}
				}
			}
			catch (Exception ex)
			{
				int levelId = battleResultData != null ? battleResultData.levelId : 0;
				object battleType = battleResultData != null ? (object)battleResultData.battleType : null;
				PrintUtils.LogErrorFormat("CloseBattleResultWindow发生异常[windowName:{0}][levelId:{1}][battleType:{2}][message:{3}]", windowName, levelId, battleType, ex.Message);
				Debug.LogException(ex);
			}
		}

		private void FireBattleOverEvent()
		{
			// Calls EventMgr.Fire with EventMgr.Instance as the first argument, then
			// "battle_over", the level id, battle type, result and a table with isJump set to
			// true. Without a Lua state the snapshot is just dropped.
			if (battleResultData != null && ctx != null && ctx.LuaState != null)
			{
				try
				{
					LuaTable tbLuaEventMgr = (LuaTable)ctx.LuaState["EventMgr"];
					if (tbLuaEventMgr != null)
					{
						LuaTable tbLuaEventInstance = (LuaTable)tbLuaEventMgr["Instance"];
						LuaFunction luaFunc = (LuaFunction)tbLuaEventMgr["Fire"];
						if (tbLuaEventInstance != null && luaFunc != null)
						{
							LuaTable laArgs = ctx.LuaState.NewTable(0, 0);
							laArgs["isJump"] = true;
							luaFunc.Call(tbLuaEventInstance, "battle_over", battleResultData.levelId, battleResultData.battleType, battleResultData.battleResult, laArgs);
						}
					}
				}
				catch (Exception ex)
				{
					PrintUtils.LogErrorFormat("FireBattleOverEvent发生异常[message:{0}]", ex.Message);
					Debug.LogException(ex);
				}
				finally
				{
					// Cleared in finally so a Lua error cannot make the same event fire again on
					// the next close.
					battleResultData = null;
				}
			}else if (battleResultData != null )
			{
				battleResultData = null;
			}
		}
		/// <summary>
		/// 超时处理
		/// </summary>
		private void OverTimeout(object obj = null)
		{
			// Result data that arrived during the wait is returned instead of prompting, with
			// overAniming cleared so ReturnResultData does not stop early.
			if (battleProxy.resultData != null)
			{
				battleProxy.overAniming = false;
				ReturnResultData(false);
				return;
			}
			// Undoes the hide set by OpenBattleResultWindow or OnConfirmSubmit so this confirm
			// dialog can appear.
			NoticeManager.Instance.SetHideConfirmTips(false);
			NoticeConfirmData data = new NoticeConfirmData();
			data.type = ConfirmData.Style.Sure;
			data.content = T.TI18N("提交战斗数据失败,请重试提交");
			string strButtonLabel2 = T.TI18N("重试");
			if (overTimeoutTimer != null)
			{
				// Appends the timer's count plus one to the retry label; a count of 0 shows "(1)".
				strButtonLabel2 = string.Format("{0}({1})", strButtonLabel2, overTimeoutTimer.count+1);
			}
			data.sureLabel2 = strButtonLabel2;
			data.cancelCallback = OnConfirmCancel;
			// Confirm retries through OnConfirmSubmit, while cancel returns to the main view
			// through OnConfirmCancel.
			NoticeManager.Instance.RegisterConfirmSubmitAction(() =>
			{
				OnConfirmSubmit();
			});
			NoticeManager.Instance.ConfirmTips(data);
		}

		/// <summary>
		/// 执行重试
		/// </summary>
		private void OnConfirmSubmit()
		{
			NoticeManager.Instance.SetHideConfirmTips(true);
			StopOverTimeout();
			// currentCheckOverCount is reset to 1 by OverBattleInner. Submits at counts 1 to 4
			// each reconnect and add one, and the submit at count 5 returns to the main view, so
			// the dialog allows four reconnect attempts.
			if (currentCheckOverCount >= maxConnectCheckOverCount)
			{
				Facade.GetCtrl<LoginCtrl>().ForceReturnToMainView();
				return;
			}
			// Registers the over-reconnect handling, then drops the connection. The timer brings
			// OverTimeout back after the delay, and that call either returns the result or asks
			// again.
			battlePvpProxy.RegisterOverReconnect();
			CSConnection.Disconnect(NetworkDefine.DisconnectType.force);
			int delay = 5;
			overTimeoutTimer = TimerManager.Instance.AddTimer(1, delay, OverTimeout);
			currentCheckOverCount++;
		}

		// 点击返回主城
		private void OnConfirmCancel()
		{
			// Gives up on the result: hides confirm tips, stops the retry timer and returns to the
			// main view.
			NoticeManager.Instance.SetHideConfirmTips(true);
			StopOverTimeout();
			Facade.GetCtrl<LoginCtrl>().ForceReturnToMainView();
		}

		// 发送战斗结束
		public void SendOver(object obj = null)
		{
			// Delegates to BattlePvpProxy; the unused object parameter gives it the same shape as
			// the timer callbacks.
			Facade.GetProxy<BattlePvpProxy>().SendOver();
		}

		public void StopOverTimeout()
		{
			// Safe to call repeatedly; clearing the field lets later code see that no retry timer
			// is pending.
			if (overTimeoutTimer == null)
			{
				return;
			}
			TimerManager.Instance.RemoveTimer(overTimeoutTimer);
			overTimeoutTimer = null;
		}

		/// <summary>
		/// 停止检查结果数据发送的计时器
		/// </summary>
		public void StopCheckFinishTimer()
		{
			// Same pattern for the check-finish timer; setting the field to null lets
			// OnCheckFinish's null check skip a timer that was removed.
			if (checkFinishTimer == null)
			{
				return;
			}
			TimerManager.Instance.RemoveTimer(checkFinishTimer);
			checkFinishTimer = null;
		}

		/// <summary>
		/// windowName: 窗口
		/// jsonData：数据源
		/// </summary>
		private void CreateBattleResultWindow(string windowName, string jsonData)
		{
			// Calls WindowManager.OpenWindowFromCS in Lua with WindowManager.Instance passed as
			// the first argument, followed by the window name and the JSON text.
			LuaTable tb = ((LuaTable)ctx.LuaState[("WindowManager")]);
			LuaTable tbInstance = (LuaTable)(tb["Instance"]);
			((LuaFunction)tb["OpenWindowFromCS"]).Call(tbInstance, windowName, jsonData);
		}


		public void CheckBaltteResultData()
		{
			// Public entry that settles the wait: with no result data the player is sent to the
			// main view, otherwise DelayOver(false) continues to the result window.
			if (battleProxy.resultData == null)
			{
				OnConfirmCancel();
				return;
			}
			DelayOver(false);
		}
        private bool UseNewCoopResultWindow()
        {
			// Returns false for the older cooperate mode or a result of -1. Otherwise it maps the
			// snapshot's level id through the cooperate level table and returns true only when the
			// dungeon type is 2; it depends on battleResultData having been built first.
			var coopProxy = Facade.GetProxy<CooperateProxy>();
			if (!coopProxy.IsNewCoop())
			{
				return false;
			}
			if (battleProxy.resultData.result == -1)
			{
				return false;
            }
			var levelId = DT.DungeonData.data_get_cooperate_level[battleResultData.levelId];
			int type = coopProxy.GetCoopDungeonType(levelId);
			return type == 2;

		}
    }
}

// 战斗相关

using System;
using System.Diagnostics;
using Game.Bussiness;
using Game.Logic;
using UnityEngine;
using DG.Tweening;

namespace Game.Bussiness
{
	/// <summary>
	/// Drives the battle loop once per Update call. It advances an integer render clock,
	/// currentAdditionTime, from Time.deltaTime and paces it against battlePvpProxy.frame. It then
	/// renders entities with the resulting lerp. Finally it runs up to eight logic frames while the
	/// clock has passed nextFrameTime and, outside simulation, that frame is available.
	/// BattleDefine.logicFrame is incremented here but never reset.
	/// </summary>
	public class BattleLockStepCtrl : Controller
	{
		/// <summary>
		/// Render clock in the same integer units as BattleDefine.frameLen. Outside simulation,
		/// Update clamps it so it never exceeds battleClientFrame * frameLen.
		/// </summary>
		public int currentAdditionTime;         //当前时间
		/// <summary>
		/// Each executed logic frame adds frameLen here in step with BattleDefine.logicFrame++, so
		/// n frames run raise it by n * frameLen.
		/// </summary>
		public int nextFrameTime;               //下一帧时间,逻辑时间
		/// <summary>
		/// Passed to every render update. It is 1 once the clock has reached the newest available
		/// frame, otherwise the raw Time.deltaTime in seconds.
		/// </summary>
		private float frameLerp;                //渲染时间,ResetFrameTime 到 GetFrameTime
		/// <summary>
		/// Cleared at the start of each Update. It is set when that call fast-forwards,
		/// double-speeds, jumps or hits the eight-frame cap.
		/// </summary>
		public bool IsInChaseFrame;
		/// <summary>
		/// Consecutive Update calls spent waiting for a frame, reset as soon as a logic frame runs.
		/// Passing 500 shows the tip, and passing 800 forces a reconnect.
		/// </summary>
		private int exceedCounter;              //0
		/// <summary>
		/// Counts waiting calls like exceedCounter; past 1800 it opens the keep-reconnecting
		/// dialog, and either dialog button sets it back to zero.
		/// </summary>
		private int timeOutCounter;              //0
		/// <summary>
		/// Latch so the server-frame tip is raised once per stall.
		/// </summary>
		private bool isShowExceedError;         //false
		/// <summary>
		/// Latch so the forced disconnect happens once per stall.
		/// </summary>
		private bool isTryReconnect;         //false
		/// <summary>
		/// Set together with isShowExceedError; the first frame that runs afterwards uses it to
		/// hide the tip and clear both latches.
		/// </summary>
		private bool hasExceedError;            //false
		/// <summary>
		/// True while the reconnect dialog is open, which stops the 1800 check from opening a
		/// second one; either button clears it.
		/// </summary>
		private bool isEnterBattleTimeOut;            //false
		/// <summary>
		/// Caps logic frames per Update call, so a large backlog is spread over several rendered
		/// frames instead of stalling one.
		/// </summary>
		private const int maxLogicFramesPerTick = 8;
		/// <summary>
		/// Running tallies of Update calls that took the double-speed branch (chaseFrameNum) or a
		/// jump-to-latest branch including fast-forward (jumpFrameNum); ResetData leaves both as
		/// they are.
		/// </summary>
		public int chaseFrameNum;
		public int jumpFrameNum;
		/// <summary>
		/// Scales the clock only in simulation or slow-time mode.
		/// </summary>
		public float speedUpRate = 1;
		/// <summary>
		/// When true, each entity is looked up by id in battleEntityProxy before its render or
		/// logic update, and one that is not found is skipped.
		/// </summary>
		private bool checkEntityExists = BattleDefine.SafeCheckEntity;
		/// <summary>
		/// Consecutive logic frames with no group-1 or group-2 monsters needed before
		/// DoubleCheckCoopFinish forces a win.
		/// </summary>
		private const int doubleCheckCoopFinishMaxFrame = 150;
		private int doubleCheckCoopFinishElapseFrame; // 记录经过时间
		/// <summary>
		/// Once true, the forced win is not applied again until ResetData clears it.
		/// </summary>
		private bool isStartDoubleCheckCoopFinish; // 已经开始检测了

        private BattleProxy battleProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleEntityProxy battleEntityProxy;
        private PlayerGuideCtrl playerGuideCtrl;
        private BattleOverCtrl battleOverCtrl;
        private BattleFrameActionCtrl battleFrameActionCtrl;
        private BattleEventCtrl battleEventCtrl;
        private BattlePvpCtrl battlePvpCtrl;
        private BattleFrameOpCtrl battleFrameOpCtrl;
        private BattleAiCtrl battleAiCtrl;
        private BattleHeroSkillPreviewCtrl battleHeroSkillPreviewCtrl;
        private BattleMonsterGridCtrl battleMonsterGridCtrl;
        private BattleEnterCtrl battleEnterCtrl;
        private BattleReportCtrl battleReportCtrl;
        private BattleTemplateCtrl battleTemplateCtrl;
        private BattleLevelProxy battleLevelProxy;
        private BattleEnterMiniCtrl battleEnterMiniCtrl;

		/// <summary>
		/// ResetData runs before any proxy is fetched; it only touches fields and static profilers,
		/// so it needs none of them.
		/// </summary>
		public BattleLockStepCtrl(Facade facade) : base(facade)
		{
			ResetData();
		}

		/// <summary>
		/// The first group of references is replaced on every reload, while the later ones are
		/// fetched only while still null, so an existing reference survives a reload.
		/// </summary>
		public override void OnLuaReload()
		{
			battleProxy = Facade.GetProxy<BattleProxy>();
			battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();
			battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
			battleOverCtrl = Facade.GetCtrl<BattleOverCtrl>();
			battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
			battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();
			battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
			battleFrameOpCtrl = Facade.GetCtrl<BattleFrameOpCtrl>();
			battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
			battleHeroSkillPreviewCtrl = Facade.GetCtrl<BattleHeroSkillPreviewCtrl>();
			battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
			// 有可能lua热更新的时候Module还没初始化，所以放一个保底不走到加载模主文件逻辑上去
			if(battleEnterCtrl == null)
				battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
			if(battleReportCtrl == null)
				battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
			if(battleTemplateCtrl == null)
				battleTemplateCtrl = Facade.GetCtrl<BattleTemplateCtrl>();
			if(battleLevelProxy == null)
				battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
			if(battleEnterMiniCtrl == null)
				battleEnterMiniCtrl = Facade.GetCtrl<BattleEnterMiniCtrl>();
		}

		/// <summary>
		/// Restores pacing state, error latches, speedUpRate and coop-finish tracking, and resets
		/// every battle profiler. timeOutCounter, isEnterBattleTimeOut, the chase/jump tallies and
		/// BattleDefine.logicFrame are not touched here.
		/// </summary>
		public override void ResetData()
		{
			currentAdditionTime = 0;
			nextFrameTime = 0;
			frameLerp = 0;
   			IsInChaseFrame = false;
			exceedCounter = 0;
			isShowExceedError = false;
			hasExceedError = false;
			isTryReconnect = false;
			speedUpRate = 1f;

			doubleCheckCoopFinishElapseFrame= 0;
			isStartDoubleCheckCoopFinish = false;
			BattlePerformanceProfiler.ResetData();
			BattleSkillLogicProfiler.ResetData();
			BattleEntityLogicProfiler.ResetData();
			BattleUiProfiler.ResetData();
			BattleMethodProfiler.ResetData();
			BattleAiProfiler.ResetData();
            BattleEntityRenderProfiler.ResetData();
			BattleEffectProfiler.ResetData();
		}

        public void __initCtrl()
        {
        }

		/// <summary>
		/// Initialization fetches the same dependencies as a Lua reload.
		/// </summary>
		public override void OnInitialize()
		{
			OnLuaReload();
		}

		#region 逻辑帧

		/// <summary>
		/// Returns true only when at least one logic frame ran in this call. It returns false early
		/// while framePause is set, when IsOver reports the battle over, or on a lose result.
		/// </summary>
		public bool Update()
		{
			// Unity's frame time in seconds, converted below to the integer unit used by frameLen
			// and the clocks.
			float update_time = UnityEngine.Time.deltaTime;

			int deltaTime = VInt.FloatToInt(update_time);

			bool isBeginBattle = battleProxy.isBeginBattle;
			// Highest frame index that may run; outside simulation the loop waits once
			// BattleDefine.logicFrame reaches it.
			int battleClientFrame = battlePvpProxy.frame;
			int battleClientTime = 0;
			// In settlement simulation or slow motion the clock runs on deltaTime * speedUpRate,
			// and frames are not gated by battleClientFrame.
			bool isInSimulate = BattleDefine.isSimulateBattle || BattleDefine.isSlowTime; // 结算逻辑或者慢动作
			IsInChaseFrame = false;
			bool isExecuteFrame = false;
			if (isBeginBattle)
			{
				if (BattleDefine.framePause)
				{
					return false;
				}

				//这是当前应该执行的逻辑帧lerp时间
				battleClientTime = battleClientFrame * BattleDefine.frameLen;

				if (!isInSimulate)
				{
					// f counts available frames not yet executed. For example, a client frame of
					// 40 against a local frame of 35 gives f = 5, which selects the double-speed
					// branch.
					int f = battleClientFrame - BattleDefine.logicFrame;
					battleClientTime = battleClientFrame * BattleDefine.frameLen;
					if (battlePvpProxy.isFastForward)
					{
						currentAdditionTime = battleClientTime; // 逻辑快进
						IsInChaseFrame = true;
						jumpFrameNum++;
					}
					else if (currentAdditionTime + deltaTime >= nextFrameTime && BattleDefine.logicFrame + 1 > battleClientFrame)
					{
						currentAdditionTime = battleClientTime;
					}
					else if (f <= 0)
					{
						int tmpDetaTime = VInt.FloatToInt(deltaTime * 0.001f * (0.8f + f * 0.1f));
						if (deltaTime > tmpDetaTime)
						{
							deltaTime = tmpDetaTime;
						}

						currentAdditionTime += deltaTime;
					}
					else if(4 <= f && f <= 30)
					{
						deltaTime = VInt.FloatToInt((update_time*2)); // 自动追帧
						currentAdditionTime += deltaTime;

						IsInChaseFrame = true;
						chaseFrameNum++;
					}
					else if(f > 30)
					{
						currentAdditionTime = battleClientTime; // 逻辑快进
						IsInChaseFrame = true;
						jumpFrameNum++;
					}
					else
					{
						currentAdditionTime += deltaTime;
					}
					
					// Clamping keeps the clock from passing the newest available frame, and
					// frameLerp = 1 lets renders settle on the last logic state.
					if (currentAdditionTime >= battleClientTime) // 插值到最大了
					{
						currentAdditionTime = battleClientTime; // 保护
						frameLerp = 1;
					}
					else
					{
						frameLerp = update_time;
					}
				}
				else 
				{
					// 在单步演示的时候暂停去掉
					if (BattleDefine.isGuidePause || BattleDefine.framePause)
					{
						return false;
					}

					// 结算时暂停之后，允许快进辅助
					if (battlePvpProxy.isFastForward)
					{
						currentAdditionTime = battleClientTime; // 逻辑快进
						IsInChaseFrame = true;
					}

					// Ceiling rounds the scaled step up, e.g. deltaTime 33 at rate 1.5 gives 49.5
					// and advances 50.
					currentAdditionTime += (int)System.Math.Ceiling((deltaTime*speedUpRate));
					frameLerp = update_time;
				}
			}

			// 就算逻辑帧暂停了，也需要渲染上次
			if (!battleProxy.isBattleOver)
			{
				foreach (var item in battleEntityProxy.entityList.Items())
				{
					var entity = item.Value;
					bool doUpdate = true;
					if (checkEntityExists)
					{
						doUpdate = battleEntityProxy.ExistEntity(entity.entityData.id);
					}
					if (doUpdate)
					{
						entity.UpdateMoveRender(update_time, frameLerp, deltaTime); // 位置渲染
					}
				}
				foreach (var item in battleEntityProxy.atkEntityList.Items())
				{
					var entity = item.Value;
					bool doUpdate = true;
					if (checkEntityExists)
					{
						doUpdate = battleEntityProxy.ExistAtkEntity(entity.entityData.id);
					}
					if (doUpdate)
					{
						entity.UpdateMoveRender(update_time, frameLerp, deltaTime); // 位置渲染
					}
				}
				foreach (var item in battleEntityProxy.renderBuffList.Items())
				{
					var buff = item.Value;
					buff.UpdateRender(update_time, frameLerp);
				}

				BattleDefine.mainPanel.Update(update_time, frameLerp);
			}
			// 就算逻辑帧暂停了，也需要渲染上次完成


			// 执行指定逻辑帧数 下一帧时间 <= 计时器 或者都慢动作中
			int execLogicFrame = 0;
			// Each pass runs one logic frame. The loop exits when the clock is behind
			// nextFrameTime, when it must wait for a frame, at the eight-frame cap, or through a
			// return.
			while (isBeginBattle)
			{

				if (execLogicFrame >= maxLogicFramesPerTick)
				{
					IsInChaseFrame = true;
					break;
				}

				// Outside simulation a frame is blocked once BattleDefine.logicFrame has reached
				// battleClientFrame, even if the clock is ready.
				bool isWaitServerFrame = false;
				if (!isInSimulate)
					isWaitServerFrame = (BattleDefine.logicFrame >= battleClientFrame);

				if (currentAdditionTime < nextFrameTime || isWaitServerFrame)
				{
					if (!isWaitServerFrame)
					{
						break;
					}

					// Every waiting path breaks the loop, so the counters advance once per Update
					// call. Their thresholds are therefore counts of rendered frames, e.g. 500
					// calls at 60 per second is a little over 8 s.
					exceedCounter++;
					if (!isShowExceedError && exceedCounter > 500)
					{
						if (DebugUtils.IS_DEBUG)
						{
							PrintUtils.LogErrorFormat("8秒过后都没收到服务端逻辑帧[logicFrame:{0}][serverFrame:{1}]", BattleDefine.logicFrame, battleClientFrame);
						}

						isShowExceedError = true;
						hasExceedError = true;

						Facade.GetFacade<BattleFacade>().NotifyEvent("ChangeServerFrameTipsActive", true);
					}

					// Past 800 waiting calls the connection is dropped with reconnect allowed;
					// isTryReconnect stops this from repeating until frames resume.
					if (!isTryReconnect && exceedCounter > 800)
					{
						if (DebugUtils.IS_DEBUG)
						{
							PrintUtils.LogError("尝试断网重连，希望能连上");
						}
						global::CSConnection.SetCanReconnect(true);
						global::CSConnection.Disconnect(global::NetworkDefine.DisconnectType.force); // 强断网然后尝试重新连接上去
						isTryReconnect = true;
					}

					// Keeps waiting quietly until 1800 calls (30 s at 60 calls per second), or
					// while the dialog is already open.
					timeOutCounter++;
					if (isEnterBattleTimeOut || timeOutCounter <= 1800)
					{
						break;
					}

						PrintUtils.LogError("断网重连超过30秒，弹出提示弹窗是否继续重连，防卡死");
						isEnterBattleTimeOut = true;
					// Both dialog actions restart the 1800 count; cancelling also reports a fatal
					// timeout through BattleErrorCtrl.
					NoticeConfirmData data = new NoticeConfirmData();
					data.type = ConfirmData.Style.Normal;
					data.content = T.TI18N("多次重连失败\n是否继续重连？");
					data.sureLabel = T.TI18N("确定");
					data.cancelLabel = T.TI18N("取消");
					data.lineSpacing = 1.5f;
					NoticeManager.Instance.RegisterConfirmSubmitAction(()=>
					{
						timeOutCounter = 0;
						isEnterBattleTimeOut = false;
					});
					NoticeManager.Instance.RegisterConfirmCancelAction(()=>
					{
						timeOutCounter = 0;
						isEnterBattleTimeOut = false;
						Facade.GetCtrl<BattleErrorCtrl>().BattleFatalError("网络异常",BattleDefine.ErrorReson.Timeout);
					});
					data.isDouble = true;
					NoticeManager.Instance.ConfirmTips(data);

					break;
				}

				// Checked against nextFrameTime before the frame runs. When the battle is over or
				// lost, the call returns without clearing fast-forward or updating the effect
				// pools.
				BattleOverResultParam overResult =  battleOverCtrl.IsOver(nextFrameTime,false);
				if(overResult.isOver)
				{
					return false;
				}

				// A lose result sets BattleDefine.framePause, so later Update calls return false
				// at the top.
				if (overResult.result == BattleDefine.BattleResult.lose)
				{
					// 已经判断战斗结束了，不再执行逻辑帧
					BattleDefine.framePause = true;

					return false;
				}

				// A frame running means the awaited frame arrived, so both wait counters restart.
				isExecuteFrame = true;

				exceedCounter = 0;
				timeOutCounter = 0;

				// logicRandom is true only across this frame's logic step and is set back to false
				// after the AI and template updates.
				BattleDefine.logicRandom = true;

				// The first frame after a long wait hides the tip and clears both latches, so they
				// can fire again on the next stall.
				if (hasExceedError)
				{
					hasExceedError = false;

					if (DebugUtils.IS_DEBUG)
					{
						PrintUtils.LogErrorFormat("竟然恢复收到服务端逻辑帧[logicFrame:{0}][serverFrame:{1}]][isTryReconnect:{2}]", BattleDefine.logicFrame, battleClientFrame, isTryReconnect);
					}

					Facade.GetFacade<BattleFacade>().NotifyEvent("ChangeServerFrameTipsActive", false);
					isShowExceedError = false;
					isTryReconnect = false;
				}

				{
					///==========================================帧时间累计======================  2
					nextFrameTime += BattleDefine.frameLen;
					// nextFrameTime and logicFrame advance before parsing, so every update in this
					// pass works on the new frame index.
					BattleDefine.logicFrame++;
					execLogicFrame++;

					///==========================================帧时间累计end======================  2
					BattlePerformanceProfiler.Begin();
					/////////////////////////////////////////////////////
					///==========================================同步一次帧事件======================  3
					BattlePerformanceProfiler.Statistics("Entity RecordLastPos[{0}]");

					// Each frame's actions are parsed and then removed, local before server, so
					// they are applied only once.
					battleFrameActionCtrl.ParseLocalAction(BattleDefine.logicFrame); // 解析本机帧
					battleFrameActionCtrl.RemoveLocalFrameAction(BattleDefine.logicFrame);
					battleFrameActionCtrl.ParseServerAction(BattleDefine.logicFrame); // 解析服务器帧
					battleFrameActionCtrl.RemoveServerFrameAction(BattleDefine.logicFrame);

					// 17.5.18 只有在处理协议解析一次清理怪物缓存标记
					battleEntityProxy.ClearFrame();

					BattlePerformanceProfiler.Statistics("Frame Parse[{0}]");
					///==========================================帧行为解析end======================  3
					if (BattleDefine.logicFrame == 1)
					{
						// 初始化配置
						battleEventCtrl.OnBeginRunLogic();
						// Frame 1 runs the one-time setup; skill-preview battles use the mini
						// entry controller instead of the normal one.
						if(BattleDefine.isHeroSkillPreview)
						{
							battleEnterMiniCtrl.OnBeginRunLogic();
						}
						else
						{
							battleEnterCtrl.OnBeginRunLogic();
						}
					}

					///==========================================帧移动更新======================  4
					// 先走所有的移动
					battleEntityProxy.ResetMoveStep(true);
					BattlePerformanceProfiler.Statistics("Entity ResetMoveStep[{0}]");


					///==========================================更新事件逻辑=====================  7

					for (var node = battleEntityProxy.eventList.First(); node != null; node = node.Next)
					{
						var item = node.Value;
						var each = item.Value;
						// An event first updates on the frame after the one stored in each.frame,
						// so an object created this frame starts next frame. The same rule applies
						// below to buffs, passives, skill start times and entities.
						if (BattleDefine.logicFrame > each.frame)
						{
							each.UpdateLogic(BattleDefine.frameLen);
						}

						// Finished events are removed while the list is being walked.
						if (each.IsRemove())
						{
							battleEntityProxy.RemoveEvent(item.Key,each);
						}
					}
					BattlePerformanceProfiler.Statistics("Event UpdateLogic[{0}]");

					///==========================================================================
					///==========================================更新事件逻辑=====================  7
					for (var node = battleEntityProxy.buffList.First(); node != null; node = node.Next)
					{
						var buff = node.Value.Value;
						if (BattleDefine.logicFrame > buff.frame)
						{
							buff.UpdateLogic(BattleDefine.frameLen);
						}

						if (buff.IsRemove())
						{
							battleEntityProxy.RemoveBuff(buff);
						}
					}
					BattlePerformanceProfiler.Statistics("Buff UpdateLogic[{0}]");

					///==========================================更新天赋逻辑=====================  8
					for (var node = battleEntityProxy.passiveList.First(); node != null; node = node.Next)
					{
						var passive = node.Value.Value;
						if (BattleDefine.logicFrame > passive.frame)
						{
							passive.UpdateLogic(BattleDefine.frameLen);
						}

						if (passive.IsRemove())
						{
							battleEntityProxy.RemovePassive(passive);
						}
					}
					BattlePerformanceProfiler.Statistics("Passive UpdateLogic[{0}]");

					///==========================================更新ai逻辑=====================  9
					AIManager.Instance.UpdateLogic(BattleDefine.frameLen);
					BattlePerformanceProfiler.Statistics("AI UpdateLogic[{0}]");

					///==========================================更新技能=====================  10
					//更新技能

					for (var node = battleEntityProxy.skillList.First(); node != null; node = node.Next)
					{
						var item = node.Value;
						var btree = item.Key;
						int startTime = item.Value;

						// A skill updates only when not deleted, already started, and on frames
						// after its start time.
						if(!btree.isDelete && btree.IsStart())
						{
							if (BattleDefine.logicFrame > startTime)
							{
								int skillDeltaTime = BattleDefine.frameLen;
								// playSpeed is in thousandths: with frameLen 50, playSpeed 2000
								// gives 100 and 500 gives 25, while zero keeps plain frameLen.
								if (btree.input != null && btree.input.playSpeed != 0)
								{
									skillDeltaTime = IntMath.Divide(skillDeltaTime * btree.input.playSpeed,1000);
								}

								btree.Update(skillDeltaTime);
							}
						}
					}

					BattlePerformanceProfiler.Statistics("Skill UpdateLogic[{0}]");
					///==========================================更新实体逻辑=====================  11
					for (var node = battleEntityProxy.entityList.First(); node != null; node = node.Next)
					{
						var entity = node.Value.Value;
						bool doUpdate = true;
						if (checkEntityExists)
						{
							doUpdate = battleEntityProxy.ExistEntity(entity.entityData.id);
						}

						if (doUpdate)
						{
							// Entities also need isValid to take a logic step.
							if (BattleDefine.logicFrame > entity.frame && entity.isValid)
							{
								entity.UpdateLogic(BattleDefine.frameLen);
							}
						}
					}

					BattlePerformanceProfiler.Statistics("Entity UpdateLogic[{0}]");
					///==========================================更新实体逻辑=====================  11

					for (var node = battleEntityProxy.atkEntityList.First(); node != null; node = node.Next)
					{
						var entity = node.Value.Value;
						bool doUpdate = true;
						if (checkEntityExists)
						{
							doUpdate = battleEntityProxy.ExistAtkEntity(entity.entityData.id);
						}

						if (doUpdate)
						{
							if (BattleDefine.logicFrame > entity.frame && entity.isValid)
							{
								entity.UpdateLogic(BattleDefine.frameLen);
							}
						}
					}
					BattlePerformanceProfiler.Statistics("AtkEntity UpdateLogic[{0}]");
					///==========================================角色移动格子更新================  6
					BattleDefine.mainPanel.UpdateLogic(BattleDefine.frameLen);

					battlePvpProxy.UpdateLogic(BattleDefine.frameLen);
					battlePvpCtrl.UpdateRounds(BattleDefine.frameLen);

					///==========================================更新实体逻辑=====================  11
					battleEntityProxy.UpdateSkillLogic();		// 17.9.25 新增技能逻辑更新用于执行状态技能的逻辑


					//中步执行技能，应该在事件更新完之后
					battleFrameOpCtrl.UpdateLogic(BattleDefine.frameLen);
					BattlePerformanceProfiler.Statistics("Other Update[{0}]");

					///==========================================AI逻辑中下游逻辑==================  12
					battleAiCtrl.Update(BattleDefine.frameLen);
					battleReportCtrl.Update(BattleDefine.frameLen);
					battleTemplateCtrl.Update(BattleDefine.frameLen);

					if(BattleDefine.isHeroSkillPreview)
					{
						battleHeroSkillPreviewCtrl.UpdateLogic(BattleDefine.frameLen);
					}

					BattlePerformanceProfiler.Statistics("AI Control[{0}]");

					///==========================================随机数缓存======================  13
					BattleDefine.logicRandom = false;

					///==========================================清理内存===========================  14
					MemoryCollector.Instance.Collector();

					///==========================================清理怪物路径确认缓存===========  15
					battleMonsterGridCtrl.ClearFrame();
					// Lockstep timers advance one frameLen per logic frame, so they follow logic
					// time rather than real time.
					BattleLockStepTimerManager.Instance.Update(BattleDefine.frameLen);

					///-==============完成处理===========================================================  16
					battleEntityProxy.OnCompleteClean();

					///==========================================进队下一帧缓存===========  17
					battleEntityProxy.EnqueuePreEntityList();

					// 强清合作模式战斗(BattleDefine.isDoubleCheckCoopFinish)
					DoubleCheckCoopFinish();

					BattlePerformanceProfiler.PrintPerformance();

					CheckGc();
				}
			}

			// Fast-forward ends once logic has caught up with battleClientFrame, and the loading
			// view is then hidden.
			if(battlePvpProxy.isFastForward && BattleDefine.logicFrame >= battleClientFrame)
			{
				// 结算
				battlePvpProxy.isFastForward = false;
				NotifyEvent("ChangeLoadingViewActive", false);
			}

			// Effect pools advance only on calls that ran no logic frame. Here deltaTime may
			// already be shortened by the slow branch or doubled by the chase branch.
			if(!isExecuteFrame)
			{
				FastEffectPool.Instance.Update(deltaTime);
				FastGroupEffectPool.Instance.Update(deltaTime);
			}

			return isExecuteFrame;
		}

		#endregion

		#region 锁帧计时器

		/// <summary>
		/// The render clock itself, comparable with GetNextFrameTime.
		/// </summary>
		public int GetAccumulatedTime()
		{
			return currentAdditionTime;//currentAdditionTime - 下一帧时间 = 下一帧剩余时间
		}

		/// <summary>
		/// Start time of the most recently executed frame, e.g. frameLen 50 with nextFrameTime 150
		/// gives 100.
		/// </summary>
		public int GetFrameTime()
		{
			return nextFrameTime - BattleDefine.frameLen;
		}

		public int GetNextFrameTime()
		{
			return nextFrameTime;
		}

		public int GetNextFrame()
		{
			// The frame index the loop would run next.
			return BattleDefine.logicFrame + 1;
		}

		public void SetSpeedUpRate(float rate)
		{
			// Zero becomes 1; any other value is stored unchanged.
			speedUpRate = rate == 0 ?1 : rate;
		}
		#endregion

		private void CheckGc()
		{
			// Runs only in WebIos builds, in PVP, single gold dungeon or single tower battles, and
			// on logic frames that are multiples of 2000 (2000, 4000, ...). It collects Lua and
			// managed garbage and unloads unused assets.
			if (KvData.WebIos
				&&
				(battleProxy.IsPvp() || battleProxy.IsSingleGoldDungeon() || battleProxy.IsSingleTower())
				&& BattleDefine.logicFrame % 2000 == 0)
			{
				AssetUnloadManager.Instance.CollectLua();
				AssetUnloadManager.Instance.GCCollect();
				AssetUnloadManager.Instance.UnloadUnusedAssets();
			}
		}

		/// <summary>
		/// 双重检测合作模式结束
		/// </summary>
		private void DoubleCheckCoopFinish()
		{
			// Called after every logic frame. It needs the flag, cooperate mode, the last round,
			// and a battle not yet over.
			if(!BattleDefine.isDoubleCheckCoopFinish)
			{
				return;
			}

			if(battleProxy.IsCooperate() && battleProxy.curRound == battleLevelProxy.maxRound && !battleProxy.isBattleOver)
			{
				// 检测合作模式 本次波已刷所有怪，而且怪物全死光(玩家实体 monster组 boss组)  PS：实体生成eventId是0的都是队伍
				var monsterNum = this.battleEntityProxy.GetMonsterCountByGroupIndex(1);
				var bossNum = this.battleEntityProxy.GetMonsterCountByGroupIndex(2);

				// Only consecutive empty frames count, e.g. 149 empty frames followed by a spawn
				// drop back to 0.
				if(monsterNum == 0 && bossNum == 0)
				{
					this.doubleCheckCoopFinishElapseFrame++;
				}
				else
				{
					this.doubleCheckCoopFinishElapseFrame = 0;
				}

				// At 150 frames it sets a win and logs the level and each round's overNum, once
				// until ResetData.
				if(this.doubleCheckCoopFinishElapseFrame >= doubleCheckCoopFinishMaxFrame && !this.isStartDoubleCheckCoopFinish)
				{
					this.isStartDoubleCheckCoopFinish = true;
					this.battlePvpProxy.SetBattleResult(BattleDefine.BattleResult.win, false);

					System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
					strBuilder.Append("合作模式强行结算");
					strBuilder.AppendFormat("LevelId:{0}", this.battleProxy.levelId);
					strBuilder.AppendLine();
					foreach(var kv in this.battleLevelProxy.rounds)
					{
						strBuilder.AppendFormat("round:{0}, overNum:{1};",kv.Key, kv.Value.overNum);
					}
					strBuilder.AppendLine();
					PrintUtils.LogError(strBuilder.ToString());
				}
			}

		}
	}
}

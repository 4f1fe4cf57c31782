/*
 * Summons `count` units of a configured type onto a route near a fortress, with a light ball
 * flying to each spot first. OnAwake picks all spawn grid indices up front into a queue. For each
 * pick it plays a delayed ball tween from the role to that grid, and it stores the shared values
 * in a BuffArgs. OnUpdate waits `delayTime`, then every `monsterMaxDeltaTime` it dequeues one
 * index and submits a frame action that creates the unit. The buff removes itself once the count
 * reaches zero, and __delete destroys the tweens.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
	public class BuffArgs
	{
		public int round;   //回合
		public int gateId;  //关卡ID
		public int baseId;  //单位配置ID
		public int lineId;  //线路ID
		public int groupIndex; //分组索引
		public int count; //数量
	}


	public class ManualSummonUnitBuff : BuffBase
	{
		#region 生命周期
		protected override void __delete()
		{
			// Tweens are destroyed here because they are owned by this buff and keep playing
			// otherwise.
			aryFinalGridIndex = null;
			foreach (var cLeanBase in aryAnimation) {
				cLeanBase.Destroy();
			}
			aryAnimation = null;
			base.__delete();
		}
		#endregion

		#region 对象池
		#endregion

		#region 继承方法
		public override void OnAwake()
		{
			//获取基础数据
			var round = battleProxy.curRound;
			var gateId = battlePvpProxy.curGateId;

			//获取参数
			int unitId = GetInt("单位ID");//怪物ID
			string lineDesc = GetString("路线");
			string groupIndexDesc = GetString("分组");
			int count = GetInt("数量");//数量

			//计算分组索引值
			int curGroupIndex = bindEntity.entityData.groupIndex;
			int final_groupIndex = 0;
			if (groupIndexDesc == "己方")
			{
				final_groupIndex = curGroupIndex;
			}
			else if (groupIndexDesc == "对方")
			{
				// "对方" flips between groups 1 and 2. Any other value leaves the group index at 0
				// after logging the error.
				final_groupIndex = curGroupIndex == 1 ? 2 : 1;
			}
			else
			{
				PrintUtils.LogError("未配置分组参数或分组参数不存在");
			}

			//通过 groupIndex、线路 得到路线ID
			int lineId = BattleHelper.GetTargetLine(curGroupIndex, lineDesc);

			//路线配置表
			RouteElement routeElement = battleLevelProxy.GetLine(lineId);

			//随机计算索引 和 法球特效
			for (int i = 1; i <= count; i++)
			{
				// Each unit's index is chosen now and queued, so OnUpdate spawns them in the same
				// order as the balls.
				int finalGridIndex = CalcRandomGridIndex();
				aryFinalGridIndex.Enqueue(finalGridIndex);

				int finalGrid = battleLevelProxy.GetLineGridByIndex(routeElement, finalGridIndex);
				// The assert fails when the route has no grid at the chosen index.
				AssertExUtils.IsTrue(finalGrid > 0, "通过groupIndex[{0}],lineDesc[{1}]得到线路Id[{2}]，但无法拿到gridIndex[{3}]的grid", curGroupIndex, lineDesc, lineId, finalGridIndex);
				//法球特效
				PlayBallEffect(curGroupIndex, finalGrid, i);
			}
			//存储参数
			args.round = round;
			args.gateId = gateId;
			args.baseId = unitId;
			args.lineId = lineId;
			args.groupIndex = final_groupIndex;
			args.count = count;
		}

		protected override void OnUpdate(int delta)
		{
			// With the defaults, spawning starts 800 after the delay ends. Later units follow
			// every 800, so with 100 per update the first unit is created when timeCount reaches
			// 1500. A configured count of 0 removes the buff on the first update after the delay.
			timeCount += delta;
			if (timeCount < delayTime)
			{
				return;
			}

			monsterInterval += delta;
			if (monsterInterval >= monsterMaxDeltaTime && args.count > 0)
			{
				args.count--;
				monsterInterval = 0;

				int finalGridIndex = aryFinalGridIndex.Dequeue();

				var createAction = new CreateOppositeUnitFrameAction();
				createAction.round = args.round;
				createAction.gateId = args.gateId;
				createAction.baseId = args.baseId;
				createAction.lineId = args.lineId;
				createAction.groupIndex = args.groupIndex;
				createAction.gridIndex = finalGridIndex;
				createAction.hasTransmitEffect = true;// 传送门特效必须时间配置为0
				battleFrameActionCtrl.AddCreateOppositeUnit(createAction);
			}

			if (args.count == 0)
			{
				SetRemove(true);
			}
		}
		#endregion

		#region 逻辑代码
		/// <summary>
		/// 计算堡垒下随机格子索引
		/// </summary>
		private int CalcRandomGridIndex()
		{
			int finalGridIndex = 0;
			if (aryMatchGrid.Count > 0)
			{
				// Indices are drawn without repeats from the preferred list while it has entries,
				// then with repeats from the full list. With count 6, the first four are distinct
				// values from 5 to 8, and the last two may repeat.
				int randomIndex = BattleHelper.Random(0, aryMatchGrid.Count - 1);
				finalGridIndex = aryMatchGrid[randomIndex];
				// delete this number
				aryMatchGrid.RemoveAt(randomIndex);
			}
			else
			{
				int randomIndex = BattleHelper.Random(0, aryFullGrid.Length - 1);
				finalGridIndex = aryFullGrid[randomIndex];
			}
			return finalGridIndex;
		}

		/// <summary>
		/// 播放法球特效
		/// </summary>
		/// <param name="groupIndex">分组索引</param>
		/// <param name="grid">格子下标</param>
		/// <param name="counter">法球计数</param>
		private void PlayBallEffect(int groupIndex, int grid, int counter)
		{
			//角色坐标
			UnityEngine.Vector3 rolePos = battleChessProxy.GetRoleStrategyEntity(groupIndex).GetRenderPos();

			//光球坐标
			TinyPos tinyPos = battleLevelProxy.GetGridPos(grid);
			var lightBallPosX = tinyPos.x;
			var lightBallPosZ = tinyPos.z;

			//光球参数
			var delayTimeSecond = delayTime * 0.001f;//光球延时显示时间
			var intervalSecondTime = monsterMaxDeltaTime * 0.001f;//法球发射间隔
			var initOffsetSecond = BattleDefine.offsetY * 0.001f + 1;//光球初始偏移量
			var ballLastTime = 1;//光球运动、发光时长

			List<CSLeanBase> aryLeanBase = new List<CSLeanBase>();

			//光球
			SceneEffect ballLightEffect = new SceneEffect(bindEntity.entityData.groupIndex);
			ballLightEffect.Play(rolePos, 910012, 0);
			EffectManager.Instance.AddHostingEffect(ballLightEffect);

			// Ball i starts at 0.8+0.8*i-1 seconds and lasts one second, so it lands at 0.8+0.8*i.
			// That is close to when unit i is created. The first ball starts at 0.6 and the second
			// at 1.4.
			float finalDelayTime = delayTimeSecond + intervalSecondTime * counter - ballLastTime;
			var ball = ballLightEffect.gameObject.transform;
			// The ball starts at scale 0 at the role position. Over one second it moves to the
			// grid, which stores thousandths, hence the 0.001 factor. During the first half it
			// rises two units and grows to full size; during the second half it drops back and
			// shrinks to nothing.
			CustomUnityUtils.SetLocalScale(ball, 0, 0, 0);

			//光球（位置、大小 tween）
			var moveLocalXTween = new CSMoveLocalXTween(ball, lightBallPosX * 0.001f, ballLastTime);
			var moveLocalZTween = new CSMoveLocalZTween(ball, lightBallPosZ * 0.001f, ballLastTime);
			var moveLocalYTween1 = new CSMoveLocalYTween(ball, initOffsetSecond + 2, ballLastTime * 0.5f);
			var moveLocalYTween2 = new CSMoveLocalYTween(ball, initOffsetSecond, ballLastTime * 0.5f);
			var scaleTween1 = new CSScaleTween(ball, 1f, ballLastTime * 0.5f);
			var scaleTween2 = new CSScaleTween(ball, 0, ballLastTime * 0.5f);

			//设置延时
			moveLocalXTween.SetDelay(finalDelayTime);
			moveLocalZTween.SetDelay(finalDelayTime);
			moveLocalYTween1.SetDelay(finalDelayTime);
			moveLocalYTween2.SetDelay(finalDelayTime + ballLastTime * 0.5f);
			scaleTween1.SetDelay(finalDelayTime);
			scaleTween2.SetDelay(finalDelayTime + ballLastTime * 0.5f);

			//设置缓动
			moveLocalXTween.SetEase(LeanTweenType.easeOutQuad);
			moveLocalZTween.SetEase(LeanTweenType.easeOutQuad);
			moveLocalYTween1.SetEase(LeanTweenType.easeOutQuad);
			moveLocalYTween2.SetEase(LeanTweenType.easeInQuad);
			scaleTween1.SetEase(LeanTweenType.easeOutQuad);
			scaleTween2.SetEase(LeanTweenType.easeInQuad);

			//加入集合
			aryLeanBase.Add(moveLocalXTween);
			aryLeanBase.Add(moveLocalZTween);
			aryLeanBase.Add(moveLocalYTween1);
			aryLeanBase.Add(moveLocalYTween2);
			aryLeanBase.Add(scaleTween1);
			aryLeanBase.Add(scaleTween2);

			//并行动画
			var parallelTween = new CSParallelTween(aryLeanBase.ToArray());
			parallelTween.Play();
			// The parallel tween is kept so __delete can destroy it.
			aryAnimation.Add(parallelTween);
		}
		#endregion

		#region 成员变量
		private int timeCount;          //总执行时长
		private int delayTime;          //延时
		private int monsterInterval;    //出怪间隔
		private int monsterMaxDeltaTime;//出怪间隔上限

		private int[] aryFullGrid;                     // 完整格子数组
		private List<int> aryMatchGrid;                // 可用格子数组
		private Queue<int> aryFinalGridIndex;          // 最终格子下标队列

		private BuffArgs args;                         // 参数集合
		private List<CSLeanBase> aryAnimation;
		#endregion

		#region [接口] 构造方法
		public ManualSummonUnitBuff()
		{
			//初始化
			delayTime = 800;
			monsterMaxDeltaTime = 800; //出怪间隔上限
			// Only 5 to 8 are ever used as spawn indices.
			aryFullGrid = new int[] { 5, 6, 7, 8 }; //堡垒为5-8，天宫为5-10
			aryMatchGrid = new List<int>() //怪物优先生成的格子（暂时只考虑2、3、4个）
			{
				5,6,7,8,
			};
			aryFinalGridIndex = new Queue<int>();
			args = new BuffArgs();
			aryAnimation = new List<CSLeanBase>();
		}
		#endregion
	}
}

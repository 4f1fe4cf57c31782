/*
 * Reacts to kill_unit events according to the "条件" setting. Under the summon condition, a monster
 * killed by a PvE hero summon grants "数值" sp, shows a "+n" scene effect and may report rogue
 * earnings. Under the monster condition, kills are counted until needKillNum is reached, each
 * completed count adds one stack up to maxOverlayNum, and HandleWay applies the configured buffs
 * to the whole group. When "放置添加" is "是", heroes placed later also receive those buffs, tagged
 * with the current stack count. isRemoveKillUnitEvent mutes the kill handler once the stack cap is
 * reached.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Game.Bussiness
{
	public class KillUnitEvent : EventBase
	{
		private string condition;
		private int needKillNum;
		private int killNum;
		private int maxOverlayNum;
		private int overlayNum;
		private string way;
		private string heroId;
		private bool isRemoveKillUnitEvent;
		protected override void OnLuaReload ()
		{
			base.OnLuaReload ();
		}
		public override void OnAwake ()
		{
			var param = new BattleEventParam {
				callParam = OnKillUnitEvent
			};
			AddEvent (BattleDefine.Event.kill_unit, param);

			condition = GetString ("条件");
			needKillNum = GetInt ("击杀数量", 1);
			killNum = 0;

			maxOverlayNum = GetInt ("叠加次数", 0);
			overlayNum = 0;

			way = GetString ("方式");
			heroId = GetString ("英雄ID");

			isRemoveKillUnitEvent = false;

            if (GetString("放置添加") == "是")
            {
				BattleEventParam param1 = new BattleEventParam
				{
					groupIndex = groupIndex,
					callParam = OnEvent
				};

                AddEvent(BattleDefine.Event.place_hero, param1);

			}
		}
		private long OnKillUnitEvent (BattleEventCallParam _param, int eventType)
		{
			if (isRemoveKillUnitEvent) {
				return 0;
			}
			// A cap of 0 means unlimited, so it never blocks here.
			if (overlayNum >= maxOverlayNum && maxOverlayNum != 0) {
				return 0;
			}

			var param = (BattleEventKillUnitCallParam)_param;
			var entity = battleEntityProxy.GetEntity (param.targetId.GetValueOrDefault ());
			if (entity == null) {
				return 0;
			}
			var isAddKillNum = false;
			// This branch never sets isAddKillNum, so summon kills grant sp but add no stack and
			// trigger no HandleWay.
			if (condition == "英雄派遣物") {
				var soucreEntiry = (BattleNpcEntity)battleEntityProxy.GetEntity(param.relId);
				if (soucreEntiry != null && entity != null && soucreEntiry.GetEntityData().isPveHeroSummon && entity.entityData.entityType == BattleDefine.EntityType.monster) {
					var num = GetInt("数值", 0);
					var pos = soucreEntiry.GetRenderPos();
					battleProxy.ChangeExistSp(num);
					var seffect = new SceneEffect(soucreEntiry.entityData.groupIndex);
					seffect.SetLoadedCallback((GameObject effect, object obj) =>
					{
						var numStr = "+" + num.ToString();
						effect.transform.SetTextMesh( "texiao/TextMesh", numStr);
					}, null);
					seffect.Play(pos, 910123);
					EffectManager.Instance.AddHostingEffect(seffect);
					if (isCountRogueEarning) {
						var args = new Dictionary<string, object> {
                            ["value"] = num
                        };
						battleRogueCtrl.UpdateRogueEventEarning(rogueId, args);
					}
				}
			} else if (condition == "怪物" && entity.IsMonster()) {
				isAddKillNum = RefreshKillValue ();
			}
			if (isAddKillNum) {
				HandleWay ();
			}

			return 1;
		}
		/// <summary>
		/// With no cap, every monster kill returns true and killNum is not counted. With a cap,
		/// every needKillNum-th kill adds a stack. Example: needing 3 kills with a cap of 2, kills
		/// 3 and 6 trigger and later kills return false.
		/// </summary>
		private bool RefreshKillValue ()
		{
			if (maxOverlayNum == 0) {
				return true;
			}
			if (overlayNum >= maxOverlayNum) {
				return false;
			}
			killNum++;
			if (killNum >= needKillNum) {
				overlayNum++;
				killNum = 0;
				return true;
			}
			return false;
		}
		private void HandleWay ()
		{
			if (way == "添加BUFF") {
				var heros = FindHeroEntityPool.Get();
				battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heros);
				var buffIds = GetIntList ("BUFFID");
				if (buffIds == null) 
					buffIds = new List<int>();
				
				// Buffs are only created when "英雄ID" is "全体". For any other value the loop runs
				// but adds nothing.
				var isAddBuff = (heroId == "全体");

				foreach (var entity in heros) {
					foreach (var buffId in buffIds) {
						if (isAddBuff) {
							BuffBase.Create (buffId, entity, new Dictionary<string, object>() {
								["targetId"]= entity.entityData.id,
                                ["maxOverlayNum"]=maxOverlayNum
                            },false);
							AddEffectBuff (entity);
						}
					}
				}
				FindHeroEntityPool.Release (heros);
			}
			// Once the cap is reached, the event stops listening. A cap of 0 is never matched
			// here, because it means unlimited stacks.
			if (maxOverlayNum != 0 && overlayNum >= maxOverlayNum) {
				isRemoveKillUnitEvent = true;
			}
		}
		
		/// <summary>
		/// 使用表现BUFF增加特效
		/// </summary>
		private void AddEffectBuff (BattleHeroEntity entity)
		{
			// A nonzero effect buff id is added by default. When "播放特效条件" is "叠加次数", it is added
			// only while overlayNum is strictly above the configured threshold.
			var buffId = GetInt ("特效BUFFID", 0);
			var isAdd = false;
			if (buffId != 0) {
				isAdd = true;
				var num = GetInt ("播放特效需要层数大于", 0);
				if (GetString ("播放特效条件") == "叠加次数") {
					isAdd = overlayNum > num;
				}
			}
			if (entity != null && isAdd == true) {
				BuffBase.Create (buffId, entity, null,false);
			}

		}

        /// <summary>
        /// fixOverNum passes the stacks gained so far to the buff created on the newly placed hero.
        /// The handler always returns 0.
        /// </summary>
        private long OnEvent(BattleEventCallParam _param, int eventType)
		{
            //放置时添加
            var param = (BattleEventPlaceHeroCallParam)_param;
            if (GetString("放置添加") == "是")
			{
				var entity = battleEntityProxy.GetEntity(param.id);
				var buffIds = GetIntList("BUFFID");
				if (buffIds == null)
					buffIds = new List<int>();

				foreach (var buffId in buffIds)
				{
					BuffBase.Create(buffId, entity, new Dictionary<string, object>() {
						["targetId"] = entity.entityData.id,
						["maxOverlayNum"] = maxOverlayNum,
						["fixOverNum"] = overlayNum
					}, false);
				}
			}

			return 0;
		}
	}
}

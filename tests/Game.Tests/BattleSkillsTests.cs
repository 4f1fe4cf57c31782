using System;
using System.Collections.Generic;
using System.Linq;
using Game.BussinessData;
using Game.Bussiness;
using Game.Logic;
using Xunit;
using Newtonsoft.Json;

// The battle's buffs, passives and their conditions, run on a monster of the battle the start sets up.
public class BattleSkillsTests : IDisposable
{
    readonly int logicFrame = BattleDefine.logicFrame;

    public BattleSkillsTests()
    {
        EnsureBattle();
        Facade.GetProxy<BattleProxy>().isBattle = true;
        // Battle logic runs inside a logic frame, where the lock step allows the battle's seeded random draws.
        BattleDefine.random = BattleDefine.random ?? new SRandom(1);
        BattleDefine.logicRandom = true;
    }

    public void Dispose()
    {
        Facade.GetProxy<BattleProxy>().isBattle = false;
        BattleDefine.logicRandom = false;
        BattleDefine.logicFrame = logicFrame;
    }

    // The battle's modules come from the start (CSBattleEntrance.Initialize, the Lua side from lua/host.lua);
    // the tables the tests read get their rows here, as the game's tables would hold them.
    static void EnsureBattle()
    {
        StartTests.EnsureStarted();
        // No code fills the config's attribute names: the one the buff rows use is given here.
        BattleDefine.ConfigAttrName = BattleDefine.ConfigAttrName ?? new Dictionary<string, string>();
        BattleDefine.ConfigAttrName["测试暴击"] = BattleDefine.Attr.crit;
        UnitData units = DT.UnitData;
        units.data_unit_data = units.data_unit_data ?? new Dictionary<int, UnitInfo>();
        units.data_unit_data[990001] = JsonConvert.DeserializeObject<UnitInfo>(@"{""id"":990001,""unit_category_type"":1}");
        BuffData buffs = DT.BuffData;
        buffs.data_buff = buffs.data_buff ?? new Dictionary<int, BuffInfo>();
        foreach (var row in JsonConvert.DeserializeObject<BuffData>(BuffRows.Replace("OVERLAY_RESET_TIME", ((int)BuffDefine.Overlay.reset_time).ToString()).Replace("OVERLAY_OVERLAY", ((int)BuffDefine.Overlay.overlay).ToString())).data_buff)
        {
            buffs.data_buff[row.Key] = row.Value;
        }
        PassiveData passives = DT.PassiveData;
        passives.data_passive = passives.data_passive ?? new Dictionary<int, PassiveInfo>();
        foreach (var row in JsonConvert.DeserializeObject<PassiveData>(PassiveRows.Replace("TARGET_PARAM", ((int)BattleDefine.TargetType.param).ToString())).data_passive)
        {
            passives.data_passive[row.Key] = row.Value;
        }
    }

    // Buff rows as the buff table gives them: an attribute buff lasting 1000 ms under each overlay rule.
    const string BuffRows = @"{""data_buff"":{
""900001"":{""id"":900001,""buff_type"":0,""last_time"":1000,""overlay_type"":OVERLAY_RESET_TIME,""max_num"":1,""layer_effects"":{},""exec_interval_time"":[0],""remove_cond"":[],""valid_cond"":[],""append_buffs"":[],""create_buffs_by_remove"":[],""param"":{""属性"":""测试暴击"",""数值"":50}},
""900002"":{""id"":900002,""buff_type"":0,""last_time"":1000,""overlay_type"":OVERLAY_OVERLAY,""max_overlay_num"":2,""max_num"":1,""layer_effects"":{},""exec_interval_time"":[0],""remove_cond"":[],""valid_cond"":[],""append_buffs"":[],""create_buffs_by_remove"":[],""param"":{""属性"":""测试暴击"",""数值"":50}}
}}";

    // A passive that adds buff 900001 to its unit each time the unit kills; one that adds it while the unit's attack
    // speed is above 150% of its base.
    const string PassiveRows = @"{""data_passive"":{
""990101"":{""id"":990101,""condition"":{""条件"":""击杀单位""},""pre_condition"":{},""target_type"":TARGET_PARAM,""actions"":[{""效果"":""添加Buff"",""BuffID"":900001}],""appends"":[],""geometry_range"":{}},
""990102"":{""id"":990102,""condition"":{""条件"":""攻速"",""方式"":""百分比"",""判断"":""大于"",""数值"":150},""pre_condition"":{},""target_type"":TARGET_PARAM,""actions"":[{""效果"":""添加Buff"",""BuffID"":900001}],""appends"":[],""geometry_range"":{}}
}}";

    static int nextEntityId = 990000;

    static BattleNpcEntity NewMonster(long crit)
    {
        var data = new MonsterEntityData { id = ++nextEntityId, baseId = 990001, entityType = BattleDefine.EntityType.monster, groupIndex = 1, attr = EntityData.CreateEntityAttr() };
        var entity = new BattleNpcEntity(data);
        Facade.GetProxy<BattleEntityProxy>().AddEntity(data.id, entity);
        entity.InitAttr(BattleDefine.Attr.crit, crit);
        return entity;
    }

    // The example's monster 2001 with its level template's attributes (1000 hp, attack 10).
    static BattleNpcEntity NewMonster2001()
    {
        var data = new MonsterEntityData { id = ++nextEntityId, baseId = 2001, entityType = BattleDefine.EntityType.monster, groupIndex = 1, lev = 1, attrCalLev = 1, attr = new EntityAttrDataInfo() };
        Facade.GetProxy<BattleProxy>().SetUnitAttr(new UnitAttrData { baseId = 2001, attrDict = data.attr, lev = 1, attrCalLev = 1, groupIndex = 1, gateId = 1 });
        var monster = new BattleNpcEntity(data);
        Facade.GetProxy<BattleEntityProxy>().AddEntity(data.id, monster);
        return monster;
    }

    // A buff row lasting 1000 ms, as the buff table gives it, with its own type and parameters.
    static void AddBuffRow(int id, string fields)
    {
        DT.BuffData.data_buff[id] = JsonConvert.DeserializeObject<BuffInfo>(@"{""id"":" + id + @",""last_time"":1000,""overlay_type"":1,""max_num"":1,""layer_effects"":{},""exec_interval_time"":[0],""remove_cond"":[],""valid_cond"":[],""append_buffs"":[],""create_buffs_by_remove"":[]," + fields + "}");
    }

    // What the lock step does for buffs each logic frame (BattleLockStepCtrl), then the proxy's end-of-frame removal.
    static void TickBuffs(int frames)
    {
        var proxy = Facade.GetProxy<BattleEntityProxy>();
        for (int i = 0; i < frames; i++)
        {
            BattleDefine.logicFrame++;
            for (var node = proxy.buffList.First(); node != null; node = node.Next)
            {
                var buff = node.Value.Value;
                if (BattleDefine.logicFrame > buff.frame) buff.UpdateLogic(BattleDefine.frameLen);
                if (buff.IsRemove()) proxy.RemoveBuff(buff);
            }
            proxy.ClearFrame();
        }
    }

    [Fact]
    public void AttrBuffChangesTheAttributeAndRevertsWhenItsTimeRunsOut()
    {
        var monster = NewMonster(100);
        BuffBase buff = BuffBase.Create(900001, monster);
        Assert.Same(buff, monster.GetBuffById(900001));
        Assert.Equal(150, monster.GetAttr(BattleDefine.Attr.crit));
        TickBuffs(1000 / BattleDefine.frameLen + 1);
        Assert.Null(monster.GetBuffById(900001));
        Assert.Equal(100, monster.GetAttr(BattleDefine.Attr.crit));
    }

    [Fact]
    public void RaisingMaxHpRaisesItAndHpByTheAmountOnce()
    {
        var monster = NewMonster(100);
        monster.InitAttr(BattleDefine.Attr.max_hp, 1000);
        monster.InitAttr(BattleDefine.Attr.hp, 800);
        monster.ChangeAttr(BattleDefine.Attr.max_hp, 100);
        Assert.Equal(1100, monster.GetAttr(BattleDefine.Attr.max_hp));
        Assert.Equal(900, monster.GetAttr(BattleDefine.Attr.hp));
    }

    [Fact]
    public void SameBuffAgainUnderResetTimeRestartsItsTimeWithoutAddingTwice()
    {
        var monster = NewMonster(100);
        BuffBase first = BuffBase.Create(900001, monster);
        TickBuffs(600 / BattleDefine.frameLen);
        Assert.Same(first, BuffBase.Create(900001, monster));
        Assert.Equal(150, monster.GetAttr(BattleDefine.Attr.crit));
        TickBuffs(600 / BattleDefine.frameLen);
        Assert.Same(first, monster.GetBuffById(900001));
        TickBuffs(1000 / BattleDefine.frameLen);
        Assert.Null(monster.GetBuffById(900001));
        Assert.Equal(100, monster.GetAttr(BattleDefine.Attr.crit));
    }

    [Fact]
    public void SameBuffAgainUnderOverlayStacksUpToItsMaximum()
    {
        var monster = NewMonster(100);
        BuffBase container = BuffBase.Create(900002, monster);
        Assert.Equal(150, monster.GetAttr(BattleDefine.Attr.crit));
        BuffBase.Create(900002, monster);
        BuffBase.Create(900002, monster);
        Assert.Equal(2, container.overlayNum);
        Assert.Equal(200, monster.GetAttr(BattleDefine.Attr.crit));
        TickBuffs(1000 / BattleDefine.frameLen + 2);
        Assert.Null(monster.GetBuffById(900002));
        Assert.Equal(100, monster.GetAttr(BattleDefine.Attr.crit));
    }

    [Fact]
    public void PassiveOnKillRunsItsActionOnlyForTheKillEventOfItsUnit()
    {
        var monster = NewMonster(100);
        Passive.Create(990101, monster);
        var events = Facade.GetCtrl<BattleEventCtrl>();
        events.OnSkillKillUnit(monster.entityData.id, 1, 0);
        events.OnKillUnit(NewMonster(0).entityData.id, 1, 1, 0);
        Assert.Null(monster.GetBuffById(900001));
        events.OnKillUnit(monster.entityData.id, 1, 1, 0);
        Assert.NotNull(monster.GetBuffById(900001));
        Assert.Equal(150, monster.GetAttr(BattleDefine.Attr.crit));
    }

    // The event's own registrations, as its class keeps them (EventBase.events).
    class RampartHitEvent : PlaceHeroAddBuffEvent { public Dictionary<int, BattleEventParam> Events => events; }

    [Fact]
    public void RampartHitEventRunsOnceForARampartHitAndKeepsItsSecondHandlerOnItsOwnEvent()
    {
        // A level event adding buff 900001 to group 1's heroes each time group 1's rampart is hit ("城墙受击").
        DT.LevelEventData.data_event_data[990201] = JsonConvert.DeserializeObject<LevelEventInfo>(
            @"{""id"":990201,""event_type"":""放置英雄-添加Buff"",""param"":{""条件"":""城墙受击"",""BUFFID"":[900001]},""last_time"":0,""exec_interval_time"":[],""max_num"":10,""appends"":[]}");
        var rampartHit = new RampartHitEvent();
        rampartHit.InitEvent(990201, new Dictionary<string, object> { ["groupIndex"] = 1 });
        rampartHit.OnAwake();
        // The rampart-only handler on entity_be_atk; the second on its own event, entity_ex_be_atk.
        Assert.True(rampartHit.Events[BattleDefine.Event.entity_be_atk].isRealRampart);
        Assert.True(rampartHit.Events.ContainsKey(BattleDefine.Event.entity_ex_be_atk));
        var events = Facade.GetCtrl<BattleEventCtrl>();
        events.OnEntityBeHit(0, 0, -10, 0, 0, BattleDefine.HeroDmgType.none, 0, targetGroupIndex: 1);
        Assert.Equal(10, rampartHit.GetRemainNum());
        events.OnEntityBeHit(0, 0, -10, 0, 0, BattleDefine.HeroDmgType.none, 0, isRealRampart: true, targetGroupIndex: 1);
        Assert.Equal(9, rampartHit.GetRemainNum());
        rampartHit.RemoveEvent(0);
    }

    [Fact]
    public void TriggerSkillBuffMakesAMonsterCastTheArmedSkillAndItsAiGoesOn()
    {
        // Skill 990301, a trigger skill (rel type 2) charged once, playing the example's strike (tree 1) on its
        // caster's own kind (target type 13); buff 990302 (type 15, TriggerSkillBuff) arms it.
        DT.SkillData.data_skill_base[990301] = JsonConvert.DeserializeObject<SkillInfo>(@"{""id"":990301,""skill_type"":1,""rel_type"":2,""extra_param"":{}}");
        DT.SkillData.data_skill_lev[9903011] = JsonConvert.DeserializeObject<SkillLevInfo>(@"{""id"":990301,""lev"":1,""cooling_time"":1000,""interval_time"":1000,""target_num"":1,""priority_type"":7,""second_priority_type"":4,""atk_num"":1,""bullet_num"":1,""dmg_factor"":1000,""passives"":[],""lasting_passives"":[],""target_filter"":[],""pre_condition"":[],""geometry_atk_range"":{""type"":1,""radius"":1000},""geometry_dmg_range"":{""type"":1,""radius"":1000},""target_type"":13,""play_id"":1,""max_trigger_num"":1}");
        DT.BuffData.data_buff[990302] = JsonConvert.DeserializeObject<BuffInfo>(@"{""id"":990302,""buff_type"":15,""last_time"":1000,""overlay_type"":-1,""max_num"":1,""layer_effects"":{},""exec_interval_time"":[0],""remove_cond"":[],""valid_cond"":[],""append_buffs"":[],""create_buffs_by_remove"":[],""param"":{""技能ID"":990301,""技能等级"":1,""次数"":1}}");
        BattleNpcEntity monster = NewMonster2001();
        var proxy = Facade.GetProxy<BattleEntityProxy>();
        BuffBase.Create(990302, monster);
        // The lock step's frames: buffs, AI, skill trees, skill cooling (BattleLockStepCtrl, UpdateSkillLogic).
        for (int i = 0; i < 40; i++)
        {
            TickBuffs(1);
            AIManager.Instance.UpdateLogic(BattleDefine.frameLen);
            for (var node = proxy.skillList.First(); node != null; node = node.Next)
            {
                if (!node.Value.Key.isDelete && node.Value.Key.IsStart()) node.Value.Key.Update(BattleDefine.frameLen);
            }
            foreach (var skill in monster.GetSkills()) skill.UpdateLogic(BattleDefine.frameLen);
        }
        // Cast once, when its cooling ran out, on itself; its AI ran on after the attack.
        Assert.Equal(990, monster.GetAttr(BattleDefine.Attr.hp));
        Assert.False(monster.GetSkillById(990301).CanRelease());
    }

    [Fact]
    public void WideningASkillsRangeAddsEachIncreaseOnce()
    {
        // Skill 990401 hits a fixed range of one cell (0,2); skill 990402 a circle of radius 1000.
        DT.SkillData.data_skill_base[990401] = JsonConvert.DeserializeObject<SkillInfo>(@"{""id"":990401,""skill_type"":1,""rel_type"":1,""extra_param"":{}}");
        DT.SkillData.data_skill_base[990402] = DT.SkillData.data_skill_base[990401];
        const string lev = @"{""id"":ID,""lev"":1,""cooling_time"":1000,""interval_time"":1000,""target_num"":1,""priority_type"":7,""second_priority_type"":4,""atk_num"":1,""bullet_num"":1,""dmg_factor"":1000,""passives"":[],""lasting_passives"":[],""target_filter"":[],""pre_condition"":[],""geometry_atk_range"":RANGE,""geometry_dmg_range"":{""type"":1,""radius"":1000},""target_type"":13,""play_id"":1}";
        DT.SkillData.data_skill_lev[9904011] = JsonConvert.DeserializeObject<SkillLevInfo>(lev.Replace("ID", "990401").Replace("RANGE", @"{""type"":" + (int)RangeDefine.RangeType.Fixed + @",""range"":[[0,2]]}"));
        DT.SkillData.data_skill_lev[9904021] = JsonConvert.DeserializeObject<SkillLevInfo>(lev.Replace("ID", "990402").Replace("RANGE", @"{""type"":1,""radius"":1000}"));
        var grid = new GeometryEntitySkill(990401, 1, NewMonster(0));
        grid.ChangeGridAtkRange(1);
        // The configured cell stays, and the row beyond it gains its three neighbours.
        Assert.Equal(new[] { "-1,3", "0,2", "0,3", "1,3" }, grid.GetAtkRange().range.GetArrayArrayInt().Select(c => c[0] + "," + c[1]).OrderBy(c => c));
        var circle = new GeometryEntitySkill(990402, 1, NewMonster(0));
        circle.ChangeCycleRadius(100);
        circle.ChangeCycleRadius(100);
        Assert.Equal(1200, circle.GetAtkRange().radius);
    }

    [Fact]
    public void DodgeBuffDodgesOnlyWhileItsConditionHolds()
    {
        // Buff 990501 (type 6, MissDmgBuff) dodges any damage while its unit holds no buff 900001.
        DT.BuffData.data_buff[990501] = JsonConvert.DeserializeObject<BuffInfo>(@"{""id"":990501,""buff_type"":6,""classify"":""dodge"",""last_time"":1000,""overlay_type"":-1,""max_num"":0,""layer_effects"":{},""exec_interval_time"":[0],""remove_cond"":[],""valid_cond"":[],""append_buffs"":[],""create_buffs_by_remove"":[],""param"":{""伤害方式"":""任意"",""概率"":0}}");
        DT.BuffData.data_buff[990501].valid_cond = new List<List<Dictionary<string, DynamicValueInfo>>> { new List<Dictionary<string, DynamicValueInfo>> { Cond("不存在BUFF", "BUFFID", 900001) } };
        var events = Facade.GetCtrl<BattleEventCtrl>();
        var free = NewMonster(0);
        BuffBase.Create(990501, free);
        Assert.True(events.CheckMissDmg(0, free.entityData.id, 0, 0, HeroEnum.Career.archer));
        var held = NewMonster(0);
        BuffBase.Create(990501, held);
        BuffBase.Create(900001, held);
        Assert.False(events.CheckMissDmg(0, held.entityData.id, 0, 0, HeroEnum.Career.archer));
    }

    [Fact]
    public void PullWhoseAttackerIsGoneIsRemovedAndLeavesTheUnitMovable()
    {
        // Buff 990502 (type 20, FollowMoveBuff) pulls its unit towards the attacker named by "entityId".
        DT.BuffData.data_buff[990502] = JsonConvert.DeserializeObject<BuffInfo>(@"{""id"":990502,""buff_type"":20,""last_time"":1000,""overlay_type"":-1,""max_num"":1,""layer_effects"":{},""exec_interval_time"":[0],""remove_cond"":[],""valid_cond"":[],""append_buffs"":[],""create_buffs_by_remove"":[],""param"":{""数值"":1000,""速度"":1000}}");
        var monster = NewMonster(0);
        BuffBase.Create(990502, monster, new Dictionary<string, object> { ["entityId"] = 987654321 });
        TickBuffs(1);
        Assert.Null(monster.GetBuffById(990502));
        Assert.False(monster.IsState(BattleDefine.EntityState.disable_move));
    }

    static Dictionary<string, DynamicValueInfo> Cond(string type, string key = null, int value = 0)
    {
        var cond = new Dictionary<string, DynamicValueInfo> { ["条件"] = new DynamicValueInfo(type) };
        if (key != null) cond[key] = new DynamicValueInfo(value);
        return cond;
    }

    [Fact]
    public void BuffValidNeedsEveryConditionOfOneGroup()
    {
        var monster = NewMonster(100);
        BuffBase buff = BuffBase.Create(900001, monster);
        var always = Cond("valid_always");
        var hasBuff = Cond("存在BUFF", "BUFFID", 900001);
        var noBuff = Cond("不存在BUFF", "BUFFID", 900001);
        var valid = BuffValid.Instance;
        Assert.True(valid.IsValid(buff, null, null));
        Assert.True(valid.IsValid(buff, new List<List<Dictionary<string, DynamicValueInfo>>>(), null));
        Assert.True(valid.IsValid(buff, new List<List<Dictionary<string, DynamicValueInfo>>> { new List<Dictionary<string, DynamicValueInfo>> { always, hasBuff } }, null));
        Assert.False(valid.IsValid(buff, new List<List<Dictionary<string, DynamicValueInfo>>> { new List<Dictionary<string, DynamicValueInfo>> { always, noBuff } }, null));
        Assert.True(valid.IsValid(buff, new List<List<Dictionary<string, DynamicValueInfo>>> { new List<Dictionary<string, DynamicValueInfo>> { noBuff }, new List<Dictionary<string, DynamicValueInfo>> { hasBuff } }, null));
        // The condition's target is the given unit when there is one, else the buff's own unit.
        var other = NewMonster(0);
        Assert.False(valid.IsValid(buff, new List<List<Dictionary<string, DynamicValueInfo>>> { new List<Dictionary<string, DynamicValueInfo>> { hasBuff } }, new BuffValidParam { entityId = other.entityData.id }));
        // A condition type with no handler is logged (outside a running battle here: the battle's error log
        // reads the entered battle's data) and counts as met.
        var battle = Facade.GetProxy<BattleProxy>();
        battle.isBattle = false;
        bool unknown = valid.IsValid(buff, new List<List<Dictionary<string, DynamicValueInfo>>> { new List<Dictionary<string, DynamicValueInfo>> { Cond("没有这种条件") } }, null);
        battle.isBattle = true;
        Assert.True(unknown);
    }

    [Fact]
    public void EveryPassiveConditionNameBuildsItsConditionClass()
    {
        Assert.Equal(typeof(BattleEventKillUnitCallParam), PassiveDefine.ConditionEventClassIndex[BattleDefine.Event.kill_unit]);
        foreach (var entry in PassiveDefine.ConditionIndex)
        {
            PassiveCondBase cond = PassiveFactory.Instance.CreatePassiveCond(entry.Value, entry.Key);
            Assert.True(cond != null, entry.Key);
            Assert.Equal(entry.Value.Split('.').Last(), cond.GetType().Name);
        }
    }

    [Fact]
    public void AttackSpeedPassiveInPercentFiresOnlyAboveThatShareOfTheBaseSpeed()
    {
        var monster = NewMonster(0);
        monster.InitAttr(BattleDefine.BaseAttrName.atk_speed, 1000);
        monster.InitAttr(BattleDefine.AddAttrName.atk_speed, 400);
        Passive passive = Passive.Create(990102, monster);
        passive.UpdateLogic(BattleDefine.frameLen);
        Assert.Null(monster.GetBuffById(900001));
        monster.InitAttr(BattleDefine.AddAttrName.atk_speed, 600);
        passive.UpdateLogic(BattleDefine.frameLen);
        Assert.NotNull(monster.GetBuffById(900001));
    }

    [Fact]
    public void APassiveRepeatChanceOf100AlwaysRepeats()
    {
        Passive passive = Passive.Create(990101, NewMonster(0));
        passive.SetRepeatProp(100);
        Assert.All(Enumerable.Range(0, 20), _ => Assert.True(passive.CheckPropRepeat()));
    }

    // A level event counting its crystal summons listens to every summon's disappearance (entityId 0), filtered by
    // base id, as PlaceHeroAddBuffEvent registers it.
    [Fact]
    public void SummonDisappearReachesTheListenersOfEverySummonOfTheirBaseId()
    {
        var events = Facade.GetCtrl<BattleEventCtrl>();
        var heard = new List<int>();
        var listener = new BattleEventParam { dicBaseId = new HashSet<int> { 3 }, callParam = (param, eventId) => { heard.Add(param.targetId.Value); return 1; } };
        events.AddListener(BattleDefine.Event.summon_disappear, listener);
        events.OnSummonDisappear(1, 2, 3);
        events.OnSummonDisappear(1, 5, 4);
        events.RemoveListener(BattleDefine.Event.summon_disappear, listener);
        Assert.Equal(new[] { 2 }, heard);
    }

    [Fact]
    public void CountEffectBuffKeepsItsEffectWhenTheCountCallsForTheSameOne()
    {
        // Buff 990701 (type 99, CondEffectBuff) shows effect 990801 for 1 to 9 heroes; a second one resets it.
        // No code fills the effects shown once per unit; none is here.
        BattleDefine.dicSingleUnitEffectId = BattleDefine.dicSingleUnitEffectId ?? new Dictionary<int, bool>();
        EffectData effects = DT.EffectData;
        effects.data_effect = effects.data_effect ?? new Dictionary<int, EffectInfo>();
        effects.data_dir_offset_effect = effects.data_dir_offset_effect ?? new Dictionary<int, EffectDirOffsetInfo>();
        effects.data_effect[990801] = JsonConvert.DeserializeObject<EffectInfo>(@"{""id"":990801}");
        AddBuffRow(990701, @"""buff_type"":99,""effect_id"":990801,""param"":{""方式"":""数量"",""条件"":[[1,9,990801]]}");
        var monster = NewMonster(0);
        var heroes = new Dictionary<string, object> { ["heroNum"] = 3 };
        BuffBase buff = BuffBase.Create(990701, monster, heroes);
        UnitEffect shown = buff.effect;
        BuffBase.Create(990701, monster, heroes);
        Assert.Same(shown, buff.effect);
    }

    [Fact]
    public void GridAroundAttackHitsAUnitOnAFreeCellOnceInItsFirstRound()
    {
        // Skill 990311 hits its caster's own kind (target type 13) within 100 of a cell's centre; the skill tree's
        // ActionGridAroundAttack attacks the cells around grid 50 at 0 ms, once.
        DT.SkillData.data_skill_base[990311] = JsonConvert.DeserializeObject<SkillInfo>(@"{""id"":990311,""skill_type"":1,""rel_type"":1,""extra_param"":{}}");
        DT.SkillData.data_skill_lev[9903111] = JsonConvert.DeserializeObject<SkillLevInfo>(@"{""id"":990311,""lev"":1,""cooling_time"":1000,""interval_time"":1000,""target_num"":1,""priority_type"":7,""second_priority_type"":4,""atk_num"":1,""bullet_num"":1,""dmg_factor"":1000,""passives"":[],""lasting_passives"":[],""target_filter"":[],""pre_condition"":[],""geometry_atk_range"":{""type"":1,""radius"":100},""geometry_dmg_range"":{""type"":1,""radius"":100},""target_type"":13,""play_id"":1}");
        // The example's monster 2001, standing on the first cell around the centre.
        BattleNpcEntity monster = NewMonster2001();
        List<int> cells = BattleUtils.GetRangeGrids(50, BattleDefine.Orientation4Diagonal);
        var cell = Facade.GetProxy<BattleLevelProxy>().GetGridPos(cells[0]);
        monster.GetPos().Set(cell.x, 0, cell.z);
        monster.UpdateGrid();
        var node = new SkillTreeNodeInfo { id = 1, className = "ActionGridAroundAttack", childs = new int[0], param = new Dictionary<string, DynamicValueInfo>
            { ["skillId"] = new DynamicValueInfo(990311), ["skillLev"] = new DynamicValueInfo(1), ["attackInterval"] = new DynamicValueInfo(new List<int> { 0 }) } };
        // No code fills the trail effects; none is here.
        BattleDefine.TrailEffect = BattleDefine.TrailEffect ?? new Dictionary<int, bool>();
        BTree tree = BTree.Create<BTree>(new SkillTreeInfo { id = 901, root = 1, nodes = new Dictionary<int, SkillTreeNodeInfo> { [1] = node } });
        tree.input = new BTreeInput { relEntityId = monster.entityData.id, centerGrid = 50, groupIndex = 1, transInfo = new SkillRelTransInfo() };
        Assert.Equal(BNodeState.success, tree.nodeDict[1].Update(BattleDefine.frameLen));
        // Each time its cell is listed around the centre, it takes one hit of 10.
        Assert.Equal(1000 - 10 * cells.Count(c => c == cells[0]), monster.GetAttr(BattleDefine.Attr.hp));
    }

    // Buff 990702 (type 56, AddPassiveBuff) on a dead unit adds its death buff 900001 instead of its passive; it
    // takes passive 990102 away while granted ("移除被动ID") and gives it back on removal ("移除重置").
    [Fact]
    public void PassiveBuffOnADeadUnitGivesItsDeathBuffAndNothingBackOnRemoval()
    {
        AddBuffRow(990702, @"""buff_type"":56,""classify"":""990702"",""param"":{""被动ID"":[990101],""移除被动ID"":[990102],""死亡添加buff"":900001,""移除重置"":1}");
        var monster = NewMonster(0);
        monster.SetState(BattleDefine.EntityState.die);
        BuffBase buff = BuffBase.Create(990702, monster);
        TickBuffs(1);
        Assert.NotNull(monster.GetBuffById(900001));
        buff.SetRemove(true);
        TickBuffs(1);
        Assert.Null(monster.GetPassive(990101));
        Assert.Null(monster.GetPassive(990102));
    }

    // A hit's damage listeners: one registered for buff hits adjusts a buff hit, and buff 990703 (type 126,
    // ChangeTotalHitDmgBuff) turns any hit on its unit into a miss.
    [Fact]
    public void HitDamageListenersOfAHitTypeAndOfTheWholeHitAreCalled()
    {
        var events = Facade.GetCtrl<BattleEventCtrl>();
        var monster = NewMonster(0);
        var listener = new BattleEventParam { entityId = monster.entityData.id, hitType = BattleDefine.HitType.buff, callParam = (param, eventId) => -5 };
        events.AddListener(BattleDefine.Event.change_hit_dmg, listener);
        long change = events.OnChangeHitDmg(0, monster.entityData.id, -100, BattleDefine.HitType.buff, new BattleHitParam(), out _, out _);
        events.RemoveListener(BattleDefine.Event.change_hit_dmg, listener);
        Assert.Equal(-5, change);
        AddBuffRow(990703, @"""buff_type"":126,""param"":{""伤害方式"":""任意"",""伤害飘字"":""无""}");
        BuffBase.Create(990703, monster);
        Assert.Equal(0, events.OnChangeTotalHitDmg(0, monster.entityData.id, 100, BattleDefine.HeroDmgType.none));
    }

    [Fact]
    public void MonsterAttackPriorityPutsHeroSummonsFirst()
    {
        var summon = NewMonster(0);
        summon.entityData.isHeroSummon = true;
        var findParam = FindEntityParamPool.Get();
        findParam.targetPriorityType = BattleDefine.TargetPriorityType.monster_atk_priority;
        var sorted = FindEntitySort.EntitySort(findParam, new List<BattleBaseEntity> { NewMonster(0), summon });
        FindEntityParamPool.Release(findParam);
        Assert.Same(summon, sorted[0]);
    }

    // Level event 990203 (UnitAddBuffEvent) enrages after each settle phase once 10000 ms of the round have passed.
    [Fact]
    public void RageEventWaitsItsRoundTimeBeforeEnraging()
    {
        DT.LevelEventData.data_event_data[990203] = JsonConvert.DeserializeObject<LevelEventInfo>(
            @"{""id"":990203,""event_type"":""单位增加Buff"",""param"":{""条件"":""PVP狂暴"",""每回合时间"":10000,""单位类型"":""敌方英雄"",""BUFFID"":[900001]},""last_time"":0,""exec_interval_time"":[],""max_num"":0,""appends"":[]}");
        var rage = new UnitAddBuffEvent();
        rage.InitEvent(990203, new Dictionary<string, object> { ["groupIndex"] = 1 });
        rage.OnAwake();
        rage.UpdateLogic(BattleDefine.frameLen);
        rage.UpdateLogic(BattleDefine.frameLen);
        rage.RemoveEvent(0);
        Assert.Equal(0, rage.rageLastingTime);
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Game.Bussiness;
using Game.Logic;
using UnityEngine;
using Xunit;

// The battle's data and controllers through their own code: recorded frames, the logic random, battle timers.
[Collection("Frame")]
public class BattleDataTests
{
    static void PrepareFrameFile()
    {
        var path = (string)typeof(FrameOpUtils).GetField("frameFile", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        FrameOpUtils.DeleteLocalFrameFile();
        FrameOpUtils.MakesureLocalFrameFile();
    }

    [Fact]
    public void SavedFramesReadBackTheSame()
    {
        PrepareFrameFile();
        try
        {
            var first = BattleFrame.Create(3, new List<byte[]> { new byte[] { 1, 2, 3 }, new byte[] { 250 } });
            var second = BattleFrame.Create(4, new List<byte[]>());
            FrameOpUtils.SaveLocalFrame(1, first.frame, first.opCount, first.frameOps);
            FrameOpUtils.SaveLocalFrame(2, second.frame, second.opCount, second.frameOps);

            BattleFrame[] frames = FrameOpUtils.ReadAllLocalFrame(out int total);

            Assert.Equal(2, total);
            Assert.Equal(new[] { 3, 4 }, frames.Select(f => f.frame));
            Assert.Equal(new[] { 2, 0 }, frames.Select(f => f.opCount));
            Assert.Equal(new byte[] { 1, 2, 3 }, frames[0].frameOps[0].bytes);
            Assert.Equal(new byte[] { 250 }, frames[0].frameOps[1].bytes);
        }
        finally
        {
            FrameOpUtils.DeleteLocalFrameFile();
        }
    }

    [Fact]
    public void FrameFileMatchesOnlyTheResVersionItWasMadeWith()
    {
        var ctx = GameContext.GetInstance();
        long version = ctx.ResVersion;
        try
        {
            ctx.ResVersion = 0x1_0000_0007L;
            PrepareFrameFile();
            Assert.True(FrameOpUtils.IsMatchResVersion());

            ctx.ResVersion = 8;
            FrameOpUtils.MakesureLocalFrameFile();
            Assert.False(FrameOpUtils.IsMatchResVersion());
        }
        finally
        {
            FrameOpUtils.DeleteLocalFrameFile();
            ctx.ResVersion = version;
        }
    }

    static List<int> ShuffledFromSeed(ulong seed, List<int> input)
    {
        var list = new List<int>(input);
        BattleDefine.random = new SRandom(seed);
        BattleDefine.logicRandom = true;
        try
        {
            AlgoUtils.Shuffle(list);
        }
        finally
        {
            BattleDefine.logicRandom = false;
        }
        return list;
    }

    [Fact]
    public void ShuffleGivesTheSameOrderFromTheSameSeed()
    {
        var input = Enumerable.Range(1, 40).ToList();

        var once = ShuffledFromSeed(20240601, input);
        var twice = ShuffledFromSeed(20240601, input);

        Assert.Equal(once, twice);
        Assert.NotEqual(input, once);
        Assert.Equal(input, once.OrderBy(x => x));
    }

    [Fact]
    public void AHundredPercentChanceAlwaysHits()
    {
        BattleDefine.random = new SRandom(20240601);
        BattleDefine.logicRandom = true;
        try
        {
            Assert.All(Enumerable.Range(0, 1000), _ => Assert.True(BattleHelper.CalcPercent(100)));
        }
        finally
        {
            BattleDefine.logicRandom = false;
        }
    }

    [Fact]
    public void ShuffleOutsideALogicFrameThrows()
    {
        BattleDefine.logicRandom = false;
        Assert.Throws<Exception>(() => AlgoUtils.Shuffle(new List<int> { 1, 2, 3 }));
    }

    [Fact]
    public void BattleTimerFiresAfterItsScaledTime()
    {
        int calls = 0;
        var timer = BattleTimerManager.Instance.AddTimer(1, 1f, _ => calls++);
        Time.timeScale = 0.5f;
        try
        {
            // The first frame only starts the timer; then each 0.5 s frame counts 0.25 s of battle time.
            for (int i = 0; i < 4; i++) PlayerLoop.Step(0.5f);
            Assert.Equal(0, calls);
            PlayerLoop.Step(0.5f);
            Assert.Equal(1, calls);
            for (int i = 0; i < 8; i++) PlayerLoop.Step(0.5f);
            Assert.Equal(1, calls);
        }
        finally
        {
            Time.timeScale = 1f;
            BattleTimerManager.Instance.RemoveTimer(timer);
        }
    }

    [Fact]
    public void PausedBattleTimerWaits()
    {
        int calls = 0;
        var timer = BattleTimerManager.Instance.AddTimer(0, 0.1f, _ => calls++);
        try
        {
            PlayerLoop.Step(0.1f);
            BattleTimerManager.Instance.SetPause(true);
            for (int i = 0; i < 5; i++) PlayerLoop.Step(0.1f);
            Assert.Equal(0, calls);

            BattleTimerManager.Instance.SetPause(false);
            PlayerLoop.Step(0.1f);
            Assert.Equal(1, calls);
        }
        finally
        {
            BattleTimerManager.Instance.SetPause(false);
            BattleTimerManager.Instance.RemoveTimer(timer);
        }
    }

    [Fact]
    public void FixedGenUnitOfARoundIsItsFirstOrThatOfTheGateNamed()
    {
        var proxy = new BattleLevelProxy(null);
        var west = new GenUnitBase(new GateElement { gateId = 11 }, null);
        var east = new GenUnitBase(new GateElement { gateId = 12 }, null);
        proxy.fixedGenUnitList[2] = new List<GenUnitBase> { west, east };

        Assert.Same(west, proxy.GetFixedGenUnit(2));
        Assert.Same(east, proxy.GetFixedGenUnit(2, 12));
        Assert.Null(proxy.GetFixedGenUnit(2, 13));
        Assert.Null(proxy.GetFixedGenUnit(3));
    }

    [Fact]
    public void PvpBattleRunsOnTheSingleBoardRoutesToItsResult()
    {
        // The PvP battle main.lua enters after the co-op one: its monsters walk the routes BattleDefine.routeConfig
        // gives PvP; the opponent's reaches its rampart and strikes its side's life of 15 away, 10 a strike, the player
        // wins, and the spar is sent, settled and left.
        string printed = StartTests.EnsureStarted();
        Assert.Contains("pvp: entered level 104 (type 3)\ttrue\tgroups (me, pk)\t1\t2\tisSimulateBattle\ttrue", printed);
        Assert.Contains("pvp: life\t15\tat logic frame\t0", printed);
        Assert.Contains("pvp: life\t5\tat logic frame\t202", printed);
        Assert.Contains("pvp: life\t0\tat logic frame\t218", printed);
        Assert.Contains("pvp: over\ttrue\tresult\t1", printed);
        Assert.Contains("pvp: sent 16509\t1\t104\t1\t14388\t1\t100", printed);
        Assert.Contains("pvp: settled\ttrue\tresult\t1", printed);
        Assert.Contains("pvp: left after\t161\tframes\tfalse", printed);
    }

    [Fact]
    public void TemplateBattleFromTheTemplateServerRunsToItsEndAndCloses()
    {
        // The template battle main.lua plays before the replay: the template picked in the debug view comes from the
        // template server stand-in, the server's 16499 (flag 1) begins it, its layout places the two heroes, they kill the
        // monsters, and the battle ends as a template battle: closed, it leaves for the main UI's battlefield.
        string printed = StartTests.EnsureStarted();
        Assert.Contains("template: sent 16499\t107\t20240611\t20240612\tview shown\tfalse", printed);
        Assert.Contains("template: heroes 1001, 1002 placed at logic frame\t6", printed);
        Assert.Contains("template: ended and closed\tfalse\tleft for the main UI's battlefield\ttrue\ttrue", printed);
    }

    [Fact]
    public void SkillPreviewPlacesTheTroopAndClearsItsMonsters()
    {
        string printed = StartTests.EnsureStarted();
        // The troop AI placed hero 1002 by its base id on grid 57 and the troop's next hero, 1001, among the chapter's
        // three stand monsters and the two hidden transition monsters.
        Assert.Contains("preview: entered, running\ttrue\tstand monster\t6\ttransition monsters made\ttrue\t"
            + "monsters [1,2,3,6,7,8] heroes [1001#1,1002#1] stand top true transition tops false", printed);
        // ClearAllMonster kills the moving transition monsters, the gate monsters and the stand monsters alike.
        Assert.Contains("preview: all monsters cleared\tmonsters [] heroes [1001#2,1002#2] stand top false", printed);
        Assert.Contains("preview: left\tfalse\tfalse", printed);
    }
}

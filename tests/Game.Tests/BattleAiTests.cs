using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Game.Bussiness;
using Game.BussinessData;
using Xunit;

// Battle AI and actions. BTree.Update ends a tree at once unless the battle's entity proxy holds the
// caster, which takes a whole battle; so trees are built with BTree.Create, as skills build them, and
// driven one level down through the root's BNode.Update, which is what BTree.Update calls each frame.
[Collection("Frame")]
public class BattleAiTests
{
    // A monster that reaches the rampart takes its rampart skill and the AI that casts it (AIDefine.NameToId.findEntity,
    // a FloorUnitAi): in the example lost battle of main.lua (level 103) the monsters bite the rampart's life away and
    // the battle is lost, sent and settled.
    [Fact]
    public void MonstersAtTheRampartLoseTheBattle()
    {
        string printed = StartTests.EnsureStarted();
        Assert.Contains("lost battle: life\t20\tat logic frame\t203", printed);
        Assert.Contains("lost battle: life\t0\tat logic frame\t219", printed);
        Assert.Contains("lost battle: over\ttrue\tresult\t-1", printed);
        Assert.Contains("lost battle: sent 16509\t-1\t103\t1\t14454\t0\t0", printed);
        Assert.Contains("lost battle: settled\ttrue\tresult\t-1", printed);
    }

    // A skill as a tree sees it: its per-node switches and waitEnd. Its constructor needs the battle's
    // config tables and a caster, so the object is made bare with only its node-switch table set.
    private static GeometryEntitySkill Skill()
    {
        var skill = (GeometryEntitySkill)RuntimeHelpers.GetUninitializedObject(typeof(GeometryEntitySkill));
        typeof(GeometrySkillBase).GetField("skillTreeNodeParams", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(skill, new Dictionary<int, object>());
        return skill;
    }

    private static SkillTreeNodeInfo Node(int id, string className, int[] childs, params (string, DynamicValueInfo)[] param)
    {
        return new SkillTreeNodeInfo
        {
            id = id,
            className = className,
            childs = childs,
            param = param.ToDictionary(p => p.Item1, p => p.Item2),
        };
    }

    private static SkillTreeNodeInfo Wait(int id, int waitTime, params (string, DynamicValueInfo)[] more)
    {
        return Node(id, "ActionWait", new int[0], more.Prepend(("waitTime", new DynamicValueInfo(waitTime))).ToArray());
    }

    // A sequence in hybird_success mode needing more successes than its one child can give: it fails.
    private static SkillTreeNodeInfo Failing(int id, int waitId)
    {
        return Node(id, "BNodeSequence", new[] { waitId }, ("mode", new DynamicValueInfo(3)), ("hybirdNum", new DynamicValueInfo(100)));
    }

    private static BTree Tree(int root, BTreeInput input, params SkillTreeNodeInfo[] nodes)
    {
        var config = new SkillTreeInfo { id = 900, root = root, nodes = nodes.ToDictionary(n => n.id) };
        BTree tree = BTree.Create<BTree>(config);
        tree.input = input;
        return tree;
    }

    private static BTreeInput Input(int playSpeed = 1000)
    {
        return new BTreeInput { skill = Skill(), playSpeed = playSpeed };
    }

    private static BNodeState[] Run(BNode node, int delta, int frames)
    {
        return Enumerable.Range(0, frames).Select(_ => node.Update(delta)).ToArray();
    }

    [Fact]
    public void SequenceOfTwoWaitsRunsUntilBothHavePassedThenSucceeds()
    {
        // Children listed before their parent: Create links them after every node is built.
        BTree tree = Tree(1, Input(), Wait(2, 100), Wait(3, 100), Node(1, "BNodeSequence", new[] { 2, 3 }));

        // The first wait ends at 100 and the second starts in that same frame with the same delta.
        Assert.Equal(new[] { BNodeState.running, BNodeState.running, BNodeState.success },
            Run(tree.nodeDict[1], 50, 3));
    }

    [Fact]
    public void NodeClassesTheFactoryDoesNotListAreMadeByReflection()
    {
        BTree tree = Tree(1, Input(), Node(2, "ActionShakeScreen", new int[0]), Node(1, "BNodeSequence", new[] { 2 }));

        Assert.IsType<ActionShakeScreen>(tree.nodeDict[2]);
    }

    [Fact]
    public void FailingChildInFailureReturnModeIsRunAgainAndTheNextChildWaits()
    {
        BTreeInput input = Input();
        BTree tree = Tree(1, input, Wait(4, 0), Failing(2, 4), Wait(3, 0), Node(1, "BNodeSequence", new[] { 2, 3 }));
        BNode root = tree.nodeDict[1];

        Assert.Equal(new[] { BNodeState.running, BNodeState.running }, Run(root, 50, 2));

        // The skill switches the failing child off (a stored false skips it with success); the
        // sequence, still on that child, now goes on to the next one.
        input.skill.GetSkillTreeNodeParams()[2] = false;
        Assert.Equal(BNodeState.success, root.Update(50));
    }

    [Fact]
    public void HybirdSequenceCountsOnlyTheSuccessesOfTheCurrentRun()
    {
        // One success and one failure: 1 - 1 = 0 is below hybirdNum 1, so the sequence fails, and a
        // skill tree cast again must fail again rather than count the first cast's success.
        BTree tree = Tree(1, Input(), Wait(2, 0), Wait(4, 0), Failing(3, 4),
            Node(1, "BNodeSequence", new[] { 2, 3 }, ("mode", new DynamicValueInfo(3)), ("hybirdNum", new DynamicValueInfo(1))));

        Assert.Equal(new[] { BNodeState.failure, BNodeState.failure }, Run(tree.nodeDict[1], 50, 2));
    }

    [Fact]
    public void WaitIsShortenedOnlyBelowNormalSpeedUnlessNotSpeedUp()
    {
        var notSpeedUp = ("isNotSpeedUp", new DynamicValueInfo(true));
        // 500: a wait of 100 becomes 50, so one tick of 50 ends it.
        Assert.Equal(BNodeState.success, Tree(1, Input(500), Wait(1, 100)).nodeDict[1].Update(50));
        // 1500: not scaled, still 100.
        Assert.Equal(new[] { BNodeState.running, BNodeState.success }, Run(Tree(1, Input(1500), Wait(1, 100)).nodeDict[1], 50, 2));
        // 1500 with isNotSpeedUp: scaled to 150.
        Assert.Equal(new[] { BNodeState.running, BNodeState.running, BNodeState.success },
            Run(Tree(1, Input(1500), Wait(1, 100, notSpeedUp)).nodeDict[1], 50, 3));
    }

    [Fact]
    public void EndlessWaitEndsOnlyWhenTheSkillNamesItInWaitEndAndClearsTheSignal()
    {
        BTreeInput input = Input();
        BNode wait = Tree(7, input, Wait(7, -1)).nodeDict[7];

        Assert.Equal(new[] { BNodeState.running, BNodeState.running }, Run(wait, 100000, 2));
        input.skill.waitEnd = 8;
        Assert.Equal(BNodeState.running, wait.Update(50));
        input.skill.waitEnd = 7;
        Assert.Equal(BNodeState.success, wait.Update(50));
        Assert.Equal(0, input.skill.waitEnd);

        // Below normal speed the endless wait is not shortened into an end.
        Assert.Equal(BNodeState.running, Tree(7, Input(500), Wait(7, -1)).nodeDict[7].Update(50));
    }

    private static SkillRelTransInfo At(int x, int z, int dirX = 0, int dirZ = 1000)
    {
        return new SkillRelTransInfo { posX = x, posZ = z, dirX = dirX, dirZ = dirZ };
    }

    private static bool In(RangeInfo range, SkillRelTransInfo caster, int x, int z)
    {
        return GeometryFindEntity.IsInRange(new VInt3(x, 0, z), range, caster);
    }

    [Fact]
    public void EachRangeShapeHoldsAPointInsideAndNotOneOutside()
    {
        var circle = new RangeInfo { type = RangeDefine.RangeType.circle, radius = 2000 };
        Assert.True(In(circle, At(1000, 1000), 2000, 2500));
        Assert.False(In(circle, At(1000, 1000), 3100, 1000));

        var annulus = new RangeInfo { type = RangeDefine.RangeType.annulus, radius = 3000, inRadius = 1000 };
        Assert.True(In(annulus, At(0, 0), 2000, 0));
        Assert.False(In(annulus, At(0, 0), 500, 0));

        // Facing +x, opening 90 degrees: 30 degrees off the facing is in, behind is out.
        var sector = new RangeInfo { type = RangeDefine.RangeType.sector, radius = 3000, angle = 90 };
        Assert.True(In(sector, At(0, 0, 1000, 0), 1732, 1000));
        Assert.False(In(sector, At(0, 0, 1000, 0), -1000, 0));

        var aabb = new RangeInfo { type = RangeDefine.RangeType.aabb, width = 2000, height = 4000 };
        Assert.True(In(aabb, At(0, 0), 900, 1900));
        Assert.False(In(aabb, At(0, 0), 1100, 0));

        // Long along the diagonal facing, narrow across it.
        var obb = new RangeInfo { type = RangeDefine.RangeType.obb, width = 1000, height = 4000 };
        Assert.True(In(obb, At(0, 0, 1000, 1000), 1000, 1000));
        Assert.False(In(obb, At(0, 0, 1000, 1000), 1000, -1000));

        // A strip ahead of the caster: relative to it with dir 0, turned to the facing with dir 1.
        var strip = new[] { new VInt2(-500, 0), new VInt2(500, 0), new VInt2(500, 3000), new VInt2(-500, 3000) };
        var polygon = new RangeInfo { type = RangeDefine.RangeType.polygon, pos = strip };
        Assert.True(In(polygon, At(1000, 1000), 1000, 3000));
        Assert.False(In(polygon, At(1000, 1000), 3000, 1000));
        var turned = new RangeInfo { type = RangeDefine.RangeType.polygon, pos = strip, dir = 1 };
        Assert.True(In(turned, At(0, 0, 1000, 0), 2000, 0));
        Assert.False(In(turned, At(0, 0, 1000, 0), 0, 2000));

        Assert.True(In(new RangeInfo { type = RangeDefine.RangeType.full }, At(0, 0), 99999, -99999));
        Assert.False(In(new RangeInfo(), At(0, 0), 0, 0));
    }

    [Fact]
    public void ReversedCircleHoldsWhatIsOutside()
    {
        var circle = new RangeInfo { type = RangeDefine.RangeType.circle, radius = 2000, reverse = 1 };
        Assert.False(In(circle, At(0, 0), 500, 0));
        Assert.True(In(circle, At(0, 0), 5000, 0));
    }

    [Fact]
    public void OffsetMovesTheCentreAlongASlantedFacing()
    {
        // Facing (3, 4), offset 5000: the centre moves to (3000, 4000).
        var circle = new RangeInfo { type = RangeDefine.RangeType.circle, radius = 100, offset = 5000 };
        Assert.True(In(circle, At(0, 0, 3, 4), 3000, 4000));
        Assert.False(In(circle, At(0, 0, 3, 4), 0, 0));
    }

    private static BattleBaseEntity Unit(int id, int x, int z)
    {
        var entity = new BattleBaseEntity(new EntityData { id = id, attr = new EntityAttrDataInfo() });
        entity.SetFrameTargetPos(x, 0, z);
        entity.RecordLastPos();
        return entity;
    }

    [Fact]
    public void NearestDistanceSortPutsTheClosestFirst()
    {
        BattleBaseEntity self = Unit(1, 0, 0);
        var far = Unit(2, 0, 5000);
        var near = Unit(3, 1000, 0);
        var mid = Unit(4, -2000, 2000);
        var param = new FindEntityParam { targetPriorityType = BattleDefine.TargetPriorityType.self_lately_dis };
        param.SetEntity(self);

        var sorted = FindEntitySort.EntitySort(param, new List<BattleBaseEntity> { far, near, mid });

        Assert.Equal(new[] { 3, 4, 2 }, sorted.Select(e => e.entityData.id).ToArray());
    }

    [Fact]
    public void AiIdsTheFactoryDoesNotListAreMadeByReflection()
    {
        Assert.IsType<MountParrotUnitAi>(AIFactory.Instance.CreateAIBase((int)AIDefine.NameToId.MountParrotUnitAi));
    }

    // The arena battle against the robot main.lua enters (level 105): the robot's AI (BattleAiCtrl, the old model) plays
    // the opponent's side by its rule rows: four draws in its operation order, then two merges of its pairs; the idle
    // player's role is struck, the battle is lost, sent and settled.
    [Fact]
    public void ArenaRobotDrawsAndMergesToTheResult()
    {
        string printed = StartTests.EnsureStarted();
        Assert.Contains("arena: logic frame\t36\trobot draws hero\t1001\tplaced\t1", printed);
        Assert.Contains("arena: logic frame\t51\trobot draws hero\t1002\tplaced\t4", printed);
        Assert.Contains("arena: logic frame\t67\trobot merges two into hero\t1002\tplaced\t4", printed);
        Assert.Contains("arena: robot's draws\t4\tmerges\t2", printed);
        Assert.Contains("arena: over\ttrue\tresult\t-1", printed);
        Assert.Contains("arena: sent 16509\t-1\t105\t1\t13332\t1\t0", printed);
        Assert.Contains("arena: settled\ttrue\tresult\t-1", printed);
    }
}

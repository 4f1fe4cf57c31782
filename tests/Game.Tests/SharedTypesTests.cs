using System.Collections.Generic;
using System.Linq;
using Game.Logic;
using Xunit;

public class SharedTypesTests
{
    [Fact]
    public void FifoMapKeepsInsertionOrderThroughRemoveAndRepush()
    {
        var map = new FifoMap<int, string>();
        map.PushBack(3, "c");
        map.PushBack(1, "a");
        map.PushBack(2, "b");
        // A removed key that is pushed again goes to the back; key 3, pushed a second time, only
        // changes its value.
        map.Remove(1);
        map.PushBack(1, "a2");
        map.PushBack(3, "c2"); // an existing key keeps its place
        Assert.Equal(new[] { 3, 2, 1 }, map.Items().Select(n => n.Key).ToArray());
        // PopHead takes the head's value and drops the head, leaving 2 ("b") at the front.
        Assert.Equal("c2", map.PopHead());
        Assert.Equal("b", map.HeadValue());
        Assert.False(map.Contains(3));
        Assert.Equal(2, map.Count);
    }

    [Fact]
    public void FifoSetWalksByNodesInOrder()
    {
        var set = new FifoSet<string>();
        set.PushBack("x");
        set.PushBack("y");
        // The duplicate "x" is ignored and keeps its first place.
        set.PushBack("x");
        set.PushBack("z");
        set.Remove("y");
        var seen = new List<string>();
        for (var node = set.Items().First; node != null; node = node.Next) seen.Add(node.Value);
        Assert.Equal(new[] { "x", "z" }, seen);
    }

    [Fact]
    public void CloneEachCopiesADictionaryOfAnyTypeIntoANewOne()
    {
        var source = new Dictionary<string, object> { ["n"] = 1, ["inner"] = new Dictionary<string, object> { ["s"] = "x" } };
        // The nested dictionary is copied into a new instance rather than shared.
        var copy = (Dictionary<string, object>)Game.Bussiness.ObjectCloneUtils.CloneEach(source);
        Assert.NotSame(source["inner"], copy["inner"]);
        Assert.Equal("x", ((Dictionary<string, object>)copy["inner"])["s"]);
        var ints = new Dictionary<int, int> { [1] = 1 };
        // Value-typed dictionaries work too, and writing to the copy leaves the source unchanged.
        var intsCopy = (Dictionary<int, int>)Game.Bussiness.ObjectCloneUtils.CloneEach(ints);
        intsCopy[1] = 5;
        Assert.Equal(1, ints[1]);
    }

    [Fact]
    public void IntMathDividesTruncatingFlooringAndCeiling()
    {
        // 3700/120 = 30.83 truncates to 30; -7/3 truncates to -2, floors to -3 and ceils to -2.
        Assert.Equal(30, IntMath.Divide(3700, 120));
        Assert.Equal(-2, IntMath.Divide(-7, 3));
        Assert.Equal(-3, IntMath.DivideFloor(-7, 3));
        Assert.Equal(3, IntMath.DivideCeil(7, 3));
        Assert.Equal(-2, IntMath.DivideCeil(-7, 3));
        // 999² = 998001 and 1000² = 1000000, so the integer root of 999999 is 999.
        Assert.Equal(999, IntMath.Sqrt(999999));
    }

    [Fact]
    public void HeadingFromAngleIntTurnsForwardBackOntoTheTarget()
    {
        // The rule the entities use: AngleInt from forward, flipped to 2pi - angle when the target
        // is on the left, then RotateYVFactor(forward) faces the target and rad2Deg gives degrees * 1000.
        var target = new VInt3(-3000, 0, 0);
        VFactor angle = VInt3.AngleInt(VInt3.forward, target);
        // With the target on -x the cross term is positive, so the 90-degree angle becomes 270.
        if (VInt3.forward.x * target.z - target.x * VInt3.forward.z > 0)
        {
            angle = VFactor.twoPi - angle;
        }
        // Normalized to length 1000, so facing along -x reads x = -1000.
        var facing = VInt3.RotateYVFactor(VInt3.forward, angle, new VInt3()).Normalize();
        Assert.Equal(-1000, facing.x);
        Assert.Equal(0, facing.z);
        Assert.Equal(270, IntMath.Divide((angle * VFactor.rad2Deg).roundInt, 1000));
    }

    [Fact]
    public void NormalizeToKeepsDirectionAtTheGivenLength()
    {
        // (3000, 0, 4000) has length 5000; scaling it to 500 gives (300, 0, 400).
        var v = new VInt3(3000, 0, 4000).NormalizeTo(500);
        Assert.Equal(300, v.x);
        Assert.Equal(400, v.z);
    }

    [Fact]
    public void TimerCallsBackCountTimesFromTheNextUpdate()
    {
        var calls = new List<int>();
        TimerAction timer = null;
        // The callback reads count after it drops (1, then 0) and runCount before it rises (0,
        // then 1). That yields 10 and 1.
        timer = TimerManager.Instance.AddTimer(2, 1f, _ => calls.Add(timer.count * 10 + timer.runCount));
        TimerManager.Instance.Update(5f, 1f);
        TimerManager.Instance.Update(5f, 1f);
        TimerManager.Instance.Update(5f, 1f);
        Assert.Equal(new[] { 10, 1 }, calls);
        // Once its count is used up, the third update removes the timer.
        Assert.Null(TimerManager.Instance.GetTimer(timer.id));
    }
}

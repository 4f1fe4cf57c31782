using Xunit;

// The server's frame message (16508) in the co-op battle main.lua enters after the PvE one: its op read into the
// action its id names (BattleDefine.FrameActionClass), run by the battle at its frame and kept among its op frames.
[Collection("Frame")]
public class FrameSyncTests
{
    [Fact]
    public void Recv16508OpIsAppliedInTheCoopBattle()
    {
        string printed = StartTests.EnsureStarted();
        Assert.Contains("frame sync: co-op battle entered\ttrue\ttrue", printed);
        // The place_role op placed the player's hero (none was placed before it); its frame is the one op frame.
        Assert.Contains("frame sync: place_role op applied, heroes placed\t0\t1\top frames\t1", printed);
        // An op id without an action class fails in the lookup's assert, as main.lua shows under pcall.
        Assert.Contains("frame sync: op without action\tfalse\tValue cannot be null. (Parameter 'type')", printed);
        Assert.Contains("frame sync: co-op battle left\tfalse", printed);
    }

    // The report replay: the example battle with one summon (op place_role_integrate), replayed from that op through
    // BeginReplayBattle, ends as the battle did (the summon's hero helps: it ends before the battle without one, frame 198).
    [Fact]
    public void ReplayFromTheSummonOpEndsAsTheBattle()
    {
        string printed = StartTests.EnsureStarted();
        Assert.Contains("replay: summon op at logic frame\t3\thero\t1\tgrid\t9", printed);
        Assert.Contains("replay: the battle\tresult 1 logic frame 150 damage 3000 placed 3 16509 1 101 1 9900 3 100", printed);
        Assert.Contains("replay: its replay\tresult 1 logic frame 150 damage 3000 placed 3 16509 1 101 1 9900 3 100", printed);
    }
}

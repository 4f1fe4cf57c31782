using System.Collections.Generic;
using Game.Bussiness;
using Game.Logic;
using LuaInterface;
using Xunit;

// The server's frame message (16508) after the start: each op read into the action its id names
// (BattleDefine.FrameActionClass) and queued for its frame.
[Collection("Frame")]
public class FrameSyncTests
{
    [Fact]
    public void Recv16508ReadsEachOpIntoItsAction()
    {
        string printed = StartTests.EnsureStarted();
        Assert.Contains("frame sync: place_role op read", printed);
        // An op id without an action class fails in the lookup's assert, as main.lua shows under pcall.
        Assert.Contains("frame sync: op without action\tfalse\tValue cannot be null. (Parameter 'type')", printed);

        var queued = new Dictionary<int, List<BattleBaseFrameAction>>();
        Facade.GetCtrl<BattleFrameActionCtrl>().SetFrameAction(queued);
        int frame = Facade.GetProxy<BattlePvpProxy>().frame + 1;
        LuaState lua = GameContext.GetInstance().LuaState;
        CSBattleEntrance.Instance.Recv16508(lua.DoString<LuaTable>("return { frame = " + frame + " }"), lua.DoString<LuaTable>(
            "return { { frameAction = 1, grid = 57, heroId = 1, groupIndex = 1, isPlaceBattleing = true, drawSource = 1, step = 2 } }"));

        // place_role is read into the integrate action the placement handlers take.
        var place = Assert.IsType<PlaceRoleIntegrateFrameAction>(Assert.Single(queued[frame]));
        Assert.Equal(BattleDefine.FrameAction.place_role, place.frameAction);
        Assert.Equal((57, 1, 1, true, 1, 2), (place.grid, place.heroId, place.groupIndex, place.isPlaceBattleing, place.drawSource, place.step));
    }
}

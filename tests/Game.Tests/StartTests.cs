using System;
using System.IO;
using Xunit;

// Runs the start as `dotnet run --project start` does: the scene, GameStart, lua/main.lua, the battle entrance
// initialized, frames until Done.
[Collection("Frame")]
public class StartTests
{
    [Fact]
    public void StartRunsMainLuaThroughTheWraps()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        int exitCode;
        try
        {
            exitCode = Program.Main(new string[0]);
        }
        finally
        {
            Console.SetOut(console);
        }
        string printed = output.ToString();

        Assert.True(exitCode == 0, printed);
        // A C# object made by Lua through its wrap, written and read back.
        Assert.Contains("VerticesAnimationAsset.New():\thero_1001\t24", printed);
        // Instance methods of the game's context called from Lua, their results handed back.
        Assert.Contains("GameContext:GetRemoteUrl():\t" + Game.Logic.GameContext.GetInstance().RemoteUrl + "sound/bgm/3.mp3", printed);
        Assert.Contains("GameContext scene objects found:\ttrue\ttrue\ttrue", printed);
        // The hot update view, shown from Lua, reads the loading page GameStart made each frame without an exception.
        Assert.Contains("OnlineHotUpdateManager:ShowHotUpdateView(): shown, progress for\t5\tframes", printed);
        // A C# exception in a wrap surfaces in Lua as an error with its message.
        Assert.Contains("Spine.Skeleton.New(nil):\tfalse\t", printed);
        Assert.Contains("data cannot be null", printed);
        // The start initialized the battle entrance against the Lua side in lua/host.lua, and Lua reads it back.
        Assert.True(CSBattleEntrance.Instance.isBattleInitializeFinish);
        Assert.Contains("CSBattleEntrance.Instance:\ttrue\tfalse\tfalse\ttrue\t0", printed);
        // The example PvE battle: preloaded, entered, its level places the two heroes and its gate makes the monsters,
        // then it is left.
        Assert.Contains("battle: preload completed\ttrue", printed);
        Assert.Contains("battle: entered\ttrue\ttrue", printed);
        Assert.Contains("battle: heroes placed\t2\ttrue", printed);
        Assert.Contains("battle: monsters made\t3", printed);
        Assert.Contains("battle: left\tfalse", printed);
        // Lua's Update stepped by the frames until the script set Done.
        Assert.Contains("Update: 3 frames, 0.100 s", printed);
    }
}

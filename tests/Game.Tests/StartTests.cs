using System;
using System.IO;
using Xunit;

// Runs the start as `dotnet run --project start` does: the scene, GameStart, lua/main.lua, the battle entrance
// initialized, frames until Done.
[Collection("Frame")]
public class StartTests
{
    // The start runs once per test process, and the tests that need it started share that run: the battle's C#
    // modules are set up once (CSBattleEntrance.Initialize) and keep the Lua functions of the first Lua state.
    static readonly Lazy<(int exitCode, string printed)> Run = new Lazy<(int, string)>(() =>
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            return (Program.Main(new string[0]), output.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    });

    internal static string EnsureStarted()
    {
        Assert.True(Run.Value.exitCode == 0, Run.Value.printed);
        return Run.Value.printed;
    }

    [Fact]
    public void StartRunsMainLuaThroughTheWraps()
    {
        string printed = EnsureStarted();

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
        // The heroes' normal attacks kill the three monsters of 1000 hp by the battle's rules: the battle is won,
        // its end sent, settled, its result shown (each hero's damage, the life left) and left.
        Assert.Contains("battle: logic frame\t198\tdamage\t3000", printed);
        Assert.Contains("battle: over\ttrue\tresult\t1", printed);
        Assert.Contains("battle: sent 16509\t1\t101\t1\t13068\t3\t100", printed);
        Assert.Contains("battle: settled\ttrue\tresult\t1", printed);
        Assert.Contains("\"heroAllDmgs\":{\"1\":[{\"baseId\":1001,\"value\":1750,", printed);
        Assert.Contains("\"life\":3,\"maxLife\":3", printed);
        Assert.Contains("battle: left\tfalse", printed);
        // Lua's Update stepped by the frames until the script set Done.
        Assert.Contains("Update: 3 frames, 0.100 s", printed);
    }
}

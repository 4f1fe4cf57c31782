using UnityEngine;
using System.Diagnostics;
using LuaInterface;

[CustomLuaClass]
public class HookUtils
{
    /// <summary>
    /// Static, so there is one timing session for the whole process.
    /// </summary>
    static bool isStart = false;
    static double totalTime = 0.0;
    static Stopwatch watch = new Stopwatch();

    public static void Start()
    {
        totalTime = 0.0;
        isStart = true;
    }

    public static void Begin(string methodName)
    {
        if (!isStart)
        {
            return;
        }
        // Reset before Start makes each Begin/End pair time only its own span. A nested Begin
        // restarts the outer span.
        watch.Reset();
        watch.Start();
    }

    public static void End(string methodName)
    {
        if (!isStart)
        {
            return;
        }
        watch.Stop();
        // Sums across calls: 3 ms and 5 ms give 8.
        totalTime += watch.Elapsed.TotalMilliseconds;
    }

    public static void Stop()
    {
        isStart = false;
        watch.Reset();
    }

    public static void ToMessage()
    {
        // Logs the total in milliseconds at error level.
        UnityEngine.Debug.LogError("总耗时：" + totalTime);
    }

}

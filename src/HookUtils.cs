/*
 * Adds up the wall-clock milliseconds spent inside Begin/End pairs between Start and Stop, and
 * logs the total. A depth counter lets pairs nest, and only the outermost pair starts and stops
 * the shared Stopwatch, so nested time is counted once. The method name arguments are not used.
 */
using UnityEngine;
using System.Diagnostics;
using LuaInterface;

[CustomLuaClass]
public class HookUtils
{
    static bool isStart = false;
    static double totalTime = 0.0;
    static Stopwatch watch = new Stopwatch();
    static int depth = 0;

    public static void Start()
    {
        // Start clears the total and depth but not the stopwatch; the first outer Begin resets it.
        totalTime = 0.0;
        depth = 0;
        isStart = true;
    }

    public static void Begin(string methodName)
    {
        if (!isStart)
        {
            return;
        }
        // Reset before Start makes each outermost Begin/End pair time only its own span. A nested
        // Begin is timed within the outer span.
        if (depth++ == 0)
        {
            watch.Reset();
            watch.Start();
        }
    }

    public static void End(string methodName)
    {
        if (!isStart)
        {
            return;
        }
        if (depth > 0)
        {
            depth--;
        }
        if (depth > 0)
        {
            return;
        }
        watch.Stop();
        totalTime += watch.Elapsed.TotalMilliseconds;
    }

    public static void Stop()
    {
        isStart = false;
        watch.Reset();
    }

    public static void ToMessage()
    {
        // Logged at error level; the total is in milliseconds.
        UnityEngine.Debug.LogError("总耗时：" + totalTime);
    }

}

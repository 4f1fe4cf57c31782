using UnityEngine;

/// <summary>
/// Dims the screen when the player has been idle: OnTick, called each frame, puts the game to sleep after
/// SleepSeconds without OnWakeUp (while canCheck); sleeping lowers the light to SleepLight and waking puts
/// the normal light back. Pausing the app stops the count.
/// </summary>
public class CSSleepManager
{
    private static CSSleepManager instance;

    public static CSSleepManager GetInstance()
    {
        if (instance == null) instance = new CSSleepManager();
        return instance;
    }

    public const float SleepSeconds = 120f;
    public const int SleepLight = 20;
    public const int NormalLight = 100;

    public bool IsWakeUp { get; set; } = true;
    public bool canCheck { get; set; }

    /// <summary>The light (0 to 100) the screen is at.</summary>
    public int Light { get; private set; } = NormalLight;

    private float lastActiveTime;
    private bool paused;

    public void InitFunction()
    {
        lastActiveTime = Time.realtimeSinceStartup;
        IsWakeUp = true;
        canCheck = true;
        ResetLight();
    }

    public void OnTick()
    {
        if (!canCheck || paused || !IsWakeUp) return;
        if (Time.realtimeSinceStartup - lastActiveTime >= SleepSeconds) OnSleep();
    }

    public void OnSleep()
    {
        IsWakeUp = false;
        SetLight(SleepLight);
    }

    public void OnWakeUp()
    {
        lastActiveTime = Time.realtimeSinceStartup;
        if (IsWakeUp) return;
        IsWakeUp = true;
        ResetLight();
    }

    public void OnPause()
    {
        paused = true;
    }

    public void OnResume()
    {
        paused = false;
        OnWakeUp();
    }

    public void SetLight(int light)
    {
        Light = Mathf.Clamp(light, 0, NormalLight);
    }

    public void ResetLight()
    {
        SetLight(NormalLight);
    }
}

/*
 * Plays vertex animation by swapping a MeshFilter's shared mesh through a per-clip array of baked
 * meshes. Setup runs in order: SetAnimationNameIndex gives each clip name a slot and sizes the
 * storage, then AddAnimationClip fills a slot's meshes and length. Play or InitAnimation then
 * selects a clip by name. The owner calls Update with the current time, which converts elapsed
 * time into whole frames using frameTime, the play speed and AnimationManager.GameSpeed, and
 * carries the fractional remainder forward. Nothing advances until the owner sets isLoaded.
 */
using System.Collections.Generic;
using Game.Logic;
using LuaInterface;
using UnityEngine;

[CustomLuaClass]
public class VerticesAnimation
{
    public int ModelId;

    bool isLoop = false;
    bool isPlaying = false;

    float animationPlaySpeed = 1;

    int animationIndex = 0;
    int animationLastIndex = 0;
    Mesh[] aryMeshes;

    public MeshFilter meshFilter;

    Vector3[][][] animatonClips;
    float[] animatonClipsLength;
    string curAnimationClipName = "";

    /// <summary>
    /// Per-frame time used for clip lengths in AddAnimationClip and by setFrameTime.
    /// </summary>
    public float defTimeDelta = 0.033f;

    float frameTime = 0.033333335f;

    /// <summary>
    /// Update measures elapsed time from here; it is moved forward only by the whole frames
    /// consumed, so leftover time isn't lost.
    /// </summary>
    long lastTime = 0;
    private Mesh[][] animaitonMeshes;
    private string[] animaitonIndexToName;
    private string currentAnimationName;

    public bool isLoaded = false;

    public VerticesAnimation(MeshFilter meshFilter, int modelId)
    {
        this.meshFilter = meshFilter;
        this.ModelId = modelId;
    }

    public void Clear()
    {
        meshFilter = null;
        frameTime = 0;
        animationIndex = 0;
        animatonClips = null;
        animatonClipsLength = null;
        animatonClips = null;
        aryMeshes = null;
        animaitonMeshes = null;
    }

    ~VerticesAnimation()
    {
    }

    public void Update(long currentTime)
    {
        // A zero or negative game speed pauses playback.
        if (AnimationManager.GameSpeed <= 0)
        {
            return;
        }
        if (!isLoaded)
        {
            return;
        }
        if (isPlaying)
        {
            int length = aryMeshes.Length;
            // At the last frame, looping clips restart at frame 0 of the same clip, while one-shot
            // clips hold the last frame and stop.
            if (animationIndex + 1 >= length)
            {
                if (isLoop)
                {
                    Play(currentTime);
                    return;
                }
                else
                {
                    animationIndex = length - 1;
                    Stop();
                    return;
                }
            }
            else
            {
                // Elapsed time is converted to frames: with frameTime 0.033333335, speed 1 and
                // GameSpeed 1, an elapsed 110 gives 110 / 0.0333 × 0.001 = 3.3 frames, so interval
                // is 3.
                var timeDuration = (currentTime - lastTime) / frameTime * animationPlaySpeed * AnimationManager.GameSpeed * 0.001f;
                int interval = Mathf.FloorToInt(timeDuration);
                if (interval >= 1)
                {
                    // A looping clip wraps a jump that overshoots the end; a one-shot clip holds at
                    // its last frame. The end check above only runs on the next Update.
                    int index = isLoop ? (animationIndex + interval) % length : Mathf.Min(animationIndex + interval, length - 1);
                    // Example: with length 10, frame 8 and interval 4, a looping clip gives 12 %
                    // 10 = 2 and a one-shot clip gives 9.
                    animationIndex = index;
                    SelectFrame(animationIndex);
                    // Converts the leftover 0.3 frame back to time: 0.3 / 0.001 × 0.0333 ≈ 10, so
                    // lastTime becomes currentTime − 10 and that time counts toward the next
                    // Update.
                    int lastDiff = Mathf.RoundToInt((timeDuration - interval) / (animationPlaySpeed * AnimationManager.GameSpeed * 0.001f) * frameTime);
                    lastTime = currentTime - lastDiff;
                }
            }

        }
    }


    /// <summary>
    /// Skips silently when no clip is selected, the clip is empty, or the filter was cleared.
    /// </summary>
    void SelectFrame(int number)
    {
        if (aryMeshes == null)
        {
            return;
        }
        if (aryMeshes.Length == 0)
        {
            return;
        }
        if (meshFilter == null)
        {
            return;
        }
        RefreshMesh(number);
    }

    void RefreshMesh(int number)
    {
        meshFilter.sharedMesh = aryMeshes[number];
        animationLastIndex = number;
    }

    /// <summary>
    /// Restarts the currently selected clip from frame 0 at the given time; Update uses this to
    /// loop.
    /// </summary>
    public void Play(long currentTime)
    {
        animationIndex = 0;
        animationLastIndex = -1;
        SelectFrame(animationIndex);
        lastTime = currentTime;
        isPlaying = true;
    }

    public void Play(string clipName, bool isLoop)
    {
        Play(clipName, 0, isLoop);
    }

    public void Play(string clipName, int frameIndex, bool isLoop)
    {
        this.isLoop = isLoop;
        // The Dictionary indexer throws KeyNotFoundException for a name not registered through
        // SetAnimationNameIndex.
        ushort index = animaitonNameToIndex[clipName];
        currentAnimationName = clipName;
        // Null if AddAnimationClip was never called for this name, in which case SelectFrame shows
        // nothing.
        aryMeshes = this.animaitonMeshes[index];
        // frameIndex is used as given, so it must be below the clip's mesh count.
        animationIndex = frameIndex;
        animationLastIndex = -1;
        SelectFrame(animationIndex);
        lastTime = Utils.GetTimeInMillisecond(); ;
        isPlaying = true;
    }

    /// <summary>
    /// Shows the clip's first frame without starting playback; isPlaying stays false, so Update
    /// does nothing until Play.
    /// </summary>
    public void InitAnimation(string clipName)
    {
        this.isLoop = false;
        ushort index = animaitonNameToIndex[clipName];
        aryMeshes = this.animaitonMeshes[index];
        animationIndex = 0;
        animationLastIndex = -1;
        SelectFrame(animationIndex);
        lastTime = Utils.GetTimeInMillisecond(); ;
        isPlaying = false;
    }

    public void SetAnimationNameIndex(string[] animNames)
    {
        this.animaitonIndexToName = animNames;
        // Replaces any earlier mapping; Dictionary.Add throws on a duplicate name.
        animaitonNameToIndex.Clear();
        var animCount = (ushort)animNames.Length;
        for (ushort i = 0; i < animCount; i++)
        {
            animaitonNameToIndex.Add(animNames[i], i);
        }
        // Fresh arrays discard any clips added earlier, so AddAnimationClip must follow this call.
        this.animatonClipsLength = new float[animCount];
        this.animatonClips = new Vector3[animCount][][];
        this.animaitonMeshes = new Mesh[animCount][];
    }

    public void AddAnimationClip(string clipName, Mesh[] meshes)
    {
        var index = animaitonNameToIndex[clipName];
        // Example: 30 meshes × 0.033 gives 0.99.
        var animationLength = meshes.Length * defTimeDelta;
        animatonClipsLength[index] = animationLength;
        animaitonMeshes[index] = meshes;
    }

    public void Stop()
    {
        isPlaying = false;
        // Re-applies the current frame so the mesh matches animationIndex, such as the clamped
        // last frame.
        SelectFrame(animationIndex);
    }

    public bool IsStop()
    {
        return !isPlaying;
    }

    public float GetAnimationLength(string clipName)
    {
        var index = animaitonNameToIndex[clipName];
        return animatonClipsLength[index];
    }


    //frame work:
    //in step 1, set total time, set the animation list;
    //in step 2, each time get target animation list;
    //in step 3, use play on expect time;

    Dictionary<string, ushort> animaitonNameToIndex = new Dictionary<string, ushort>();

    public string GetCurrentAnimationName()
    {
        return currentAnimationName;
    }

    public int GetCurrentAnimationFrame()
    {
        return animationIndex;
    }

    public void SetSpeed(float speed)
    {
        animationPlaySpeed = speed;
        // Frame time is recomputed only while curAnimationClipName is non-empty; the speed itself
        // is applied by Update on the next tick.
        if (curAnimationClipName.Length > 0)
        {
            setFrameTime();
        }
    }

    void setFrameTime()
    {
        float value = defTimeDelta;
        // Example: a defTimeDelta of 0.033 gives 33.
        frameTime = value * 1000;
    }

}

/*
 * Plays an array of sprites on the attached SpriteRenderer, spreading animationDuration evenly
 * over the frames. Awake caches the renderer. Initialize runs on every enable and from SetSprites;
 * it resets the timer and shows frame 0. Update then accumulates time, can advance several frames
 * in one tick, and at the end either wraps around or stops on the last frame.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteSequencePlayer : MonoBehaviour
{
    [Tooltip("动画总时长，秒")]
    [SerializeField] public float animationDuration = 1f;
    
    [Tooltip("是否循环播放")]
    [SerializeField] public bool loop = true;
    
    [Tooltip("序列帧精灵数组")]
    [SerializeField] public Sprite[] sprites;

    private SpriteRenderer spriteRenderer;
    private int frameCount;
    private float frameTime; // 每帧时间
    private float timer;
    private int currentFrame;
    private bool isPlayeing;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// 当物体被激活时，自动播放
    /// </summary>
    private void OnEnable()
    {
        Initialize();
    }

    public void Initialize()
    {
        if (sprites == null || sprites.Length == 0)
        {
            Debug.LogWarning("SpriteSequencePlayer：没有设置序列帧Sprites");
            isPlayeing = false;
            return;
        }

        frameCount = sprites.Length;
        // Example: a duration of 1 with 4 sprites gives 0.25 seconds per frame.
        frameTime = animationDuration / frameCount; // 动态计算每帧时间
        timer = 0f;
        currentFrame = 0;
        spriteRenderer.sprite = sprites[0];
        isPlayeing = true;
    }

    private void Update()
    {
        if (!isPlayeing)
        {
            return;
        }
        // A single sprite is already shown by Initialize, so there is nothing to advance.
        if (frameCount <= 1)
        {
            return;
        }

        timer += Time.deltaTime;

        // 计算需要切换的帧数
        int framesToAdvance = Mathf.FloorToInt(timer / frameTime);
        if (framesToAdvance > 0)
        {
            // Only the remainder is kept so leftover time carries into the next tick; e.g.
            // frameTime 0.25 and timer 0.6 advance 2 frames and leave 0.1.
            timer -= framesToAdvance * frameTime;
            currentFrame += framesToAdvance;

            if (currentFrame >= frameCount)
            {
                if (loop)
                {
                    // Wraps even when several loops were skipped in one tick, e.g. frame 5 of 4
                    // frames becomes frame 1.
                    currentFrame %= frameCount;
                }
                else
                {
                    currentFrame = frameCount - 1; // 保持最后一帧
                    // Once stopped, Update returns early until Initialize runs again.
                    isPlayeing = false;
                }
            }

            spriteRenderer.sprite = sprites[currentFrame];
        }
    }

    /// <summary>
    /// 运行时动态修改动画设置（可选）
    /// </summary>
    public void SetSprites(Sprite[] newSprites, float newDuration, bool shouldLoop)
    {
        sprites = newSprites;
        animationDuration = newDuration;
        loop = shouldLoop;
        Initialize();
    }
}

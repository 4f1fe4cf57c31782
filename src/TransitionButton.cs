using Game.Bussiness;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press feedback of a button: with scaleSetting, pressing shrinks it to downScaleRate of its own
/// scale and letting go brings it to upScaleRate, each over deltaTime seconds; with soundSetting,
/// pressing plays the sound soundId.
/// </summary>
public class TransitionButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool scaleSetting = true;
    public float downScaleRate = 0.9f;
    public float upScaleRate = 1f;
    public float deltaTime = 0.1f;
    public bool soundSetting = true;
    public int soundId;

    private Vector3 originScale;
    private Vector3 fromScale;
    private Vector3 toScale;
    private float elapsed;
    private bool isScaling;

    private void Awake()
    {
        originScale = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (scaleSetting)
        {
            ScaleTo(downScaleRate);
        }
        if (soundSetting && soundId > 0)
        {
            CSSoundManager.Instance.Play(soundId);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (scaleSetting)
        {
            ScaleTo(upScaleRate);
        }
    }

    private void ScaleTo(float rate)
    {
        fromScale = transform.localScale;
        toScale = originScale * rate;
        elapsed = 0f;
        isScaling = true;
    }

    private void Update()
    {
        if (!isScaling)
        {
            return;
        }
        elapsed += Time.unscaledDeltaTime;
        float t = deltaTime > 0f ? elapsed / deltaTime : 1f;
        transform.localScale = Vector3.Lerp(fromScale, toScale, t);
        isScaling = t < 1f;
    }
}

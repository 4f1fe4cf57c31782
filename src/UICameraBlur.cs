/*
 * Shows a blurred capture of the screen in this object's RawImage. Blur turns on the shared blur
 * feature, sets its render scale, hides the image and restarts a frame counter. Update lets one
 * frame pass, then assigns the common render texture and shows the image. On the next frame it
 * releases this object's share of the grab pass.
 */
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.Rendering.Universal;


[CustomLuaClassAttribute]
public class UICameraBlur : MonoBehaviour
{
    [Range(0.1f,1f)]
    public float blurredResolutionScale = 0.3f;

    private bool m_IsClosed = true;
    private RawImage m_RawImage = null;

    /// <summary>
    /// Number of open instances across all objects; the blur feature is turned on when it rises
    /// from 0 and off when it falls back to 0.
    /// </summary>
    static int s_GrabPassObjectCount = 0;

    private int m_FrameCount = 0;


    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public void Blur()
    {
        // An instance that is already open returns here, so repeated calls are counted once.
        if (m_IsClosed == false)
            return;

        //打开总开关
        if (s_GrabPassObjectCount == 0)
        {
            WLBlurFeature.Instance.SetActive(true);
        }
        s_GrabPassObjectCount++;


        //设置帧数
        m_RawImage = gameObject.GetComponent<RawImage>();
        if (m_RawImage != null)
            m_RawImage.enabled = false;

        m_IsClosed = false;
        m_FrameCount = 0;


        WLBlurFeature.Instance.settings.renderScale = blurredResolutionScale;
        WLBlurFeature.Instance.isBlur = true;
    }

    public void Clean()
    {
        CloseUIGrabPass();
    }

    void Update()
    {

        // Frame 0 only counts, frame 1 shows the captured texture, and from frame 2 the pass is
        // closed while the image stays visible.
        if (m_FrameCount > 1)
        {
            CloseUIGrabPass();
            return;
        }
        else if (m_FrameCount == 1)
        {
            if (m_RawImage != null)
            {
                m_RawImage.texture = WLRendererUtils.GetCommonRt();
                m_RawImage.enabled = true;
            }

            m_FrameCount++;
        }
        else
        {
            m_FrameCount++;
        }
    }

    void CloseUIGrabPass()
    {
        // Decrements only while open, then clamps the count at 0 before turning the feature off.
        if (m_IsClosed == false)
        {
            m_IsClosed = true;

            //关闭总开关
            s_GrabPassObjectCount--;
            if (s_GrabPassObjectCount <= 0)
            {
                s_GrabPassObjectCount = 0;
                WLBlurFeature.Instance.SetActive(false);
            }
            return;
        }
    }
}

/*
 * Fades the _Alpha shader property on a set of MeshRenderers through one MaterialPropertyBlock.
 * Enabling the component sets alpha to 1 at once, and disabling it sets alpha to 0. ToAlpha starts
 * a timed fade that Update advances each frame until the target is reached.
 */
using UnityEngine;

public class VatPlayerControl : MonoBehaviour
{
    /// <summary>
    /// 表现器上的MeshRenderer
    /// </summary>
    public MeshRenderer[] meshRenderers = new MeshRenderer[0];

    /// <summary>
    /// 最新的AlphaValue
    /// </summary>
    public float lastAlpha = 1f;


    //局部变量合集
    private MaterialPropertyBlock mpb;   //块变量写入属性
    private float animStartTime;         //动画开始时间
    /// <summary>
    /// Public, but ToAlpha overwrites it on every call.
    /// </summary>
    public float animTime;               //动画时间
    private bool animRunning;            //动画播放中
    private float alpha;                 //实际渲染时的数值

    private const string ALPHASTR = "_Alpha";

    private void Awake()
    {
    }

    /// <summary>
    /// Disabling stops any fade and puts the renderers at alpha 0 right away; lastAlpha is left
    /// unchanged.
    /// </summary>
    private void OnDisable()
    {
        animRunning = false;
        if (meshRenderers != null && meshRenderers.Length > 0)
        {
            if (mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }
            alpha = 0f;    //修改当前局部变量alpha值
            foreach (MeshRenderer meshRenderer in meshRenderers)
            {
                SetAlpha(meshRenderer, alpha);
            }
        }
    }

    /// <summary>
    /// A fade in progress does not resume after re-enabling; alpha jumps to 1. This method and
    /// OnDisable are the only places mpb is created, so renderers must be assigned before the
    /// component is enabled.
    /// </summary>
    private void OnEnable()
    {
        animRunning = false;
        if (meshRenderers != null && meshRenderers.Length > 0)
        {
            if (mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }
            alpha = 1f;    //修改当前局部变量alpha值
            foreach (MeshRenderer meshRenderer in meshRenderers)
            {
                SetAlpha(meshRenderer, alpha);
            }
        }
    }

    /// <summary>
    /// 设置器上的MeshRenderer上的着色器上的参数要素
    /// </summary>
    /// <param name="meshRenderer">着色器要素集合</param>
    /// <param name="alpha">要设置的Alpha值</param>
    private void SetAlpha(MeshRenderer meshRenderer, float alpha)
    {
        var material = meshRenderer.sharedMaterial;
        mpb.SetFloat(ALPHASTR, alpha);    //_Alpha数值是0-1
        meshRenderer.SetPropertyBlock(mpb);
    }

    /// <summary>
    /// 逐帧修改器上的MeshRenderer上的着色器上的参数要素
    /// </summary>
    /// <param name="nowAnimTime">播放动画的间隔</param>
    /// <param name="toAlpha">播放动画完毕时的Alpha值</param>
    public void ToAlpha(float nowAnimTime, float toAlpha)
    {
        // With no renderers the call is ignored. Otherwise a new call restarts the timing from the
        // current alpha, not from the previous target.
        if (meshRenderers != null && meshRenderers.Length > 0)
        {
            animStartTime = Time.time;
            animRunning = true;
            animTime = nowAnimTime;
            lastAlpha = toAlpha;
        }
    }

    //控制Fade
    private void Update()
    {
        if (meshRenderers != null && meshRenderers.Length > 0 && animRunning)
        {
            // Fraction of the fade still left: 1 at the start and 0 or less once animTime has
            // passed.
            var processTime = (animStartTime + animTime - Time.time) / animTime;
            if (processTime <= 0f)
            {
                //尝试动画调整
                alpha = lastAlpha;    //修改当前局部变量alpha值
                foreach (MeshRenderer meshRenderer in meshRenderers)
                {
                    SetAlpha(meshRenderer, alpha);
                }
                animRunning = false;
            }
            else
            {
                // Scales the gap left from the previous frame's alpha, so the curve is not linear
                // and depends on frame timing: fading 1→0 over 1 s with frames at 0.5 s and 0.75 s
                // gives 0.5, then 0.5×0.25 = 0.125.
                alpha = lastAlpha + ((alpha - lastAlpha) * processTime);    //修改当前局部变量alpha值
                foreach (MeshRenderer meshRenderer in meshRenderers)
                {
                    SetAlpha(meshRenderer, alpha);
                }
            }
        }
    }
}

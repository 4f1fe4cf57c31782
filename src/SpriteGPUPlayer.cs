/*
 * Drives a GPU sprite animation by writing a start time and alpha into the renderer's per-object
 * property block. OnEnable records the start time, and UpdateAlpha, called from outside, blends
 * alpha while keeping that start time.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SpriteGPUPlayer : MonoBehaviour
{
	[SerializeField]
    public int animationNum;// 记录的animation在图集中的位置
	[SerializeField]
	public float animationDuration = 1.0f;
	[SerializeField]
	public bool loop = true;
	[SerializeField]
	public float alpha = 1;
	private MeshRenderer meshRenderer;

	private const string AnimationSettingStr = "_AnimationSetting";
	Vector4 vec = Vector4.zero;
	// 用于参数传递
	MaterialPropertyBlock mpb;

    private void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }
	private float startTime;

    private void OnEnable() {
        if(meshRenderer != null)
        {
			if (mpb == null)
			{
				mpb = new MaterialPropertyBlock();
			}

			startTime = Time.time;

			vec.x = startTime;
			vec.y = alpha;

			mpb.SetVector(AnimationSettingStr, vec);// x是startTime  y是alpha

			meshRenderer.SetPropertyBlock(mpb);
		}
    }

    public void UpdateAlpha(float pcent,float lastAlpha)
    {
        if (meshRenderer != null)
        {
            if (mpb == null)
            {
                mpb = new MaterialPropertyBlock();
            }

			vec.x = startTime;
			// Linear blend: pcent 1 gives alpha and 0 gives lastAlpha; for example, lastAlpha 0,
			// alpha 1 and pcent 0.25 give 0.25.
			vec.y = lastAlpha + (alpha - lastAlpha) * pcent;

			mpb.SetVector(AnimationSettingStr, vec);

			meshRenderer.SetPropertyBlock(mpb);
		}
    }
}

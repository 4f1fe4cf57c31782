/*
 * Fades a set of SpriteGPUPlayer objects over animTime seconds after each enable, then disables
 * itself.
 */
using DG.Tweening;
using UnityEngine;

public class SpriteGPUPlayerControl : MonoBehaviour
{
    public SpriteGPUPlayer[] players = new SpriteGPUPlayer[0];
    public float animTime = 0.433f;
	private float animStartTime;
	private bool animRunning = false;
	public float lastAlpha = 0;
    void Awake()
    {

    }
    private void OnDisable()
    {
	    animRunning = false;
    }
    private void OnEnable() {
	    animStartTime = Time.time;
	    animRunning = true;
    }
    void Update()
    {
	    if (players != null && players.Length > 0 && animRunning)
	    {
		    // Counts down from 1 to 0: with animTime 0.433, 0.2 s in gives about 0.54.
		    float pcent = (animStartTime + animTime - Time.time) / animTime;// 当前位置
		    // The last step forces pcent 0 so every player ends exactly at lastAlpha.
		    if (pcent <= 0)
		    {
			    foreach (var player in players)
			    {
				    player.UpdateAlpha(0,lastAlpha);
			    }

			    enabled = false;
			    return;
		    }

		    foreach (var player in players)
		    {
			    player.UpdateAlpha(pcent, lastAlpha);
		    }
	    }
	}
}

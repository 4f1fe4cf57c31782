using UnityEngine;

/// <summary>
/// Shows or hides its GameObject late: SetActive asks for the state and LateUpdate applies it once the
/// fixed delay (seconds, SetFixedVal) has passed since the ask.
/// </summary>
public class DelayLateUpdate : MonoBehaviour
{
    private float fixedVal;
    private bool hasPending;
    private bool pendingActive;
    private float askTime;

    public void SetFixedVal(float val)
    {
        fixedVal = val;
    }

    public void SetActive(bool active)
    {
        hasPending = true;
        pendingActive = active;
        askTime = Time.time;
    }

    public void LateUpdate()
    {
        if (!hasPending || Time.time - askTime < fixedVal) return;
        hasPending = false;
        gameObject.SetActive(pendingActive);
    }
}

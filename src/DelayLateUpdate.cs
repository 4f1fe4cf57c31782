using UnityEngine;

/// <summary>
/// Shows or hides its GameObject late: SetActive asks for the state and LateUpdate applies it once the
/// fixed delay (seconds, SetFixedVal) has passed since the ask. A hidden object gets no LateUpdate, so
/// SetActive also Invokes it after the delay (Invoke still runs while the object is hidden).
/// </summary>
public class DelayLateUpdate : MonoBehaviour
{
    private float fixedVal;
    private bool hasPending;
    private bool pendingActive;
    private float dueTime;

    public void SetFixedVal(float val)
    {
        fixedVal = val;
    }

    public void SetActive(bool active)
    {
        hasPending = true;
        pendingActive = active;
        dueTime = Time.time + fixedVal;
        Invoke(nameof(LateUpdate), fixedVal);
    }

    public void LateUpdate()
    {
        if (!hasPending || Time.time < dueTime) return;
        hasPending = false;
        gameObject.SetActive(pendingActive);
    }
}

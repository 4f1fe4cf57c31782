using UnityEngine.UI;

/// <summary>An LScrollRect that scrolls sideways only.</summary>
public class LHorizontalScrollRect : LScrollRect
{
    protected override void Awake()
    {
        base.Awake();
        horizontal = true;
        vertical = false;
    }
}

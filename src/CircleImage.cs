using UnityEngine.UI;

/// <summary>
/// An Image shown cut to a circle (round head icons); offsetX and offsetY shift the sprite inside
/// the circle. The icon loaders set its sprite like any Image's.
/// </summary>
public class CircleImage : Image
{
    public float offsetX;

    public float offsetY;
}

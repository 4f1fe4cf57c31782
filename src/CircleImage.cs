using UnityEngine.UI;

/// <summary>
/// An Image shown cut to a circle (round head icons); the icon loaders set its sprite like any
/// Image's.
/// </summary>
public class CircleImage : Image
{
}

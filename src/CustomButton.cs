using UnityEngine.UI;

/// <summary>
/// The game's own Button; scripts look it up by this type (CustomUnityUtils.GetCustomButtonComponent).
/// </summary>
public class CustomButton : Button
{
}

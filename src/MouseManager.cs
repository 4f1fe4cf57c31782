/*
 * Static wrappers over Unity's Cursor API that take lock and cursor modes as plain ints and cast
 * them straight to CursorLockMode and CursorMode, so callers pass those enum values numerically.
 */
using UnityEngine;

public class MouseManager
{
    public static void CursorShow()
    {
        Cursor.visible = true;
    }

    public static void CursorHide()
    {
        Cursor.visible = false;
    }

    public static void CursorLoackModel(int cursorLockMode)
    {
        Cursor.lockState = (CursorLockMode)cursorLockMode;
    }

    public static void CursorIcon(Texture2D texture, Vector2 hotspot, int cursorMode)
    {
        var mode = (CursorMode)cursorMode;
        Cursor.SetCursor(texture, hotspot, mode);
    }

    public static void ClickMouse(int x, int y)
    {

    }
}

/*
 * Copies glyph bounds, glyph size, index and the four UV corners out of a Unity CharacterInfo into
 * a plain struct, one field per property of the same name.
 */
using UnityEngine;

public struct FlyTextCharInfo
{
    public int minX;
    public int maxX;
    public int minY;
    public int maxY;

    public int glyphWidth;
    public int glyphHeight;
    public int index;

    public Vector2 uvBottomLeft;
    public Vector2 uvTopLeft;
    public Vector2 uvBottomRight;
    public Vector2 uvTopRight;

    /// <summary>
    /// Each field is copied straight from charInfo, with nothing derived or scaled.
    /// </summary>
    public FlyTextCharInfo(CharacterInfo charInfo)
    {
        this.index = charInfo.index;
        this.minX = charInfo.minX;
        this.maxX = charInfo.maxX;
        this.minY = charInfo.minY;
        this.maxY = charInfo.maxY;
        this.glyphWidth = charInfo.glyphWidth;
        this.glyphHeight = charInfo.glyphHeight;
        this.uvBottomLeft = charInfo.uvBottomLeft;
        this.uvTopLeft = charInfo.uvTopLeft;
        this.uvBottomRight = charInfo.uvBottomRight;
        this.uvTopRight = charInfo.uvTopRight;
    }
}

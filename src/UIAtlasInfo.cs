/*
 * Holds a single atlas folder string on a GameObject, empty by default.
 */
using UnityEngine;
using LuaInterface;

[CustomLuaClassAttribute]
public class UIAtlasInfo : MonoBehaviour
{
    public string atlasFolder = string.Empty;
}

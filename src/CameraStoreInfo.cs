/*
 * A Unity component, serializable and exposed to Lua, holding two strings and six floats, with no
 * behavior.
 */
using System;
using LuaInterface;
using UnityEngine;

[Serializable]
[CustomLuaClass]
public class CameraStoreInfo : MonoBehaviour
{
    public string s1 = "";
    public string s2 = "";
    public float f1 = 0;
    public float f2 = 0;
    public float f3 = 0;
    public float f4 = 0;
    public float f5 = 0;
    public float f6 = 0;
}

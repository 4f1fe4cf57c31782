/*
 * Unity component holding string fields for main, rim, shadow, emission and mask textures, plus
 * three extension strings, all empty by default.
 */
using LuaInterface;
using UnityEngine;

[System.Serializable]
[CustomLuaClass]
public class EneityInfo : MonoBehaviour
{
    public string mainTex = "";
    public string rimTex = "";
    public string shadowTex = "";
    public string emissionTex = "";
    public string maskTex = "";

    //扩展1~3
    public string exInfo1 = "";
    public string exInfo2 = "";
    public string exInfo3 = "";
}

/*
 * Holds static scene references shared across a battle and the current battle type. SetBattleType
 * casts an integer to CSBattleType, and NoToLua keeps that field out of the Lua binding.
 */
using LuaInterface;
using UnityEngine;

[CustomLuaClass]
public class CSBattleDefine
{
    public static GameObject unitBound;
    public static GameObject emptyBound;

    public static Transform emptyNode1;
    public static Transform entityNode1;
    public static Transform entityNode2;

    [NoToLua]
    public static CSBattleType battleType;

    public static void SetBattleType(int type)
    {
        battleType = (CSBattleType)type;
    }
}

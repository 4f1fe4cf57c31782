/*
 * Puts a given string on the system clipboard through Unity's GUIUtility, reached from Lua through
 * one shared instance.
 */
using LuaInterface;
using UnityEngine;

[CustomLuaClass]
public class CSCopyStrTool
{
    /// <summary>
    /// copy一段字符串
    /// </summary>
    /// <param name="str">要copy的文本</param>
    public void CopyStr(string str)
    {
        GUIUtility.systemCopyBuffer = str;
    }

    public static CSCopyStrTool Instance = new CSCopyStrTool();
}

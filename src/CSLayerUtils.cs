/*
 * Maps layer values for battles: a static table pairs a source layer with a replacement, filled by
 * SetMatchLayers and emptied by ClearMatchLayers, and TranslateLayer reads it only for group 2 in
 * PvP.
 */
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

[CustomLuaClass]
public class CSLayerUtils
{
    private static Dictionary<int,int> dicMatchLayer = new Dictionary<int, int>();

    public static void ClearMatchLayers()
    {
        dicMatchLayer.Clear();
    }

    /// <summary>
    /// 设置匹配层级映射
    /// </summary>
    public static void SetMatchLayers(int layer1, int layer2)
    {
        dicMatchLayer[layer1] = layer2;
    }

    /// <summary>
    /// 将层级转换为group对应的层级
    /// </summary>
    /// <param name="layer">原始层级</param>
    /// <param name="groupIndex">组id</param>
    public static int TranslateLayer(int layer, int groupIndex)
    {
        // Stays 0 for any other battle type, and in PvP for a group index other than 1 or 2.
        int result = 0;
        if (CSBattleDefine.battleType == CSBattleType.Single || CSBattleDefine.battleType == CSBattleType.Cooperate)
        {
            result = layer;
        }
        else if (CSBattleDefine.battleType == CSBattleType.Pvp)
        {
            if (groupIndex == 1)
            {
                result = layer;
            }
            else if (groupIndex == 2)
            {
                // An unmapped layer falls back to itself: with 5→9 stored, layer 5 in group 2
                // gives 9 and layer 6 gives 6.
                if (dicMatchLayer.TryGetValue(layer, out result) == false)
                {
                    result = layer;
                }
            }
        }

        return result;
    }
}

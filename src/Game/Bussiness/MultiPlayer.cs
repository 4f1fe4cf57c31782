/*
 * Shared helper for two-sided battles. It maps a group index to scene parent transforms, tracks
 * which group is the local side, pairs custom layers and draws random numbers from the rogue
 * random source. Initialize caches BattleProxy, which every node getter and the side check read,
 * so it must run before them.
 */
using UnityEngine;

namespace Game.Bussiness
{
public class MultiPlayer
{
    public static MultiPlayer Instance = new MultiPlayer();
    private BattleProxy battleProxy;
    /// <summary>
    /// Local side's group index, compared in IsSameSideGroupIndex; ResetData sets it back to 0.
    /// </summary>
    private int currentSideGroupIndex = 0;

    public void Initialize()
    {
        if (battleProxy == null) battleProxy = Facade.GetProxy<BattleProxy>();
        CSLayerUtils.ClearMatchLayers();
        // Registers four pairs of custom layers after clearing earlier pairs; TranslateLayer below
        // delegates to the same utility.
        CSLayerUtils.SetMatchLayers(KvData.Layer.customLayer1, KvData.Layer.customLayer9);
        CSLayerUtils.SetMatchLayers(KvData.Layer.customLayer2, KvData.Layer.customLayer10);
        CSLayerUtils.SetMatchLayers(KvData.Layer.customLayer3, KvData.Layer.customLayer11);
        CSLayerUtils.SetMatchLayers(KvData.Layer.customLayer5, KvData.Layer.customLayer12);
    }

    public void ResetData()
    {
        currentSideGroupIndex = 0;
    }

    public int CurrentSideGroupIndex()
    {
        return currentSideGroupIndex;
    }

    public void SetCurrentSideGroupIndex(int value)
    {
        currentSideGroupIndex = value;
    }

    public Transform GetEffectNode(int groupIndex)
    {
        // Single battles ignore groupIndex, and pvp and cooperate map groups 1 and 2 to their own
        // nodes. Any other group or battle type yields null, and the three getters below follow
        // the same rule.
        if (battleProxy.battleType == BattleDefine.BattleType.single)
        {
            return BattleDefine.effectNode1;
        }
        else if (battleProxy.battleType == BattleDefine.BattleType.pvp || battleProxy.battleType == BattleDefine.BattleType.cooperate)
        {
            if (groupIndex == 1)
                return BattleDefine.effectNode1;
            if (groupIndex == 2)
                return BattleDefine.effectNode2;
        }

        return null;
    }

    public Transform GetEntityNode(int groupIndex)
    {
        if (battleProxy.battleType == BattleDefine.BattleType.single)
            return BattleDefine.entityNode1;
        if (battleProxy.battleType == BattleDefine.BattleType.pvp || battleProxy.battleType == BattleDefine.BattleType.cooperate)
        {
            if (groupIndex == 1)
                return BattleDefine.entityNode1;
            if (groupIndex == 2)
                return BattleDefine.entityNode2;
        }

        return null;
    }

    public Transform GetMapEffectNode(int groupIndex)
    {
        if (battleProxy.battleType == BattleDefine.BattleType.single)
        {
            return BattleDefine.mapEffectNode1;
        }
        else if (battleProxy.battleType == BattleDefine.BattleType.pvp || battleProxy.battleType == BattleDefine.BattleType.cooperate)
        {
            if (groupIndex == 1)
                return BattleDefine.mapEffectNode1;
            if (groupIndex == 2)
                return BattleDefine.mapEffectNode2;
        }

        return null;
    }

    public Transform GetEntityTopParent(int groupIndex)
    {
        if (battleProxy.battleType == BattleDefine.BattleType.single)
        {
            return BattleDefine.entityTopParent1;
        }
        else if (battleProxy.battleType == BattleDefine.BattleType.pvp || battleProxy.battleType == BattleDefine.BattleType.cooperate)
        {
            if (groupIndex == 1)
                return BattleDefine.entityTopParent1;
            if (groupIndex == 2)
                return BattleDefine.entityTopParent2;
        }

        return null;
    }

    //是不是本阵营的实体
    public bool IsSameSideGroupIndex(int groupIndex)
    {
        // Single battles count every group as the local side, and pvp and cooperate compare with
        // currentSideGroupIndex. Any other battle type returns false, so IsNotSameSideGroupIndex
        // returns true there.
        if (battleProxy.battleType == BattleDefine.BattleType.single)
        {
            return true;
        }
        else if (battleProxy.battleType == BattleDefine.BattleType.pvp || battleProxy.battleType == BattleDefine.BattleType.cooperate)
        {
            if (currentSideGroupIndex == groupIndex) return true;
        }

        return false;
    }

    public bool IsNotSameSideGroupIndex(int groupIndex)
    {
        return !IsSameSideGroupIndex(groupIndex);
    }


    public int TranslateLayer(int layer, int groupIndex)
    {
        return CSLayerUtils.TranslateLayer(layer, groupIndex);
    }

    //获取一个[min,max]区间内的随机值
    public int Random(int min, int max)
    {
        // An empty or reversed range returns min without drawing, e.g. Random(5, 3) gives 5;
        // otherwise max + 1 is passed as the upper bound to Range.
        if (min >= max)
        {
            return min;
        }

        return BattleDefine.rogueRandom.Range(min, max + 1);
    }

    //从一个权重列表中获取一个权重对象
    public T RandByWeight<T>(System.Collections.Generic.List<T> aryWeight) where T : WeightElement
    {
        // Sums all weights, draws a value from 1 to the total, then walks the list subtracting
        // each weight until the draw fits. With weights 2, 3, 5 and a draw of 4, 4 exceeds 2 and
        // leaves 2, which fits 3, so the second element is picked with hitIndex 1.
        int allWeight = 0;
        T target = null;
        foreach (T weight in aryWeight)
        {
            allWeight += weight.weight;
        }

        int random = Random(1, allWeight);
        int index = 0;
        foreach (T weight in aryWeight)
        {
            if (random <= weight.weight)
            {
                target = weight;
                // hitIndex is written onto the chosen element itself, so it carries the index of
                // its latest pick.
                target.hitIndex = index;
                break;
            }

            random -= weight.weight;
            index++;
        }
        // An empty list gives total 0, Random(1, 0) returns 1 and nothing fits, so null is
        // returned.
        return target;
    }
}
} // namespace Game.Bussiness

/*
 * Builds and drives the overhead display of hero units: health and shield bars, an info label,
 * star slots and a same-star count. Attach finds the child transforms once by fixed path names and
 * caches them in a HeroEntityTopContainerElement. It stores that element in a static dictionary
 * under the GameObject's instance ID and returns the ID. Every later call passes the ID back, and
 * an unknown ID makes it return with no effect (or null). Clear removes one entry and nulls its
 * references, and ClearAll does this for all entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Caches references to the child nodes of one hero's overhead display, so later setters reuse them
/// instead of searching the hierarchy again.
/// </summary>
public class HeroEntityTopContainerElement
{
    public GameObject gameObject;
    public Transform transform;
    public Transform hpRoot;//整体大血条根节点
    public Transform progressNode;//正在损失血量时出现的节点
    public Transform transProgress;//正在损失血量时出现的节点上的血条
    public Transform transProgressShield;//正在损失血量时出现的节点上的护盾
    public Transform infoNode;
    public RectTransform infoNodeBg;
    public Text lblInfo;

    public RectTransform starNode;//星级根节点
    public Transform starUpEffect;//升星特效根节点
    public Transform imgStarGlow;//升星光效，与升星条子不在一起
    public Transform transNormalHp;//普通血条容器
    public Transform transNormalShield;//普通护盾容器
    public Text lblSameStarNum;//同阵营相同星级数量

    public GameObject[] imgStarNums;//升星条子根节点
    public SpriteRenderer[] imgStarLight;//升星条子

    /// <summary>
    /// Drops every cached reference so the element no longer points at the GameObject or its
    /// children; nothing is destroyed.
    /// </summary>
    public void Reset()
    {
        this.gameObject = null;
        this.transform = null;
        this.hpRoot = null;
        this.progressNode = null;
        this.transProgress = null;
        this.transProgressShield = null;
        this.infoNode = null;
        this.infoNodeBg = null;
        this.lblInfo = null;
        this.starNode = null;
        this.starUpEffect = null;
        this.imgStarGlow = null;
        this.transNormalHp = null;
        this.transNormalShield = null;
        this.lblSameStarNum = null;
        this.imgStarNums = null;
        this.imgStarLight = null;
    }
}

[LuaInterface.CustomLuaClass]
public class HeroEntityTopContainer
{
    /// <summary>
    /// Maps GameObject instance IDs to their cached elements. It is shared by every method, and an
    /// entry lives from Attach until Clear or ClearAll.
    /// </summary>
    static Dictionary<int, HeroEntityTopContainerElement> dicContainer = new Dictionary<int, HeroEntityTopContainerElement>();

    /// <summary>
    /// Children are found by fixed path names and most results are used right away, so the prefab
    /// must contain them or a null dereference follows.
    /// </summary>
    public static int Attach(GameObject gameObject, float maxScale, int heroMaxStar)
    {
        var instanceId = gameObject.GetInstanceID();
        HeroEntityTopContainerElement element = new HeroEntityTopContainerElement();
        element.gameObject = gameObject;
        element.transform = gameObject.transform;
        element.hpRoot = element.transform.Find("hp_node");
        element.transNormalHp = element.hpRoot.Find("normal_hp_node/img_hp");
        element.transNormalShield = element.hpRoot.Find("normal_hp_node/img_shield");
        element.progressNode = element.transform.Find("progress_node");
        element.transProgress = element.progressNode.Find("img_progress");
        element.transProgressShield = element.progressNode.Find("img_shield");
        element.infoNode = element.transform.Find("info_node");
        element.infoNodeBg = element.infoNode.Find("bg") as RectTransform;
        element.lblInfo = element.infoNode.Find("lbl_info").GetComponent<Text>();

        element.starNode = element.transform.Find("star_node") as RectTransform;
        element.starUpEffect = element.starNode.transform.Find("star");
        element.imgStarGlow = element.starUpEffect.Find("light");
        // Creates one star slot for each possible star, named Star1 to StarN under the star node;
        // for example, heroMaxStar 7 looks up Star1 to Star7, and each light starts at full white.
        element.imgStarNums = new GameObject[heroMaxStar];
        element.imgStarLight = new SpriteRenderer[heroMaxStar];
        for (int i = 0; i < heroMaxStar; i++)
        {
            var num = i + 1;
            var starNumTrans = element.starUpEffect.Find("Star" + num.ToString());
            element.imgStarNums[i] = starNumTrans.gameObject;
            element.imgStarLight[i] = starNumTrans.GetSpriteRendererComponent();
            element.imgStarLight[i].SetSpriteRendererColor(1f, 1f, 1f, 1f);
        }

        element.lblSameStarNum = element.transform.Find("lbl_same_star_num").GetComponent<Text>();

        // The shield bars start at zero width and full height maxScale, so no shield shows until
        // SetHpScale gives one a width.
        element.transNormalShield.SetLocalScale(0f, maxScale, 1f);
        element.transProgressShield.SetLocalScale(0f, maxScale, 1f);

        // Add throws if this instance ID is already registered, so Clear must run before the same
        // object is attached again.
        dicContainer.Add(instanceId, element);
        return instanceId;
    }

    /// <summary>
    /// Widens the info background to fit infoTextNum characters at the label's font size plus 32 of
    /// padding and keeps its height. For example, 4 characters at font size 20 give width 4*20+32 =
    /// 112. It then hides the info and star nodes.
    /// </summary>
    public static void OnBindEntity(int instanceId, int infoTextNum)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return;

        element.infoNodeBg.sizeDelta = new Vector2(infoTextNum * element.lblInfo.fontSize + 32, element.infoNodeBg.sizeDelta.y);

        element.infoNode.SetSmartActive(false);
        element.starNode.SetSmartActive(false);
        element.starUpEffect.SetSmartActive(true);
    }

    /// <summary>
    /// Both bars take scaleY as their height, and the X values set each bar's visible width
    /// directly; nothing is clamped here.
    /// </summary>
    public static void SetHpScale(int instanceId, float hpScaleX, float scaleY, float shieldScaleX)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return;

        element.transNormalHp.SetLocalScale(hpScaleX, scaleY, 1f);
        // The shield width scales the normal shield bar.
        element.transNormalShield.SetLocalScale(shieldScaleX, scaleY, 1f);
    }

    /// <summary>
    /// Returns the container to its starting look: all sections hidden, health bars full at
    /// maxScale and shield bars at zero width, as Attach left them.
    /// </summary>
    public static void OnReset(int instanceId, float maxScale)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return;

        element.infoNode.SetSmartActive(false);
        element.starNode.SetSmartActive(false);
        element.hpRoot.SetSmartActive(false);
        element.progressNode.SetSmartActive(false);
        element.lblSameStarNum.SetSmartActive(false);
        element.transNormalHp.SetLocalScale(maxScale, maxScale, 1f);
        element.transNormalShield.SetLocalScale(0f, maxScale, 1f);
        element.transProgress.SetLocalScale(maxScale, maxScale, 1f);
        element.transProgressShield.SetLocalScale(0f, maxScale, 1f);
    }

    /// <summary>
    /// 基础信息 展示
    /// </summary>
    /// <param name="instanceId"></param>
    public static CSLeanBase ShowBaseInfomation(int instanceId)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return null;

        // Starts at zero scale and is made active, so the first scale tween grows it from nothing.
        // The sequence is returned to the caller and Play is not called on it here. Timeline: wait
        // 0.3 s, grow to 1.2 over 0.3 s, settle to 0.9 over 0.2 s and to 1 over 0.1 s, hold 1 s,
        // then hide via ShowInfoNode, about 1.9 s in total.
        element.infoNode.SetLocalScale(0f, 0f, 0f);
        element.infoNode.SetSmartActive(true);
        CSDelayTween d = new CSDelayTween(0.3f);
        CSScaleTween s1 = new CSScaleTween(element.infoNode, 1.2f, 0.3f);
        CSScaleTween s2 = new CSScaleTween(element.infoNode, 0.9f, 0.2f);
        CSScaleTween s3 = new CSScaleTween(element.infoNode, 1f, 0.1f);
        CSDelayTween d2 = new CSDelayTween(1f);
        CSCallBackParamTween cb1 = new CSCallBackParamTween(ShowInfoNode, element.infoNode);

        return new CSSequenceTween(d, s1, s2, s3, d2, cb1);
    }

    /// <summary>
    /// Hides the given info node; it is the closing callback of the ShowBaseInfomation sequence.
    /// </summary>
    public static void ShowInfoNode(Transform infoNode)
    {
        infoNode.SetSmartActive(false);
    }

    /// <summary>
    /// Remove with an out value returns the element only when the ID is present, so an unknown ID
    /// is ignored; Reset then drops its references.
    /// </summary>
    public static void Clear(int instanceId)
    {
        if (!dicContainer.Remove(instanceId, out var element))
            return;

        element.Reset();
    }

    /// <summary>
    /// Dims the first step star lights to 60 percent grey; step must not exceed the heroMaxStar
    /// given to Attach, or the indexing throws.
    /// </summary>
    public static void StarNodeRemove(int instanceId, int step)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return;

        for (var i = 1; i <= step; i++)
        {
            var index = i - 1;
            element.imgStarLight[index].SetSpriteRendererColor(0.6f, 0.6f, 0.6f, 1f);
        }
    }

    /// <summary>
    /// Restores the first step star lights to full white, which undoes StarNodeRemove for the same
    /// step.
    /// </summary>
    public static void StarNodeReset(int instanceId, int step)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return;

        for (var i = 1; i <= step; i++)
        {
            var index = i - 1;
            element.imgStarLight[index].SetSpriteRendererColor(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Shows stars in tiers: 1 to 3 use slots Star1 to Star3, 4 to 6 use Star4 to Star6 with the
    /// lower tier hidden, and 7 shows only Star7. The glow width follows the count within the tier;
    /// for example, star 5 gives 0.3*(5-3) = 0.6. Star 7 uses a fixed 1.4 by 1 glow. Values above 7
    /// leave the glow unchanged and show no slot, and 0 shows no slot with a zero-width glow.
    /// </summary>
    public static void UpdateStar(int instanceId, int heroMaxStar, int star)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return;

        element.starNode.SetAnchoredPosition(0f, -25f);
        element.starNode.SetSmartActive(true);
        if (star <= 3)
        {
            element.imgStarGlow.SetLocalScale(0.3f * star, 0.36f, 1f);
        }
        else if (star > 3 && star <= 6)
        {
            element.imgStarGlow.SetLocalScale(0.3f * (star - 3), 0.36f, 1f);
        }
        else if (star == 7)
        {
            element.imgStarGlow.SetLocalScale(1.4f, 1f, 1f);
        }

        // Each slot up to heroMaxStar is hidden first, then only the tier's slots are shown again,
        // placed and reset to white. A heroMaxStar above the Attach count throws on indexing, and
        // star 7 appears only when heroMaxStar is at least 7.
        for (var i = 1; i <= heroMaxStar; i++)
        {
            var index = i - 1;
            var nodeImgStarNum = element.imgStarNums[index];
            nodeImgStarNum.SetSmartActive(false);
            if (star <= 3)
            {
                if (i <= star)
                {
                    nodeImgStarNum.SetSmartActive(true);
                    GetStarPos(star, i, out var x, out var y);
                    nodeImgStarNum.transform.SetLocalPosition(x, y, 0f);
                    element.imgStarLight[index].SetSpriteRendererColor(1f, 1f, 1f, 1f);                }
            }
            else if (star > 3 && star <= 6)
            {
                if (i <= star && i > 3)
                {
                    nodeImgStarNum.SetSmartActive(true);
                    GetStarPos(star, i, out var x, out var y);
                    nodeImgStarNum.transform.SetLocalPosition(x, y, 0f);
                    element.imgStarLight[index].SetSpriteRendererColor(1f, 1f, 1f, 1f);
                }
            }
            else if (star == 7)
            {
                if (i == 7)
                {
                    nodeImgStarNum.SetSmartActive(true);
                    GetStarPos(star, i, out var x, out var y);
                    nodeImgStarNum.transform.SetLocalPosition(x, y, 0f);
                    element.imgStarLight[index].SetSpriteRendererColor(1f, 1f, 1f, 1f);
                }
            }
        }
    }

    /// <summary>
    /// Shows the count as x followed by the number, so 3 becomes x3; zero or a negative number
    /// hides the label.
    /// </summary>
    public static void ChangeSameStarNum(int instanceId, int num)
    {
        if (!dicContainer.TryGetValue(instanceId, out var element))
            return;

        if (num > 0)
        {
            element.lblSameStarNum.text = "x" + num.ToString();
            element.lblSameStarNum.SetSmartActive(true);
        }
        else
        {
            element.lblSameStarNum.SetSmartActive(false);
        }
    }

    /// <summary>
    /// Returns local offsets that centre the visible slots of a tier 9 units apart. For maxStar 3,
    /// slots 1, 2 and 3 get x -9, 0 and 9; for maxStar 5, slots 4 and 5 get -4.5 and 4.5.
    /// Single-slot tiers (maxStar 1, 4 and 7) and any unmatched pair stay at the origin, and y is 0
    /// in every case.
    /// </summary>
    private static void GetStarPos(int maxStar, int nowStar, out float x, out float y)
    {
        x = 0f;
        y = 0f;
        if (maxStar < 2)
        {
            x = 0f;
            y = 0f;
        }
        if (maxStar == 2)
        {
            if (nowStar == 1)
            {
                x = -4.5f;
                y = 0f;
                return;
            }
            if (nowStar == 2)
            {
                x = 4.5f;
                y = 0f;
                return;
            }
        }
        else if (maxStar == 3)
        {
            if (nowStar == 1)
            {
                x = -9f;
                y = 0f;
                return;
            }
            if (nowStar == 2)
            {
                x = 0f;
                y = 0f;
                return;
            }
            if (nowStar == 3)
            {
                x = 9f;
                y = 0f;
                return;
            }
        }
        else if (maxStar == 4)
        {
            x = 0f;
            y = 0f;
            return;
        }
        else if (maxStar == 5)
        {
            if (nowStar == 4)
            {
                x = -4.5f;
                y = 0f;
                return;
            }
            if (nowStar == 5)
            {
                x = 4.5f;
                y = 0f;
                return;
            }
            else
            {
                x = 0f;
                y = 0f;
            }
        }
        else if (maxStar == 6)
        {
            if (nowStar == 4)
            {
                x = -9f;
                y = 0f;
                return;
            }
            if (nowStar == 5)
            {
                x = 0f;
                y = 0f;
                return;
            }
            if (nowStar == 6)
            {
                x = 9f;
                y = 0f;
                return;
            }
        }
        else if (maxStar == 7)
        {
            x = 0f;
            y = 0f;
        }
    }

    /// <summary>
    /// Resets each element, then empties the dictionary after the loop ends, since changing it
    /// inside the foreach would throw.
    /// </summary>
    public static void ClearAll()
    {
        foreach (var kpv in dicContainer)
        {
            kpv.Value.Reset();
        }
        dicContainer.Clear();
    }
}

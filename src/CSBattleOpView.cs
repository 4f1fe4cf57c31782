/*
 * Drives two battle UI effects on one SP text label: a number that counts from an old value to a
 * new one, and a scale pulse. SaveSpText must run first, because both animations write through the
 * stored label and its transform. Each Create or Show call destroys its previous tween first, so
 * at most one of each kind is running.
 */
using Game.Bussiness;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

[CustomLuaClass]
public class CSBattleOpView
{
    #region 兵阵SP变化
    private static CSLeanBase spChangeAnimation;
    public static void CreateChangeSpAnim(int oldChessSp, int existChessSp, float time)
    {
        RemoveChangeSpAnim();

        // The tween passes each intermediate float to SpAnimChangeCallback, so the label shows
        // values moving from oldChessSp to existChessSp over the given time.
        spChangeAnimation = new CSToFloatValueTween(oldChessSp, existChessSp, time, SpAnimChangeCallback);
        spChangeAnimation.Play();
    }

    private static void SpAnimChangeCallback(float value)
    {
        lblSp.text = StringUtils.ToNumberOfBattleThousandEnd(value, false);
    }

    public static void RemoveChangeSpAnim()
    {
        if (spChangeAnimation != null)
        {
            spChangeAnimation.Destroy();
            spChangeAnimation = null;
        }
    }
    //兵阵SP数字的动画显示
    private static CSLeanBase spTextAnim;
    private static Text lblSp;
    private static Transform lblSpTransform;
    public static void SaveSpText(Text text)
    {
        lblSp = text;
        lblSpTransform = lblSp.transform;
    }

    public static void ShowSpTextAnim()
    {
        RemoveSpTextAnim();

        CSScaleTween changeBigAnim = new CSScaleTween(lblSpTransform,
                    1.5f, 0.1f);
        changeBigAnim.SetEase(LeanTweenType.easeOutQuad);

        CSScaleTween changeSmallAnim = new CSScaleTween(lblSpTransform,
                    1f, 0.2f);
        changeSmallAnim.SetEase(LeanTweenType.easeOutQuad);

        // The sequence lasts 0.3 s in total: it grows to 1.5 times size in 0.1 s, then shrinks
        // back to 1 in 0.2 s.
        spTextAnim = new CSSequenceTween(new CSLeanBase[]{changeBigAnim, changeSmallAnim});

        spTextAnim.Play();
    }

    public static void RemoveSpTextAnim()
    {
        if (spTextAnim != null)
        {
            spTextAnim.Destroy();
            spTextAnim = null;
        }
    }
    #endregion
}

using System.Collections.Generic;
using Game.Asset;
using Game.Bussiness;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The battle's views and their helpers through their own code: link text, asset holds, timer text, the
// recycling scroll list.
[Collection("Frame")]
public class BattleViewsTests
{
    [Fact]
    public void ALinkShowsAsColouredTextAndAClickHandsItToTheHandler()
    {
        var label = new GameObject("label", typeof(RectTransform)).AddComponent<HyperlinkText>();
        label.text = "Go to <href=shop_12>the shop</href> now";
        var clicked = new List<string>();
        label.AttachHyperlinkClick(clicked.Add);

        Assert.Equal("Go to <color=#0000FFFF>the shop</color> now", label.GetHyperlinkInfo);
        label.OnPointerClick(new PointerEventData(null));
        Assert.Equal(new[] { "shop_12" }, clicked);

        label.RemoveHyperlinkClick();
        label.OnPointerClick(new PointerEventData(null));
        Assert.Single(clicked);
    }

    [Fact]
    public void AReleaserHoldsItsAssetsWhileItsObjectAndItsClonesLive()
    {
        const string path = "test/views/hold_icon";
        var icon = new GameObject("icon");
        AssetManager.AddAssetAutoReleaser(icon, path);
        Assert.Equal(1, AssetPool.GetAsset(path).referenceCount);

        GameObject copy = CustomUnityUtils.CloneGameObject(icon, false);
        Assert.Equal(2, AssetPool.GetAsset(path).referenceCount);

        Object.Destroy(copy);
        PlayerLoop.Step(0.02f);
        Assert.Equal(1, AssetPool.GetAsset(path).referenceCount);
        AssetAutoReleaser releaser = icon.GetComponent<AssetAutoReleaser>();
        Object.Destroy(icon);
        PlayerLoop.Step(0.02f);
        Assert.Equal(0, AssetPool.GetAsset(path).referenceCount);
        Assert.DoesNotContain(releaser, AssetAutoReleaser.allAutoReleaseList);
    }

    [Fact]
    public void ARemovedPathIsGivenBackOnceAndNotAgainOnDestroy()
    {
        const string path = "test/views/removed_icon";
        AssetManager.IncreaseReferenceCount(path); // held by someone else too
        var icon = new GameObject("icon");
        AssetManager.AddAssetAutoReleaser(icon, path);
        var releaser = icon.GetComponent<AssetAutoReleaser>();

        Assert.True(releaser.RemovePath(path));
        Assert.False(releaser.RemovePath(path));
        Assert.Equal(1, AssetPool.GetAsset(path).referenceCount);
        Object.Destroy(icon);
        PlayerLoop.Step(0.02f);
        Assert.Equal(1, AssetPool.GetAsset(path).referenceCount);
    }

    [Theory]
    [InlineData(125, true, "02:05")]
    [InlineData(125, false, "2:05")]
    [InlineData(-3, true, "00:00")]
    public void BattleTimeShowsMinutesAndSeconds(long seconds, bool frontZero, string shown)
    {
        Assert.Equal(shown, TimeTools.GetBattleMinuteSecondTime(seconds, frontZero));
    }

    // Views read the settings the battle's modules hold: the start makes them (CSBattleEntrance.Initialize).
    static void EnsureStarted()
    {
        if (CSBattleEntrance.Instance.isBattleInitializeFinish) return;
        var console = System.Console.Out;
        System.Console.SetOut(System.IO.TextWriter.Null);
        try { Assert.Equal(0, Program.Main(new string[0])); }
        finally { System.Console.SetOut(console); }
    }

    class Cell : BaseView
    {
        protected override void OnSetViewType() => SetViewType(UIDefine.ViewType.Control);
        protected override void OnShow(object args = null) { }
    }

    [Fact]
    public void AScrollListMakesViewsForTheVisibleRowsAndReusesTheFirstOneWhenScrolledDown()
    {
        EnsureStarted();
        var root = new GameObject("scroll", typeof(RectTransform), typeof(ScrollRect));
        ((RectTransform)root.transform).sizeDelta = new Vector2(100f, 100f);
        var content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(root.transform, false);
        var bound = new List<(Cell view, int index)>();
        var setting = new LoopScrollViewSetting<Cell>
        {
            targetSelf = this, root = root.transform, startCorner = StartCorner.top,
            cellSizeX = 100f, cellSizeY = 20f, constraintCount = 1,
            template = new GameObject("cell", typeof(RectTransform)),
            callback = (view, index) => bound.Add((view, index)),
        };

        LoopScrollView<Cell> list = LoopScrollView<Cell>.Create(setting);
        list.SetMaxCount(30);
        list.ResetLoop();
        list.StartLoop();

        // Five rows of 20 fill the 100 high viewport, three more give slack: 8 views for rows 0..7.
        Assert.Equal(8, content.transform.childCount);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, bound.ConvertAll(b => b.index));
        Assert.Equal(600f, ((RectTransform)content.transform).sizeDelta.y);
        Cell first = bound[0].view;
        bound.Clear();

        ((RectTransform)content.transform).anchoredPosition = new Vector2(0f, 30f);
        root.GetComponent<ScrollRect>().onValueChanged.Invoke(new Vector2(0f, 0.9f));

        Assert.Single(bound);
        Assert.Same(first, bound[0].view);
        Assert.Equal(8, bound[0].index);
        Assert.Equal(-160f, first.transform.anchoredPosition.y);
        Assert.Equal(8, content.transform.childCount);

        // Scrolled back to the top, the last row's view (the same one) goes back to row 0.
        bound.Clear();
        ((RectTransform)content.transform).anchoredPosition = Vector2.zero;
        root.GetComponent<ScrollRect>().onValueChanged.Invoke(new Vector2(0f, 1f));
        Assert.Equal(new[] { (first, 0) }, bound);
        Assert.Equal(0f, first.transform.anchoredPosition.y);
    }
}

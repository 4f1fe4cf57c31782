using System.Collections.Generic;
using Game.Asset;
using Game.Bussiness;
using Game.BussinessData;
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

    [Fact]
    public void ASkillIconPathGivesTheSpriteOfThatName()
    {
        EnsureStarted();
        // The icon's folder is loaded and its sprites kept by their asset names, which carry no file extension.
        Sprite icon = CSBattleEntrance.Instance.GetIconSprite("Textures/Icon/Single/skill_icon/10001.png");
        Assert.True(icon != null);
        Assert.Equal("10001", icon.name);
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
    static void EnsureStarted() => StartTests.EnsureStarted();

    class Cell : BaseView
    {
        protected override void OnSetViewType() => SetViewType(UIDefine.ViewType.Control);
        protected override void OnShow(object args = null) { }
    }

    // A list in a 100 x 100 viewport, rows from the top unless another corner is given.
    LoopScrollView<Cell> NewScrollList(int columns, float cellSizeY, float spacingY, List<(Cell view, int index)> bound, out GameObject root, out GameObject content, StartCorner corner = StartCorner.top)
    {
        EnsureStarted();
        root = new GameObject("scroll", typeof(RectTransform), typeof(ScrollRect));
        ((RectTransform)root.transform).sizeDelta = new Vector2(100f, 100f);
        content = new GameObject("Content", typeof(RectTransform));
        content.transform.SetParent(root.transform, false);
        return LoopScrollView<Cell>.Create(new LoopScrollViewSetting<Cell>
        {
            targetSelf = this, root = root.transform, startCorner = corner,
            cellSizeX = 100f / columns, cellSizeY = cellSizeY, spacingY = spacingY, constraintCount = columns,
            template = new GameObject("cell", typeof(RectTransform)),
            callback = (view, index) => bound.Add((view, index)),
        });
    }

    [Fact]
    public void AScrollListMakesViewsForTheVisibleRowsAndReusesTheFirstOneWhenScrolledDown()
    {
        var bound = new List<(Cell view, int index)>();
        LoopScrollView<Cell> list = NewScrollList(1, 20f, 0f, bound, out GameObject root, out GameObject content);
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

    // Rows from the bottom, 20 high and 100 wide: views for 5 rows and 3 more, recycled at the rows' height.
    [Fact]
    public void AScrollListFromTheBottomCountsAndRecyclesItsRowsByTheirHeight()
    {
        var bound = new List<(Cell view, int index)>();
        LoopScrollView<Cell> list = NewScrollList(1, 20f, 0f, bound, out GameObject root, out GameObject content, StartCorner.bottom);
        list.SetMaxCount(30);
        list.ResetLoop();
        list.StartLoop();
        Assert.Equal(8, list.GetLoopCount());
        bound.Clear();
        foreach (float y in new[] { -30f, -60f })
        {
            ((RectTransform)content.transform).anchoredPosition = new Vector2(0f, y);
            root.GetComponent<ScrollRect>().onValueChanged.Invoke(Vector2.zero);
        }
        Assert.Equal(new[] { 8, 9 }, bound.ConvertAll(b => b.index));
    }

    // Columns from the left, 100 wide: a jump to column 3 moves the content 300 to the left.
    [Fact]
    public void AScrollListFromTheLeftJumpsAlongItsColumns()
    {
        LoopScrollView<Cell> list = NewScrollList(1, 20f, 0f, new List<(Cell, int)>(), out _, out GameObject content, StartCorner.left);
        list.SetMaxCount(30);
        list.JumpIndex(3);
        Assert.Equal(new Vector2(-300f, 0f), ((RectTransform)content.transform).anchoredPosition);
    }

    // Six rows of two with views for five: a row down, the last row is in; reset where it stands, the views keep
    // items 2..11 and scroll back a row; reset to the top, they start again at item 0.
    [Fact]
    public void AScrollGridResetWhereItStandsOrAtTheTopPlacesItsViewsFromThere()
    {
        var bound = new List<(Cell view, int index)>();
        LoopScrollView<Cell> list = NewScrollList(2, 40f, 10f, bound, out GameObject root, out GameObject content);
        var rect = (RectTransform)content.transform;
        ScrollRect scroll = root.GetComponent<ScrollRect>();
        list.SetMaxCount(12);
        list.ResetLoop();
        list.StartLoop();
        Assert.False(list.IsLast());
        rect.anchoredPosition = new Vector2(0f, 60f);
        scroll.onValueChanged.Invoke(Vector2.zero);
        Assert.True(list.IsLast());

        bound.Clear();
        list.ResetLoop(true);
        list.StartLoop();
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, bound.ConvertAll(b => b.index));
        bound.Clear();
        rect.anchoredPosition = Vector2.zero;
        scroll.onValueChanged.Invoke(Vector2.zero);
        Assert.Equal(new[] { 0, 1 }, bound.ConvertAll(b => b.index));

        bound.Clear();
        list.ResetLoop();
        list.StartLoop();
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, bound.ConvertAll(b => b.index));
    }

    // A list deleted while a jump tween moves it: neither the tween's frames nor its end call back into it.
    [Fact]
    public void AScrollListDeletedDuringAJumpTweenIsNotCalledBackAfterwards()
    {
        LoopScrollView<Cell> list = NewScrollList(1, 20f, 0f, new List<(Cell, int)>(), out _, out _);
        list.SetMaxCount(30);
        list.ResetLoop();
        list.StartLoop();
        list.TweenJumpIndexByPos(0f, 200f, 0.5f);
        list.Destroy();
        var errors = new List<string>();
        Application.LogCallback log = (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
        Application.logMessageReceived += log;
        try
        {
            for (int i = 0; i < 10; i++) PlayerLoop.Step(0.1f);
        }
        finally
        {
            Application.logMessageReceived -= log;
        }
        Assert.Empty(errors);
    }

    [Fact]
    public void AScrollGridCountsAPartlyFilledLastRow()
    {
        LoopScrollView<Cell> list = NewScrollList(2, 40f, 10f, new List<(Cell, int)>(), out _, out GameObject content);
        var size = (RectTransform)content.transform;
        list.SetMaxCount(25);
        Assert.Equal(640f, size.sizeDelta.y);
        // A jump to the last row stops with the content's end at the viewport's: 640 - 100.
        list.JumpIndex(12);
        Assert.Equal(540f, size.anchoredPosition.y);
        list.SetMaxCount(3);
        Assert.Equal(90f, size.sizeDelta.y);
    }

    // The player's operations in their own battle (main.lua, level 106), as the player's finger gives them: the summon
    // button tapped places a hero and charges its draw; a hero dragged onto its twin merges the two to star 2.
    [Fact]
    public void ASummonTapPlacesAHeroAndADragOntoItsTwinMergesThem()
    {
        string printed = StartTests.EnsureStarted();
        Assert.Contains("ops: summon tapped: sp\t40\t->\t0\theroes placed\t3\t->\t4", printed);
        Assert.Contains("ops: star 1 pair (found, grids)\ttrue\t57\t65", printed);
        Assert.Contains("ops: 65 dragged onto 57: star 2 pair (found, grids)\ttrue\t57\t73", printed);
    }

    // A range marker the player's placing shows, deleted before its art has answered (the art answers a frame later).
    [Fact]
    public void ARangeMarkerDeletedWhileItsArtLoadsLeavesItsTextureAsItWasHeld()
    {
        StartTests.EnsureStarted();
        const string tex = "GeometryRange/Tex/7.png";
        AssetMgrProxy.Instance.IncreaseReferenceCount(tex);
        RangeBase range = RangeBase.Create(RangeDefine.RangeType.circle);
        range.SetRangeInfo(new CompositeRangeInfo { type = RangeDefine.RangeType.circle, radius = 1000, tex = 7 });
        range.CreateRange();
        range.DeleteMe();
        Assert.Equal(1, AssetPool.GetAsset(tex).referenceCount);
        PlayerLoop.Step(0.1f);
        Assert.Equal(1, AssetPool.GetAsset(tex).referenceCount);
    }

    // An item name in its quality's colour, put on a dark background and back.
    [Fact]
    public void AQualityColouredNameTakesItsDarkColourAndGetsItsOwnColourBack()
    {
        string name = ColorHelper.color_item_name(3, "sword");
        string dark = ColorHelper.ChangeQualityColor(name, true);
        Assert.Equal("<color='#c06ffe'>sword</color>", dark);
        Assert.Equal(name, ColorHelper.ChangeQualityColor(dark));
    }
}

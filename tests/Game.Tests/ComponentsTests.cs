/*
 * Builds engine-side components on bare GameObjects, advances simulated time and asserts on the
 * transforms, materials, meshes and counters they leave behind. Time moves only when a test calls
 * PlayerLoop.Step, and the fly-number test also steps TimerManager itself. Some tests change
 * static state: the fly-item animation pool, BattleDefine.emptyEffectNode, the empty-object pool
 * and an environment variable. Most of those tests put it back at the end or in a finally block.
 * Private members such as OnPopulateMesh, drawMaterial, the Map setter and GameContext's
 * constructor are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ElteVex.FlyText;
using FaceAnim;
using Game.Bussiness;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine-side components at src/ root driven through their own code, frames stepped by PlayerLoop.Step.
[Collection("Frame")]
public class ComponentsTests
{
    /// <summary>
    /// The tween lasts 0.5 s. One 0.25 s step leaves the target between start and end. Four more
    /// steps run to 1.25 s, well past the end, yet the target sits exactly on (4, 2, 0) and the
    /// completion has fired only once, not once per extra step.
    /// </summary>
    [Fact]
    public void MoveTweenMovesTransformToTargetOverFramesAndCallsBackOnce()
    {
        var target = new GameObject("mover").transform;
        target.position = Vector3.zero;
        var tween = new CSMoveTween(target, new Vector3(4, 2, 0), 0.5f);
        tween.SetTimeScale(true);
        int completed = 0;
        tween.SetComplete(_ => completed++);
        tween.Play();

        PlayerLoop.Step(0.25f);
        Assert.True(target.position.x > 0f && target.position.x < 4f);
        Assert.Equal(0, completed);

        for (int i = 0; i < 4; i++) PlayerLoop.Step(0.25f);
        Assert.Equal(new Vector3(4, 2, 0), target.position);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void PooledFlyNumberMovesScalesAndFadesItsOwnItemAndCompletesOnceEachTimeItIsPlayed()
    {
        // The pools are cleared first so the first play builds a new tween, and `first ?? anim`
        // compares it with itself. The second play must then get that same instance back.
        FlyingItemBuilder.ClearFlyingItemAnimPools();
        FlyingItemBuilder.usePool = true;
        CSParallelTween first = null;
        for (int play = 0; play < 2; play++)
        {
            // Each play is for another number's item: the second takes the tween the first gave back to the pool.
            var text = new GameObject("fly" + play).AddComponent<TextMesh>();
            text.transform.localPosition = Vector3.zero;
            int completed = 0;
            CSParallelTween anim = null;
            // anim is declared before the lambda so the callback can destroy its own tween when it
            // completes.
            anim = FlyingItemBuilder.CreateCommon(text, _ => { completed++; anim.Destroy(); });
            Assert.Same(first ?? anim, anim);
            first = anim;
            anim.Play();

            Frame();
            Assert.Equal(0, completed);
            Assert.NotEqual(Vector3.zero, text.transform.localPosition);
            // Ten more 0.1 s frames bring the time to 1.1 s, which is enough for the scale and
            // fade tracks to finish.
            for (int i = 0; i < 10; i++) Frame();
            Assert.Equal(1, completed);
            // The scale and alpha tracks (sequences) ran to their last steps.
            Assert.Equal(0.9f, text.transform.localScale.x, 3);
            Assert.Equal(0f, text.color.a);
        }
        FlyingItemBuilder.usePool = false;

        // A frame as the start runs it: the engine's, then GameStart stepping TimerManager (delay tweens).
        static void Frame()
        {
            PlayerLoop.Step(0.1f);
            Game.Logic.TimerManager.Instance.Update(0.1f, 0.1f);
        }
    }

    [Fact]
    public void SimpleDecryptTwiceGivesBackTheInput()
    {
        byte[] input = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 250, 0 };
        // The copy is changed in place while input stays as the reference. The test passes only if
        // applying SimpleDecrypt twice with the same key restores every byte.
        byte[] data = (byte[])input.Clone();

        EncryptImageUtils.SimpleDecrypt(data, "k3y");
        Assert.NotEqual(input, data);
        EncryptImageUtils.SimpleDecrypt(data, "k3y");
        Assert.Equal(input, data);
    }

    /// <summary>
    /// Builds a 10 high glyph of the given width, indexed by the character's code.
    /// </summary>
    static CharacterInfo Glyph(char c, int width)
    {
        return new CharacterInfo { index = c, minX = 0, maxX = width, minY = 0, maxY = 10, glyphWidth = width, glyphHeight = 10 };
    }

    static FlyTextManager NewFlyTextManager(Material fontMaterial)
    {
        // The glyphs are listed as '1', '2', '3', so the character '1' gets slot 1 and '3' gets
        // slot 3.
        var font = new Font("digits") { material = fontMaterial, characterInfo = new[] { Glyph('1', 6), Glyph('2', 8), Glyph('3', 8) } };
        var camera = new GameObject("cam").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        var root = new GameObject("flytext");
        var manager = root.AddComponent<FlyTextManager>();
        manager.font = font;
        manager.hudSettings = new List<FlyTextSetting> { new FlyTextSetting() };
        // The same camera is passed for both camera arguments.
        return FlyTextBuilder.InitManager(root.transform, camera, camera);
    }

    [Fact]
    public void FlyTextBuilderPacksTheGlyphsOfANumberIntoTheMesh()
    {
        var fontMaterial = new Material((Shader)null);
        FlyTextManager manager = NewFlyTextManager(fontMaterial);

        FlyTextBuilder.AddCommonFlyText(manager, "312", 0, 0, 0, 0, 1, 0, 0.5f, 0);
        PlayerLoop.Step(0.01f);

        // Slot i + 1 holds glyph i of the font, so "312" packs the uv slots 3, 1, 2 into the first bytes.
        Vector4[] charSet = fontMaterial.GetVectorArray("charSet");
        Assert.NotNull(charSet);
        Vector4 packed = Array.Find(charSet, v => v != Vector4.zero);
        // Each byte of packed.x holds one character's slot number in text order, and the unused
        // fourth byte is 0. "312" fits in x, so y and z stay zero.
        Assert.Equal(new byte[] { 3, 1, 2, 0 }, BitConverter.GetBytes(packed.x));
        Assert.Equal(0f, packed.y);
        Assert.Equal(0f, packed.z);
    }

    [Fact]
    public void AFlyTextTheMeshTurnsAwayFreesNoSlotOfALiveText()
    {
        var fontMaterial = new Material((Shader)null);
        FlyTextManager manager = NewFlyTextManager(fontMaterial);
        // Reads the bytes of x from the first nonzero packed vector, which is the first live text
        // in the array.
        Func<byte[]> shown = () => BitConverter.GetBytes(Array.Find(fontMaterial.GetVectorArray("charSet"), v => v != Vector4.zero).x);
        FlyTextBuilder.AddCommonFlyText(manager, "1", 0, 0, 0, 0, 1, 0, 0.05f, 0);
        PlayerLoop.Step(0.1f);

        // The pooled entry carries 13 glyphs, one more than a slot holds; the next text takes the slot it had before.
        FlyTextBuilder.AddCommonFlyText(manager, "1111111111111", 0, 0, 0, 0, 1, 0, 0.05f, 0);
        // The "312" text gets 1f where the "1" text got 0.05f. After 0.9 s it is still packed, and
        // after 1.1 s it is gone.
        FlyTextBuilder.AddCommonFlyText(manager, "312", 0, 0, 0, 0, 1, 0, 1f, 0);
        PlayerLoop.Step(0.1f);
        Assert.Equal(new byte[] { 3, 1, 2, 0 }, shown());
        PlayerLoop.Step(0.8f);
        Assert.Equal(new byte[] { 3, 1, 2, 0 }, shown());
        PlayerLoop.Step(0.2f);
        // Once no vector is nonzero, Array.Find returns Vector4.zero, whose x bytes are all zero.
        Assert.Equal(new byte[4], shown());
    }

    [Fact]
    public void CircleImageDrawsItsSpriteCutToACircleAndShiftedByTheOffsets()
    {
        var image = new GameObject("head", typeof(RectTransform)).AddComponent<CircleImage>();
        ((RectTransform)image.transform).sizeDelta = new Vector2(100, 100);
        // The right half of its texture, shown 10 to the right.
        image.sprite = Sprite.Create(new Texture2D(200, 100), new Rect(100, 0, 100, 100), new Vector2(0.5f, 0.5f));
        image.offsetX = 10;
        var vh = new VertexHelper();
        // OnPopulateMesh is not public, so it is invoked through reflection with a fresh
        // VertexHelper. This builds the mesh without a canvas.
        typeof(CircleImage).GetMethod("OnPopulateMesh", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(image, new object[] { vh });
        var verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        // Every vertex is either the centre or on the rim, 50 from it, which is half the 100 wide
        // rect.
        Assert.All(verts, v => Assert.True(v.position == Vector3.zero || Mathf.Abs(v.position.magnitude - 50) < 0.01f));
        Assert.True(verts.Count > 6 * 3);
        // The centre shows the point 10 to its left: u 0.5 + 0.4 * 0.5.
        UIVertex centre = verts.Find(v => v.position == Vector3.zero);
        Assert.Equal(0.7f, centre.uv0.x, 4);
        Assert.Equal(0.5f, centre.uv0.y, 4);
    }

    [Fact]
    public void DelayLateUpdateShowsAHiddenObjectAgainAfterTheDelay()
    {
        var delayed = new GameObject("delayed").AddComponent<DelayLateUpdate>();
        // SetActive(false) hides at once and stays hidden. SetActive(true) takes effect only after
        // the 0.2 s delay, so the object is hidden at 0.1 s and shown by 0.3 s.
        delayed.SetFixedVal(0.2f);
        delayed.SetActive(false);
        PlayerLoop.Step(0.3f);
        Assert.False(delayed.gameObject.activeSelf);

        delayed.SetActive(true);
        PlayerLoop.Step(0.1f);
        Assert.False(delayed.gameObject.activeSelf);
        PlayerLoop.Step(0.2f);
        Assert.True(delayed.gameObject.activeSelf);
    }

    [Fact]
    public void ModifyMapLeavesCellsOffTheMapAlone()
    {
        var scene = new SceneMgr();
        // Map has no public setter, so a 4 wide, 2 high map is installed through reflection.
        typeof(SceneMgr).GetProperty("Map").SetValue(scene, new Map(4, 2));
        using var lua = new LuaState();
        // Only (2, 1) is on the map. x = 4 equals the width and x = -1 is negative.
        scene.ModifyMap(lua.DoString<LuaTable>("return { {x = 2, y = 1, level = 3}, {x = 4, y = 0, level = 7}, {x = -1, y = 0, level = 7} }"));
        Assert.Equal(3, scene.Map.GetLevel(2, 1));
        // x = 4 on a 4-wide map would land on (0, 1).
        Assert.Equal(0, scene.Map.GetLevel(0, 1));
    }

    [Fact]
    public void RemoteResVersionComesFromItsSetting()
    {
        Environment.SetEnvironmentVariable("GAME_REMOTE_RES_VERSION", "12");
        // GameContext's constructor is not public, hence Activator with nonPublic true. The
        // variable is cleared in finally so other tests do not read it.
        try { Assert.Equal(12, ((GameContext)Activator.CreateInstance(typeof(GameContext), true)).RemoteResVersion); }
        finally { Environment.SetEnvironmentVariable("GAME_REMOTE_RES_VERSION", null); }
    }

    [Fact]
    public void FaceAnimPlayerShowsTheFrameItsTimeSelects()
    {
        var first = new Texture2D(4, 4) { name = "first" };
        var second = new Texture2D(4, 4) { name = "second" };
        var part = new FacePartAnim();
        part.frame_list.Add(new Frame { duration = 0.1f, tex = first, tile_x = 0, tile_y = 0 });
        part.frame_list.Add(new Frame { duration = 0.1f, tex = second, tile_x = 1, tile_y = 1 });
        var anim = ScriptableObject.CreateInstance<FaceAnimAsset>();
        anim.part_anim_list.Add(part);
        anim.is_loop = true;
        // UpdateLength totals the frames: two of 0.1 s give a 0.2 s round.
        anim.UpdateLength();

        var player = new FaceAnimPlayer(new Texture2D(8, 8), new RenderTexture(8, 8, 0), anim, null, 0);
        // drawMaterial is private and is read through reflection to see which frame's texture is
        // drawn.
        var material = (Material)typeof(FaceAnimPlayer).GetField("drawMaterial", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player);
        Assert.Same(first, material.mainTexture);

        player.Update(0.15f);
        Assert.Same(second, material.mainTexture);
        // Tile (1, 1) maps to a texture offset of half in each direction.
        Assert.Equal(new Vector2(0.5f, 0.5f), material.mainTextureOffset);

        // A loop wraps: 0.15 + 0.1 is 0.05 into the next round, the first frame again.
        player.Update(0.1f);
        Assert.Same(first, material.mainTexture);
    }

    [Fact]
    public void EmptyObjectPoolHandsBackAReleasedObjectFromTheNextFrameOn()
    {
        var nodes = BattleDefine.emptyEffectNode;
        // Five named nodes replace the shared array for this test. The original array is saved in
        // nodes and restored in finally.
        BattleDefine.emptyEffectNode = new Transform[5];
        for (int i = 0; i < 5; i++) BattleDefine.emptyEffectNode[i] = new GameObject("empty_effect_node" + (i + 1)).transform;
        try
        {
            GameObject made = BattleUtils.GetEmptyObject(out _);
            // Pushing the object under "empty_object" hands it back to the pool it came from.
            BattleUtils.PushBound("empty_object", made);

            // Not in the frame it was released in: a new one is made then.
            GameObject sameFrame = BattleUtils.GetEmptyObject(out _);
            Assert.NotSame(made, sameFrame);

            PlayerLoop.Step(0.01f);
            Assert.Same(made, BattleUtils.GetEmptyObject(out _));
        }
        finally
        {
            // ClearAll empties the pool so the pushed object does not reach later tests.
            FastEmptyPool.Instance.ClearAll();
            BattleDefine.emptyEffectNode = nodes;
        }
    }

    // What a Lua caller turning a unit's model does (LogicUtils.SetEntityRotate through its wrap).
    [Fact]
    public void SetEntityRotateLeavesTheUnitTurned()
    {
        var unit = new GameObject("unit").transform;
        Quaternion turned = Quaternion.Euler(0, 90, 0);
        LogicUtils.SetEntityRotate(unit, turned);
        // Unity's Quaternion == tolerates tiny float differences, so a rotation that is set and
        // read back compares equal.
        Assert.True(unit.rotation == turned);
    }
}

// The host's part: what Unity does for the first scene. It makes the scene objects the game looks up (the
// canvas container with its base canvas, the main camera with its CameraStoreInfo, the UI camera), puts the
// first-scene behaviour on the GameObject "GameStart" and runs frames of 1/30 s until the entry script sets its
// global Done, the game quits, or MaxFrames have run. Exit code 0 on a clean end; 1 when an exception (a Lua
// error among them) left a frame or the script never finished.
using System;
using Game.Asset;
using Game.Logic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public static class Program
{
    const int MaxFrames = 700;

    public static int Main(string[] args)
    {
        bool failed = false;
        Application.LogCallback onLog = (condition, stackTrace, type) =>
        {
            if (type == LogType.Exception) failed = true;
        };
        Application.logMessageReceived += onLog;
        try
        {
            var canvas = new GameObject("CanvasContainer", typeof(RectTransform), typeof(Canvas));
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            new GameObject("BaseCanvas", typeof(RectTransform), typeof(Canvas)).transform.SetParent(canvas.transform, false);
            new GameObject("MainCamera", typeof(Camera), typeof(CameraStoreInfo)).tag = "MainCamera";
            // The UI camera is orthographic, half the screen's height, so that a screen point falls on the canvas point under it.
            var uiCamera = new GameObject("UICamera", typeof(Camera)).GetComponent<Camera>();
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = Screen.height / 2f;
            // The project renders with the Universal pipeline (the game casts the pipeline asset to it).
            GraphicsSettings.defaultRenderPipeline = new UniversalRenderPipelineAsset { scriptableRenderer = new UniversalRenderer() };
            // The battle's base resources (fonts, open/close clips, mask pictures), which the game's Lua hands the battle.
            UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Common/base_res.prefab")).name = "BaseRes";
            // The art is not here: the common battle atlas holds, blank, the sprites the battle reads from it by name.
            foreach (string sprite in new[] { "white", "newstar1", "newstar2", "star3", "hpbg", "hpbg1", "shield", "hp1", "hp2", "hp3", "hp4" })
                AssetManager.GetSubObject(typeof(Sprite), "Single/Atlas/Texture/CommonBattleTex.png", sprite);
            new GameObject("GameStart").AddComponent<GameStart>();

            int frames = 0;
            while (!failed && !ScriptDone() && !Application.isQuitRequested && frames < MaxFrames)
            {
                PlayerLoop.Step(1 / 30f);
                frames++;
            }
            if (failed) return 1;
            if (!ScriptDone() && !Application.isQuitRequested)
            {
                Console.Error.WriteLine("main.lua did not finish within " + MaxFrames + " frames");
                return 1;
            }
            Console.WriteLine("start: done after " + frames + " frames");
            return 0;
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
    }

    static bool ScriptDone()
    {
        var luaState = GameContext.GetInstance().LuaState;
        return luaState != null && luaState["Done"] is bool done && done;
    }
}

// The host's part: what Unity does for the first scene. It makes the scene objects the game looks up (the
// canvas container with its base canvas, the main camera with its CameraStoreInfo, the UI camera), puts the
// first-scene behaviour on the GameObject "GameStart" and runs frames of 1/30 s, each after the player's finger is put
// where the entry script says and what it says is typed on the keyboard, until the entry script sets its global Done,
// the game quits, or MaxFrames have run. Meanwhile the battle's template server stands in on this machine
// (stubs/TemplateServer).
// Exit code 0 on a clean end; 1 when an exception (a Lua error among them) left a frame or the script never finished.
using System;
using System.IO;
using Game.Asset;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public static class Program
{
    const int MaxFrames = 4600;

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
            // The battle's template server at the port of its address in BattleTemplateCtrl, serving the templates of
            // its data file; stopped when the run ends.
            using var templateServer = new TemplateServer.TemplateServer(6777,
                Path.Combine(AppContext.BaseDirectory, "TemplateServer", "templates.json"));
            var canvas = new GameObject("CanvasContainer", typeof(RectTransform), typeof(Canvas));
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            new GameObject("BaseCanvas", typeof(RectTransform), typeof(Canvas)).transform.SetParent(canvas.transform, false);
            new GameObject("MainCamera", typeof(Camera), typeof(CameraStoreInfo)).tag = "MainCamera";
            // The UI camera is orthographic, half the screen's height, back from the canvas plane (100, a camera canvas's plane
            // distance), so that a screen point falls on the canvas point under it.
            var uiCamera = new GameObject("UICamera", typeof(Camera)).GetComponent<Camera>();
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = Screen.height / 2f;
            uiCamera.transform.position = new Vector3(0f, 0f, -100f);
            // The project renders with the Universal pipeline (the game casts the pipeline asset to it).
            GraphicsSettings.defaultRenderPipeline = new UniversalRenderPipelineAsset { scriptableRenderer = new UniversalRenderer() };
            // The battle's base resources (fonts, open/close clips, mask pictures), which the game's Lua hands the battle.
            UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Common/base_res.prefab")).name = "BaseRes";
            // The art is not here: the common battle atlas holds, blank, the sprites the battle reads from it by name.
            foreach (string sprite in new[] { "white", "newstar1", "newstar2", "star3", "hpbg", "hpbg1", "shield", "hp1", "hp2", "hp3", "hp4" })
                AssetManager.GetSubObject(typeof(Sprite), "Single/Atlas/Texture/CommonBattleTex.png", sprite);
            // The quality colours atlas holds, blank, the sprite the skill preview reads by its heroes' quality (1).
            AssetManager.GetSubObject(typeof(Sprite), "Single/Atlas/Texture/QuaityColor.png", "1");
            new GameObject("GameStart").AddComponent<GameStart>();

            int frames = 0;
            while (!failed && !ScriptDone() && !Application.isQuitRequested && frames < MaxFrames)
            {
                MoveFinger();
                // The player's keyboard: it types in the frame what main.lua's global Keys says (nothing when nil).
                Input.SetKeys(GameContext.GetInstance().LuaState?["Keys"] as string);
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

    // The player's finger, as main.lua sets its global Finger: a screen point (x, y) and the object (a component of it)
    // the press lands on (press); nil when lifted. Before each frame the mouse is put there and, as the event system
    // does, the object gets pointer down when the finger lands and pointer up when it lifts, then the click if it lifts
    // over that object (the press of its last frame down).
    static bool s_Held;
    static GameObject s_Pressed, s_Over;

    static void MoveFinger()
    {
        var finger = GameContext.GetInstance().LuaState?["Finger"] as LuaTable;
        var at = finger == null ? Input.mousePosition : new Vector3(Convert.ToSingle(finger["x"]), Convert.ToSingle(finger["y"]), 0f);
        Input.SetMouse(at, finger != null);
        var pointer = new PointerEventData(EventSystem.current) { position = at };
        var over = (finger?["press"] as Component)?.gameObject;
        if (finger != null && !s_Held)
        {
            s_Pressed = over;
            if (s_Pressed != null) ExecuteEvents.Execute(s_Pressed, pointer, ExecuteEvents.pointerDownHandler);
        }
        else if (finger == null && s_Held && s_Pressed != null)
        {
            ExecuteEvents.Execute(s_Pressed, pointer, ExecuteEvents.pointerUpHandler);
            if (s_Over == s_Pressed) ExecuteEvents.Execute(s_Pressed, pointer, ExecuteEvents.pointerClickHandler);
        }
        s_Held = finger != null;
        s_Over = over;
    }

    static bool ScriptDone()
    {
        var luaState = GameContext.GetInstance().LuaState;
        return luaState != null && luaState["Done"] is bool done && done;
    }
}

/*
 * Keeps the state of the current scene and moves it through its statuses. EnterScene clears the
 * old scene, marks it Loading, builds a Map from the JSON text asset and hands it to PathFinder,
 * then marks it Running. ModifyMap edits that same Map in place and re-initializes PathFinder, so
 * the finder is rebuilt after every change. Scene names and the clicked object are tracked apart
 * from the map, and the script-side manager table is looked up lazily from the shared LuaState.
 */
using System.Collections.Generic;
using LuaInterface;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>
    /// The scene the player is in: its name, the walk map loaded for it with the path finder over that
    /// map, and the object last clicked. Map data is the TextAsset "map/&lt;id&gt;", JSON
    /// {"width":w,"height":h,"levels":[level of each cell, row by row]}.
    /// </summary>
    public class SceneMgr
    {
        /// <summary>How many world units one map cell spans.</summary>
        public static float MapSizeConvertValue = 1f;

        public string TargetSceneName { get; set; } = "";
        public string LastSceneName { get; set; } = "";
        public bool MapLoaded { get; set; }
        public Map Map { get; private set; }
        public SceneStatus Status { get; private set; } = SceneStatus.None;
        public Finder PathFinder { get; } = new Finder();
        public GameObject PrevClickObject { get; private set; }

        private GameObject currentClickObject;

        public GameObject CurrentClickObject
        {
            get { return currentClickObject; }
            // Every assignment, even of the same object or of null, shifts the old value into
            // PrevClickObject, so CleanCurrentClickObject leaves the last clicked object there.
            set
            {
                PrevClickObject = currentClickObject;
                currentClickObject = value;
            }
        }

        private LuaTableProxy luaSceneManager;

        /// <summary>The script-side SceneManager table.</summary>
        public LuaTableProxy Lua_SceneManager
        {
            get
            {
                // The proxy is cached only once the table is found; while LuaState or the global
                // is missing, this returns null and looks again on the next read.
                if (luaSceneManager == null)
                {
                    LuaState lua = GameContext.GetInstance().LuaState;
                    LuaTable table = lua != null ? lua.GetTable("SceneManager") : null;
                    if (table != null) luaSceneManager = new LuaTableProxy(table);
                }
                return luaSceneManager;
            }
        }

        public void CleanCurrentClickObject()
        {
            CurrentClickObject = null;
        }

        public void EnterScene(int mapId)
        {
            CleanScene();
            SetStatus(SceneStatus.Loading);
            LoadMapData((uint)mapId);
            // Status becomes Running even when no map asset was found, so MapLoaded and Map are
            // what tell whether a map was built.
            SetStatus(SceneStatus.Running);
        }

        public void CleanScene()
        {
            Map = null;
            MapLoaded = false;
            CleanCurrentClickObject();
            SetStatus(SceneStatus.None);
        }

        public void SetStatus(SceneStatus status)
        {
            Status = status;
        }

        public void TransportToMap(uint mapId)
        {
            EnterScene((int)mapId);
        }

        public void LoadMapData(uint mapId)
        {
            TextAsset asset = Resources.Load<TextAsset>("map/" + mapId);
            if (asset == null || string.IsNullOrEmpty(asset.text)) return;
            JObject data = JObject.Parse(asset.text);
            int width = (int)data["width"], height = (int)data["height"];
            var map = new Map(width, height);
            JArray levels = (JArray)data["levels"];
            // Levels fill the grid row by row: with width 3, index 4 goes to x 1, y 1. Missing
            // entries leave cells at 0, and entries past width * height are ignored.
            for (int i = 0; i < levels.Count && i < width * height; i++)
            {
                map.SetLevel(i % width, i / width, (int)levels[i]);
            }
            Map = map;
            PathFinder.Initialization(map);
            MapLoaded = true;
        }

        public void JumpToScene(string sceneName)
        {
            // Only the names are recorded here; nothing is loaded.
            LastSceneName = TargetSceneName;
            TargetSceneName = sceneName;
        }

        /// <summary>Changes cells of the loaded map: an array of {x, y, level}; cells off the map are left out.</summary>
        public void ModifyMap(LuaTable cells)
        {
            if (Map == null) return;
            foreach (object o in cells.ToArray())
            {
                LuaTable cell = o as LuaTable;
                if (cell == null || !Map.InMap(ToInt(cell["x"]), ToInt(cell["y"]))) continue;
                Map.SetLevel(ToInt(cell["x"]), ToInt(cell["y"]), ToInt(cell["level"]));
            }
            // The finder is re-initialized once, after all edits, so it sees the new levels.
            PathFinder.Initialization(Map);
        }

        private static int ToInt(object o)
        {
            return System.Convert.ToInt32(o);
        }
    }
}

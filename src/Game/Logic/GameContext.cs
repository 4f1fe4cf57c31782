using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Game.Asset;
using Game.Bussiness;
using LuaInterface;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>
    /// The game's one shared context: the Lua state every C# part calls back into, and the
    /// channel and version settings of this install. The start's behaviour creates the LuaState
    /// and keeps it here.
    /// </summary>
    public class GameContext
    {
        private static GameContext instance;

        public static GameContext GetInstance()
        {
            if (instance == null)
            {
                instance = new GameContext();
            }
            return instance;
        }

        private GameContext()
        {
        }

        public LuaState LuaState { get; set; }

        /// <summary>True only when running inside the engine's editor.</summary>
        public bool Editor { get; set; }

        public string ChannelId { get; set; } = "";

        public string SubChannelId { get; set; } = "";

        public long ResVersion { get; set; }

        /// <summary>Which mini game is being played; 0 for none.</summary>
        public int MiniGameType { get; set; }

        /// <summary>Base address of remote resources, ending with '/': the GAME_REMOTE_URL setting, this machine by default.</summary>
        public string RemoteUrl { get; set; } = Setting("REMOTE_URL", "http://127.0.0.1/");

        /// <summary>
        /// The remote address of a resource named with '$' between its folders, for example
        /// "sound$bgm$3.mp3" gives RemoteUrl + "sound/bgm/3.mp3".
        /// </summary>
        public string GetRemoteUrl(string path)
        {
            return GetRemoteUrlSplit(RemoteUrl, path);
        }

        public void GCCollect()
        {
            GC.Collect();
        }

        public void GCWaitForPendingFinalizers()
        {
            GC.WaitForPendingFinalizers();
        }

        // ---- settings of this install: each comes from an environment variable GAME_<NAME>, so any
        // address points at this machine and never at the game's server ----

        internal static string Setting(string name, string fallback)
        {
            return Environment.GetEnvironmentVariable("GAME_" + name) ?? fallback;
        }

        private static long SettingLong(string name)
        {
            long v;
            return long.TryParse(Setting(name, "0"), out v) ? v : 0;
        }

        private static bool SettingBool(string name)
        {
            return Setting(name, "") == "1" || Setting(name, "").Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public bool isDebugBoosting { get; set; }
        public string HotswapVersion { get; set; } = "";
        public string AssetBundleEncryptHead { get; set; } = "";
        public bool IsEncryptAssetBundle { get; set; }
        public string hotswapLuaTxt { get; set; } = "";
        public string CheckApkPath { get; } = Setting("CHECK_APK_PATH", "");
        public string CheckApkIPPath { get; } = Setting("CHECK_APK_IP_PATH", "");
        public bool CheckUpdate { get; } = SettingBool("CHECK_UPDATE");
        public string DomainIP { get; } = Setting("DOMAIN_IP", "localhost");
        public bool IsDebug { get; } = SettingBool("DEBUG");
        public long ApkVersion { get; } = SettingLong("APK_VERSION");
        public long StreamResVersion { get; set; }
        public long RemoteResVersion { get; } = SettingLong("REMOTE_RES_VERSION");
        public long LuaPatchVersion { get; set; }
        public long RemoteLuaPatchVersion { get; set; }
        public bool CheckApk { get; } = SettingBool("CHECK_APK");
        public bool CheckLuaPatch { get; set; }
        public float ResetLuaPatchSize { get; } = 0;
        public bool IsCompressDll { get; } = SettingBool("COMPRESS_DLL");
        public string PlatformName { get { return Application.platform.ToString(); } }
        public bool IsUpdateFont { get; } = SettingBool("UPDATE_FONT");
        public string RunEnvironment { get; } = Setting("RUN_ENVIRONMENT", "");
        public string XXKey { get; } = Setting("XXKEY", "");
        public GameObject CanvasContainer { get; private set; }
        public GameObject BaseCanvas { get; private set; }
        public Camera MainCamera { get; private set; }
        public Camera UICamera { get; private set; }
        public LoadingPage LoadingPage { get; set; }
        public LoaderManager LoaderManager { get; } = new LoaderManager();
        public LoadAsyncContext LoadAsyncContext { get; } = new LoadAsyncContext();
        public AlertWindow AlertWindow { get; } = new AlertWindow();
        public string NetworkType { get { return GetNetworkType(); } }
        public bool IsInReInitialize { get; set; }
        public bool IsMiniGamePC { get; } = SettingBool("MINI_GAME_PC");
        public bool UsePcRes { get; } = SettingBool("USE_PC_RES");
        public bool UseSplitPack { get; } = SettingBool("USE_SPLIT_PACK");
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        public float CameraOffsetX { get; set; }
        public float CameraOffsetY { get; set; }
        public float ScreenScaleX { get; set; } = 1f;
        public float ScreenScaleY { get; set; } = 1f;

        /// <summary>Design resolution the UI is laid out for.</summary>
        private const float DesignWidth = 1920f, DesignHeight = 1080f;

        private float lastHttpTime = -1f;
        private const float HttpInterval = 1f;

        /// <summary>
        /// Restarts the client: makes a new start object, which builds a new Lua state. Called after the
        /// old start object and Lua state have been torn down.
        /// </summary>
        public void ReInitialize()
        {
            IsInReInitialize = true;
            LuaState = null;
            new GameObject("GameStart").AddComponent<GameStart>();
        }

        /// <summary>True at most once a second, so that polling scripts ask the time server rarely.</summary>
        public bool CheckHttpTime()
        {
            if (lastHttpTime >= 0 && Time.realtimeSinceStartup - lastHttpTime < HttpInterval) return false;
            lastHttpTime = Time.realtimeSinceStartup;
            return true;
        }

        /// <summary>Finds the scene's canvas container, its base canvas and the two cameras.</summary>
        public void CameraInit()
        {
            CanvasContainer = GameObject.Find("CanvasContainer");
            if (CanvasContainer != null)
            {
                Transform baseCanvas = CanvasContainer.transform.Find("BaseCanvas");
                BaseCanvas = baseCanvas != null ? baseCanvas.gameObject : null;
            }
            GameObject main = GameObject.Find("MainCamera");
            MainCamera = main != null ? main.GetComponent<Camera>() : null;
            GameObject ui = GameObject.Find("UICamera");
            UICamera = ui != null ? ui.GetComponent<Camera>() : null;
        }

        /// <summary>
        /// Takes the screen size and fits the design resolution into it: the scales are the ratio of
        /// screen to design size, and the offsets half the room left over on the wider side.
        /// </summary>
        public void CalcScreen()
        {
            ScreenWidth = Screen.width;
            ScreenHeight = Screen.height;
            ScreenScaleX = ScreenWidth / DesignWidth;
            ScreenScaleY = ScreenHeight / DesignHeight;
            float scale = Math.Min(ScreenScaleX, ScreenScaleY);
            CameraOffsetX = (ScreenWidth - DesignWidth * scale) / 2f;
            CameraOffsetY = (ScreenHeight - DesignHeight * scale) / 2f;
        }

        private readonly List<KeyValuePair<Action, int>> nextFrameCalls = new List<KeyValuePair<Action, int>>();
        private bool isUpdateAdded;

        public void InvokeNextFrame(Action action)
        {
            InvokeNextNFrame(action, 1);
        }

        /// <summary>Calls action on the main thread n frames from now (may be asked from any thread).</summary>
        public void InvokeNextNFrame(Action action, int n)
        {
            lock (nextFrameCalls)
            {
                if (!isUpdateAdded)
                {
                    isUpdateAdded = true;
                    CSUpdater.Instance.AddUpdate(CSUpdateType.Update, RunNextFrameCalls);
                }
                nextFrameCalls.Add(new KeyValuePair<Action, int>(action, Time.frameCount + Math.Max(1, n)));
            }
        }

        private void RunNextFrameCalls(float delta)
        {
            List<KeyValuePair<Action, int>> due;
            lock (nextFrameCalls)
            {
                if (nextFrameCalls.Count == 0) return;
                due = new List<KeyValuePair<Action, int>>();
                int kept = 0;
                for (int i = 0; i < nextFrameCalls.Count; i++)
                {
                    var c = nextFrameCalls[i];
                    if (c.Value <= Time.frameCount) due.Add(c);
                    else nextFrameCalls[kept++] = c;
                }
                nextFrameCalls.RemoveRange(kept, nextFrameCalls.Count - kept);
            }
            foreach (var c in due) c.Key();
        }

        public string GetNetworkType()
        {
            if (!NetworkInterface.GetIsNetworkAvailable()) return "none";
            return "wifi";
        }

        public void DoUnloadUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
        }

        public void ToLuaCollect()
        {
            if (LuaState != null) LuaState.Collect();
        }

        /// <summary>Gets the text at url and hands it to callback, or null when it failed or took longer than timeout seconds.</summary>
        public void GetRemoteTxt(string url, Action<string> callback, int timeout)
        {
            GetRemoteTxtWithAlertTxt(url, callback, timeout, null);
        }

        /// <summary>As GetRemoteTxt; on failure the alert text, when given, is shown in the alert window first.</summary>
        public void GetRemoteTxtWithAlertTxt(string url, Action<string> callback, int timeout, string alertTxt)
        {
            var info = new WebRequestInfo { url = url, timeout = timeout };
            info.onComplete = (asset, text) => callback?.Invoke(text);
            info.onError = (i, error) =>
            {
                if (!string.IsNullOrEmpty(alertTxt)) AlertWindow.Show(alertTxt);
                callback?.Invoke(null);
            };
            new WebRequest(info, null).Download();
        }

        /// <summary>The entry of a resource of the version list: its remote address and local copy.</summary>
        public VersionAsset GetVersionAsset(string path)
        {
            return new VersionAsset(path, GetRemoteUrl(path), GetVersionPath(path));
        }

        /// <summary>
        /// Checks the md5 of every local copy listed in the version file "version.txt" (lines "path md5")
        /// and hands callback the paths that differ, joined by ',' (empty when all match).
        /// </summary>
        public void DoCheckAssetMd5(Action<string> callback)
        {
            var bad = new List<string>();
            string list = GetVersionPath("version.txt");
            if (File.Exists(list))
            {
                foreach (string line in File.ReadAllLines(list))
                {
                    string[] parts = line.Split(' ');
                    if (parts.Length < 2) continue;
                    VersionAsset asset = GetVersionAsset(parts[0]);
                    if (!asset.CheckMd5(parts[1])) bad.Add(parts[0]);
                }
            }
            callback?.Invoke(string.Join(",", bad));
        }

        public string GetGeTuiClientid()
        {
            return GeTui.GeTuiPush.GetClientId();
        }

        public string GetIDFA()
        {
            return AdSupport.AdvertisingIdentifier.Get();
        }

        /// <summary>True when the domain resolves to IPv6 addresses only.</summary>
        public bool IsIpv6()
        {
            try
            {
                IPAddress[] addresses = Dns.GetHostAddresses(DomainIP);
                return addresses.Length > 0 && Array.TrueForAll(addresses, a => a.AddressFamily == AddressFamily.InterNetworkV6);
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static Dictionary<string, string> ToDictionary(LuaTable table)
        {
            var dict = new Dictionary<string, string>();
            foreach (var kv in table.ToDictTable()) dict[kv.Key.ToString()] = kv.Value == null ? "" : kv.Value.ToString();
            return dict;
        }

        public void InitShareSDK(LuaTable config)
        {
            ShareSDK.ShareSDK.Init(ToDictionary(config));
        }

        public void Share(LuaTable content, int platform)
        {
            if (!ShareSDK.ShareSDK.Share(platform, ToDictionary(content))) Debug.LogWarning("share to platform " + platform + " failed");
        }

        public void ShowQuitAlert(string text)
        {
            AlertWindow.Show(text, Application.Quit);
        }

        public void DumpLuaObjectPool()
        {
            if (LuaState != null) Debug.Log("lua objects: " + LuaState.ObjectCount);
        }

        /// <summary>Asset bundles begin after the encrypt head, when they carry one.</summary>
        public ulong GetAssetBundleOffsetLengh()
        {
            return IsEncryptAssetBundle ? (ulong)System.Text.Encoding.UTF8.GetByteCount(AssetBundleEncryptHead) : 0;
        }

        /// <summary>As GetRemoteUrl, with the base address given.</summary>
        public string GetRemoteUrlSplit(string localUrl, string path)
        {
            return localUrl + PathManager.GetInstance().FileNameToPath(path);
        }

        private GameObject logView;

        /// <summary>Makes the on-screen log view (once) and shows or hides it.</summary>
        public void CreateLogView(bool visible)
        {
            if (logView == null)
            {
                logView = new GameObject("LogView");
                UnityEngine.Object.DontDestroyOnLoad(logView);
            }
            logView.SetActive(visible);
        }

        public void ShowLogView(bool visible)
        {
            if (logView != null) logView.SetActive(visible);
        }

        private static readonly string[] suPaths = { "/system/bin/su", "/system/xbin/su", "/sbin/su", "/system/app/Superuser.apk" };

        /// <summary>True on an Android device where a su binary is installed.</summary>
        public bool IsRooted()
        {
            if (Application.platform != RuntimePlatform.Android) return false;
            return Array.Exists(suPaths, File.Exists);
        }

        /// <summary>The local path of a version-listed file, under the persistent data folder.</summary>
        public string GetVersionPath(string path)
        {
            return Application.persistentDataPath + "/" + PathManager.GetInstance().FileNameToPath(path);
        }

        public void LogBoostingInfo(string info)
        {
            if (isDebugBoosting) Debug.Log("[boosting] " + info);
        }

        /// <summary>
        /// Downloads url to savePath; when md5 is given the file must match it. onComplete or onError
        /// (with the reason) is called on the main thread.
        /// </summary>
        public void DownloadFile(string url, string savePath, string md5, Action onComplete, Action<string> onError)
        {
            WebRequest.GetBytes(url, 0, (bytes, error) =>
            {
                if (error != null)
                {
                    onError?.Invoke(error);
                    return;
                }
                if (!string.IsNullOrEmpty(md5) && !string.Equals(VersionAsset.Md5(bytes), md5, StringComparison.OrdinalIgnoreCase))
                {
                    onError?.Invoke("md5 mismatch");
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(savePath)));
                File.WriteAllBytes(savePath, bytes);
                onComplete?.Invoke();
            });
        }
    }
}

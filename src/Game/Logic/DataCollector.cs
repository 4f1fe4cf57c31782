using System.Net;
using System.Text;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>
    /// Reports device and sign-in events to the data collection address, the setting GAME_COLLECT_URL
    /// (nothing is sent when it is not set; its host is HttpClient.host, this machine unless set). The
    /// Get* methods give the device facts the reports carry.
    /// </summary>
    public class DataCollector
    {
        private static DataCollector instance;

        public static DataCollector GetInstance()
        {
            if (instance == null) instance = new DataCollector();
            return instance;
        }

        public bool IsRunning { get; set; } = true;

        private static readonly string collectUrl = GameContext.Setting("COLLECT_URL", "");

        private readonly GameContext ctx = GameContext.GetInstance();

        public void SendDeviceActiveData()
        {
            Send("device_active", "");
        }

        public void SendUserEntryDataX(int serverId, string userId, string roleId, string roleName)
        {
            Send("user_entry", "&server_id=" + serverId + "&user_id=" + UrlEncode(userId) + "&role_id=" + UrlEncode(roleId) + "&role_name=" + UrlEncode(roleName));
        }

        private void Send(string eventName, string extra)
        {
            if (!IsRunning || collectUrl == "") return;
            string query = "event=" + eventName + "&device_id=" + UrlEncode(GetDeviceId()) + "&os=" + UrlEncode(GetOS())
                + "&platform=" + UrlEncode(GetPlatformName()) + "&channel=" + UrlEncode(GetPlatformChannelName()) + extra;
            string url = collectUrl + (collectUrl.Contains("?") ? "&" : "?") + query + "&sign=" + GetSign(query);
            new HttpClient().SendRequest(url, null, error => Debug.LogWarning("data collect failed: " + error));
        }

        public string GetPlatformName()
        {
            return ctx.PlatformName;
        }

        public string GetPlatformChannelName()
        {
            return ctx.ChannelId;
        }

        public string GetChannelGroupId()
        {
            return ctx.SubChannelId;
        }

        public string GetMD5(string text)
        {
            return CustomUnityUtils.GetMd5(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>The md5 of the text followed by the install's key.</summary>
        public string GetSign(string text)
        {
            return GetMD5(text + ctx.XXKey);
        }

        public string GetOS()
        {
            return SystemInfo.operatingSystem;
        }

        public string GetDeviceType()
        {
            return SystemInfo.deviceModel;
        }

        public string GetNetworkType()
        {
            return ctx.GetNetworkType();
        }

        public string UrlEncode(string text)
        {
            return WebUtility.UrlEncode(text ?? "");
        }

        /// <summary>No carrier is known off a phone.</summary>
        public string GetCarrier()
        {
            return "";
        }

        public string GetDeviceId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>The run environment setting as a number (0 when unset).</summary>
        public int GetEnvironment()
        {
            int env;
            return int.TryParse(ctx.RunEnvironment, out env) ? env : 0;
        }

        public string GetPlatformNameNative()
        {
            return Application.platform.ToString();
        }

        public bool IsDebug()
        {
            return ctx.IsDebug;
        }
    }
}

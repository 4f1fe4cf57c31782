/*
 * Static helpers shared by game code: platform and locale checks, role and server id strings,
 * Chinese numerals for small counts, random numbers, Unity layer and sorting-order changes,
 * screen-shape tests, UI corner math and URL-style encoding for logs. Two random sources are in
 * use: MathRandom draws from a System.Random that SetRandomseedByParam can reseed, while
 * RandByWeight, GetRandomList and RandomByArray use UnityEngine.Random, so that seed does not
 * reach them. Several answers come from Lua: those methods fetch the global BaseUtils table
 * through the context captured in the static constructor and call the function of the same name on
 * every call. CSVersionToNum caches its result in CSVersionNum after the first parse.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Runtime.InteropServices;
using Game.BussinessData;
using static Game.BussinessData.SkinData;
using LuaInterface;
using HybridCLR;
using Thirdparty;
using TMPro;
using UnityEngine.UI;
using Game.Bussiness;
using Game.Logic;
using Object = System.Object;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    public static class BaseUtils
    {
        /// <summary>
        /// Captured once when the class is first initialized; static initializers run in text
        /// order, so Last_Tick_Time below starts with this same value.
        /// </summary>
        public static long BASE_TIME = Utils.GetTimeInSecond();
        public static long SERVER_TIME;
        public static long Last_Tick_Time = BASE_TIME;

        public static long CLIENT_TIME;

        /// <summary>
        /// Shared generator behind both MathRandom overloads; SetRandomseedByParam replaces it, so
        /// a reseed affects every later MathRandom call.
        /// </summary>
        static System.Random random = new System.Random();
        /// <summary>
        /// Digit words for 0 to 10 used by NumToChn, which looks up values of 10 and below here
        /// directly.
        /// </summary>
        static Dictionary<int, string> chn = new Dictionary<int, string>() { 
        { 0, T.TI18N("零") }, 
        { 1, T.TI18N("一") }, 
        { 2, T.TI18N("二") }, 
        { 3, T.TI18N("三") }, 
        { 4, T.TI18N("四") }, 
        { 5, T.TI18N("五") }, 
        { 6, T.TI18N("六") }, 
        { 7, T.TI18N("七") }, 
        { 8, T.TI18N("八") }, 
        { 9, T.TI18N("九") }, 
        { 10, T.TI18N("十")}
        };

        /// <summary>
        /// Place-unit words for tens, hundreds, thousands and ten-thousands; NumToChn indexes this
        /// by digit position minus one and reuses it from the start for positions above
        /// ten-thousands.
        /// </summary>
        static string[] sub = new string[] { T.TI18N("十"), T.TI18N("百"), T.TI18N("千"), T.TI18N("万") };

        /// <summary>
        /// Cache for CSVersionToNum; 0 means not computed yet, so a version string that yields 0 is
        /// parsed again on each call.
        /// </summary>
        static int CSVersionNum = 0;

        private static GameContext ctx;

        static BaseUtils()
        {
            // Every Lua bridge and GetPlatformChannelId read through this context.
            ctx = GameContext.GetInstance();
        }

        public enum TimeFormat
        {
            DAY = 1,
            HOUR = 2,
            MIN = 3,
            SEC = 4,
            DAY_MIN = 5,
            HOUR_SEC = 6,
        }

        public static bool IsUnityNull(System.Object obj)
        {
            return obj == null;
        }
        public static bool IsNull(System.Object obj)
        {
            return obj == null;
        }

        public static string GetPlatform()
        {
            return CSVersion.platform;
        }

        public static string GetSelfId()
        {
            var roldata =  RoleManager.Instance.RoleData;
            return GetUniqueRoleId(roldata.id, roldata.zone_id, roldata.platform);
        }


        /// <summary>
        /// Joins as platform_zone_role, e.g. (1001, 3, "ios") gives "ios_3_1001".
        /// </summary>
        public static string GetUniqueRoleId(int roleid, int zoneid, string platform)
        {
            return string.Format("{0}_{1}_{2}", platform, zoneid, roleid);
        }

        public static string Serialize(object obj, string name, bool newline, int depth) 
        {
            return "";
        }

        public static object Unserialize(string str) 
        {
            return null;
        }


        public static string Key(int param1, int param2, int param3)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendValue(param1, 10);
            sb.Append("_");
            sb.AppendValue(param2, 10);
            sb.Append("_");
            sb.AppendValue(param3, 10);
            return sb.ToString();
        }

        /// <summary>
        /// Builds the reading from the lowest digit up: j is the digit position, each nonzero digit
        /// prepends its digit word plus the unit for its position, and zero digits add nothing.
        /// Values from 11 to 99,999,999 go through this loop; any other value is looked up directly
        /// in chn.
        /// </summary>
        public static string NumToChn(int num)
        {
            if (num > 10 && num < 100000000)
            {
                int v = num;
                int j = 0;
                string result = "";
                bool hasUseWan = false;
                while (v > 0)
                {
                    int temp = v % 10;
                    v = (int)Mathf.Floor((v / 10));

                    string suffix = temp == 0 ? null : chn[temp];
                    string subfix = j > 0 && j <= sub.Length ? sub[j - 1] : null;

                    // A 1 in the tens place drops its digit word, so 15 reads 十五 rather than 一十五.
                    if (j == 1 && temp == 1) suffix = "";

                    if (suffix != null)
                    {
                        // Positions above ten-thousands reuse sub from the start (position 5 gives
                        // 十, 6 gives 百) and add 万 once. For 100000 positions 0 to 4 are zero, so
                        // position 5 takes 十 plus 万, giving 一十万; for 150000 position 4 already
                        // wrote 五万 and set hasUseWan, so position 5 adds only 十, giving 一十五万.
                        if (j > 0 && subfix == null)
                        {
                            subfix = sub[j - 1 - sub.Length];
                            if (!hasUseWan)
                            {
                                subfix = subfix + sub[sub.Length - 1];
                                hasUseWan = true;
                            }
                        }
                        result = j > 0 ? suffix + subfix + result : suffix;
                        // A nonzero ten-thousands digit already carries 万, so higher positions
                        // must not add it again.
                        if (j == 4) hasUseWan = true;
                    }

                    j++;
                }

                return result;
            }
            else
            {
                return chn[num];
            }
        }

        /// <summary>
        /// 获取平台名字
        /// </summary>
        /// <returns></returns>
        public static string GetPlatformName()
        {
            // Any platform other than Android, iPhone and WebGL players, editors included, reports
            // pc.
            if (Application.platform == RuntimePlatform.Android) return "android";
            if (Application.platform == RuntimePlatform.IPhonePlayer) return "ios";
            if (Application.platform == RuntimePlatform.WebGLPlayer) return "web";
            return "pc";
        }

        public static void ChangeLayers(GameObject gameObject, int layer)
        {
            gameObject.ChangeLayers(layer);
        }


        //设置因为的随机种子
        public static void SetRandomseedByParam(int seed)
        {
            // Seeds below 1 are scaled by the constant and floored: 0 stays 0 and a negative seed
            // becomes a much larger negative one; seeds of 1 or more are used as given.
            if (seed < 1)
            {
                seed = (int)Math.Floor(seed * 123456789.0f);
            }

            random = new System.Random(seed);
        }

        /// <summary>
        /// [min, max]
        /// </summary>
        /// <returns></returns>
        public static int MathRandom(int min, int max)
        {
            // Next(min, max + 1) makes max inclusive. The log fires only when min exceeds max + 1;
            // for min equal to max + 1 Next gets equal bounds and returns min, so MathRandom(5, 4)
            // returns 5 without a log.
            if (min > max + 1)
                PrintUtils.LogErrorFormat("MathRandom[min:{0}]不能大于[max:{1}]", min, max);
            return random.Next(min, max + 1);
        }

		/// <summary>
		/// 获取随机数 [0, max)
		/// </summary>
		public static int MathRandom(int max)
		{
			// Draws from the same shared generator, with max exclusive.
			return random.Next(max);
		}

        public static void SetOrder(GameObject go, int order)
        {
            // The true argument includes renderers on inactive children.
            Renderer[] ss = go.GetComponentsInChildren<Renderer>(true);
            for (int i = 0, length = ss.Length; i < length; i++)
            {
                ss[i].sortingOrder = order;
            }
        }

        public static int FindTableIndex<T>(List<T> list, T v)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Returns the first index whose element Equals v, or -1 when none does.
                if (list[i].Equals(v))
                {
                    return i;
                }
            }
            return -1;
        }

        public static int CSVersionToNum()
        {
            if (CSVersionNum == 0)
            {
				var versionStr = CSVersion.Version;
				// Each run of digits is one version part, and matching gives up after two seconds.
				var regex = new Regex("[0-9]+", RegexOptions.IgnoreCase | RegexOptions.Singleline, TimeSpan.FromSeconds(2));  
                var matches = regex.Matches(versionStr);
				var num = 0;
				// Parts are weighted 10000, 100 and 1, so "1.2.3" gives 10203; integer division
				// drops the weight to 0 after the third part, so further parts add nothing, and a
				// part of 100 or more spills into the digits of the part above.
				var multi = 10000;
				foreach (Match m in matches)
				{
					var curNum = System.Convert.ToInt32(m.Groups[0].Value);
					num += curNum * multi;
					multi /= 100;
				}
                CSVersionNum = num;
            }
            return CSVersionNum;
        }

        public static string GetClientVerion()
        {
            return CSVersion.Version;
        }

        /// <summary>
        /// 获取平台渠道Id
        /// </summary>
        /// <returns></returns>
        public static string GetPlatformChannelId()
        {
            // Channel and sub-channel joined by a vertical bar.
            return ctx.ChannelId + "|" + ctx.SubChannelId;
        }

        //判断是否是web平台
        public static bool IsWeb()
        {
            // Reads KvData.platform rather than Application.platform, unlike GetPlatformName and
            // IsMobile.
            return KvData.platform == RuntimePlatform.WebGLPlayer;
        }

        //判断是否是pc平台
        public static bool IsPc()
        {
            // Windows player and Windows editor only.
            return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor;
        }

        //判断是否是移动平台
        public static bool IsMobile()
        {
            return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public static bool IsIPhonePlayer()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public static bool IsWindowsPlayer()
        {
            // Also reads KvData.platform, and only the Windows player value matches, so an editor
            // value does not count here, unlike IsPc.
            return KvData.platform == RuntimePlatform.WindowsPlayer;
        }

        public static void Lz4Pack(byte[] bytes)
        {

        }

        public static void Lz4UnPack(byte[] bytes)
        {

        }

        public static void VirtualEnterMap(int lineId)
        {

        }

        /// <summary>
        /// 将3D坐标转换为UI坐标
        /// 一般的UI都挂在世界坐标下 直接使用成员变量的localPosition进行赋值即可
        /// </summary>
        public static Vector2 WorldToUIPoint(Camera camera, Vector3 point)
        {
            float x, y;
            CustomUnityUtils.WorldToUIPointSingle(UIDefine.canvasTrans, point, out x, out y);
            return new Vector2(x, y);
        }


        public static void SetEffectSortingOrder(GameObject effectObj, int sorterOrder = 1)
        {
            // Without an includeInactive argument, renderers on inactive children keep their
            // order, unlike SetOrder which covers them too.
            foreach (ParticleSystemRenderer render in effectObj.GetComponentsInChildren<ParticleSystemRenderer>())
            {
                render.sortingOrder = sorterOrder;
            }

            foreach (MeshRenderer meshRenderer in effectObj.GetComponentsInChildren<MeshRenderer>())
            {
                meshRenderer.sortingOrder = sorterOrder;
            }
        }

        public static void ChangeLayersRecursively(Transform transform, string name)
        {
            // Only this transform's own object changes; its children keep their layers.
            transform.gameObject.layer = LayerMask.NameToLayer(name);
        }

        public static void ChangeLayersRecursivelyAll(Transform transform, string name)
        {
            // Recurses to the bottom of the hierarchy and sets the layer only on leaf objects; any
            // object that has children, the starting one included, keeps its layer.
            int childCount = transform.childCount;
            if (childCount > 0)
            {
                for (int i = 1; i <= childCount; ++i)
                {
                    BaseUtils.ChangeLayersRecursivelyAll(transform.GetChild(i - 1), name);
                }
            }
            else
            {
                transform.gameObject.layer = LayerMask.NameToLayer(name);
            }
        }

        /// <summary>
        /// 是否开启充值界面
        /// </summary>
        /// <returns></returns>
        public static bool CheckShowChargeWin()
        {
            return MobileVerify.CheckShowCharge;
        }

        /// <summary>
        /// 是否开启SDK(内购,subChannel==true等)
        /// </summary>
        /// <returns></returns>
        public static bool CheckShowSDK()
        {
            return MobileVerify.CheckShowSDK;
        }

        public static int DefaultHoldTime()
        {
            // iPhone players get half the hold time of every other platform.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return 60;
            }
            return 120;
        }

        public static string ToBase64(string str)
        {
            // Encoding.Default depends on the runtime, so the same string can encode to different
            // bytes on different platforms.
            return System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(str));
        }

        //返回示例:1_1001    区, 服id
        //混服版本后这目前是个错误的接口!!!!!!!!!
        //目前 platform区分平台, 比方ios android 不同的包会使用不同的平台类型, zone_id区分服
        public static string GetServerId(RoleInfo roleData)
        {
            // Example: platform "ios" and zone 3 give "ios_3".
            return roleData.platform + "_" + roleData.zone_id;
        }

        public static int Round(float value)
        {
            // Floors to the half below, then rounds up: 2.3 gives 2.0 then 2, 2.5 gives 3, 2.7
            // gives 2.5 then 3, and -2.3 gives -2.5 then -2; the net effect is rounding to the
            // nearest integer with halves going up.
            return (int)(Mathf.Ceil(Mathf.Floor(value * 2) / 2));
        }

		//将逻辑资源路径转化为物理路径
		public static string LogicPath2PhysicalPath(string path)
		{
			// Example: "UI/Main" becomes "ui$main.single"; slashes are swapped before lowercasing.
			return path.Replace("/", "$").ToLower() + ".single";
		}

		public static AssetBundle LoadAssetBundleFromFile(string path){
			// The logical path is mapped to an asset path and then to a file path before loading;
			// the two conversions must run in this order.
			string temp = AssetMgrProxy.Instance.ToAssetPath(path);
			temp = AssetMgrProxy.Instance.ConvertUrlToPath(temp);
			return CustomUnityUtils.LoadAssetBundleFromFile(temp);
		}

        public static string GetItemPath(string iconId)
        {
            return string.Format("Textures/Icon/Single/ItemIcon/{0}.png", iconId);
        }

        //是否是宽屏，iphoneX以上
        public static bool IsWideScreen()
        {
            // Compares height over width times ten, rounded up, against 16:9 rounded up to 18. A
            // screen 2436 tall by 1125 wide gives 22 and is wide; 1920 by 1080 gives 18 and is
            // not, so exactly 16:9 counts as not wide.
            float height = (float)Math.Ceiling((KvData.screenHeight / (float)KvData.screenWidth) * 10);
            float i = (float)(Math.Ceiling(16f / 9 * 10));
            return height > i;
        }

        //是否是ipad
        public static bool IsPad()
        {
            // Height over width times ten, rounded up, must be below 10, which means a ratio of at
            // most 0.9. Height 768 by width 1024 gives 8 and counts as a pad; a square or taller
            // screen does not.
            float height = (float)Math.Ceiling(((float)KvData.screenHeight / KvData.screenWidth) * 10);
            float i = (float)Math.Ceiling(1f * 10);
            return height < i;
        }

        public static string GetGameName()
        {
            return CSVersion.GameName;
        }

        public static string GetGamePackageName()
        {
            return CSVersion.GameName;
        }

        public static void SetRandomseed()
        {
        }

        public static string LogUrlEncode(string str)
        {
            //使用织布法之前进行编码转换，避免乱码
            str = str.Replace("\n", "\r\n");
            // Runs of anything but ASCII letters, digits and spaces are percent-escaped as UTF-8,
            // so the CR LF pairs made above become %0D%0A. Spaces turn into + only afterwards, so
            // those plus signs stay literal while a plus in the input becomes %2B; "a b&" gives
            // "a+b%26".
            str = Regex.Replace(str, @"[^A-Za-z0-9 ]+", m => Uri.EscapeDataString(m.Value));
            str = str.Replace(" ", "+");

            return str;
        }

        /// <summary>
        /// 统一RoleVo.face  头像
        /// 在性能测试过程中发现，头像数据是加载本地文件，
        /// 加载不存在的图片消耗大，不存在的情况下，换成默认图片
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        public static int GetFace(int face)
        {
            // Values of 1 or less, zero and negatives included, map to 10004.
            if (face <= 1)
            {
                return 10004;
            }
            return face;
        }

        public static Vector3[] GetWorldCorners(RectTransform transform)
        {
            // Corners come back bottom-left, top-left, top-right, bottom-right, each moved into
            // world space by TransformPoint.
            Vector3[] corners = GetLocalCorners(transform);
            for (var i = 0; i < 4; i++)
                corners[i] = transform.TransformPoint(corners[i]);
            return corners;
        }

        //获取RectTransform在自身坐标系下的四个角
        public static Vector3[] GetLocalCorners(RectTransform rectTransform)
        {
            // rect is in the transform's local space with the pivot at the origin, so x and y can
            // be negative.
            var rect = rectTransform.rect;
            float l = rect.x;
            float b = rect.y;
            float r = rect.xMax;
            float t = rect.yMax;
            Vector3[] v = new Vector3[4];
            v[0] = new Vector3(l, b, 0);
            v[1] = new Vector3(l, t, 0);
            v[2] = new Vector3(r, t, 0);
            v[3] = new Vector3(r, b, 0);
            return v;
        }

        /// <summary>
        /// 为 Inputfield 注入微信接口
        /// </summary>
        /// <param name="inputField"></param>
        public static void AddWxInput(InputField inputField)
        {

        }

        public static object AddWxSubmitInput(InputField inputField)
        {
            return null;
        }

        //地图信息采集
        public static void MapCollector(int storeId, int lineId, object[] allPath) {}


        /// <param name="boneNum">蒙皮个数</param>
        public static void SetBoneWeights(int boneNum)
        {
            // Only 2 and 4 change the quality setting; any other count leaves it as it is.
            if (boneNum == 2)
            {
                QualitySettings.skinWeights = SkinWeights.TwoBones;
            }
            else if (boneNum == 4)
            {
                QualitySettings.skinWeights = SkinWeights.FourBones;
            }
        }

        public static int[] FetchArray(int[,] array, int dimension)
        {
            IntPtr tempPtr = Marshal.UnsafeAddrOfPinnedArrayElement(array, dimension);
            int[] result = new int[array.GetLength(dimension)];
            Marshal.Copy(tempPtr, result, 0, result.Length);
            return result;
        }

        public static float[] FetchArray(float[,] array, int dimension)
        {
            IntPtr tempPtr = Marshal.UnsafeAddrOfPinnedArrayElement(array, dimension);
            float[] result = new float[array.GetLength(dimension)];
            Marshal.Copy(tempPtr, result, 0, result.Length);
            return result;
        }

        /**
         * 随机选择
         */
        public static WeightElement RandByWeight(List<WeightElement> aryWeight)
        {
            // Draws rand in 1..total (Unity's int Range excludes its upper bound) and walks the
            // list subtracting weights until rand fits. Weights 3, 5, 2 give total 10; rand 7
            // passes the first (leaving 4) and lands on the second, hitIndex 1. Items of weight 0
            // are never picked, the chosen element itself gets hitIndex written, and an empty list
            // returns null.
            var total = 0;
            WeightElement element = null;
            foreach (var item in aryWeight)
            {
                total += item.weight;
            }
            var rand = UnityEngine.Random.Range(1, total + 1);
            int index = 0;
            foreach (var item in aryWeight)
            {
                if (rand <= item.weight)
                {
                    element = item;
                    element.hitIndex = index;
                    break;
                }
                else
                {
                    rand -= item.weight;
                }
                index++;
            }
            return element;
        }

        //获取一个区间的随机组合，随机最小值，最大值和随机数数量[min, max)
        public static List<int> GetRandomList(int min, int max, int num)
        {
            List<int> result = new List<int>();
            List<int> arr = new List<int>();
            // Value k sits at index k-1, so arr holds 1..max.
            for (int i = 1; i <= max; i++)
            {
                arr.Add(i);
            }

            // Partial shuffle: each slot from min to min+num-1 swaps with a slot picked from
            // min..max-1, so the results are distinct values from min..max-1; min 1, max 6, num 3
            // returns three different values from 1 to 5 and never 6. min must be at least 1 and
            // min+num-1 at most max for every index to exist.
            for (var i = min; i <= min + num - 1; i++)
            {
                var _ind = UnityEngine.Random.Range(min, max);
                var _t = arr[_ind - 1];
                arr[_ind - 1] = arr[i - 1];
                arr[i - 1] = _t;
            }

            for (var i = min; i <= min + num - 1; i++)
            {
                result.Add(arr[i - 1]);
            }

            return result;
        }

        /// <summary>
        /// 随机一个数组数据
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static int RandomByArray(int[] array)
        {
            // A null or empty array gives 0, the same as a draw that lands on an element equal to
            // 0.
            if (array == null || array.Length == 0)
            {
                return 0;
            }
            // Range(1, Length + 1) yields 1..Length, shifted below to a zero-based index.
            var index = UnityEngine.Random.Range(1, array.Length + 1);
            return array[index - 1];
        }

        public static int TonumberEx(String str, int defval = 0)
        {
            int value;
            // Null, non-numeric or out-of-range text returns defval.
            if (!Int32.TryParse(str, out value)) return defval;
            return value;
        }

        /// <summary>
        /// 是否为抖音IOS小游戏
        /// </summary>
        /// <returns></returns>
        public static bool IsTikTokIos()
        {
            // Looks up the global Lua table BaseUtils and its function of the same name on every
            // call; the answer is computed in Lua, and the methods below repeat this pattern.
            LuaTable baseUtils = (LuaTable)ctx.LuaState["BaseUtils"];
            LuaFunction func = baseUtils.GetLuaFunction("IsTikTokIos");
            return func.Invoke<bool>();
        }

        /// <summary>
        /// 判断是否Ios小游戏
        /// </summary>
        /// <returns></returns>
        public static bool IsTikTokIosSystem()
        {
            LuaTable baseUtils = (LuaTable)ctx.LuaState["BaseUtils"];
            LuaFunction func = baseUtils.GetLuaFunction("IsTikTokIosSystem");
            return func.Invoke<bool>();
        }

        /// <summary>
        /// 判断是否为抖音小游戏
        /// </summary>
        /// <returns></returns>
        public static bool IsTikTok()
        {
            LuaTable baseUtils = (LuaTable)ctx.LuaState["BaseUtils"];
            LuaFunction func = baseUtils.GetLuaFunction("IsTikTok");
            return func.Invoke<bool>();
        }

        public static bool IsWeChat()
        {
            LuaTable baseUtils = (LuaTable)ctx.LuaState["BaseUtils"];
            LuaFunction func = baseUtils.GetLuaFunction("IsWeChat");
            return func.Invoke<bool>();
        }

        public static bool IsSmallProgramGame()
        {
            // Short-circuits, so IsWeChat does not call into Lua when IsTikTok is true.
            return IsTikTok() || IsWeChat();
        }

        public static bool CheckSmallGameIsNeedAd()
        {
            LuaTable baseUtils = (LuaTable)ctx.LuaState["BaseUtils"];
            LuaFunction func = baseUtils.GetLuaFunction("CheckSmallGameIsNeedAd");
            return func.Invoke<bool>();
        }

        public static void PlayAd(int adId)
        {
            // Call passes adId to the Lua function and hands nothing back to C#.
            LuaTable baseUtils = (LuaTable)ctx.LuaState["BaseUtils"];
            LuaFunction func = baseUtils.GetLuaFunction("PlayAd");
            func.Call(adId);
        }

        /// <summary>
        /// 支付宝记录
        /// </summary>
        /// <param name="actionCode"></param>
        public static void ReportZfbAction(string actionCode)
        {
            LuaTable baseUtils = (LuaTable)ctx.LuaState["BaseUtils"];
            LuaFunction func = baseUtils.GetLuaFunction("ReportZfbAction");
            func.Call(actionCode);
        }

        /// <summary>
        /// 台服
        /// </summary>
        public static bool IsTw()
        {
            // Exact, case-sensitive comparison of the locale string.
            if (CSVersion.Locale == "zh-tw") return true;
            return false;
        }

        /// <summary>
        /// 欧服
        /// </summary>
        public static bool IsEu()
        {
            if (CSVersion.Locale == "zh-eu") return true;
            return false;
        }

        public static Dictionary<int, Game.BussinessData.SkinData.SkinRoleInfo> GetRoleSkinConfig(int gender)
        {
            // Both branches return the same table, so gender does not change the result.
            if(gender == (int)KvData.Sex.man) return DT.SkinData.data_get_role;
            return DT.SkinData.data_get_role;
        }

        public static int GetRoleBaseSpineId(KvData.Sex gender, bool isOther)
        {
            // gender is overwritten with man before the checks, so the result depends only on
            // isOther: 50003 when true, 50004 otherwise.
            gender = KvData.Sex.man;
            if (gender == KvData.Sex.man)
            {
                return isOther ? 50003 : 50004;
            }
            else if (gender == KvData.Sex.woman)
            {
                return isOther ? 50103 : 50104;
            }
            return isOther ? 50003 : 50004;
        }

        public static int GetRoleBaseDrawSpineId(KvData.Sex gender)
        {
            // As above, gender is forced to man, so this returns 800004.
            gender = KvData.Sex.man;
            if (gender == KvData.Sex.man)
            {
                return 800004;
            }
            else if (gender == KvData.Sex.woman)
            {
                return 801004;
            }
            return 800004;
        }

        public static int GetRoleBaseFaceId(KvData.Sex gender)
        {
            // gender is forced to man here as well, so this returns 50001.
            gender = KvData.Sex.man;
            if (gender == KvData.Sex.man)
            {
                return 50001;
            }
            else if (gender == KvData.Sex.woman)
            {
                return 50101;
            }
            return 50001;
        }
    }
}

namespace Game.Logic
{
    /// <summary>The version and naming of this build, read and set by the scripts.</summary>
    public class CSVersion
    {
        public static string Version = "";
        public static string GameName = "";
        public static string GamePackageName = "";
        public static string GameNameTxt = "";
        public static string Locale = "";
        public static bool IsIce;
        public static bool IsIAA;
        public static string platform = UnityEngine.Application.platform.ToString();
    }
}

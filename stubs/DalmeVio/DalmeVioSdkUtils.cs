// Stand-in for the crash-report SDK's C# entry: the custom fields a report would carry are kept in
// memory; nothing is sent.
using System.Collections.Generic;

public static class DalmeVioSdkUtils
{
    public static readonly Dictionary<string, string> customInfo = new Dictionary<string, string>();

    public static void SetCustomInfo(string key, string value, string desc)
    {
        customInfo[key] = value;
    }
}

/*
 * Exposes to Lua one call that makes DT parse all its tables.
 */
using Game.BussinessData;
using LuaInterface;

[CustomLuaClass]
public class JsonTableConverter
{
    public static void Parse()
    {
        DT.ParseAllTable();
    }
}

using Game.Logic;
using LuaInterface;

/// <summary>
/// Forwards each call to the functions of the global "Connection" table in the script state. Each
/// call looks the table up again, so it must exist before any method is used.
/// </summary>
public class CSConnection
{
    static GameContext ctx = GameContext.GetInstance();

    /// <summary>
    /// Normally
    /// </summary>
    public static void SetTickNormaly()
    {
        ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("SetTickNormaly").Call();
    }

    /// <summary>
    /// Slowly
    /// </summary>
    public static void SetTickSlowly()
    {
        ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("SetTickSlowly").Call();
    }

    /// <summary>
    /// Max Slowly
    /// </summary>
    public static void SetTickMaxSlowly()
    {
        ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("SetTickMaxSlowly").Call();
    }

    public static void StartTick()
    {
        ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("StartTick").Call();
    }

    /// <summary>
    ///  Set Need Reconnect Again After CSDisconnect Once
    /// </summary>
    public static void SetCanReconnect(bool flag)
    {
        ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("SetCanReconnect").Call(flag);
    }

    /// <summary>
    /// Disconnect
    /// </summary>
    public static void Disconnect(NetworkDefine.DisconnectType disconnectType)
    {
        ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("Disconnect").Call((int)disconnectType);
    }

    /// <summary>
    /// Use 'normal' normally. 'slowly' is used after login. 'limitSpeed' is nearly throttling.
    /// </summary>
    /// <param name="option">normal/slowly/limitSpeed</param>
    public static void SmartCheckAlive(NetworkDefine.CheckAliveOption option)
    {
        ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("SmartCheckAlive").Call((int)option);
    }

    /// <summary>
    /// 玩家是否 掉线 (lua里面 没有设置 掉线 状态， 所影响的 面 比较小)
    /// </summary>
    public static bool IsConnect()
    {
        // Any failure in the lookup or the call counts as not connected.
        bool isConnect = false;

        try
        {
            isConnect = ((LuaTable)ctx.LuaState["Connection"]).GetLuaFunction("IsConnect").Invoke<bool>();

        }
        catch (System.Exception)
        {
            return false;
        }



        return isConnect;
    }

}

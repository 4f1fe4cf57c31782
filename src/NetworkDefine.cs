/*
 * Enum values for connection handling; CSConnection passes them to Lua as plain ints.
 */
using UnityEngine;
using Game.Logic;

public class NetworkDefine
{
    public enum DisconnectType : int
    {
        initiative = 1,	//主动断开
        send_fail = 2,	//发送失败
        recv_fail = 3,	//接收失败
        tick_timeout = 4,	//心跳timeout
        return_login = 5,	//是否返回登入
        force = 6,	//服务器强制断开
    }
    public enum CheckAliveOption
    {
        /// <summary>
        /// No explicit values, so normal is 0, slowly 1 and limitSpeed 2 when cast to int.
        /// </summary>
        normal,
        slowly,
        limitSpeed
    }
}

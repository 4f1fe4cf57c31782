/*
 * Holds one view event registration: its event name, handler delegate and parameter count.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.BussinessData;

namespace Game.Bussiness
{
    internal class BaseViewEventElement
    {
        public string eventName;
        public Delegate handler;
        public int paramCount;
    }
}

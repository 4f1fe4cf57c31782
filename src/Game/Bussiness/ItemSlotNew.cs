/*
 * Declares ItemSlotNew, a class in Game.Bussiness that has no fields or methods.
 */
using LuaInterface;

namespace Game.Bussiness
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using Game.Logic;
    using DG.Tweening;
    using Object = UnityEngine.Object;

    public class ItemSlotNew
    {

    }
}

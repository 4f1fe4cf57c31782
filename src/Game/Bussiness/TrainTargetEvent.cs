using System;
using DG.Tweening;
using Game.Logic;
using Game.Proto;
using SprotoType;
using UnityEngine;
using static Game.Table.Config;
using Random = UnityEngine.Random;
using Game.Manager;
using Game.Table;
using LitJson;

namespace Game.Bussiness
{
    /// <summary>
    /// An event type with no behaviour of its own beyond EventBase.
    /// </summary>
    public class TrainTargetEvent : EventBase
    {
        
    }
}

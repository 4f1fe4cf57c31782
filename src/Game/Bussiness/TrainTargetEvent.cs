/*
 * Declares an event type deriving from EventBase, with no members.
 */
using System;
using DG.Tweening;
using Game.Logic;
using UnityEngine;
using Random = UnityEngine.Random;
using LitJson;

namespace Game.Bussiness
{
    public class TrainTargetEvent : EventBase
    {
        
    }
}

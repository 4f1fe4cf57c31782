/*
 * Plain holder grouping one chat face entry's transform, button, item view, config and object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using Game.BussinessData;

namespace Game.Bussiness
{
    class ItemTab
    {
        public RectTransform transform;
        public Button button;
        public BattleFaceItem faceItem;
        public ChatFaceInfo config;
        public GameObject obj;
    }
}

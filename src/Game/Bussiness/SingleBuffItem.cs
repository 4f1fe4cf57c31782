/*
 * Groups one buff entry's UI object references with its level event data; it has no logic, and
 * every field stays null until assigned elsewhere.
 */
using Game.BussinessData;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class SingleBuffItem
    {
        public UIEffectLoader effectLoader;
        public Transform transform;
        public GameObject obj;
        public CanvasGroup canvasGroup;
        public Image imgIcon;
        public Button button;
        public LevelEventInfo eventConfig;
        public string eventName;

        public SingleBuffItem() { }
    }
}

/*
 * Holds UI enums and static scene references shared by the UI code; nothing here assigns the
 * static fields, so each stays null or default until assigned.
 */
using UnityEngine;
namespace Game.Bussiness
{
    public class UIDefine
    {
        /// <summary>
        /// Values start at 1, so an unset field (0) matches no named member.
        /// </summary>
        public enum ActiveType
        {
            pos = 1,
            hide = 2,
        }

        public enum AdaptMode
        {
            none = 0,
            limit = 1
        }

        /// <summary>
        /// Also starts at 1, so 0 is not a valid mode.
        /// </summary>
        public enum CacheMode
        {
            destroy = 1, /* 隐藏时销毁，下次打开是创建 */
            hide = 2, /* 隐藏时不销毁，直接调用隐藏，下次打开是直接　显示 */
        }

        /// <summary>
        /// None is 0, the value an unset field takes.
        /// </summary>
        public enum ViewType
        {
            None = 0,    /* 无 */
            Window = 1,  /* 窗口 */
            Panel = 2,   /* 面板 */
            Item = 3,    /* 子项 */
            Control = 4,
        }

        public static Camera uiCamera;
        public static GameObject slotItem;
        public static GameObject headSlot;
        public static GameObject heroItem;

        public static GameObject gaussianBlur;
        public static GameObject canvas3DRoot;
        public static RectTransform canvas3DTrans;
        public static Camera ui3dCamera;

        // 逻辑层动态坐标的枢纽
        public static GameObject dynamicMark;
        public static GameObject dynamicMarkCanvas;
        public static GameObject dynamicMarkCanvasGroup;
        public static GameObject canvasRoot;
        public static RectTransform canvasTrans;
        public static GameObject dotweenNode;
        public static string lastWindowName;
        public static bool dynamicEffect;

        public static RectTransform calcPosNode;

        public const float factorScale = 0.87f;
        public const float startDrawOffsetX = 0f;

    }
}

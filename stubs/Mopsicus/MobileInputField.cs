// Stand-in for the Mopsicus mobile-input plugin's MobileInputField: a native text field laid over a
// Unity InputField. With no native keyboard here, the field keeps its settings, its text lives in
// the InputField, and focus, visibility and the keyboard state change only when the calls ask,
// telling OnFocusChanged as focus changes.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Mopsicus.Plugins
{
    public class MobileInputField : MobileInputReceiver
    {
        public enum ReturnKeyType
        {
            Default,
            Next,
            Done,
            Search
        }

        public string CustomFont = "default";
        public bool IsManualHideControl;
        public bool IsWithDoneButton = true;
        public bool IsWithClearButton = true;
        public ReturnKeyType ReturnKey;
        public Action OnReturnPressed;
        public Action<bool> OnFocusChanged;
        public UnityEvent OnReturnPressedEvent = new UnityEvent();
        public int keyBoardHeight;
        public bool isShowKeyBoard;

        InputField inputField;
        RectTransform nativeRect;
        bool removed;
        string text = "";

        public InputField InputField
        {
            get
            {
                if (inputField == null) inputField = GetComponent<InputField>();
                return inputField;
            }
        }

        public bool Visible { get; private set; }

        public string Text
        {
            get { return InputField != null ? InputField.text : text; }
            set
            {
                text = value ?? "";
                if (InputField != null) InputField.text = text;
            }
        }

        /// <summary>The rect's screen area, measured from the top left of the screen as native views are placed.</summary>
        public static Rect GetScreenRectFromRectTransform(RectTransform rect)
        {
            Vector3[] corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            float minX = Mathf.Min(corners[0].x, corners[2].x), maxX = Mathf.Max(corners[0].x, corners[2].x);
            float minY = Mathf.Min(corners[0].y, corners[2].y), maxY = Mathf.Max(corners[0].y, corners[2].y);
            return new Rect(minX, Screen.height - maxY, maxX - minX, maxY - minY);
        }

        public override void Hide()
        {
            SetFocus(false);
        }

        /// <summary>Removes the native view; the field then shows nothing.</summary>
        public void RemoveNative()
        {
            removed = true;
            SetFocus(false);
            Visible = false;
        }

        public void SetRectNative(RectTransform inputRect)
        {
            nativeRect = inputRect;
        }

        /// <summary>Shows or hides the keyboard for the field, telling OnFocusChanged when that changes.</summary>
        public void SetFocus(bool isFocus)
        {
            if (removed) isFocus = false;
            bool changed = isShowKeyBoard != isFocus;
            isShowKeyBoard = isFocus;
            if (!isFocus) keyBoardHeight = 0;
            if (changed && OnFocusChanged != null) OnFocusChanged(isFocus);
        }

        public void SetVisible(bool isVisible)
        {
            Visible = isVisible && !removed;
        }
    }
}

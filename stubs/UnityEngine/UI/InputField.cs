// Stand-in for Unity's UnityEngine.UI.InputField: holds the values the Lua wraps set and read. As in Unity, a click
// focuses it; while it is focused, the keyboard's typing (Input.inputString) edits its text, and the return key ends
// the edit: the field loses focus and onEndEdit is sent its text.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        public enum CharacterValidation { None = 0, Integer = 1, Decimal = 2, Alphanumeric = 3, Name = 4, EmailAddress = 5 }
        public enum InputType { Standard = 0, AutoCorrect = 1, Password = 2 }
        public enum LineType { SingleLine = 0, MultiLineSubmit = 1, MultiLineNewline = 2 }
        public class OnChangeEvent : UnityEngine.Events.UnityEvent<string> { }
        public class SubmitEvent : UnityEngine.Events.UnityEvent<string> { }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public string text { get; set; } = "";
        bool focused;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) focused = true;
        }

        void LateUpdate()
        {
            foreach (char c in focused ? Input.inputString : "")
            {
                if (c == '\b') text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
                else if (c == '\n')
                {
                    focused = false;
                    onEndEdit.Invoke(text);
                    return;
                }
                else text += c;
            }
        }
    }
}

using System;
using UnityEngine;

namespace Game.Logic
{
    /// <summary>The alert box: shows a text; onConfirm runs when the player confirms it.</summary>
    public class AlertWindow
    {
        public string Text { get; private set; }

        private Action onConfirm;

        public void Show(string text, Action onConfirm = null)
        {
            Text = text;
            this.onConfirm = onConfirm;
            Debug.LogWarning("Alert: " + text);
        }

        public void Confirm()
        {
            Action action = onConfirm;
            onConfirm = null;
            Text = null;
            action?.Invoke();
        }
    }
}

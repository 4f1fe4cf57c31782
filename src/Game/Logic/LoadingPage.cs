using UnityEngine;

namespace Game.Logic
{
    /// <summary>The loading screen: the text and the progress (0 to 1) it shows.</summary>
    public class LoadingPage : MonoBehaviour
    {
        public string progressText = "";
        public float progress;

        public string GetProgressText()
        {
            return progressText;
        }

        public float GetProgress()
        {
            return progress;
        }
    }
}

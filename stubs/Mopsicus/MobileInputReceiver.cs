// Stand-in for the Mopsicus mobile-input plugin's MobileInputReceiver: the base of components that
// talk to a native keyboard view. There is no native side here, so what a receiver sends is kept
// (the last message) and nothing answers.
using NiceJson;
using UnityEngine;

namespace Mopsicus.Plugins
{
    public class MobileInputReceiver : MonoBehaviour
    {
        /// <summary>The last message sent to the (absent) native view.</summary>
        protected JsonObject lastSent;

        public virtual void Send(JsonObject data)
        {
            lastSent = data;
        }

        public virtual void Hide()
        {
        }
    }
}

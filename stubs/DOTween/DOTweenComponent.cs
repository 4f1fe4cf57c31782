// Stand-in for DOTween's DG.Tweening.Core.DOTweenComponent: the behaviour on the "[DOTween]"
// object whose Update moves every tween by Time.deltaTime.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour, IDOTweenInit
    {
        public int inspectorUpdater;

        void Update()
        {
            DOTween.Step(Time.deltaTime);
            inspectorUpdater++;
        }

        /// <summary>Pausing the application does not touch the tweens: they wait for the next frame.</summary>
        public void OnApplicationPause(bool pause)
        {
        }

        public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            return DOTween.SetTweensCapacity(tweenersCapacity, sequencesCapacity);
        }
    }
}

/*
 * Holds per-item data for a scrolling list. ScrollItem wraps a GameObject and caches its transform
 * as a RectTransform, and ScrollItemState pairs an item's Transform with a boolean flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class ScrollItem<T> : BaseClass, BaseViewShowable
    {

        public GameObject gameObject;

        public RectTransform transform;

        public ScrollItem(GameObject gameObject)
        {
            this.gameObject = gameObject;
            // The as cast yields null when the object has a plain Transform rather than a
            // RectTransform.
            this.transform = this.gameObject.transform as RectTransform;
        }

        public void Destroy()
        {
            Object.Destroy(this.gameObject);
        }

        public void Show()
        {
        }
    }

    public class ScrollItemState
    {

        public Transform scrollItemTrans;

        public bool state;

        public ScrollItemState()
        {
        }

        public ScrollItemState(Transform trans, bool state)
        {
            this.scrollItemTrans = trans;
            this.state = state;
        }
    }
}

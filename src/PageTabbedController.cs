using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on a TabbedPanel's panel and passes on the end of a drag and a press, so the panel can snap
/// to a page or stop its running snap.
/// </summary>
public class PageTabbedController : MonoBehaviour, IEndDragHandler, IPointerDownHandler
{
    public UnityEvent onEndDragEvent = new UnityEvent();
    public UnityEvent onDownEvent = new UnityEvent();

    public void OnEndDrag(PointerEventData eventData)
    {
        onEndDragEvent.Invoke();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        onDownEvent.Invoke();
    }
}

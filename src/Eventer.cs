/*
 * Attaches EventTrigger callbacks to a GameObject from code and forwards physics collision
 * messages to delegates that can be assigned. Add reuses or creates the Eventer component on the
 * object and appends one entry per call, so repeated calls for the same event type stack their
 * listeners. Remove clears every trigger entry but leaves the collision delegates set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Eventer : EventTrigger {

    public UnityAction<Collision> onCollisionEnter;
    public UnityAction<Collision> onCollisionExit;
    public UnityAction<Collision> onCollisionStay;

    public static void Add(GameObject obj, EventTriggerType triggerType, UnityAction<BaseEventData> action)
    {
        Eventer eventer = obj.GetComponent<Eventer>();
        if (eventer == null)
        {
            eventer = obj.AddComponent<Eventer>();
        }
        TriggerEvent trigger = new TriggerEvent();
        // The action is wrapped in a new TriggerEvent, so each Add call gets its own listener
        // list.
        trigger.AddListener((eventData) =>
        {
            action(eventData);
        });

        EventTrigger.Entry entry = new EventTrigger.Entry()
        {
            callback = trigger,
            eventID = triggerType,
        };
        eventer.triggers.Add(entry);
    }

    public static void Remove(GameObject obj)
    {
        Eventer eventer = obj.GetComponent<Eventer>();
        if(eventer == null)
        {
            return;
        }
        eventer.triggers.Clear();
    }

    /// <summary>
    /// Each collision message is forwarded only when its delegate is set; otherwise it is ignored.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (onCollisionEnter != null)
        {
            onCollisionEnter(collision);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (onCollisionExit != null)
        {
            onCollisionExit(collision);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (onCollisionStay != null)
        {
            onCollisionStay(collision);
        }
    }
}

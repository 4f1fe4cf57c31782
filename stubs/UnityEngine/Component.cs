// Stand-in for Unity's UnityEngine.Component: something attached to a GameObject; its lookups forward to the
// GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// With no GameObject attached, transform gives null but every other lookup here dereferences
    /// m_GameObject unchecked; in Unity a live component always has a GameObject.
    /// </summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }

        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public void GetComponents<T>(List<T> results) { m_GameObject.GetComponents(results); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type t) { return m_GameObject.GetComponentInChildren(t); }
        public Component GetComponentInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentInChildren(t, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { m_GameObject.GetComponentsInChildren(includeInactive, result); }
        public void GetComponentsInChildren<T>(List<T> results) { m_GameObject.GetComponentsInChildren(results); }
        public Component[] GetComponentsInChildren(Type t) { return m_GameObject.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentsInChildren(t, includeInactive); }
        /// <summary>Added blank to a placeholder: takes the blank art the missing asset would have given it.</summary>
        internal virtual void FillPlaceholder() { }

        /// <summary>The GameObject's activeInHierarchy (or this component's attachment) changed.</summary>
        internal virtual void OnActivationChanged() { }

        /// <summary>Called twice when destroyed: first the disable pass, then the destroy pass.</summary>
        internal virtual void BeforeDestroy(bool disablePass) { }

        internal void DestroyComponent()
        {
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'. Destroy the GameObject instead.");
                return;
            }
            BeforeDestroy(true);
            BeforeDestroy(false);
            m_Destroyed = true;
            if (m_GameObject != null) m_GameObject.m_Components.Remove(this);
        }
    }
}

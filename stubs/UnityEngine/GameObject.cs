// Stand-in for Unity's UnityEngine.GameObject: a named node with components (always a Transform first),
// an active flag, a layer and a tag. Adding a MonoBehaviour sends it Awake/OnEnable at once when the object
// is active; SetActive and reparenting send OnEnable/OnDisable down the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Every live GameObject, in creation order.</summary>
        internal static readonly List<GameObject> s_All = new List<GameObject>();

        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] private Transform m_Transform;
        private bool m_Active = true;
        private int m_Layer;
        private string m_Tag = "Untagged";
        [NonSerialized] private bool m_IsAsset;
        /// <summary>A blank stand-in for missing art, or a node of one (see Resources): it answers lookups blank.</summary>
        [NonSerialized] internal bool m_IsPlaceholder;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var type in components) AddComponent(type);
        }

        private GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
            {
                m_Transform = new Transform();
                AttachComponent(m_Transform);
                s_All.Add(this);
            }
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any int is stored here, unlike Unity, which logs an error for a layer outside 0..31.
        /// </summary>
        public int layer { get { return m_Layer; } set { m_Layer = value; } }

        /// <summary>
        /// Any string is kept and null becomes Untagged, unlike Unity, which throws for a tag not
        /// defined in the project.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_Active || t.m_GameObject.m_IsAsset) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy) SendActivation();
        }

        /// <summary>Tells every component below (and at) this object that activeInHierarchy changed.</summary>
        internal void SendActivation()
        {
            foreach (var c in m_Components.ToArray())
                if (!c.m_Destroyed) c.OnActivationChanged();
            if (m_Transform == null) return;
            foreach (var child in m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_Active) child.m_GameObject.SendActivation();
        }

        // ---- components ----

        internal void AttachComponent(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject");
            if (typeof(Transform).IsAssignableFrom(componentType)) return SwapTransform(componentType);

            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && FindComponent(needed) == null) AddComponent(needed);
            }

            var component = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            if (activeInHierarchy) component.OnActivationChanged();
            return component;
        }

        /// <summary>Adding a RectTransform turns the Transform into one, keeping its place in the hierarchy.</summary>
        private Component SwapTransform(Type type)
        {
            if (type.IsInstanceOfType(m_Transform)) return m_Transform;
            var old = m_Transform;
            var fresh = (Transform)Activator.CreateInstance(type, true);
            fresh.m_LocalPosition = old.m_LocalPosition;
            fresh.m_LocalRotation = old.m_LocalRotation;
            fresh.m_LocalScale = old.m_LocalScale;
            fresh.m_GameObject = this;
            fresh.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = fresh;
            foreach (var child in old.m_Children)
            {
                child.m_Parent = fresh;
                fresh.m_Children.Add(child);
            }
            fresh.localPosition = old.m_LocalPosition;
            m_Components[m_Components.IndexOf(old)] = fresh;
            m_Transform = fresh;
            old.m_Destroyed = true;
            return fresh;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            // Unity gives null for a missing component, and so do most objects here; an object
            // marked as a placeholder instead adds a blank component of that type and returns it.
            return FindComponent(type) ?? AddPlaceholderComponent(type);
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        /// <summary>A placeholder is given the component it is asked for, blank; other objects have none.</summary>
        private Component AddPlaceholderComponent(Type type)
        {
            if (!m_IsPlaceholder || m_Destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            Component component = AddComponent(type);
            EmptySerializedLists(component);
            component.FillPlaceholder();
            return component;
        }

        /// <summary>Where a placeholder puts a component asked of its children: its first child, made blank when it has none.</summary>
        private GameObject PlaceholderChild()
        {
            if (!m_IsPlaceholder) return null;
            return (m_Transform.childCount > 0 ? m_Transform.GetChild(0) : AddPlaceholderChild(name)).m_GameObject;
        }

        /// <summary>The child a placeholder makes blank when a path under it is looked up: a placeholder with a
        /// RectTransform (which is a Transform too, so it answers UI and scene lookups alike).</summary>
        internal Transform AddPlaceholderChild(string childName)
        {
            var child = new GameObject(childName, typeof(RectTransform)) { m_IsPlaceholder = true };
            if (!s_All.Contains(m_Transform.root.m_GameObject)) s_All.Remove(child);
            child.m_Transform.SetParent(m_Transform, false);
            return child.m_Transform;
        }

        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed) list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(list, type, includeInactive, true);
            // Where Unity gives null, a placeholder with no match answers with a blank component
            // on its first child, or on a new blank child when it has none.
            return list.Count > 0 ? list[0] : PlaceholderChild()?.AddPlaceholderComponent(type);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(list, type, includeInactive, false);
            return list.ToArray();
        }

        private bool CollectInChildren(List<Component> results, Type type, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return false;
            foreach (var c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    results.Add(c);
                    if (firstOnly) return true;
                }
            }
            foreach (var child in m_Transform.m_Children)
                if (child.m_GameObject.CollectInChildren(results, type, includeInactive, firstOnly) && firstOnly) return true;
            return false;
        }

        // ---- lookup ----

        /// <summary>An active object by name, or by a path of names from a root ("Root/Child").</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (var go in s_All.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (slash < 0)
                {
                    if (go.name == path && (!name.StartsWith("/") || go.m_Transform.m_Parent == null)) return go;
                    continue;
                }
                if (go.m_Transform.m_Parent != null || go.name != path.Substring(0, slash)) continue;
                var found = go.m_Transform.Find(path.Substring(slash + 1));
                if (found != null && found.m_GameObject.activeInHierarchy) return found.m_GameObject;
            }
            return null;
        }

        // ---- assets, cloning and destruction (used by Resources and Object) ----

        /// <summary>A GameObject outside the scene (a loaded prefab): not found, not updated, only cloned.</summary>
        internal static GameObject CreateAsset(string name)
        {
            var go = new GameObject(name);
            s_All.Remove(go);
            go.m_IsAsset = true;
            return go;
        }

        /// <summary>A loaded prefab that is not in the tree: a blank placeholder, with a RectTransform as its nodes.</summary>
        internal static GameObject CreatePlaceholderAsset(string name)
        {
            var go = CreateAsset(name);
            go.m_IsPlaceholder = true;
            go.AddComponent<RectTransform>();
            return go;
        }

        /// <summary>Copies this object, its components (fresh instances) and its children; fields are copied later.</summary>
        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, false);
            map[this] = copy;
            copy.m_Active = m_Active;
            copy.m_Layer = m_Layer;
            copy.m_Tag = m_Tag;
            copy.m_IsPlaceholder = m_IsPlaceholder;
            foreach (var c in m_Components)
            {
                if (c.m_Destroyed) continue;
                var cc = (Component)CloneObject(c, map);
                copy.AttachComponent(cc);
                if (c == m_Transform) copy.m_Transform = (Transform)cc;
            }
            foreach (var child in m_Transform.m_Children)
            {
                child.m_GameObject.CloneTree(map).m_Transform.Attach(copy.m_Transform, false);
            }
            return copy;
        }

        internal void RegisterTree()
        {
            s_All.Add(this);
            foreach (var child in m_Transform.m_Children) child.m_GameObject.RegisterTree();
        }

        /// <summary>OnDisable for all, then OnDestroy for all, then the objects are dead and unlinked.</summary>
        internal void DestroyHierarchy()
        {
            if (m_Destroyed) return;
            var all = new List<GameObject>();
            CollectTree(all);
            foreach (var go in all)
                foreach (var c in go.m_Components.ToArray())
                    c.BeforeDestroy(true);
            foreach (var go in all)
            {
                foreach (var c in go.m_Components.ToArray())
                    c.BeforeDestroy(false);
                foreach (var c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
                s_All.Remove(go);
            }
            var parent = m_Transform.m_Parent;
            if (parent != null) parent.m_Children.Remove(m_Transform);
            m_Transform.m_Parent = null;
        }

        private void CollectTree(List<GameObject> all)
        {
            all.Add(this);
            foreach (var child in m_Transform.m_Children) child.m_GameObject.CollectTree(all);
        }
    }
}

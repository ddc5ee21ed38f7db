// Stand-in for UnityEngine.GameObject, written from the engine's documented behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> componentList = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal bool dontDestroyOnLoad;
        string tagName = "Untagged";

        /// <summary>
        /// Any int is stored here, whereas Unity keeps a layer within 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.go = this;
            this.componentList.Add(t);
            Engine.Register(this);
            Engine.Register(t);
        }

        internal override Object CloneObject()
        {
            return Engine.Instantiate(this);
        }

        public Transform transform
        {
            get { return (Transform)this.componentList[0]; }
        }

        public string tag
        {
            get { return this.tagName; }
            // Any string is accepted as a tag here, whereas Unity throws when the tag is not
            // defined in the Tag Manager.
            set { this.tagName = value; }
        }

        public bool CompareTag(string tag)
        {
            return this.tagName == tag;
        }

        public bool activeSelf
        {
            get { return this.activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!this.activeSelfFlag || this.destroyed)
                    return false;
                Transform parent = this.transform.parent;
                if ((object)parent == null)
                    return !this.isAsset;
                return parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Active for the component searches: like activeInHierarchy, but a prefab asset counts.
        /// </summary>
        internal bool activeForSearch
        {
            get
            {
                if (!this.activeSelfFlag)
                    return false;
                Transform parent = this.transform.parent;
                return (object)parent == null || parent.gameObject.activeForSearch;
            }
        }

        public void SetActive(bool value)
        {
            if (this.activeSelfFlag == value)
                return;
            bool wasActive = this.activeInHierarchy;
            this.activeSelfFlag = value;
            // Activating wakes the hierarchy but sends no OnEnable, and deactivating sends no
            // OnDisable. Unity sends both.
            if (!wasActive && this.activeInHierarchy)
                Engine.AwakeHierarchy(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!require.required.IsAbstract && GetComponent(require.required) == null)
                    AddComponent(require.required);
            }

            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            Engine.InitSerializedDefaults(c, 0);
            this.componentList.Add(c);
            Engine.Register(c);
            if (this.activeInHierarchy)
                Engine.Awake(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in this.componentList)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in this.componentList)
            {
                if (!c.destroyed && c is T)
                    return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in this.componentList)
            {
                if (!c.destroyed && c is T)
                    found.Add((T)(object)c);
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// The object itself first, then its children depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            CollectInChildren(this, includeInactive, found);
            return found.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeForSearch)
                return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToArray())
                CollectInChildren(child.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = this.transform; (object)t != null; t = t.parent)
            {
                if (!t.gameObject.activeForSearch)
                    continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }
    }
}

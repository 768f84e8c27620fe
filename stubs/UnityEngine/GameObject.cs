// Stand-in for UnityEngine's GameObject and the scene's list of root objects (Unity can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        readonly Transform mTransform;
        bool mActiveSelf = true;
        // True while this object is one of the scene's roots (see Scene).
        internal bool mSceneRoot;

        public GameObject(string name) : this(name, true)
        {
        }

        // A copy under construction (Instantiate) is not in the scene until it is attached.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, unlike Unity, where new
            // GameObject(name) has a plain Transform.
            mTransform = new RectTransform();
            Attach(mTransform);
            if (inScene)
            {
                Scene.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return mActiveSelf && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }

        // In the scene: not an asset registered with Resources, not a copy still being built.
        internal bool inScene
        {
            get { return !mDestroyed && mTransform.root.gameObject.mSceneRoot; }
        }

        internal bool IsLive()
        {
            return inScene && activeInHierarchy;
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            mActiveSelf = value;
            Refresh();
        }

        // Brings every behaviour under this object to its state: Awake/OnEnable on activation, OnDisable on deactivation.
        internal void Refresh()
        {
            foreach (var component in mComponents.ToArray())
            {
                (component as MonoBehaviour)?.UpdateState();
            }
            foreach (var child in mTransform.Children())
            {
                child.gameObject.Refresh();
            }
        }

        internal void Attach(Component component)
        {
            component.mGameObject = this;
            mComponents.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return mTransform;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            (component as MonoBehaviour)?.UpdateState();
            return component;
        }

        internal void RemoveComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                behaviour.Shutdown();
            }
            mComponents.Remove(component);
            component.mDestroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var component in mComponents)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in mComponents)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var component in mComponents)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        // Hierarchy order: this object first (searched whatever its state, as Unity documents), then its
        // children depth-first; inactive children (activeSelf false) left out unless asked for.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectComponents(typeof(T), includeInactive, found);
            return found.ToArray();
        }

        internal void CollectComponents(Type type, bool includeInactive, IList found)
        {
            foreach (var component in mComponents)
            {
                if (type.IsInstanceOfType(component))
                {
                    found.Add(component);
                }
            }
            foreach (var child in mTransform.Children())
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    child.gameObject.CollectComponents(type, includeInactive, found);
                }
            }
        }

        // Copies this tree's objects and components (fields are copied afterwards by Object.Instantiate).
        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, false);
            copy.mActiveSelf = mActiveSelf;
            map[this] = copy;
            map[mTransform] = copy.mTransform;
            foreach (var component in mComponents)
            {
                if (component != mTransform)
                {
                    var twin = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.Attach(twin);
                    map[component] = twin;
                }
            }
            foreach (var child in mTransform.Children())
            {
                child.gameObject.CopyTree(map).mTransform.AttachCopy(copy.mTransform);
            }
            return copy;
        }

        // Destroys this tree now: OnDisable, then OnDestroy, then it leaves its parent and equals null.
        internal void DestroyTree()
        {
            var all = new List<GameObject>();
            CollectObjects(all);
            foreach (var go in all)
            {
                foreach (var component in go.mComponents.ToArray())
                {
                    (component as MonoBehaviour)?.Disable();
                }
            }
            foreach (var go in all)
            {
                foreach (var component in go.mComponents.ToArray())
                {
                    (component as MonoBehaviour)?.Shutdown();
                }
            }
            mTransform.Detach();
            foreach (var go in all)
            {
                go.mDestroyed = true;
                foreach (var component in go.mComponents)
                {
                    component.mDestroyed = true;
                }
            }
        }

        // Marks a tree destroyed without any message (assets on PlayerLoop.Reset).
        internal void Discard()
        {
            var all = new List<GameObject>();
            CollectObjects(all);
            foreach (var go in all)
            {
                go.mDestroyed = true;
                foreach (var component in go.mComponents)
                {
                    component.mDestroyed = true;
                }
            }
        }

        void CollectObjects(List<GameObject> all)
        {
            all.Add(this);
            foreach (var child in mTransform.Children())
            {
                child.gameObject.CollectObjects(all);
            }
        }
    }

    // The scene: its root objects in creation order. Assets (Resources.Register) are not in it.
    internal static class Scene
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();

        internal static void AddRoot(GameObject go)
        {
            go.mSceneRoot = true;
            Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            go.mSceneRoot = false;
            Roots.RemoveAll(r => ReferenceEquals(r, go));
        }

        // Every behaviour of the scene in hierarchy order.
        internal static List<MonoBehaviour> Behaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (var root in Roots.ToArray())
            {
                root.CollectComponents(typeof(MonoBehaviour), true, found);
            }
            return found;
        }
    }
}

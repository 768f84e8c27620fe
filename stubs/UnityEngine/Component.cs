// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (message methods by reflection, coroutines) (Unity can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return mGameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return mGameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return mGameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                (this as MonoBehaviour)?.UpdateState();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && mGameObject.IsLive(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();

        internal bool mAwoken;
        // OnEnable has run and OnDisable not since.
        internal bool mLive;
        internal bool mStarted;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!mGameObject.IsLive())
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        // Awake once the object is active in the scene; OnEnable/OnDisable as it becomes live or not;
        // leaving the active scene stops its coroutines.
        internal void UpdateState()
        {
            if (mDestroyed)
            {
                return;
            }
            if (!mAwoken && mGameObject.IsLive())
            {
                mAwoken = true;
                Send("Awake");
            }
            bool live = enabled && mGameObject.IsLive();
            if (live && !mLive)
            {
                mLive = true;
                Send("OnEnable");
            }
            else if (!live)
            {
                Disable();
            }
            if (!mGameObject.IsLive())
            {
                Coroutine.StopAll(this);
            }
        }

        internal void Disable()
        {
            if (mLive)
            {
                mLive = false;
                Send("OnDisable");
            }
        }

        // Before the behaviour is destroyed: OnDisable, OnDestroy (if it ever woke), coroutines stopped.
        internal void Shutdown()
        {
            Disable();
            Coroutine.StopAll(this);
            if (mAwoken)
            {
                mAwoken = false;
                Send("OnDestroy");
            }
        }

        // Calls the message method of that name (private ones and those of base classes too); an exception is logged, as Unity does.
        internal void Send(string message)
        {
            var method = FindMessage(GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                // Any message returning IEnumerator starts as a coroutine here, Awake included;
                // Unity doesn't run Awake as a coroutine.
                if (method.Invoke(this, null) is IEnumerator routine)
                {
                    StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMessage(Type type, string message)
        {
            lock (sMessages)
            {
                if (!sMessages.TryGetValue((type, message), out var method))
                {
                    for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    }
                    sMessages[(type, message)] = method;
                }
                return method;
            }
        }
    }
}

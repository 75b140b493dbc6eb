// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (plain, Unity 4 semantics).

namespace UnityEngine
{
    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;
        // The engine's bookkeeping; Instantiate does not copy these.
        internal bool awoken, started, enabledSent;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
    }

    /// <summary>A component that can be enabled; toggling it on an active object sends OnEnable/OnDisable.</summary>
    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; Scene.EnabledChanged(this); }
        }
    }

    /// <summary>
    /// Base of the game's scripts. The engine finds their messages (Awake, OnEnable, Start, Update,
    /// LateUpdate, OnDisable, OnDestroy, collision and trigger messages) by name, public or private.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }
}

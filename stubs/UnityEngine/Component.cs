// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity is not available here):
// scripts get their messages from Engine; Invoke and coroutines run in scaled time.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        // Last active state handed to ActiveChanged (components that are not scripts).
        internal bool engineActive;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        // Called when the component starts or stops being active and enabled.
        internal virtual void ActiveChanged(bool active) { }
        // Called on a copy made by Instantiate, after its fields were copied.
        internal virtual void OnCloned() { }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        /// <summary>Switching it calls OnEnable/OnDisable on a script of an active object.</summary>
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                Engine.Refresh(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;   // Awake was called
        internal bool live;     // OnEnable was called and OnDisable not since
        internal bool started;  // Start was called

        /// <summary>Calls the method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

        /// <summary>Runs the routine to its first yield now, then on from the frames that follow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}

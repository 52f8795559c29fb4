// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity 4 API shape): a component forwards to its
// GameObject; a behaviour has `enabled`; a MonoBehaviour gets the lifecycle messages from EngineLoop and has Invoke.
// Coroutine is EngineLoop's record of a running `IEnumerator Start()` or other IEnumerator message.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return _gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() where T : Component { return _gameObject.GetComponentInParent<T>(); }

        public Collider collider { get { return _gameObject.collider; } }
        public Camera camera { get { return _gameObject.camera; } }

        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        internal bool _awoken, _started, _onEnabled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                EngineLoop.Sync(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop._invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        }
    }

    /// <summary>
    /// Unity's Coroutine is the public object StartCoroutine returns, which scripts can yield on or
    /// stop. This one is internal to the stub and only records the routine, what it last yielded
    /// and the frame it last ran.
    /// </summary>
    sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int lastFrame;
        internal bool done;
    }
}

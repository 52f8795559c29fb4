// Stand-in for UnityEngine's GameObject (Unity 4 API shape): components, activation, tag/layer, messages and the
// scene queries. A GameObject is in the scene unless its root was made by CreateAsset (a loaded prefab).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _assetRoot;
        internal bool _dying;
        readonly Transform _transform;

        /// <summary>
        /// Plain fields here accept any string and any int, whereas Unity's tag setter throws for a
        /// tag not defined in the tag manager and its layer setter rejects a value outside 0 to 31.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            EngineLoop._objects.Add(this);
        }

        /// <summary>A GameObject outside the scene (a prefab): never awake, updated or found.</summary>
        internal static GameObject CreateAsset(string name)
        {
            return new GameObject(name) { _assetRoot = true };
        }

        internal bool isAsset { get { return transform.root.gameObject._assetRoot; } }

        public Transform transform { get { return _transform; } }

        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (_destroyed || _dying || !_activeSelf) return false;
                var parent = _transform._parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            EngineLoop.SyncTree(this);
        }

        #region Components
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            var b = c as Behaviour;
            if (b != null) EngineLoop.Sync(b);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Unity 4: adds the component class with this simple name from any loaded assembly.</summary>
        public Component AddComponent(string className)
        {
            return AddComponent(Resources.FindType(className));
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>() where T : Component
        {
            return _components.OfType<T>().Where(c => !c._destroyed).ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>Those of this object and its descendants that are active.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go._transform._children) Collect(child.gameObject, found);
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        #endregion

        #region Messages
        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>Calls the method (public or private) on every component of this active object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (var c in _components.ToArray())
                {
                    if (c._destroyed || !(c is MonoBehaviour)) continue;
                    var m = EngineLoop.FindMethod(c.GetType(), methodName, value);
                    if (m == null) continue;
                    received = true;
                    EngineLoop.Invoke(c, m, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
        }
        #endregion

        #region Scene queries (active scene objects only)
        public static GameObject Find(string name)
        {
            // A name containing slashes is compared whole here, whereas Unity's Find reads it as a
            // path down the hierarchy.
            return EngineLoop.ActiveObjects().FirstOrDefault(go => go.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // An undefined tag simply matches nothing here (null below, an empty array in
            // FindGameObjectsWithTag), whereas Unity throws a UnityException for a tag that is not
            // defined.
            return EngineLoop.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.ActiveObjects().Where(go => go.tag == tag).ToArray();
        }
        #endregion
    }
}

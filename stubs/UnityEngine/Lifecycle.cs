// Stand-in for Unity's script messaging, object destruction and Instantiate: Awake/OnEnable/OnDisable follow
// activation and `enabled`, every call into a script catches its exception and logs it, Destroy sends OnDisable and
// OnDestroy, and Instantiate clones a hierarchy with its serialized fields, remapping references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        #region Messages
        static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _messages = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The script's methods of this name (any access, inherited too) taking at most one argument.</summary>
        internal static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (_methods.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                        && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return _methods[(type, name)] = list.ToArray();
        }

        /// <summary>The SendMessage receiver: a one-argument method taking the value, else one without arguments.</summary>
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            var ms = Methods(type, name);
            var one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            var none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            return value != null ? one ?? none : none ?? one;
        }

        /// <summary>A null value reaches a value-type parameter as its default.</summary>
        internal static void Invoke(Component target, MethodInfo m, object value)
        {
            Call(target, m, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>A lifecycle message to one script, when it has the method.</summary>
        static void Message(Behaviour b, string name, params object[] args)
        {
            if (!(b is MonoBehaviour)) return;
            var key = (b.GetType(), name, args.Length);
            MethodInfo m;
            if (!_messages.TryGetValue(key, out m))
                _messages[key] = m = Methods(b.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length);
            if (m != null) Call(b, m, args.Length == 0 ? null : args);
        }

        /// <summary>Calls into a script as Unity does: an exception is logged with its stack and the frame goes on;
        /// a method that returns an IEnumerator runs as a coroutine.</summary>
        static void Call(Component target, MethodInfo m, object[] args)
        {
            try
            {
                var routine = m.Invoke(target, args) as IEnumerator;
                if (routine != null) StartCoroutine((MonoBehaviour)target, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }
        #endregion

        #region Activation
        /// <summary>Brings a behaviour's Awake/OnEnable/OnDisable in line with its object's activity and `enabled`.</summary>
        internal static void Sync(Behaviour b)
        {
            if (b._destroyed) return;
            var go = b.gameObject;
            bool live = go.activeInHierarchy && !go.isAsset;
            if (live && !b._awoken)
            {
                b._awoken = true;
                Message(b, "Awake");
                live = !b._destroyed && go.activeInHierarchy && !go.isAsset;
            }
            bool on = live && b._enabled;
            if (on == b._onEnabled) return;
            SetOnEnabled(b, on);
            Message(b, on ? "OnEnable" : "OnDisable");
            var source = b as AudioSource;
            if (on && source != null && source.playOnAwake) source.Play();
        }

        static void SetOnEnabled(Behaviour b, bool on)
        {
            b._onEnabled = on;
            var mb = b as MonoBehaviour;
            if (mb == null) return;
            var i = _enabled.FindIndex(x => ReferenceEquals(x, mb));
            if (on && i < 0) _enabled.Add(mb);
            else if (!on && i >= 0) _enabled.RemoveAt(i);
        }

        internal static void SyncTree(GameObject go)
        {
            foreach (var c in go._components.ToArray())
            {
                var b = c as Behaviour;
                if (b != null) Sync(b);
            }
            foreach (var child in go.transform._children.ToArray()) SyncTree(child.gameObject);
        }

        static void Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform._children) Subtree(child.gameObject, into);
        }
        #endregion

        #region Destroy
        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null) DestroyGameObject(go);
            else if (component is Transform) Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
            else if (component != null) DestroyComponent(component);
            else obj._destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go._dying) return;
            var tree = new List<GameObject>();
            Subtree(go, tree);
            foreach (var g in tree) g._dying = true;
            var behaviours = tree.SelectMany(g => g._components.OfType<Behaviour>()).ToList();
            foreach (var b in behaviours) Disable(b);
            foreach (var b in behaviours) SendOnDestroy(b);
            go.transform.SetParentRaw(null);
            foreach (var g in tree)
            {
                g._destroyed = true;
                foreach (var c in g._components) c._destroyed = true;
            }
            _objects.RemoveAll(g => g._destroyed);
        }

        static void DestroyComponent(Component c)
        {
            if (c.gameObject._dying || !c.gameObject._components.Remove(c)) return;
            var b = c as Behaviour;
            if (b != null)
            {
                Disable(b);
                SendOnDestroy(b);
            }
            c._destroyed = true;
        }

        static void Disable(Behaviour b)
        {
            if (!b._onEnabled) return;
            SetOnEnabled(b, false);
            Message(b, "OnDisable");
        }

        static void SendOnDestroy(Behaviour b)
        {
            if (b._awoken) Message(b, "OnDestroy");
        }
        #endregion

        #region Instantiate
        /// <summary>The game instantiates only GameObjects and components (prefabs).</summary>
        internal static Object Clone(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var component = original as Component;
            var source = component != null ? component.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(source, null, map);
            foreach (var pair in map.ToList())
            {
                var from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
            }
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            root._assetRoot = false;
            SyncTree(root);
            return map[original];
        }

        /// <summary>New objects and blank components for the source hierarchy, inert (an asset) until filled.</summary>
        static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, _activeSelf = source._activeSelf };
            if (parent == null) go._assetRoot = true;
            else go.transform.SetParentRaw(parent.transform);
            var t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = t;
            foreach (var c in source._components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy._gameObject = go;
                go._components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform._children) CopyTree(child.gameObject, go, map);
            return go;
        }

        /// <summary>Copies the fields Unity serializes (public or [SerializeField], of a serializable type).</summary>
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            var behaviour = from as Behaviour;
            if (behaviour != null) ((Behaviour)to)._enabled = behaviour._enabled;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.Namespace == "System" || (t.Namespace ?? "").StartsWith("System.")) return false;
            return t.IsValueType || (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field of a [Serializable] class stays null in the clone here, whereas Unity's
            // serializer cannot store null for such a class and gives the clone a newly
            // constructed instance.
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var type = value.GetType();
            if (type.IsValueType || value is string) return value;
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            var instance = Activator.CreateInstance(type, true);
            CopyFields(value, instance, type, map);
            return instance;
        }
        #endregion
    }
}

// Stand-in for UnityEngine's Resources (Unity 4 API shape): loads the asset files under
// <app folder>/Resources by path ("Dialogs/MessageDialog" -> Dialogs/MessageDialog.json, or .txt as a
// TextAsset) and caches them by path. A .json file holds one asset or a JSON array of assets:
// a prefab (an object tree with "components"/"children", built as an asset outside the scene) or an
// object with "type" (a data asset such as a ScriptableObject of the game, or blank art). Serialized
// fields are set by reflection; the value forms are described in Value below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, Object[]> _cache = new Dictionary<string, Object[]>();
        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        static string root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// The first asset at the path that is of the type (or, for a prefab, its component of
        /// the type); null when there is no file or nothing fits.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            return LoadFile(path).Select(a => Fit(a, type)).FirstOrDefault(a => a != null);
        }

        /// <summary>
        /// Every asset of the type in the folder and its sub-folders, in path order.
        /// </summary>
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".json") || f.EndsWith(".txt"))
                .Select(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/'))
                .OrderBy(p => p, StringComparer.Ordinal)
                .SelectMany(p => LoadFile(p)).Select(a => Fit(a, type)).Where(a => a != null).ToArray();
        }

        /// <summary>
        /// Loaded assets are blank placeholders with nothing to free, so they stay cached until
        /// ClearCache.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }

        internal static void ClearCache()
        {
            _cache.Clear();
        }

        static Object Fit(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            var go = asset as GameObject;
            return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        static Object[] LoadFile(string path)
        {
            Object[] assets;
            if (_cache.TryGetValue(path, out assets)) return assets;
            var file = Path.Combine(root, path);
            var name = Path.GetFileName(path);
            try
            {
                if (File.Exists(file + ".json"))
                {
                    using (var doc = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                    {
                        var top = doc.RootElement;
                        var items = top.ValueKind == JsonValueKind.Array ? top.EnumerateArray().ToArray() : new[] { top };
                        assets = items.Select(e => Build(e, name)).ToArray();
                    }
                }
                else if (File.Exists(file + ".txt"))
                {
                    assets = new Object[] { new TextAsset(File.ReadAllText(file + ".txt")) { name = name } };
                }
                else
                {
                    assets = new Object[0];
                }
            }
            catch (Exception ex)
            {
                throw new InvalidDataException(string.Format("Resources/{0}: {1}", path, ex.GetBaseException().Message), ex);
            }
            _cache[path] = assets;
            return assets;
        }

        static Object Build(JsonElement e, string name)
        {
            name = Str(e, "name") ?? name;
            if (e.TryGetProperty("type", out _)) return NewAsset(e, name, null);

            // Objects and components first, fields after, so a "ref" can point anywhere in the tree.
            var fields = new List<KeyValuePair<Component, JsonElement>>();
            var go = BuildObject(e, name, null, fields);
            foreach (var pair in fields)
                foreach (var field in pair.Value.EnumerateObject())
                    SetMember(pair.Key, field.Name, field.Value, go);
            return go;
        }

        static GameObject BuildObject(JsonElement e, string name, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            var go = GameObject.CreateAsset(name);
            if (parent != null) go.transform.SetParentRaw(parent);
            JsonElement v;
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v))
                go.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
            if (e.TryGetProperty("position", out v)) go.transform.localPosition = (Vector3)Value(v, typeof(Vector3), go);
            if (e.TryGetProperty("scale", out v)) go.transform.localScale = (Vector3)Value(v, typeof(Vector3), go);
            if (e.TryGetProperty("components", out v))
                foreach (var c in v.EnumerateArray())
                {
                    var component = go.AddComponent(FindType(c.GetProperty("type").GetString()));
                    JsonElement f;
                    if (c.TryGetProperty("enabled", out f)) SetMember(component, "enabled", f, go);
                    if (c.TryGetProperty("fields", out f)) fields.Add(new KeyValuePair<Component, JsonElement>(component, f));
                }
            if (e.TryGetProperty("children", out v))
                foreach (var c in v.EnumerateArray())
                    BuildObject(c, Str(c, "name") ?? "GameObject", go.transform, fields);
            if (e.TryGetProperty("active", out v) && !v.GetBoolean()) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// A data asset or a plain asset: { "type": class name, "name": ..., "fields": {...} }.
        /// </summary>
        static Object NewAsset(JsonElement e, string name, GameObject prefab)
        {
            var asset = (Object)Activator.CreateInstance(FindType(e.GetProperty("type").GetString()), true);
            asset.name = name;
            JsonElement fields;
            if (e.TryGetProperty("fields", out fields))
                foreach (var field in fields.EnumerateObject())
                    SetMember(asset, field.Name, field.Value, prefab);
            return asset;
        }

        /// <summary>
        /// Sets a public or [SerializeField] field, or a property with a setter, found by name.
        /// </summary>
        static void SetMember(object target, string name, JsonElement v, GameObject prefab)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                {
                    f.SetValue(target, Value(v, f.FieldType, prefab));
                    return;
                }
                var p = t.GetProperty(name, Members);
                if (p != null && p.GetSetMethod(true) != null)
                {
                    p.SetValue(target, Value(v, p.PropertyType, prefab));
                    return;
                }
            }
            throw new InvalidDataException(string.Format("{0} has no serialized field `{1}'", target.GetType().Name, name));
        }

        /// <summary>
        /// number, string, bool; [x,y(,z)] vectors, [r,g,b,a] colors, [x,y,w,h] rects
        /// (any struct with a constructor of as many floats); arrays and List&lt;T&gt;; an object of a
        /// [Serializable] class's fields; for UnityEngine.Object fields {"ref": child path in the
        /// prefab}, {"asset": Resources path} or {"type": ...} (an inline asset).
        /// </summary>
        static object Value(JsonElement v, Type t, GameObject prefab)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return v.GetBoolean();
                case JsonValueKind.String:
                    return v.GetString();
                case JsonValueKind.Number:
                    return Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
                case JsonValueKind.Array:
                    var items = v.EnumerateArray().ToArray();
                    if (t.IsArray)
                    {
                        var array = Array.CreateInstance(t.GetElementType(), items.Length);
                        for (var i = 0; i < items.Length; i++) array.SetValue(Value(items[i], t.GetElementType(), prefab), i);
                        return array;
                    }
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var list = (IList)Activator.CreateInstance(t);
                        foreach (var item in items) list.Add(Value(item, t.GetGenericArguments()[0], prefab));
                        return list;
                    }
                    var ctor = t.GetConstructors().First(c => c.GetParameters().Length == items.Length && c.GetParameters().All(p => p.ParameterType == typeof(float)));
                    return ctor.Invoke(items.Select(i => (object)i.GetSingle()).ToArray());
                default:
                    JsonElement p;
                    if (typeof(Object).IsAssignableFrom(t))
                    {
                        JsonElement n;
                        if (v.TryGetProperty("ref", out p)) return Ref(prefab, p.GetString(), t, v.TryGetProperty("index", out n) ? n.GetInt32() : 0);
                        if (v.TryGetProperty("asset", out p)) return Load(p.GetString(), t);
                        if (v.TryGetProperty("type", out p)) return NewAsset(v, Str(v, "name") ?? p.GetString(), prefab);
                    }
                    var obj = Activator.CreateInstance(t, true);
                    foreach (var field in v.EnumerateObject()) SetMember(obj, field.Name, field.Value, prefab);
                    return obj;
            }
        }

        /// <summary>
        /// An object of the prefab by child-name path from the root ("" is the root), given as the
        /// field's type: GameObject, Transform or the component of that type ("index": n picks the n-th
        /// of several, as SheepGod's two TweenPositions on one object).
        /// </summary>
        static object Ref(GameObject prefab, string path, Type t, int index)
        {
            if (prefab == null) throw new InvalidDataException(string.Format("ref `{0}' outside a prefab", path));
            var target = path == "" ? prefab.transform : prefab.transform.Find(path);
            if (target == null) throw new InvalidDataException(string.Format("no object at ref `{0}'", path));
            if (t.IsAssignableFrom(typeof(GameObject))) return target.gameObject;
            if (t == typeof(Transform)) return target;
            var component = target.gameObject._components.Where(t.IsInstanceOfType).Skip(index).FirstOrDefault();
            if (component == null) throw new InvalidDataException(string.Format("no {0} at ref `{1}'", t.Name, path));
            return component;
        }

        /// <summary>
        /// A class of the game or a stand-in, derived from UnityEngine.Object, by simple or full name.
        /// </summary>
        internal static Type FindType(string name)
        {
            Type type;
            if (_types.TryGetValue(name, out type)) return type;
            type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(x => x != null).ToArray(); } })
                .FirstOrDefault(x => typeof(Object).IsAssignableFrom(x) && (x.Name == name || x.FullName == name));
            if (type == null) throw new InvalidDataException(string.Format("no class `{0}'", name));
            return _types[name] = type;
        }

        static string Str(JsonElement e, string property)
        {
            JsonElement v;
            return e.TryGetProperty(property, out v) ? v.GetString() : null;
        }
    }
}

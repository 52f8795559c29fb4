// Stand-in for Unity's player loop, as the host API of the headless engine: Reset between runs, Step one frame
// (Start, Update, coroutines, Invokes, LateUpdate, OnGUI, then the due Destroys), Run for some seconds, Pause/Resume
// and Quit messages, and the errors and log lines since the last Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal class PendingDestroy
        {
            public Object target;
            public float due;
        }

        const float Epsilon = 1e-4f;

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> _enabled = new List<MonoBehaviour>();
        internal static readonly List<PendingInvoke> _invokes = new List<PendingInvoke>();
        static readonly List<PendingDestroy> _destroys = new List<PendingDestroy>();

        /// <summary>Every Debug.LogError / script exception text since Reset.</summary>
        public static List<string> errors = new List<string>();

        /// <summary>Every Debug.Log / LogError line since Reset.</summary>
        public static List<string> logs = new List<string>();

        /// <summary>Every live scene object (not assets), in creation order.</summary>
        public static IEnumerable<GameObject> sceneObjects
        {
            get { return _objects.Where(go => !go._destroyed && !go.isAsset).ToList(); }
        }

        internal static List<GameObject> ActiveObjects()
        {
            return _objects.Where(go => go.activeInHierarchy && !go.isAsset).ToList();
        }

        /// <summary>The enabled behaviours of active scene objects (those sent OnEnable and not OnDisable since).</summary>
        static MonoBehaviour[] Behaviours()
        {
            return _enabled.ToArray();
        }

        /// <summary>Destroys every scene object at once and starts the clock, input, GUI, preferences and logs anew.</summary>
        public static void Reset()
        {
            foreach (var go in _objects.ToArray())
                if (go.transform._parent == null && !go._assetRoot) DestroyNow(go);
            _objects.Clear();
            _enabled.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            Time._frames = 0;
            Input.Clear();
            GUI.Clear();
            PlayerPrefs.Unload();
            AudioListener.volume = 1f;
            Resources.ClearCache();
            errors.Clear();
            logs.Clear();
            if (resetting != null) resetting();
        }

        /// <summary>Stand-ins whose state lives outside the scene (device, servers) forget it here.</summary>
        internal static event Action resetting;

        /// <summary>One frame of 1/60 s.</summary>
        public static void Step()
        {
            Time._frames++;
            Input.NextFrame();
            RunStarts();
            foreach (var b in Behaviours()) if (Ready(b)) Message(b, "Update");
            RunCoroutines();
            RunInvokes();
            foreach (var b in Behaviours()) if (Ready(b)) Message(b, "LateUpdate");
            GUI.BeginPass();
            foreach (var b in Behaviours()) if (Ready(b)) Message(b, "OnGUI");
            RunDestroys();
        }

        /// <summary>Steps until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            var frames = (int)Math.Ceiling(seconds * 60f - 1e-3f);
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Pause() { SendToAll("OnApplicationPause", true); }
        public static void Resume() { SendToAll("OnApplicationPause", false); }
        public static void Quit() { SendToAll("OnApplicationQuit"); }

        static void SendToAll(string message, params object[] args)
        {
            var all = ActiveObjects().SelectMany(go => go._components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in all) if (b._awoken && !b._destroyed) Message(b, message, args);
        }

        static bool Ready(MonoBehaviour b)
        {
            return b._onEnabled && b._started && !b._destroyed;
        }

        static void RunStarts()
        {
            for (bool any = true; any; )
            {
                any = false;
                foreach (var b in Behaviours())
                {
                    if (!b._onEnabled || b._started || b._destroyed) continue;
                    b._started = any = true;
                    Message(b, "Start");
                }
            }
        }

        #region Coroutines and Invoke
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", owner.name));
                return;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(c);
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = Time._frames;
            try
            {
                if (c.routine.MoveNext()) c.wait = c.routine.Current;
                else c.done = true;
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>Resumes each coroutine once a frame has passed and what it yielded (null or a WWW) is done.</summary>
        static void RunCoroutines()
        {
            foreach (var c in _coroutines.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                if (c.done || c.lastFrame == Time._frames) continue;
                // Only an unfinished WWW holds a coroutine back. Any other yielded value, a
                // WaitForSeconds included, resumes it on the next frame, where Unity would wait
                // out the time.
                var www = c.wait as WWW;
                if (www != null && !www.isDone) continue;
                Advance(c);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            _invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time + time });
        }

        static void RunInvokes()
        {
            foreach (var i in _invokes.Where(i => i.due <= Time.time + Epsilon).ToList())
            {
                _invokes.Remove(i);
                if (!i.owner) continue;
                var m = Methods(i.owner.GetType(), i.method).FirstOrDefault(x => x.GetParameters().Length == 0);
                if (m == null) Debug.LogError(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", i.owner.GetType().Name, i.method));
                else Call(i.owner, m, null);
            }
        }
        #endregion

        #region Destroy
        internal static void QueueDestroy(Object target, float delay)
        {
            _destroys.Add(new PendingDestroy { target = target, due = Time.time + delay });
        }

        static void RunDestroys()
        {
            while (true)
            {
                var due = _destroys.Where(d => d.due <= Time.time + Epsilon).ToList();
                if (due.Count == 0) return;
                foreach (var d in due)
                {
                    _destroys.Remove(d);
                    DestroyNow(d.target);
                }
            }
        }
        #endregion
    }
}

// Stand-in for the Unity engine's player loop and scene loading: the host that runs the scripts (stand-in only, not a Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game's scripts as the engine would: frames, scene building, messages, inspector values.
    /// </summary>
    public static class Host
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static bool building, clearing;
        internal static long frame;
        internal static double time;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Every Debug.Log message.</summary>
        public static List<string> Logged { get; } = new List<string>();

        /// <summary>One frame: pending Starts, Updates, repeated invokes, coroutines, then animator, timeline and video time.</summary>
        public static void Step(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)time;
            var behaviours = new List<Behaviour>();
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (Component c in go.components)
                {
                    if (c is Behaviour b) behaviours.Add(b);
                    if (c is MonoBehaviour s) scripts.Add(s);
                }
            foreach (MonoBehaviour s in scripts)
                if (s.awoken && !s.started && !s.destroyed && s.isActiveAndEnabled)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            foreach (MonoBehaviour s in scripts)
                if (s.started && !s.destroyed && s.isActiveAndEnabled)
                    Call(s, "Update");
            foreach (MonoBehaviour s in scripts)
            {
                foreach (MonoBehaviour.Invocation invoke in s.invokes.ToArray())
                {
                    if (s.destroyed || !s.gameObject.activeInHierarchy || time + 1e-6 < invoke.next)
                        continue;
                    if (invoke.rate > 0) invoke.next += invoke.rate;
                    else s.invokes.Remove(invoke);
                    Call(s, invoke.method);
                }
                foreach (Coroutine co in s.coroutines.ToArray())
                    if (!co.done && co.Ready) co.MoveOn();
                s.coroutines.RemoveAll(co => co.done);
            }
            foreach (Behaviour b in behaviours)
                if (!b.destroyed && b.isActiveAndEnabled) b.Tick(deltaTime);
        }

        /// <summary>Steps frames of deltaTime until that much game time has passed.</summary>
        public static void Run(float seconds, float deltaTime = 0.05f)
        {
            for (int i = (int)Math.Ceiling(seconds / deltaTime - 1e-4); i > 0; i--)
                Step(deltaTime);
        }

        /// <summary>Until EndScene, Awake and OnEnable of added components wait.</summary>
        public static void BeginScene() { building = true; }

        /// <summary>As a scene load: per object in creation order, each waiting script's Awake then OnEnable.</summary>
        public static void EndScene()
        {
            building = false;
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour s && !go.destroyed) Wake(s);
        }

        /// <summary>Destroys every object (OnDisable on active ones) and resets time, prefs, logs and the services.</summary>
        public static void Clear()
        {
            clearing = true;
            try
            {
                foreach (GameObject go in GameObject.all.ToArray())
                    if (go.transform.parent is null && go.activeInHierarchy) Deactivate(go);
            }
            finally { clearing = false; }
            foreach (GameObject go in GameObject.all)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            GameObject.all.Clear();
            building = false;
            frame = 0;
            time = 0;
            Time.deltaTime = Time.time = 0f;
            PlayerPrefs.Clear();
            Logged.Clear();
            IronSource.Agent.Reset();
            SolveDor.Ad.InHouseAd.Instance.Reset();
            GreedyGame.Runtime.GreedyGameAgent.Instance.Reset();
            AppStore.Store.Reset();
        }

        /// <summary>Sets a field by name (any access, also in a base class), as the inspector does.</summary>
        public static void Set(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo info = t.GetField(field, Declared);
                if (info == null) continue;
                if (value != null && !info.FieldType.IsInstanceOfType(value))
                    value = info.FieldType.IsEnum ? Enum.ToObject(info.FieldType, value) : Convert.ChangeType(value, info.FieldType);
                info.SetValue(target, value);
                return;
            }
            throw new ArgumentException("No field '" + field + "' on " + target.GetType().Name);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (building || wasActive == go.activeInHierarchy) return;
            if (wasActive) Deactivate(go);
            else Activate(go);
        }

        /// <summary>Now active in hierarchy: Awake (the first time) and OnEnable, then the children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!(c is MonoBehaviour s) || s.destroyed) continue;
                if (!s.awoken) Wake(s);
                else if (s.enabled) Call(s, "OnEnable");
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        /// <summary>No longer active in hierarchy: coroutines stop and OnDisable runs, then in the children.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour s) || s.destroyed) continue;
                s.StopAllCoroutines();
                if (s.awoken && s.enabled) Call(s, "OnDisable");
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour s)
        {
            if (s.awoken || !s.gameObject.activeInHierarchy) return;
            s.awoken = true;
            Call(s, "Awake");
            if (s.enabled && !s.destroyed && s.gameObject.activeInHierarchy) Call(s, "OnEnable");
        }

        /// <summary>
        /// Calls a message by name, whatever its access, once: on the most derived class that declares
        /// it. With an argument, a one-parameter method is preferred.
        /// </summary>
        internal static void Call(MonoBehaviour target, string method, object arg = null)
        {
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in Lookup(target.GetType(), method))
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length == 0) none = m;
                else if (p.Length == 1 && (arg == null || p[0].ParameterType.IsInstanceOfType(arg))) one = m;
            }
            MethodInfo pick = arg != null && one != null ? one : none ?? one;
            if (pick == null) return;
            try
            {
                if (pick.Invoke(target, BindingFlags.DoNotWrapExceptions, null, pick == one ? new[] { arg } : null, null) is IEnumerator routine)
                    target.StartCoroutine(routine);
            }
            catch (Exception e) when (clearing) { Console.WriteLine(e); }
        }

        static MethodInfo[] Lookup(Type type, string method)
        {
            if (s_Methods.TryGetValue((type, method), out MethodInfo[] found)) return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
                found = Array.FindAll(t.GetMethods(Declared), m => m.Name == method && !m.IsGenericMethodDefinition);
            return s_Methods[(type, method)] = found;
        }
    }
}

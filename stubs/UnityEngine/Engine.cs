// The engine's stand-in (not Unity): the frame loop, coroutines, Invoke, deferred Destroy, cloning and
// scene loads. The player drives it through Engine; the scripts reach it through the engine's own API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int readyFrame;
        internal int endPhase;
        internal bool done;
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(float time, MonoBehaviour owner, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static readonly List<(float time, Object target)> timedDestroys = new List<(float, Object)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<string> captures = new List<string>();
        internal static bool loading;
        static string pendingScene;
        static int endPhases;

        /// <summary>Creates the objects of the named scene, as the scene file would hold them.</summary>
        public static Action<string> SceneBuilder { get; set; }
        public static string SceneName { get; private set; }
        public static int FrameCount { get; private set; }
        public static float Time { get; private set; }
        /// <summary>Exceptions the scripts threw; the engine logs them and goes on, as Unity does.</summary>
        public static List<Exception> Exceptions { get; } = new List<Exception>();
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();
        public static IEnumerable<GameObject> Roots => Objects.Where(o => o.transform.parent == null);
        public static bool IsBusy => coroutines.Any(c => !c.done) || invokes.Any() || timedDestroys.Any() || destroyQueue.Any() || pendingScene != null || captures.Any()
            || Behaviours().Any(b => !b.started && b.gameObject.awoken);

        /// <summary>A fresh start of the player: no objects, time 0, preferences read again from the data folder.</summary>
        public static void Reset()
        {
            foreach (var root in Roots.ToList()) DestroyNow(root);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            timedDestroys.Clear();
            destroyQueue.Clear();
            captures.Clear();
            Exceptions.Clear();
            pendingScene = null;
            FrameCount = 0;
            Time = 0;
            PlayerPrefs.Reload();
        }

        public static void LoadScene(string name)
        {
            foreach (var root in Roots.Where(r => !r.keep).ToList()) DestroyNow(root);
            loading = true;
            try { SceneBuilder(name); }
            finally { loading = false; }
            SceneName = name;
            foreach (var root in Roots.ToList()) Awaken(root);
        }

        /// <summary>Takes an object out of the scene: an asset to clone (a prefab), never started nor unloaded.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in Subtree(go)) objects.Remove(g);
            return go;
        }

        internal static void RequestScene(string name) => pendingScene = name;

        public static void Frame()
        {
            FrameCount++;
            // Time grows by exactly 1/60 s each frame, whatever real time has passed, unlike
            // Unity, where the frame's delta time varies.
            Time += FrameTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.gameObject.awoken))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Update is the only per-frame message sent; LateUpdate and FixedUpdate, which Unity
            // also calls, never reach the scripts here.
            foreach (var behaviour in Behaviours().Where(b => b.started)) Call(behaviour, "Update");
            foreach (var invoke in invokes.Where(i => i.time <= Time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.owner) Call(invoke.owner, invoke.method);
            }
            foreach (var item in timedDestroys.Where(d => d.time <= Time).ToList())
            {
                timedDestroys.Remove(item);
                destroyQueue.Add(item.target);
            }
            Resume(c => c.waitingFor == null && c.readyFrame <= FrameCount && c.resumeAt <= Time);

            endPhases++;
            Resume(c => c.waitingFor is WaitForEndOfFrame && c.endPhase < endPhases);
            foreach (var file in captures.ToList())
            {
                captures.Remove(file);
                ScreenCapture.Write(file);
            }
            foreach (var target in destroyQueue.ToList()) DestroyNow(target);
            destroyQueue.Clear();
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var behaviour in Behaviours()) Call(behaviour, "OnApplicationPause", paused);
        }

        static List<MonoBehaviour> Behaviours() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed).ToList();

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.done) continue;
                if (coroutine.waitingFor is Coroutine other ? other.done : ready(coroutine)) Step(coroutine);
            }
        }

        /// <summary>Finds a script method by name, private ones and those of base classes included.</summary>
        static MethodInfo Find(Type type, string name, int parameters)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                if (method != null) return method;
            }
            return null;
        }

        internal static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var method = Find(behaviour.GetType(), name, args.Length);
            if (method == null) return;
            try
            {
                if (method.Invoke(behaviour, args) is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                coroutine.done = true;
                return coroutine;
            }
            coroutine.stack.Push(routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            coroutine.waitingFor = null;
            coroutine.resumeAt = 0;
            while (!coroutine.done)
            {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.done = true;
                    return;
                }
                var top = coroutine.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e);
                    coroutine.done = true;
                    return;
                }
                if (!moved)
                {
                    coroutine.stack.Pop();
                    coroutine.done = coroutine.stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        coroutine.stack.Push(nested);
                        continue;
                    case Coroutine other when other.done:
                        continue;
                    case WaitForSeconds wait:
                        coroutine.resumeAt = Time + wait.seconds;
                        coroutine.readyFrame = FrameCount + 1;
                        return;
                    case WaitForEndOfFrame _:
                        coroutine.endPhase = endPhases;
                        coroutine.waitingFor = top.Current;
                        return;
                    case Coroutine other:
                        coroutine.waitingFor = other;
                        return;
                    default:
                        coroutine.readyFrame = FrameCount + 1;
                        return;
                }
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (delay > 0) timedDestroys.Add((Time + delay, target));
            else destroyQueue.Add(target);
        }

        static void DestroyNow(Object target)
        {
            if (target == null) return;
            if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)target;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.transform.parentTransform?.children.Remove(go.transform);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            coroutines.ForEach(c => { if (c.owner.gameObject == go) c.done = true; });
            objects.Remove(go);
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            if (!go.awoken)
            {
                go.awoken = true;
                // Awake is the only lifecycle message sent here; OnEnable, which Unity calls right
                // after each Awake, is never sent, and neither DestroyNow nor ActivationChanged
                // sends OnDisable or OnDestroy as Unity does.
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList()) Awake(behaviour);
            }
            foreach (var child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour) Call(behaviour, "Awake");
        }

        static IEnumerable<GameObject> Subtree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(c => Subtree(c.gameObject)));

        internal static List<(GameObject go, bool active)> ActiveStates(GameObject go) => Subtree(go).Select(g => (g, g.activeInHierarchy)).ToList();

        /// <summary>Objects that became active get their Awake; those that went inactive lose their coroutines.</summary>
        internal static void ActivationChanged(List<(GameObject go, bool active)> before)
        {
            foreach (var (go, was) in before)
            {
                if (was && !go.activeInHierarchy) coroutines.ForEach(c => { if (c.owner.gameObject == go) c.done = true; });
            }
            if (!loading && before.Count > 0) Awaken(before[0].go);
        }

        /// <summary>Copies an object with its components and children; references inside the copy point into the copy.</summary>
        internal static GameObject Clone(GameObject original, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>();
            var wasLoading = loading;
            loading = true;
            var clone = CloneTree(original, map);
            clone.name = original.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Every instance field is remapped into the copy, private and unserialized
                    // ones included, while Unity's Instantiate carries over only serialized
                    // fields.
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var copy)) field.SetValue(component, copy);
                    }
                }
            }
            loading = wasLoading;
            if (!loading) Awaken(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var types = original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            var clone = new GameObject(original.name, types) { active = original.active };
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.localRotation = original.transform.localRotation;
            if (original.transform is RectTransform rect) ((RectTransform)clone.transform).sizeDelta = rect.sizeDelta;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)component.ShallowCopy();
                if (copy is MonoBehaviour behaviour) behaviour.started = false;
                clone.Attach(copy);
                map[component] = copy;
            }
            foreach (var child in original.transform.children) CloneTree(child.gameObject, map).transform.SetParent(clone.transform);
            return clone;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

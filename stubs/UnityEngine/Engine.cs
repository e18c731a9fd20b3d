// Stand-in for the engine's player loop (UnityEngine): messages, activation, frames, coroutines, Invoke and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool buildingAsset;
        internal static bool loading;

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        #region Messages

        /// <summary>
        /// The method of that name, private included, on the most derived class that declares one.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters = -1)
        {
            if (messages.TryGetValue((type, name + parameters), out var method)) return method;
            for (var t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (parameters < 0 || m.GetParameters().Length == parameters));
            }

            return messages[(type, name + parameters)] = method;
        }

        internal static void Send(Component component, string message, params object[] args)
        {
            if (component.destroyed) return;
            var method = FindMethod(component.GetType(), message, args.Length);
            if (method == null) return;
            try
            {
                method.Invoke(component, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        #endregion

        #region Activation

        /// <summary>
        /// Awake, then OnEnable, for each component that is due them; nothing while a scene is being
        /// built or for a prefab.
        /// </summary>
        internal static void Activate(GameObject go, bool children = true)
        {
            if (loading || go.isAsset || go.destroyed) return;
            foreach (var component in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!component.awoken)
                {
                    component.awoken = true;
                    Send(component, "Awake");
                }

                if (component is Behaviour behaviour && behaviour.enabled && !behaviour.enabledCalled && go.activeInHierarchy)
                {
                    behaviour.enabledCalled = true;
                    Send(behaviour, "OnEnable");
                }
            }

            if (!children) return;
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var component in go.components.ToArray()) Disable(component);
            foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void Disable(Component component)
        {
            if (component is MonoBehaviour && !component.gameObject.activeInHierarchy) StopCoroutines(c => c.owner == component);
            if (!component.enabledCalled) return;
            component.enabledCalled = false;
            Send(component, "OnDisable");
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                    foreach (var component in go.components.ToArray().Reverse()) DestroyComponent(component);
                    go.transform.parent?.children.Remove(go.transform);
                    sceneObjects.Remove(go);
                    go.destroyed = true;
                    break;
                // Destroying a Transform takes its whole GameObject with it, whereas Unity refuses
                // to destroy a Transform and logs an error.
                case Transform transform:
                    DestroyNow(transform.gameObject);
                    break;
                case Component component:
                    DestroyComponent(component);
                    component.gameObject.components.Remove(component);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        private static void DestroyComponent(Component component)
        {
            Disable(component);
            StopCoroutines(c => c.owner == component);
            if (component.awoken) Send(component, "OnDestroy");
            component.destroyed = true;
        }

        /// <summary>
        /// Called when a scene build returns: each active object gets its messages in creation order.
        /// </summary>
        internal static void FinishLoading()
        {
            loading = false;
            foreach (var go in sceneObjects.ToArray())
            {
                if (go.activeInHierarchy) Activate(go, false);
            }
        }

        #endregion

        #region Frame

        internal static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();

            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }

            Time.fixedAccumulator += Time.deltaTime;
            // Nothing bounds how many fixed steps one long frame runs, whereas Unity limits a
            // frame's time by Time.maximumDeltaTime.
            while (Time.timeScale > 0 && Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                foreach (var behaviour in Behaviours().Where(b => b.started)) Send(behaviour, "FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }

            // No LateUpdate message is ever sent, unlike Unity, which sends it after Update each
            // frame.
            foreach (var behaviour in Behaviours().Where(b => b.started)) Send(behaviour, "Update");

            foreach (var coroutine in coroutines.ToArray().Where(c => c.IsDue(false))) coroutine.Step();

            foreach (var invoke in invokes.ToArray().Where(i => i.time <= Time.time))
            {
                invokes.Remove(invoke);
                Send(invoke.owner, invoke.method);
            }

            foreach (var coroutine in coroutines.ToArray().Where(c => c.IsDue(true))) coroutine.Step();

            foreach (var obj in pendingDestroys.ToArray()) DestroyNow(obj);
            pendingDestroys.Clear();
        }

        private static IEnumerable<MonoBehaviour> Behaviours() => sceneObjects.ToArray()
            .SelectMany(go => go.components.ToArray()).OfType<MonoBehaviour>()
            .Where(b => !b.destroyed && b.enabledCalled);

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var coroutine = new Coroutine(owner, routine, methodName);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var coroutine in coroutines.Where(c => match(c))) coroutine.done = true;
            coroutines.RemoveAll(match);
        }

        #endregion

        internal static void Reset()
        {
            foreach (var go in sceneObjects.ToArray().Where(go => go.transform.parent == null)) DestroyNow(go);
            sceneObjects.Clear();
            pendingDestroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            loading = false;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// A running routine: yields of null wait a frame, WaitForSeconds scaled time, WaitForSecondsRealtime
    /// unscaled time, WaitForEndOfFrame the frame's end, and a nested IEnumerator or Coroutine its end.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private float resumeTime;
        private int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool IsDue(bool endOfFrame)
        {
            if (done || (waitFor is WaitForEndOfFrame) != endOfFrame) return false;
            switch (waitFor)
            {
                case WaitForSeconds _:
                    return Time.time >= resumeTime;
                case WaitForSecondsRealtime _:
                    return Time.unscaledTime >= resumeTime;
                case Coroutine other:
                    return other.done;
                case WaitForEndOfFrame _:
                    return true;
                // Any other yielded object waits one frame, whereas Unity waits on an
                // AsyncOperation until it completes and on WaitForFixedUpdate until the next fixed
                // step.
                default:
                    return Time.frameCount >= resumeFrame;
            }
        }

        internal void Step()
        {
            while (!done)
            {
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    done = true;
                    Engine.coroutines.Remove(this);
                    return;
                }

                waitFor = top.Current;
                switch (waitFor)
                {
                    case IEnumerator nested:
                        stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        resumeTime = Time.time + wait.seconds;
                        break;
                    case WaitForSecondsRealtime wait:
                        resumeTime = Time.unscaledTime + wait.seconds;
                        break;
                }

                resumeFrame = Time.frameCount + 1;
                return;
            }
        }
    }

    public static class Time
    {
        internal static float fixedAccumulator;

        /// <summary>
        /// Inside FixedUpdate this stays the frame's value, whereas Unity returns fixedDeltaTime
        /// there and makes time return fixedTime.
        /// </summary>
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            unscaledTime += frame;
            time += deltaTime;
        }

        internal static void Reset()
        {
            fixedAccumulator = time = unscaledTime = deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }
}

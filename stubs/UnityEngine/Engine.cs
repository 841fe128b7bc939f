// Stand-in for Unity's player loop: the lifecycle messages, Invoke, coroutines, deferred Destroy,
// Instantiate, serialized-field defaults and scene loads that the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly double due;
            internal Invocation(MonoBehaviour owner, string method, double due) { this.owner = owner; this.method = method; this.due = due; }
        }

        const double Epsilon = 1e-6;
        internal const float FixedStep = 0.02f;
        const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool loading;
        internal static double time, realtime, fixedAccumulator;
        internal static long frame;
        internal static float deltaTime, unscaledDeltaTime, timeScale = 1;
        internal static int activeScene = -1, pendingScene = -1;
        static AsyncOperation pendingLoad;

        internal static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; go.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); scenes.Clear(); pendingDestroy.Clear();
            loading = false;
            time = realtime = fixedAccumulator = 0;
            frame = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
            activeScene = pendingScene = -1;
            pendingLoad = null;
        }

        // ---- lifecycle ----

        internal static void Refresh(GameObject root)
        {
            if (loading || root.destroyed) return;
            foreach (var c in root.components.ToArray())
                if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            foreach (var child in root.transform.children.ToArray()) Refresh(child.go);
        }

        /// <summary>Awake on the first activation, then OnEnable/OnDisable as active-and-enabled changes.</summary>
        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (loading || mb.destroyed) return;
            if (mb.go.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.destroyed) return;
            bool live = mb.enabledFlag && mb.go.activeInHierarchy;
            if (live && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
            else if (!live && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            if (!mb.go.activeInHierarchy) StopRoutines(r => r.owner == (object)mb);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(go.transform is RectTransform)) ReplaceTransform(go);
                return go.transform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(require.m_Type0) == null) AddComponent(go, require.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            Serializer.Fill(c, 0);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                RefreshBehaviour(mb);
            }
            return c;
        }

        static void ReplaceTransform(GameObject go)
        {
            Transform old = go.transform;
            var rect = new RectTransform { go = go, parentT = old.parentT };
            rect.CopyPose(old);
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rect;
            rect.children.AddRange(old.children);
            old.children.ForEach(child => child.parentT = rect);
            go.components[0] = rect;
            go.transform = rect;
            old.destroyed = true;
        }

        // ---- destroy ----

        internal static void Destroy(Object obj)
        {
            if (obj && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject root)
            {
                var tree = new List<GameObject>();
                Collect(root, tree);
                var scripts = tree.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
                foreach (var mb in scripts)
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                foreach (var mb in scripts)
                    if (mb.awoken) Call(mb, "OnDestroy");
                root.transform.parentT?.children.Remove(root.transform);
                foreach (var go in tree)
                {
                    go.destroyed = true;
                    go.components.ForEach(c => c.destroyed = true);
                    objects.Remove(go);
                }
                behaviours.RemoveAll(mb => mb.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
            invokes.RemoveAll(i => i.owner.destroyed);
            StopRoutines(r => r.owner.destroyed);
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.children) Collect(child.go, into);
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go == null) return;
            while (go.transform.parentT != null) go = go.transform.parentT.go;
            go.keepOnLoad = true;
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.go;
            // Only objects and components can be copied here; Unity's Instantiate also copies
            // other assets such as materials or ScriptableObjects.
            if (source == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, map, null);
            copy.name = source.name + " (Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) Serializer.CopyFields(from, (Component)pair.Value, map);
            Refresh(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            if (source.transform is RectTransform rect)
            {
                ReplaceTransform(copy);
                var copyRect = (RectTransform)copy.transform;
                copyRect.sizeDelta = rect.sizeDelta;
                copyRect.pivot = rect.pivot;
            }
            copy.transform.CopyPose(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone.go = copy;
                copy.components.Add(clone);
                if (c is Behaviour b) ((Behaviour)clone).enabledFlag = b.enabledFlag;
                if (clone is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = clone;
            }
            foreach (var child in source.transform.children) CloneTree(child.go, map, copy.transform);
            return copy;
        }

        // ---- messages ----

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
                found = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[key] = found;
        }

        internal static object Call(MonoBehaviour mb, string name) => Call(mb, name, null, false);

        /// <summary>Calls a message as Unity does: private methods too, a one-argument overload when an
        /// argument is given, else the parameterless one; an exception is logged, not thrown.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            MethodInfo one = Find(mb.GetType(), name, 1), none = Find(mb.GetType(), name, 0);
            bool fits = one != null && (arg == null ? !one.GetParameters()[0].ParameterType.IsValueType
                                                    : one.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
            MethodInfo method = hasArg && fits ? one : none ?? (fits ? one : null);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, method == one ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static object CallWith(MonoBehaviour mb, string name, params object[] args)
        {
            try { return Find(mb.GetType(), name, args.Length)?.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
        {
            if (!go.activeInHierarchy) return;
            // A message that no script on the object defines is passed over in silence; Unity's
            // default RequireReceiver option logs an error.
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) Call(mb, name, arg, hasArg);
        }

        static void CallAll(string name)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.live && mb.started && !mb.destroyed && Find(mb.GetType(), name, 0) != null) Call(mb, name);
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var routine = new Coroutine { owner = owner, body = body, name = name };
            routines.Add(routine);
            Step(routine);
            return routine;
        }

        static void Step(Coroutine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) { routine.done = true; return; }
            }
            catch (Exception e)
            {
                routine.done = true;
                Debug.LogException(e);
                return;
            }
            object current = routine.body.Current;
            routine.readyFrame = frame + 1;
            routine.readyTime = current is WaitForSeconds wait ? time + wait.seconds : 0;
            routine.readyRealtime = current is WaitForSecondsRealtime real ? realtime + real.seconds : 0;
            routine.waitingFor = current is IEnumerator nested ? StartRoutine(routine.owner, nested, null)
                               : current is AsyncOperation || current is Coroutine ? current : null;
        }

        static bool Ready(Coroutine r) =>
            !r.done && frame >= r.readyFrame && time + Epsilon >= r.readyTime && realtime + Epsilon >= r.readyRealtime && r.owner.go.activeInHierarchy &&
            (r.waitingFor == null || (r.waitingFor as AsyncOperation)?.isDone == true || (r.waitingFor as Coroutine)?.done == true);

        internal static void StopRoutines(Predicate<Coroutine> match)
        {
            foreach (var r in routines)
                if (match(r)) r.done = true;
        }

        // ---- frames ----

        internal static void Frame(float dt)
        {
            frame++;
            // Real time advances only by the dt each frame is given, not by the wall clock that
            // Unity's realtimeSinceStartup reads.
            realtime += dt;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            Input.BeginFrame();
            RunStarts();
            // No cap applies: dt 0.1 at timeScale 1 puts 0.1 in the accumulator and runs
            // FixedUpdate five times, and any long frame runs every step that fits, where Unity
            // stops at Time.maximumDeltaTime.
            for (fixedAccumulator += deltaTime; fixedAccumulator + Epsilon >= FixedStep; fixedAccumulator -= FixedStep)
            {
                float frameDelta = deltaTime;
                deltaTime = FixedStep;
                CallAll("FixedUpdate");
                deltaTime = frameDelta;
            }
            CallAll("Update");
            RunInvokes();
            foreach (var r in routines.ToArray())
                if (Ready(r)) Step(r);
            routines.RemoveAll(r => r.done);
            AnimatorPass();
            CallAll("LateUpdate");
            EndFrame();
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in behaviours.ToArray())
                {
                    if (!mb.live || mb.started || mb.destroyed) continue;
                    mb.started = any = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartRoutine(mb, routine, null);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (var due in invokes.Where(i => i.due <= time + Epsilon).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Remove(due) || due.owner.destroyed) continue;
                if (Find(due.owner.GetType(), due.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + due.owner.GetType().Name + "." + due.method + " couldn't be called.");
                else Call(due.owner, due.method);
            }
        }

        /// <summary>While an Animator is enabled its object's scripts get OnAnimatorIK once a frame.</summary>
        static void AnimatorPass()
        {
            foreach (var animator in objects.ToArray().SelectMany(go => go.components.OfType<Animator>()).ToArray())
            {
                if (!animator.enabledFlag || !animator.go.activeInHierarchy) continue;
                // The call comes every frame with layer 0 for any enabled Animator; Unity sends
                // OnAnimatorIK only for layers whose IK pass is turned on in the controller.
                foreach (var mb in animator.go.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.live) Call(mb, "OnAnimatorIK", 0, true);
            }
        }

        static void EndFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                var obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                AsyncOperation operation = pendingLoad;
                pendingScene = -1;
                pendingLoad = null;
                LoadNow(index);
                if (operation != null) operation.isDone = true;
            }
            Input.EndFrame();
        }

        // ---- scenes ----

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return index;
        }

        internal static AsyncOperation RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
                throw new ArgumentException("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
            pendingScene = index;
            return pendingLoad = new AsyncOperation();
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the scene.</summary>
        internal static void LoadNow(int index)
        {
            foreach (var go in objects.Where(o => o.transform.parentT == null && !o.keepOnLoad).ToArray()) DestroyNow(go);
            activeScene = index;
            Build(scenes[index].build);
        }

        /// <summary>As Unity's loader: every object and field is set first, then Awake and OnEnable run.</summary>
        internal static void Build(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in objects.Where(o => o.transform.parentT == null).ToArray()) Refresh(go);
        }
    }
}

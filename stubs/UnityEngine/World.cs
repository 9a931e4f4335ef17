// Stand-in for Unity's player loop and scene manager: one scene at a time, Unity's lifecycle
// order (Awake after the whole scene exists, Start before the first Update, then per frame
// Update, coroutines, Invoke timers, LateUpdate, OnGUI and the end of frame) on fixed frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal class PendingInvoke { public MonoBehaviour target; public string method; public float at; }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingLevel;
        internal static int building;
        internal static int frame;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Tree(root)) yield return go;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject below in Tree(child.gameObject)) yield return below;
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return AllObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + "." + name + "/" + parameterCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            return methods[key] = found;
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return types[name] = found;
        }

        internal static object Call(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name, 0);
            if (method == null) return null;
            object result = Invoke(method, behaviour, null);
            if (result is IEnumerator routine) behaviour.StartCoroutine(routine);
            return result;
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        internal static object Invoke(MethodInfo method, object target, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Awake for every script of an active object that has not had it; while a scene is being
        // built this waits until the whole scene exists.
        internal static void Awaken(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy) return;
            foreach (GameObject below in Tree(go).ToList())
                if (below.activeInHierarchy)
                    foreach (MonoBehaviour behaviour in below.components.OfType<MonoBehaviour>().ToList())
                        if (!behaviour.awoken)
                        {
                            behaviour.awoken = true;
                            Call(behaviour, "Awake");
                        }
        }

        internal static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            foreach (GameObject root in roots.ToList()) Awaken(root);
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject clone = new GameObject(source.name, parent == null || parent.gameObject.inScene);
            if (!source.activeSelf) clone.SetActive(false);
            clone.components.Clear();
            foreach (Component component in source.components) clone.components.Add(component.CloneFor(clone));
            clone.transform.localPosition = source.transform.localPosition;
            if (parent != null) clone.transform.parent = parent;
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, clone.transform).transform.localPosition = child.localPosition;
            return clone;
        }

        internal static void StopCoroutines(GameObject go)
        {
            HashSet<GameObject> tree = new HashSet<GameObject>(Tree(go));
            foreach (Coroutine coroutine in coroutines.Where(c => tree.Contains(c.owner.gameObject)).ToList()) coroutine.Stop();
        }

        private static void Remove(GameObject go)
        {
            StopCoroutines(go);
            foreach (GameObject below in Tree(go).ToList())
            {
                below.destroyed = true;
                foreach (Component component in below.components) component.destroyed = true;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            roots.Remove(go);
        }

        internal static void Step()
        {
            frame++;
            Time.Advance();
            Engine.DeliverJavaMessages();
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.started && behaviour.enabled && !behaviour.destroyed)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            // Unlike Unity, no FixedUpdate pass runs in this loop.
            RunEach("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if (coroutine.DueNow()) coroutine.Resume();
            foreach (PendingInvoke pending in invokes.Where(p => p.at <= Time.time + Time.Epsilon).ToList())
            {
                invokes.Remove(pending);
                if (!pending.target.destroyed) Call(pending.target, pending.method);
            }
            Animation.AdvanceAll();
            RunEach("LateUpdate");
            GUI.BeginFrame();
            // Unity calls OnGUI at least twice a frame, for layout and repaint, plus once per
            // input event; here each script gets a single call.
            RunEach("OnGUI");
            foreach (Coroutine coroutine in coroutines.Where(c => c.waitsForEndOfFrame).ToList())
                if (coroutine.alive) coroutine.Resume();
            // Unity finishes destruction after the current Update loop, before rendering, and
            // sends OnDestroy; here destruction waits until after OnGUI and the end-of-frame
            // coroutines, and no OnDestroy message is sent.
            foreach (Object dead in destroyQueue.ToList())
            {
                if (dead is GameObject go) Remove(go);
                else if (dead is Component component)
                {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                    foreach (Coroutine coroutine in coroutines.Where(c => c.owner == component).ToList()) coroutine.Stop();
                }
            }
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevelNow(level);
            }
        }

        private static void RunEach(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, message);
        }

        internal static void LoadLevelNow(string level)
        {
            foreach (GameObject root in roots.ToList())
                if (!root.keptOnLoad) Remove(root);
            invokes.RemoveAll(p => p.target.destroyed);
            Build(() => { if (Engine.BuildScene != null) Engine.BuildScene(level); });
            Engine.OnSceneLoaded(level);
        }

        internal static void Reset()
        {
            roots.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingLevel = null;
            frame = 0;
        }
    }
}

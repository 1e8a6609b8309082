// Stand-in for the Unity engine (not the real engine): the frame loop, the messages it sends to
// behaviours, coroutines and scene loading. The host drives it with RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs one frame at a time. Each frame advances the clock, input and audio, sends the mouse
    /// messages, calls Start once for new behaviours, then runs Update, the coroutine steps and
    /// LateUpdate, and finally carries out the queued destroys and scene loads. Messages are looked
    /// up by reflection, as parameterless instance methods only.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> built = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Action> loadQueue = new List<Action>();
        internal static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static GameObject mouseOver, mousePressed;

        /// <summary>Clears every object, scene load, the clock and input: a fresh start for a test.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            destroyQueue.Clear();
            loadQueue.Clear();
            Time.Reset();
            SceneManager.Clear();
            Input.Reset();
            PlayerPrefs.Reload();
            Resources.cache.Clear();
            mouseOver = mousePressed = null;
        }

        /// <summary>Runs one frame of 1/60 s of game time.</summary>
        public static void RunFrame()
        {
            Time.Advance();
            Input.Advance();
            foreach (AudioSource source in Live<AudioSource>().ToList()) source.Advance(Time.deltaTime);
            SendMouseMessages();
            List<MonoBehaviour> behaviours = StartNew();
            foreach (MonoBehaviour b in behaviours) if (Running(b) && b.started) Send(b, "Update");
            foreach (MonoBehaviour b in behaviours)
            {
                foreach (Coroutine c in b.coroutines.ToList()) if (b && b.gameObject.activeInHierarchy) c.Step();
                b.coroutines.RemoveAll(c => c.done);
            }
            foreach (MonoBehaviour b in behaviours) if (Running(b) && b.started) Send(b, "LateUpdate");
            EndOfFrame();
        }

        /// <summary>Calls Start once on each running behaviour before its first Update.</summary>
        static List<MonoBehaviour> StartNew()
        {
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours)
                if (Running(b) && !b.started) { b.started = true; Send(b, "Start"); }
            return behaviours;
        }

        /// <summary>Destroys what was destroyed this frame and loads the scenes asked for; a loaded scene is started
        /// at once, so nothing reaches it between its load and its Start.</summary>
        internal static void EndOfFrame()
        {
            while (destroyQueue.Count > 0 || loadQueue.Count > 0)
            {
                List<Object> doomed = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in doomed) DestroyNow(o);
                if (loadQueue.Count > 0)
                {
                    Action load = loadQueue[0];
                    loadQueue.RemoveAt(0);
                    load();
                    StartNew();
                }
            }
        }

        /// <summary>Builds a scene: Awake and OnEnable wait until the build is done, as when a scene loads.</summary>
        internal static void Build(Action build)
        {
            building = true;
            built.Clear();
            try { build(); } finally { building = false; }
            foreach (GameObject go in built.ToList()) if (go && go.activeInHierarchy) Activate(go, true, false);
        }

        internal static IEnumerable<T> Live<T>() where T : Component =>
            objects.Where(go => go).SelectMany(go => go.components.OfType<T>()).Where(c => c);

        static bool Running(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b && b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy) SetEnabled(b, true);
        }

        internal static void SetEnabled(MonoBehaviour b, bool enabled)
        {
            if (b.onEnableCalled == enabled) return;
            b.onEnableCalled = enabled;
            Send(b, enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>Sends the activation messages to an object and to its children that follow it.</summary>
        internal static void Activate(GameObject go, bool active, bool deep = true)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour b) || !b) continue;
                if (active) Wake(b);
                else
                {
                    if (b.awoken) SetEnabled(b, false);
                    b.StopAllCoroutines();
                }
            }
            if (deep)
                foreach (Transform child in go.transform)
                    if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.SetParentQuietly(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.awoken && b.gameObject.activeInHierarchy) SetEnabled(b, false);
                    b.StopAllCoroutines();
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void SendMouseMessages()
        {
            Collider2D hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero).collider;
            GameObject over = hit ? hit.gameObject : null;
            // In this stub OnMouseEnter, OnMouseDrag and OnMouseUpAsButton are never sent,
            // although Unity sends them.
            if (mouseOver && over != mouseOver) SendAll(mouseOver, "OnMouseExit");
            mouseOver = over;
            if (over) SendAll(over, "OnMouseOver");
            if (over && Input.GetMouseButtonDown(0)) { mousePressed = over; SendAll(over, "OnMouseDown"); }
            if (mousePressed && !Input.GetMouseButton(0)) { SendAll(mousePressed, "OnMouseUp"); mousePressed = null; }
        }

        static void SendAll(GameObject go, string message)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) if (Running(b)) Send(b, message);
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return messages[(type, name)] = found;
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method = FindMessage(b.GetType(), message);
            if (method == null) return;
            // Unlike Unity, a Start or other message that returns IEnumerator is not run as a
            // coroutine: Invoke only builds the iterator, so its body never executes.
            try { method.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string methodName;
        internal bool done;
        double resumeAt;
        AsyncOperation waitingFor;

        internal Coroutine(IEnumerator routine, string methodName)
        {
            stack.Push(routine);
            this.methodName = methodName;
        }

        internal Coroutine Named(string name)
        {
            methodName = name;
            return this;
        }

        /// <summary>Runs the routine to its next yield, once what it waits for is over.</summary>
        internal void Step()
        {
            if (done || Time.timeAsDouble < resumeAt - 1e-6 || (waitingFor != null && !waitingFor.isDone)) return;
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds wait: resumeAt = Time.timeAsDouble + wait.seconds; return;
                    case AsyncOperation operation: waitingFor = operation; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    // A yielded Coroutine lands here and resumes on the next frame, whereas Unity
                    // waits until that coroutine has finished.
                    default: return;
                }
            }
            done = true;
        }
    }
}

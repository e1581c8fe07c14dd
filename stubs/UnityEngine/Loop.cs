// Plain stand-in of the Unity engine: the engine is a host program and is not rebuilt; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal string method; internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil; internal Coroutine waitFor; internal bool done;
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1f;
        public static int frameCount;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static float timeSinceLevelLoad { get { return time; } }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static MethodInfo Find(Type t, string m)
        {
            for (; t != null; t = t.BaseType) foreach (MethodInfo mi in t.GetMethods(All | BindingFlags.DeclaredOnly)) if (mi.Name == m && mi.GetParameters().Length <= 1) return mi;
            return null;
        }
        internal static void Call(object o, string m, object arg = null)
        {
            MethodInfo mi = Find(o.GetType(), m);
            if (mi == null) return;
            try { mi.Invoke(o, mi.GetParameters().Length == 1 ? new object[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator e, string m)
        {
            Coroutine c = new Coroutine { owner = owner, method = m, root = e };
            if (e == null) { c.done = true; return c; }
            c.stack.Push(e); routines.Add(c); Advance(c, false); return c;
        }
        static IEnumerator WaitWww(WWW w) { while (!w.isDone) yield return null; }
        internal static IEnumerator Later(MonoBehaviour b, string m, float t) { yield return new WaitForSeconds(t); Call(b, m); }

        static void Advance(Coroutine c, bool endOfFrame)
        {
            while (!c.done)
            {
                if (c.owner == null) { c.done = true; return; }
                IEnumerator top = c.stack.Peek(); bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; return; }
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                // A yielded WaitForEndOfFrame falls through like null and resumes in the coroutine
                // pass of the next Step. Unity resumes it at the end of the same frame.
                if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is Coroutine) c.waitFor = (Coroutine)y;
                else if (y is WWW) c.stack.Push(WaitWww((WWW)y));
                return;
            }
        }

        public static void Step(float dt)
        {
            // Time.timeScale is never read here: deltaTime and unscaledDeltaTime both get dt, and
            // time grows by dt. Unity scales deltaTime and time by timeScale.
            Time.deltaTime = Time.unscaledDeltaTime = dt; Time.time += dt; Time.frameCount++;
            while (startQueue.Count > 0)
            {
                MonoBehaviour[] s = startQueue.ToArray(); startQueue.Clear();
                // Start is sent to every queued behaviour that is not destroyed, even one that is
                // disabled or on an inactive object. Unity holds Start back until the script is
                // enabled and its object is active.
                foreach (MonoBehaviour b in s) if (!b.destroyed) Call(b, "Start");
            }
            Each("Update");
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.waitFor != null) { if (!c.waitFor.done) continue; c.waitFor = null; }
                if (Time.time < c.waitUntil) continue;
                // A coroutine whose object is inactive is only skipped and carries on once the
                // object is active again. Unity stops all coroutines of a GameObject when it is
                // deactivated.
                if (c.owner.gameObject == null || !c.owner.gameObject.activeInHierarchy) continue;
                Advance(c, false);
            }
            Each("LateUpdate");
            routines.RemoveAll(c => c.done);
            Input.EndFrame();
            while (destroyQueue.Count > 0)
            {
                Object[] d = destroyQueue.ToArray(); destroyQueue.Clear();
                foreach (Object o in d) DestroyNow(o);
            }
        }
        public static void Pause(bool paused) { foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationPause", paused); }
        public static void Quit() { foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit"); }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray()) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) l.Add((MonoBehaviour)c);
            return l;
        }
        static void Each(string m)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && !startQueue.Contains(b)) Call(b, m);
        }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (Component c in g.components.ToArray()) DestroyNow(c);
                g.transform.SetParent(null, false); objects.Remove(g);
            }
            else if (o is Component)
            {
                if (o is MonoBehaviour) Call(o, "OnDestroy");
                if (!(o is Transform)) ((Component)o).gameObject.components.Remove((Component)o);
            }
            o.destroyed = true;
        }
    }

    public static class Debug
    {
        public static void Log(object o) { Console.WriteLine(o); }
        public static void Log(object o, Object ctx) { Log(o); }
        public static void LogWarning(object o) { Console.WriteLine("Warning: " + o); }
        public static void LogError(object o) { Console.WriteLine("Error: " + o); }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
    }
}

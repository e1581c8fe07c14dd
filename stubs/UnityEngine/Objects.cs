// Plain stand-in of the Unity engine: the engine is a host program and is not rebuilt; it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        public static void Destroy(Object o) { if (o != null) Engine.destroyQueue.Add(o); }
        /// <summary>
        /// The delay t is ignored and the object is queued for the end of the current Step. Unity
        /// destroys it only after t seconds.
        /// </summary>
        public static void Destroy(Object o, float t) { Destroy(o); }
        public static void DestroyImmediate(Object o) { if (o != null) Engine.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o) { }
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; transform = new Transform(); transform.Attach(this); components.Add(transform); Engine.objects.Add(this); }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool v) { active = v; }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.Attach(this); components.Add(c);
            if (c is MonoBehaviour) { Engine.Call(c, "Awake"); Engine.startQueue.Add((MonoBehaviour)c); }
            return c;
        }
        public T GetComponent<T>() { foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c; return default(T); }
        public Component GetComponent(Type t) { foreach (Component c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T && !c.destroyed) l.Add((T)(object)c); return l.ToArray(); }
        public T GetComponentInChildren<T>() { T[] a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default(T); }
        public T[] GetComponentsInChildren<T>()
        {
            List<T> l = new List<T>(GetComponents<T>());
            // Children are searched whether they are active or not. Unity's overloads without an
            // includeInactive argument skip inactive objects.
            foreach (Transform ch in transform.children) l.AddRange(ch.gameObject.GetComponentsInChildren<T>());
            return l.ToArray();
        }
        public static GameObject Find(string n) { foreach (GameObject g in Engine.objects) if (g.name == n && g.activeInHierarchy) return g; return null; }
        /// <summary>
        /// Every component with a matching method of at most one parameter is called, and a missing
        /// receiver is silently ignored. Unity calls only MonoBehaviours and by default logs an
        /// error when none of them has the method.
        /// </summary>
        public void SendMessage(string m, object arg = null) { foreach (Component c in components.ToArray()) Engine.Call(c, m, arg); }
    }

    public class Component : Object
    {
        GameObject go;
        internal void Attach(GameObject g) { go = g; }
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : null; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string m, object arg = null) { go.SendMessage(m, arg); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;
        public Coroutine StartCoroutine(IEnumerator e) { return Engine.Start(this, e, null); }
        public Coroutine StartCoroutine(string m) { return StartCoroutine(m, null); }
        public Coroutine StartCoroutine(string m, object arg)
        {
            MethodInfo mi = Engine.Find(GetType(), m);
            if (mi == null) return null;
            IEnumerator e = (IEnumerator)mi.Invoke(this, mi.GetParameters().Length > 0 ? new object[] { arg } : null);
            return Engine.Start(this, e, m);
        }
        public void StopCoroutine(string m) { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.method == m) c.done = true; }
        public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
        public void StopCoroutine(IEnumerator e) { foreach (Coroutine c in Engine.routines) if (c.owner == this && c.root == e) c.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.routines) if (c.owner == this) c.done = true; }
        public void Invoke(string m, float t) { StartCoroutine(Engine.Later(this, m, t)); }
        /// <summary>
        /// Does nothing, so calls already scheduled with Invoke still run. Unity cancels all
        /// pending Invoke calls on this behaviour.
        /// </summary>
        public void CancelInvoke() { }
        public static void print(object o) { Debug.Log(o); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform par;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get { return par; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool keepWorld)
        {
            if (p == this) return; // like the engine: an object is never its own parent
            Vector3 wp = position; Quaternion wr = rotation;
            if (par != null) par.children.Remove(this);
            par = p; if (p != null) p.children.Add(this);
            if (keepWorld) { position = wp; rotation = wr; }
        }
        public Transform root { get { return par == null ? this : par.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public Transform Find(string n)
        {
            string[] parts = n.Split('/'); Transform t = this;
            foreach (string s in parts) { Transform f = null; foreach (Transform c in t.children) if (c.name == s) { f = c; break; } if (f == null) return null; t = f; }
            return t;
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
        public Matrix4x4 localToWorldMatrix { get { Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale); return par == null ? m : par.localToWorldMatrix * m; } }
        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
        public Vector3 position
        {
            get { return par == null ? localPosition : par.TransformPoint(localPosition); }
            set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? localRotation : par.rotation * localRotation; }
            set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint(p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint(p); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public void Translate(Vector3 d) { localPosition += localRotation * d; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 e) { localRotation = localRotation * Quaternion.Euler(e); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float deg) { localRotation = localRotation * Quaternion.AngleAxis(deg, axis); }
        public void LookAt(Vector3 p) { rotation = Quaternion.LookRotation(p - position); }
        public void LookAt(Transform t) { LookAt(t.position); }
    }
}

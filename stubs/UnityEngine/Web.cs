// Plain stand-in of the Unity engine: the engine is a host program and is not rebuilt; it renders nothing.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        public string url, error;
        public byte[] bytes = new byte[0];
        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null) { }
        public WWW(string url, byte[] post)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = post == null ? await http.GetAsync(url) : await http.PostAsync(url, new ByteArrayContent(post));
                    bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
            });
        }
        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Progress is only 0 or 1 here, unlike Unity, which reports partial download progress.
        /// </summary>
        public float progress { get { return isDone ? 1 : 0; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<string> parts = new List<string>();
        public void AddField(string k, string v) { parts.Add(Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(v)); }
        public void AddField(string k, int v) { AddField(k, v.ToString()); }
        public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", parts)); } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs stay in memory for this process and Save does nothing, unlike Unity, which stores
        /// them on disk.
        /// </summary>
        static readonly Dictionary<string, string> d = new Dictionary<string, string>();
        public static string GetString(string k, string def = "") { string v; return d.TryGetValue(k, out v) ? v : def; }
        public static void SetString(string k, string v) { d[k] = v; }
        public static int GetInt(string k, int def = 0) { int v; return int.TryParse(GetString(k, null), out v) ? v : def; }
        public static void SetInt(string k, int v) { d[k] = v.ToString(); }
        public static bool HasKey(string k) { return d.ContainsKey(k); }
        public static void Save() { }
    }

    public static class Resources
    {
        /// <summary>
        /// Always null here, unlike Unity, which loads assets from a Resources folder.
        /// </summary>
        public static Object Load(string path) { return null; }
        public static T Load<T>(string path) where T : Object { return null; }
    }
}
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public class UnityEvent
    {
        UnityAction a;
        public void AddListener(UnityAction l) { a += l; }
        public void RemoveListener(UnityAction l) { a -= l; }
        public void RemoveAllListeners() { a = null; }
        public void Invoke() { if (a != null) a(); }
    }
}

// Stand-in for the Unity engine's player loop, not the engine: it sends Awake, Start, Update and
// LateUpdate to the scripts, runs their coroutines, loads scenes through builders that the host
// registers, and downloads for WWW with a real HTTP GET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The live objects, in the order made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>What the host registers: the builder of each scene, by build index.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly List<MonoBehaviour> awaking = new List<MonoBehaviour>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int loading = -1;
        internal static int active;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double due;

        /// <summary>Holds the key down for the next frame.</summary>
        public static void Press(KeyCode key) => keys.Add(key);

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
        }

        public static void Frame()
        {
            List<MonoBehaviour> starting = new List<MonoBehaviour>();
            while (awaking.Count > 0)
            {
                MonoBehaviour[] woken = awaking.ToArray();
                awaking.Clear();
                foreach (MonoBehaviour b in woken)
                {
                    if (b.destroyed) continue;
                    Send(b, "Awake");
                    starting.Add(b);
                }
            }
            foreach (MonoBehaviour b in starting)
            {
                if (b.destroyed) continue;
                Send(b, "Start");
                b.started = true;
            }
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (coroutines.Contains(c) && c.ready()) c.Advance();
            }
            SendAll("LateUpdate");

            foreach (Object o in destroying.ToArray()) o.Kill();
            destroying.Clear();
            if (loading >= 0)
            {
                foreach (GameObject o in objects.ToArray())
                {
                    if (!o.kept) o.Kill();
                }
                active = loading;
                loading = -1;
                scenes[active]();
            }
            keys.Clear();
            Time.time += Time.deltaTime;
            if (Application.targetFrameRate > 0)
            {
                double now = clock.Elapsed.TotalSeconds;
                if (due > now) Thread.Sleep(TimeSpan.FromSeconds(due - now));
                due = Math.Max(due, now) + 1.0 / Application.targetFrameRate;
            }
        }

        static void SendAll(string message)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
                {
                    if (b.started && b.enabled && !b.destroyed) Send(b, message);
                }
            }
        }

        static void Send(MonoBehaviour b, string message) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Func<bool> ready;

        /// <summary>Runs to the next yield and sets what it waits for.</summary>
        internal void Advance()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            ready = routine.Current switch
            {
                WaitForSeconds w => () => Time.time >= w.until,
                WWW w => () => w.isDone,
                _ => () => true,
            };
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> download;

        public WWW(string url) => download = client.GetStringAsync(url);

        public bool isDone => download.IsCompleted;
        /// <summary>The body, or "" when the download failed.</summary>
        public string text => download.IsCompletedSuccessfully ? download.Result : "";
        /// <summary>Null on success, else why it failed.</summary>
        public string error => download.IsCompletedSuccessfully ? null : download.Exception?.InnerException?.Message;
    }
}

// Stand-in for the Unity engine (not Unity's code): the frame loop, time, coroutines, Invoke,
// and the loading of scenes that the host registers by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed frame time of the stand-in's frames.</summary>
        public const float frameTime = 1f / 30f;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }

        /// <summary>The host's call: runs that many seconds of frames (at least one).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            for (int i = 0; i < frames; i++) PlayerLoop.Frame();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal object m_Wait;
        internal float m_WaitStart;
        internal bool m_Done;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_Scene;
        internal int m_Frames;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    internal static class PlayerLoop
    {
        static readonly List<Coroutine> s_Routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
            s_Routines.Add(c);
            Step(c);
            return c;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            s_Invokes.Add((owner, method, Time.time + delay));
        }

        static bool Alive(MonoBehaviour owner) { return owner && owner.gameObject.activeInHierarchy; }

        static bool Ready(Coroutine c)
        {
            switch (c.m_Wait)
            {
                case WaitForSeconds w: return Time.time - c.m_WaitStart >= w.m_Seconds;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.m_Done;
                default: return true;
            }
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.m_Done = true; s_Routines.Remove(c); return; }
            c.m_Wait = c.m_Routine.Current;
            c.m_WaitStart = Time.time;
        }

        internal static void Frame()
        {
            Time.deltaTime = Time.frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>(Object.FindObjectsOfType<MonoBehaviour>()).FindAll(mb => mb.isLive);
            foreach (MonoBehaviour mb in scripts)
                if (mb.isLive && !mb.m_Started) { mb.m_Started = true; mb.Message("Start", null); }
            // Here FixedUpdate runs exactly once per frame, even while timeScale is 0. Unity runs
            // it on its own fixed time step, which may call it several times or not at all in a
            // frame, and not at all while time is stopped.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour mb in scripts) if (mb.isLive) mb.Message(message, null);

            foreach (var inv in s_Invokes.ToArray())
            {
                if (!Alive(inv.owner)) s_Invokes.Remove(inv);
                else if (Time.time >= inv.due) { s_Invokes.Remove(inv); inv.owner.Message(inv.method, null); }
            }
            foreach (Coroutine c in s_Routines.ToArray())
            {
                if (!Alive(c.m_Owner)) s_Routines.Remove(c);
                else if (!c.m_Done && Ready(c)) Step(c);
            }
            foreach (MonoBehaviour mb in scripts) if (mb.isLive) mb.Message("LateUpdate", null);

            foreach (AsyncOperation op in s_Loads.ToArray())
            {
                // Progress climbs to 0.9 over nine frames; the scene activates two frames later.
                op.progress = Math.Min(0.9f, ++op.m_Frames * 0.1f);
                if (op.m_Frames > 10) { op.progress = 1f; op.isDone = true; s_Loads.Remove(op); SceneManagement.SceneManager.LoadScene(op.m_Scene); }
            }
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Ends the run: every object, routine and load goes, and the clock starts again.</summary>
        internal static void Quit()
        {
            foreach (GameObject go in GameObject.s_All.ToArray()) if (go.transform.parent == null) go.DestroyTree();
            s_Routines.Clear();
            s_Invokes.Clear();
            s_Loads.Clear();
            Time.time = 0;
            Time.timeScale = 1f;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        static string s_Pending;
        static Scene s_Active;

        /// <summary>The host's call: the code that builds the scene of that name.</summary>
        public static void Register(string sceneName, Action build) { s_Builders[sceneName] = build; }

        public static Scene GetActiveScene() { return s_Active; }

        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { s_Pending = sceneName; }

        internal static void LoadPending()
        {
            if (s_Pending == null) return;
            string sceneName = s_Pending;
            s_Pending = null;
            if (!s_Builders.ContainsKey(sceneName)) { Debug.LogError("Scene '" + sceneName + "' is not registered"); return; }
            foreach (GameObject go in GameObject.s_All.ToArray())
                if (go.transform.parent == null && !go.m_DontDestroyOnLoad) go.DestroyTree();
            s_Active.name = sceneName;
            s_Builders[sceneName]();
        }

        internal static void Clear() { s_Pending = null; s_Active.name = null; }
    }
}

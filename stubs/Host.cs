// Not Unity API: the host driver that plays the engine's frame loop for the example and the tests.
// Awake runs when a behaviour is added; each frame starts the active behaviours not yet started, calls
// FixedUpdate, Update and LateUpdate on the active ones, then the due Invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<(float at, Action act)> invokes = new List<(float, Action)>();
        static readonly List<(float at, IEnumerator routine)> routines = new List<(float, IEnumerator)>();

        public static IReadOnlyList<GameObject> Objects => objects;

        // Empties the scene and resets time, for a new scene.
        public static void Clear()
        {
            objects.Clear(); behaviours.Clear(); started.Clear(); invokes.Clear(); routines.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            SceneManager.requested = null;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
        }

        // One frame with one touch in that phase, moved by that delta.
        public static void Touch(TouchPhase phase, float dx, float dy)
        {
            Input.touches = new[] { new Touch { phase = phase, deltaPosition = new Vector2(dx, dy) } };
            Frame();
        }

        public static void Frame()
        {
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            var now = behaviours.ToArray();
            var dueInvokes = invokes.FindAll(i => i.at <= Time.time);
            var dueRoutines = routines.FindAll(r => r.at <= Time.time);
            foreach (var b in now)
                if (b.isActiveAndEnabled && started.Add(b)) Send(b, "Start", null);
            foreach (var method in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (var b in now)
                    if (b.isActiveAndEnabled && started.Contains(b)) Send(b, method, null);
            foreach (var i in dueInvokes) { invokes.Remove(i); i.act(); }
            foreach (var r in dueRoutines) { routines.Remove(r); StartRoutine(r.routine); }
            Input.touches = new Touch[0];
        }

        internal static void Added(MonoBehaviour b)
        {
            behaviours.Add(b);
            Send(b, "Awake", null);
        }

        internal static void After(float seconds, Action act) => invokes.Add((Time.time + seconds, act));

        // Runs the routine to its next yield: null waits one frame, WaitForSeconds that much scaled time.
        internal static void StartRoutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
        }

        // Calls the named method (private too) if the target has it, the value converted to its parameter.
        internal static void Send(object target, string method, object value)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return;
            var ps = m.GetParameters();
            m.Invoke(target, ps.Length == 0 ? null : new[] { Convert.ChangeType(value, ps[0].ParameterType) });
        }
    }
}

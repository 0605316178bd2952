// Stand-in for the Unity engine: the life cycle (OnEnable, Start, coroutines, frames) and the host's two calls.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: Step runs one frame of the given length, Clear empties the
    /// world (every object, PlayerPrefs, the clock) before a scene is built.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, double due)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static double time;

        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            starting.Clear();
            PlayerPrefs.values.Clear();
            time = 0;
        }

        public static void Step(float seconds)
        {
            time += seconds;
            foreach (var script in starting.ToArray())
            {
                if (script.gameObject.activeInHierarchy && starting.Remove(script))
                {
                    Call(script, "Start");
                }
            }
            foreach (var o in objects)
            {
                foreach (var component in o.components)
                {
                    component.Tick(seconds);
                }
            }
            // A wait is due on the first frame at or after its time; the margin absorbs float steps.
            foreach (var c in coroutines.ToArray())
            {
                if (time >= c.due - 1e-4 && coroutines.Remove(c))
                {
                    Run(c.owner, c.body);
                }
            }
        }

        /// <summary>Runs a coroutine's body up to its next yield, and keeps it when it yielded.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                coroutines.Add((owner, body, time + (body.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        internal static void Enable(MonoBehaviour script)
        {
            Call(script, "OnEnable");
            if (!script.scheduled)
            {
                script.scheduled = true;
                starting.Add(script);
            }
        }

        internal static void Stop(GameObject o) => coroutines.RemoveAll(c => c.owner.gameObject == o);

        static void Call(MonoBehaviour script, string message) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

// A stand-in for the Unity engine: the frame loop (Engine.Step, the stand-in's own), coroutines,
// Invoke, Time, PlayerPrefs and Random. Only what the game, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call
        {
            public float Time;
            public MonoBehaviour Target;
            public string Method;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Call> invokes = new List<Call>();
        internal static int frame;

        /// <summary>
        /// One frame: advances the time, runs Start and Update on the active behaviours, resumes the
        /// coroutines that are due and runs the Invoke calls that are due.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;

            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }

            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame < frame && Time.time >= coroutine.resumeAt)
                {
                    coroutine.Resume();
                }
            }

            foreach (Call call in invokes.Where(c => c.Time <= Time.time).ToList())
            {
                invokes.Remove(call);
                call.Target.Send(call.Method);
            }
        }

        /// <summary>
        /// Empties the scene and sets the time back to 0, as between two tests.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        IEnumerator routine;
        internal int frame;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Runs to the next yield: null waits for the next frame, WaitForSeconds until its time is over.
        /// </summary>
        internal void Resume()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            frame = Engine.frame;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Keeps ints by key in memory, for as long as the process runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// From min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}

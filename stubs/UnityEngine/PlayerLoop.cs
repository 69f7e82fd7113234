// Stands in for the Unity engine: the frame loop, time, touches, and the small static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host runs the game one frame at a time through RunFrame.
    public static class PlayerLoop
    {
        internal class Routine
        {
            public IEnumerator body;
            public float until;
            public int frame;
        }

        internal class Invocation
        {
            public string method;
            public float next, rate;
        }

        const float FixedStep = 0.02f;
        internal static readonly List<Object> destroyed = new List<Object>();
        static float fixedTime;

        public static void RunFrame(float seconds)
        {
            SceneManager.LoadPending();
            Time.frameCount++;
            Input.touches = Input.nextTouches;
            Input.nextTouches = new List<Touch>();
            float scaled = seconds * Time.timeScale;
            Time.time += scaled;

            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            for (fixedTime += scaled; fixedTime >= FixedStep; fixedTime -= FixedStep)
            {
                Time.deltaTime = FixedStep * Time.timeScale;
                Each("FixedUpdate");
            }
            Time.deltaTime = scaled;
            Each("Update");

            foreach (var behaviour in Behaviours())
            {
                foreach (var invocation in behaviour.invocations.ToList())
                {
                    if (behaviour.invocations.Contains(invocation) && invocation.next <= Time.time)
                    {
                        invocation.next += invocation.rate;
                        Send(behaviour, invocation.method);
                    }
                }
                foreach (var routine in behaviour.routines.ToList())
                {
                    if (behaviour.routines.Contains(routine) && routine.frame < Time.frameCount
                        && routine.until <= Time.time && !Step(routine))
                    {
                        behaviour.routines.Remove(routine);
                    }
                }
            }

            foreach (var obj in destroyed)
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.Remove();
                }
                else
                {
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                }
            }
            destroyed.Clear();
        }

        // The behaviours of this moment, each checked again when its turn comes.
        static IEnumerable<Behaviour> Behaviours()
        {
            return GameObject.scene.SelectMany(go => go.components).OfType<Behaviour>().ToList()
                .Where(b => b.enabled && b.gameObject.activeInHierarchy);
        }

        static void Each(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started))
            {
                Send(behaviour, message);
            }
        }

        // Runs a coroutine to its next yield; false once it has ended.
        internal static bool Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.frame = Time.frameCount;
            // Only WaitForSeconds delays a coroutine; any other yielded value resumes it on a
            // later frame, where Unity also honours its other yield instructions, such as
            // WaitForFixedUpdate or a yielded coroutine.
            routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }

        internal static void Send(Behaviour behaviour, string message)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // The exception leaves RunFrame and the rest of the frame is skipped, whereas
                // Unity logs an exception from a message and goes on with the other behaviours.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        internal static int frameCount;
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        // For the host: a touch that begins at this screen point in the next frame.
        public static void AddTouch(Vector2 position)
        {
            nextTouches.Add(new Touch { phase = TouchPhase.Began, position = position });
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            // Only sets the flag the host loop reads; Unity's Quit shuts the player down.
            quitRequested = true;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // The upper bound is excluded.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        // Both bounds are included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * generator.Next((1 << 24) + 1) / (1 << 24);
        }
    }

    public static class Mathf
    {
        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }
    }
}

// Stands in for the Unity engine's player loop: Time, Input, KeyCode and WaitForSeconds, and Engine, the
// stand-in's own fixed-step frame loop (not a Unity API) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// 1/64 s is exact in binary, so whole seconds are whole frames.
        /// </summary>
        public const float Step = 1f / 64;

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static double time;
        private static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        private static KeyCode? pressed;

        internal class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public IEnumerator routine;
            public string method;
        }

        /// <summary>
        /// Unloads the scene: every object is deactivated and forgotten, and time starts again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in gameObjects.ToArray())
            {
                gameObject.SetActive(false);
            }
            gameObjects.Clear();
            timers.Clear();
            touching.Clear();
            time = 0;
            Application.isPlaying = true;
        }

        /// <summary>
        /// The key is down in the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed = key;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; --i)
            {
                Frame();
            }
        }

        private static void Frame()
        {
            time += Step;
            Input.down = pressed;
            pressed = null;
            MonoBehaviour[] behaviours = gameObjects.Where(g => g.activeSelf).SelectMany(g => g.behaviours).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeSelf))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf))
            {
                behaviour.Send("Update");
            }
            Trigger();
            foreach (Timer timer in timers.OrderBy(t => t.due).ToArray())
            {
                if (timer.due > time + 1e-9 || !timers.Contains(timer))
                {
                    continue;
                }
                if (timer.routine == null)
                {
                    timers.Remove(timer);
                    timer.owner.Send(timer.method);
                }
                else
                {
                    Resume(timer);
                }
            }
            Input.down = null;
        }

        /// <summary>
        /// Runs a coroutine to its next yield: WaitForSeconds resumes it that much later, anything else next frame.
        /// </summary>
        internal static void Resume(Timer timer)
        {
            if (!timer.routine.MoveNext())
            {
                timers.Remove(timer);
                return;
            }
            WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
            timer.due = time + (wait != null ? wait.seconds : Step / 2);
        }

        /// <summary>
        /// Two active colliders touch while their centres are closer than the sum of their radii; each new
        /// touch sends OnTriggerEnter(other) to the behaviours of both objects.
        /// </summary>
        private static void Trigger()
        {
            SphereCollider[] colliders = gameObjects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<SphereCollider>()).ToArray();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Length; ++i)
            {
                for (int j = i + 1; j < colliders.Length; ++j)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            (SphereCollider, SphereCollider)[] entered = now.Where(p => !touching.Contains(p)).ToArray();
            touching = now;
            foreach ((SphereCollider a, SphereCollider b) in entered)
            {
                foreach (MonoBehaviour behaviour in a.gameObject.behaviours)
                {
                    behaviour.Send("OnTriggerEnter", b);
                }
                foreach (MonoBehaviour behaviour in b.gameObject.behaviours)
                {
                    behaviour.Send("OnTriggerEnter", a);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.Step; }
        }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        internal static KeyCode? down;

        public static bool GetKeyDown(KeyCode key)
        {
            return down == key;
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
}

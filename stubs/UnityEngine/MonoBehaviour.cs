// Stand-in for the Unity engine: behaviours, Invoke, coroutines and the frame loop that the host runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        // A method to Invoke, or a coroutine to resume, once game time reaches "at" on a later frame.
        class Pending
        {
            public string method;
            public IEnumerator routine;
            public float at;
            public int frame;
        }

        readonly List<Pending> pending = new List<Pending>();
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            pending.Add(new Pending { method = methodName, at = Time.time + time, frame = Host.frame });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Resume(new Pending { routine = routine });
        }

        public void StopAllCoroutines()
        {
            pending.RemoveAll(p => p.routine != null);
        }

        void Resume(Pending p)
        {
            if (p.routine.MoveNext())
            {
                WaitForSeconds wait = p.routine.Current as WaitForSeconds;
                p.at = Time.time + (wait == null ? 0 : wait.seconds);
                p.frame = Host.frame;
                pending.Add(p);
            }
        }

        internal void Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }

        internal void RunDue()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (p.frame < Host.frame && p.at <= Time.time && pending.Remove(p))
                {
                    if (p.routine == null)
                    {
                        Call(p.method);
                    }
                    else
                    {
                        Resume(p);
                    }
                }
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
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    // What Unity's player does around the scripts: one call a frame, keys, prefabs, and the end of the scene.
    public static class Host
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        internal static int frame { get; private set; }
        public static bool running { get; internal set; }

        // Forgets the scene and the time, as a new start of the game does.
        public static void Reset()
        {
            GameObject.live.Clear();
            pressed.Clear();
            frame = 0;
            Time.time = 0;
            Application.targetFrameRate = -1;
            running = true;
        }

        // A game object that the scene refers to but does not place, such as a prefab.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        // A key held down for the next frame.
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Frame()
        {
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.time += Time.deltaTime;
            frame++;
            Input.down = pressed;
            pressed = new HashSet<KeyCode>();
            List<MonoBehaviour> behaviours = GameObject.live.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            behaviours.ForEach(b => b.Call("Update"));
            behaviours.ForEach(b => b.RunDue());
        }
    }
}

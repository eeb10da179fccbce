// A plain stand-in for the Unity engine, not the engine: the frame loop, with simple motion and
// overlap collisions and no renderer, and the time, input and log that the game's scripts read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Loop
    {
        internal static Dictionary<GameObject, float> dying = new Dictionary<GameObject, float>();
        private static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        // Empties the scene and the clock, as loading a new scene would.
        public static void Clear()
        {
            GameObject.roots.Clear();
            dying.Clear();
            touching.Clear();
            Time.frameCount = 0;
            Input.Clear();
        }

        internal static void Enable(GameObject gameObject)
        {
            if (gameObject.activeSelf)
            {
                foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().ToList())
                {
                    behaviour.Wake();
                }
                foreach (Transform child in gameObject.transform)
                {
                    Enable(child.gameObject);
                }
            }
        }

        // Runs one frame: Start, Update, motion, collisions, then the destructions that are due.
        public static void Frame()
        {
            Time.frameCount++;
            Input.NextFrame();
            Behaviour[] live = Object.FindObjectsOfType<Behaviour>();
            foreach (Behaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (Behaviour behaviour in live.Where(b => b.gameObject.activeInHierarchy))
            {
                behaviour.Send("Update");
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>())
            {
                agent.Walk();
            }
            Touch();
            foreach (GameObject gameObject in dying.Keys.Where(o => dying[o] < Time.time + Time.deltaTime / 2).ToList())
            {
                dying.Remove(gameObject);
                gameObject.transform.SetParent(null);
                GameObject.roots.Remove(gameObject.transform);
            }
        }

        // Two spheres touch when their centres are closer than the sum of their radii.
        private static void Touch()
        {
            SphereCollider[] colliders = Object.FindObjectsOfType<SphereCollider>();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i];
                    SphereCollider b = colliders[j];
                    if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                        {
                            Hit(a.gameObject, b.gameObject);
                            Hit(b.gameObject, a.gameObject);
                        }
                    }
                }
            }
            touching = now;
        }

        private static void Hit(GameObject gameObject, GameObject other)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send("OnCollisionEnter", new Collision(other));
            }
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }

        public static float deltaTime => 1f / 60;

        public static float time => frameCount * deltaTime;
    }

    public static class Input
    {
        private static Dictionary<string, float> axes = new Dictionary<string, float>();
        private static HashSet<int> clicked = new HashSet<int>();
        private static HashSet<int> down = new HashSet<int>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetMouseButtonDown(int button) => down.Contains(button);

        // The driver's side: holds an axis at a value, as a held key would.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        // The driver's side: a click that GetMouseButtonDown sees during the next frame only.
        public static void Click(int button)
        {
            clicked.Add(button);
        }

        internal static void NextFrame()
        {
            down = clicked;
            clicked = new HashSet<int>();
        }

        internal static void Clear()
        {
            axes.Clear();
            clicked.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}

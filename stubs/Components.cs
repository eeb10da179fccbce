// A plain stand-in for the Unity engine, not the engine: the components that the game's scripts
// and its scene use. Materials and textures are blank placeholders with a name.
using System.Collections.Generic;

namespace UnityEngine
{
    // Each frame its object moves by velocity; no gravity.
    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // One physics step (0.02 s) of the force on a mass of 1.
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            flags[name] = value;
        }

        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        private Material shared;
        private bool own;

        // The first read after an assignment gives this renderer its own copy of the material.
        public Material material
        {
            get
            {
                if (!own)
                {
                    shared = new Material { name = shared.name, mainTexture = shared.mainTexture };
                    own = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                own = false;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight toward destination at speed, and stops on it.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3? target;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { target = value; }
        }

        internal void Walk()
        {
            if (target != null)
            {
                Vector3 way = target.Value - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = way.magnitude <= step ? target.Value : transform.position + way.normalized * step;
            }
        }
    }
}

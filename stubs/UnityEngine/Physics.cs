// Stand-in for Unity's engine (not Unity itself): plain 2D physics. Bodies move by their velocity,
// circles that overlap touch; nothing bounces or pushes. Messages go to both sides, as in Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        public void AddForce(Vector2 force) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual float WorldRadius => 0f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        /// <summary>The layer collision matrix of the project's settings.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && ((Vector2)c.transform.position - point).magnitude <= radius + c.WorldRadius).ToArray();

        static Collider2D[] Colliders() =>
            Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();

        internal static void Step(float deltaTime)
        {
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (body && body.simulated)
                {
                    o.transform.position += (Vector3)(body.velocity * deltaTime);
                }
            }
            Collider2D[] all = Colliders();
            var touching = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    bool moving = (ra && ra.simulated) || (rb && rb.simulated);
                    Vector2 offset = (Vector2)a.transform.position - (Vector2)b.transform.position;
                    if (moving && (!ra || ra != rb) && !ignored[a.gameObject.layer, b.gameObject.layer]
                        && offset.magnitude <= a.WorldRadius + b.WorldRadius)
                    {
                        touching[(a, b)] = a.isTrigger || b.isTrigger;
                    }
                }
            }
            foreach (var pair in touching)
            {
                Send(pair.Key, pair.Value, contacts.ContainsKey(pair.Key) ? "Stay2D" : "Enter2D");
            }
            foreach (var pair in contacts.Where(p => !touching.ContainsKey(p.Key)).ToArray())
            {
                Send(pair.Key, pair.Value, "Exit2D");
            }
            contacts.Clear();
            foreach (var pair in touching)
            {
                contacts[pair.Key] = pair.Value;
            }
        }

        static void Send((Collider2D a, Collider2D b) pair, bool trigger, string phase)
        {
            Deliver(pair.a, pair.b, trigger, phase);
            Deliver(pair.b, pair.a, trigger, phase);
        }

        static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (self && self.gameObject.activeInHierarchy && other)
            {
                self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision2D { collider = other });
            }
        }
    }
}

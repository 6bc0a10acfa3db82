// Stand-in for the Unity engine: plain 2D physics of axis-aligned boxes, one gravity, no rotation.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1f;

        public Vector2 position => transform.position;

        /// <summary>
        /// The stub has no mass, so both modes act as on a body of mass 1, unlike Unity, which
        /// divides by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Center => transform.position;

        internal virtual Vector2 Extents => Vector2.zero;

        internal Rigidbody2D Body => GetComponent<Rigidbody2D>();

        internal Vector2 Overlap(Vector2 center, Vector2 extents)
        {
            Vector2 distance = Center - center;
            return new Vector2(Extents.x + extents.x - Math.Abs(distance.x), Extents.y + extents.y - Math.Abs(distance.y));
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 overlap = Overlap(other.Center, other.Extents);
            return overlap.x > 0f && overlap.y > 0f;
        }

        internal Vector2 NormalFrom(Collider2D other)
        {
            Vector2 overlap = Overlap(other.Center, other.Extents);
            Vector2 distance = Center - other.Center;
            return overlap.x < overlap.y ? new Vector2(distance.x < 0f ? -1f : 1f, 0f) : new Vector2(0f, distance.y < 0f ? -1f : 1f);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        internal override Vector2 Center => (Vector2)transform.position + offset;

        internal override Vector2 Extents => size * 0.5f;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        private readonly Vector2 normal;

        internal Collision2D(GameObject other, Vector2 normal)
        {
            gameObject = other;
            this.normal = normal;
        }

        public GameObject gameObject { get; }

        public ContactPoint2D GetContact(int index) => new ContactPoint2D { normal = normal };
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>
        /// The angle is ignored here, unlike Unity, which rotates the box by it.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) => Find(point, size * 0.5f, 0f, layerMask);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Find(point, Vector2.zero, radius, layerMask);

        private static Collider2D Find(Vector2 center, Vector2 extents, float radius, int layerMask)
        {
            foreach (GameObject go in Engine.objects.Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0).ToArray())
            {
                foreach (Collider2D collider in go.components.OfType<Collider2D>())
                {
                    Vector2 overlap = collider.Overlap(center, extents);
                    bool hit = radius > 0f
                        ? Math.Pow(Math.Max(0f, -overlap.x), 2) + Math.Pow(Math.Max(0f, -overlap.y), 2) < radius * radius
                        : overlap.x > 0f && overlap.y > 0f;
                    if (collider.enabled && hit)
                    {
                        return collider;
                    }
                }
            }
            return null;
        }

        internal static void Simulate()
        {
            float dt = Time.fixedDeltaTime;
            // Only colliders on objects without a Rigidbody2D block bodies, so two bodies pass
            // through each other in this stub, unlike Unity, where dynamic bodies collide.
            Collider2D[] solids = Engine.objects.Where(go => go.activeInHierarchy && go.GetComponent<Rigidbody2D>() == null)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled && !c.isTrigger).ToArray();
            foreach (GameObject go in Engine.objects.Where(go => go.activeInHierarchy).ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null)
                {
                    continue;
                }
                body.velocity += gravity * body.gravityScale * dt;
                body.velocity *= 1f / (1f + body.drag * dt);
                go.transform.position += (Vector3)(body.velocity * dt);
                foreach (Collider2D own in go.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                {
                    foreach (Collider2D solid in solids)
                    {
                        if (!own.Overlaps(solid))
                        {
                            continue;
                        }
                        Vector2 overlap = own.Overlap(solid.Center, solid.Extents);
                        Vector2 normal = own.NormalFrom(solid);
                        if (normal.x != 0f)
                        {
                            go.transform.position += new Vector3(normal.x * overlap.x, 0f, 0f);
                            body.velocity.x = 0f;
                        }
                        else
                        {
                            go.transform.position += new Vector3(0f, normal.y * overlap.y, 0f);
                            body.velocity.y = 0f;
                        }
                    }
                }
            }
        }
    }
}

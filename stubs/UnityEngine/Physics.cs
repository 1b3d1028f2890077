// A plain stand-in for the Unity engine: 2D bodies, colliders and the ray test, with no physics solver.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector2 velocity;

        public void AddForce(Vector2 force) => velocity += force * (Time.deltaTime / mass);
    }

    /// <summary>Its box is the object's position give or take half its scale.</summary>
    public class Collider2D : Component { }

    /// <summary>Collisions are said by the host, not computed: this carries the other object.</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>The nearest active collider whose box the ray meets within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            direction = direction * (1 / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y));
            RaycastHit2D hit = default;
            foreach (GameObject o in Host.objects)
            {
                Collider2D collider = o.GetComponent<Collider2D>();
                Vector3 center = o.transform.position, size = o.transform.localScale;
                float near = 0, far = distance;
                if (collider != null && o.activeSelf
                    && Slab(origin.x, direction.x, center.x, Math.Abs(size.x) / 2, ref near, ref far)
                    && Slab(origin.y, direction.y, center.y, Math.Abs(size.y) / 2, ref near, ref far))
                {
                    hit.collider = collider;
                    // Later boxes must be met nearer than this one.
                    distance = near;
                }
            }
            return hit;
        }

        // Narrows [near, far], the stretch of the ray inside the box, along one axis.
        static bool Slab(float origin, float direction, float center, float half, ref float near, ref float far)
        {
            if (direction == 0)
                return Math.Abs(origin - center) <= half;
            float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}

// Stand-in for Unity's 2D physics queries. No body is simulated: colliders are world shapes
// (axis-aligned boxes and circles) that the queries test for overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual Vector2 halfExtents
        {
            get { return Vector2.zero; }
        }

        internal virtual float roundness
        {
            get { return 0f; }
        }

        internal bool isLive
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        Vector2 center
        {
            get { return transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, offset); }
        }

        internal bool Overlaps(Vector2 point, Vector2 extents, float radius)
        {
            Vector2 c = center;
            Vector2 e = halfExtents;
            float dx = Math.Max(0f, Math.Abs(c.x - point.x) - e.x - extents.x);
            float dy = Math.Max(0f, Math.Abs(c.y - point.y) - e.y - extents.y);
            float reach = roundness + radius;
            return dx * dx + dy * dy <= reach * reach;
        }

        public bool IsTouching(Collider2D other)
        {
            // Tests the shapes as they stand now, unlike Unity, which answers from contacts found
            // in the last physics step.
            return isLive && other.isLive && Overlaps(other.center, other.halfExtents, other.roundness);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        /// <summary>
        /// Boxes stay axis-aligned whatever the rotation, unlike Unity, where a box collider turns
        /// with its object.
        /// </summary>
        internal override Vector2 halfExtents
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(size.x * Math.Abs(scale.x) * 0.5f, size.y * Math.Abs(scale.y) * 0.5f);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float roundness
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            // The direction is ignored and only the origin point is tested, unlike Unity, which
            // casts a ray along it.
            foreach (Collider2D collider in Engine.colliders)
            {
                if (collider.isLive && collider.Overlaps(origin, Vector2.zero, 0f))
                {
                    hit.collider = collider;
                    break;
                }
            }
            return hit;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D collider in Engine.colliders)
            {
                if (collider.isLive && (layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Overlaps(point, Vector2.zero, radius))
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };
            return layerName.Length == 0 ? -1 : Array.IndexOf(layers, layerName);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }
}

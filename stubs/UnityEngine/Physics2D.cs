// A stand-in for Unity's 2D physics, not Unity: axis-aligned boxes and the queries the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // A box of that size centred on the object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;

        // Boxes that only touch do not overlap.
        internal bool Overlaps(Vector2 point, Vector2 area)
        {
            Vector2 centre = transform.position;
            return MathF.Abs(centre.x - point.x) * 2 < size.x + area.x && MathF.Abs(centre.y - point.y) * 2 < size.y + area.y;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        internal float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        // The layers' names, the host's to set; layer 0 is "Default".
        public static readonly string[] layerNames = new string[32];

        static LayerMask()
        {
            layerNames[0] = "Default";
        }

        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string name in names)
            {
                // An unknown name gives index -1, which sets bit 31 here. Unity skips a name it
                // does not know.
                mask |= 1 << Array.IndexOf(layerNames, name);
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();

        // The hits along the ray, nearest first; a box that holds the origin is hit at distance 0.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            // Trigger colliders are never hit here. Unity's queries hit triggers by default.
            foreach (BoxCollider2D box in Solid(layerMask))
            {
                Vector2 centre = box.transform.position;
                float near = 0;
                float far = distance;
                if (Clip(origin.x, direction.x, centre.x - box.size.x / 2, centre.x + box.size.x / 2, ref near, ref far)
                    && Clip(origin.y, direction.y, centre.y - box.size.y / 2, centre.y + box.size.y / 2, ref near, ref far)
                    && near <= far)
                {
                    hits.Add(new RaycastHit2D { collider = box, point = origin + direction * near, distance = near });
                }
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        // Every non-trigger collider on any layer that overlaps the box; the angle is always 0 here.
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Solid(~0).Where(box => box.Overlaps(point, size)).ToArray<Collider2D>();

        // The active, non-trigger colliders on the mask's layers.
        private static IEnumerable<BoxCollider2D> Solid(int layerMask) =>
            GameObject.FindObjectsOfType<BoxCollider2D>().Where(box => !box.isTrigger && (layerMask & 1 << box.gameObject.layer) != 0);

        // Narrows [near, far] to where the ray is between min and max on one axis.
        private static bool Clip(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction;
            float t2 = (max - origin) / direction;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
            return true;
        }
    }
}

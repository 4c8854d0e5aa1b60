// Stand-in for the Unity engine: a plain 2D physics of boxes, with gravity, landing on solids, triggers and line casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + (mode == ForceMode2D.Impulse ? force : force * Time.deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        internal static readonly List<string> names = new List<string> { "Default" };
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>
        /// An unknown name is added as a new layer here, unlike Unity, which returns -1 for a layer
        /// that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
            {
                names.Add(layerName);
            }
            return names.IndexOf(layerName);
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Linecast(origin, origin + direction.normalized * distance, layerMask);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var box in Colliders().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                float t = Enter(box, start, end - start);
                if (t < nearest)
                {
                    nearest = t;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // Where the segment start + t * d, t in [0, 1], enters the box; MaxValue where it misses.
        static float Enter(BoxCollider2D box, Vector2 start, Vector2 d)
        {
            float enter = 0, leave = 1;
            float[] s = { start.x, start.y }, v = { d.x, d.y }, lo = { box.min.x, box.min.y }, hi = { box.max.x, box.max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(v[i]) < 1e-6f)
                {
                    if (s[i] < lo[i] || s[i] > hi[i])
                    {
                        return float.MaxValue;
                    }
                    continue;
                }
                float t1 = (lo[i] - s[i]) / v[i], t2 = (hi[i] - s[i]) / v[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave ? enter : float.MaxValue;
        }

        static List<BoxCollider2D> Colliders()
        {
            return Engine.Components().OfType<BoxCollider2D>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            return a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
        }

        // One physics step: gravity, moving, landing on solids, then OnTriggerEnter2D for each new overlap with a trigger.
        internal static void Step(float dt)
        {
            var boxes = Colliders();
            foreach (var body in Engine.Components().OfType<Rigidbody2D>().Where(r => r.gameObject.activeInHierarchy).ToList())
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                var own = boxes.FirstOrDefault(b => b.gameObject == body.gameObject && !b.isTrigger);
                float bottom = own == null ? 0 : own.min.y;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                if (own == null || body.velocity.y >= 0)
                {
                    continue;
                }
                foreach (var solid in boxes.Where(b => b.gameObject != body.gameObject && !b.isTrigger))
                {
                    float top = solid.max.y;
                    // Bodies only land on the tops of solid boxes; sides and ceilings never stop
                    // them, unlike Unity's full collision response.
                    if (bottom >= top - 0.01f && own.min.y < top && own.min.x < solid.max.x && own.max.x > solid.min.x)
                    {
                        body.transform.position = body.transform.position + new Vector3(0, top - own.min.y);
                        body.velocity.y = 0;
                    }
                }
            }
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    // Any overlapping pair with a trigger fires, even with no Rigidbody2D on
                    // either object, and only Enter is sent. Unity needs a Rigidbody2D on one side
                    // and also sends Stay and Exit.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b))
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    if (!Engine.touching.Contains((a, b)))
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
            Engine.touching = touching;
        }
    }
}

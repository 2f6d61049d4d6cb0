// Stand-in for the Unity engine: plain 2D physics with boxes, gravity, landing on solids, and
// trigger and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        private RigidbodyConstraints2D frozen;

        public RigidbodyConstraints2D constraints
        {
            get => frozen;
            set
            {
                if (value != frozen)
                {
                    frozen = value;
                    // Each real change prints a line, which Unity does not do.
                    Engine.Print($"{gameObject.name} constraints {value}");
                }
            }
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// An axis-aligned box of this size around the object's position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal Vector2 min => (Vector2)transform.position - size / 2;
        internal Vector2 max => (Vector2)transform.position + size / 2;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            // Only box colliders are tested here, measured from the box's nearest point; Unity's
            // OverlapCircle checks every 2D collider shape.
            return Engine.Active<BoxCollider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
                && Vector2.Distance(point, new Vector2(Math.Clamp(point.x, c.min.x, c.max.x), Math.Clamp(point.y, c.min.y, c.max.y))) <= radius);
        }

        /// <summary>
        /// Moves every body by gravity and its velocity, lands it on top of a solid collider that has
        /// no body, then sends enter and exit messages for pairs that start or stop touching.
        /// </summary>
        internal static void Step()
        {
            List<BoxCollider2D> colliders = Engine.Active<BoxCollider2D>();
            List<Rigidbody2D> bodies = colliders.Select(c => c.GetComponentInParent<Rigidbody2D>()).ToList();
            foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>().Where(b => b.constraints != RigidbodyConstraints2D.FreezeAll))
            {
                body.velocity += gravity * Time.deltaTime;
                Vector2 move = body.velocity * Time.deltaTime;
                BoxCollider2D own = body.gameObject.components.OfType<BoxCollider2D>().FirstOrDefault(c => !c.isTrigger);
                // Bodies are stopped only when moving down onto a bodyless solid below them; Unity
                // also blocks sideways and upward moves and contacts between bodies.
                if (own != null && move.y <= 0)
                {
                    float bottom = own.min.y;
                    BoxCollider2D floor = colliders.Where((c, i) => bodies[i] == null && !c.isTrigger
                        && c.min.x < own.max.x + move.x && c.max.x > own.min.x + move.x
                        && c.max.y <= bottom + 1e-4f && c.max.y > bottom + move.y).OrderBy(c => -c.max.y).FirstOrDefault();
                    if (floor != null)
                    {
                        move.y = floor.max.y - bottom;
                        body.velocity.y = 0;
                    }
                }
                body.transform.position = (Vector2)body.transform.position + move;
            }

            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i];
                    BoxCollider2D b = colliders[j];
                    if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j]
                        && a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Touch(a, b, "Enter");
            }
            foreach (var (a, b) in touching.Except(now))
            {
                Touch(a, b, "Exit");
            }
            touching = now;
        }

        private static void Touch(BoxCollider2D a, BoxCollider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else if (phase == "Enter")
            {
                // Solid contacts send only OnCollisionEnter2D here; Unity also sends
                // OnCollisionStay2D and OnCollisionExit2D.
                Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}

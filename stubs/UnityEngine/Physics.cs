// Stand-in for the Unity engine (not Unity itself): box colliders, bodies that fall and stop on solid
// colliders, overlap queries and trigger messages, kept plain.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
    }

    /// <summary>The stand-in's box shared by Collider2D and Collider: size centred on its object.</summary>
    public abstract class BoxShape : Behaviour
    {
        /// <summary>
        /// The box ignores the object's scale and rotation. In Unity, a box collider's size is
        /// scaled by its transform.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Touches(Vector2 min, Vector2 max)
        {
            Vector2 centre = transform.position, half = size * 0.5f;
            return centre.x - half.x < max.x && min.x < centre.x + half.x && centre.y - half.y < max.y && min.y < centre.y + half.y;
        }

        internal bool Touches(BoxShape other) => Touches((Vector2)other.transform.position + other.size * -0.5f, (Vector2)other.transform.position + other.size * 0.5f);
    }

    public class Collider2D : BoxShape { }
    public class Collider : BoxShape { }

    public class Collision
    {
        public Collider collider;
    }

    public class Rigidbody : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        /// <summary>
        /// Adds force times deltaTime and takes no mass into account. In Unity, the default force
        /// mode divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public static class Physics
    {
        /// <summary>
        /// Fixed and read-only in this stub, while Unity's Physics.gravity can also be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);
        internal static readonly Dictionary<(GameObject, GameObject), BoxShape> contacts = new Dictionary<(GameObject, GameObject), BoxShape>();
    }

    public static class Physics2D
    {
        public static Vector2 gravity => new Vector2(0, -9.81f);
        internal static readonly Dictionary<(GameObject, GameObject), BoxShape> contacts = new Dictionary<(GameObject, GameObject), BoxShape>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Query(layerMask, c =>
        {
            Vector2 centre = c.transform.position, half = c.size * 0.5f;
            float dx = Math.Max(Math.Abs(point.x - centre.x) - half.x, 0), dy = Math.Max(Math.Abs(point.y - centre.y) - half.y, 0);
            return dx * dx + dy * dy < radius * radius;
        });

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask) => Query(layerMask, c =>
            c.Touches(new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y)), new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y))));

        static Collider2D Query(int layerMask, Func<Collider2D, bool> touches) =>
            Engine.Live<Collider2D>().FirstOrDefault(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && touches(c));

        internal static void Step()
        {
            foreach (var body in Engine.Live<Rigidbody2D>().ToList())
            {
                body.velocity += gravity * body.gravityScale * Time.deltaTime;
                var own = Solid(body.gameObject.Tree().SelectMany(g => g.GetComponents<Collider2D>())).ToList();
                var others = Solid(Engine.Live<Collider2D>()).Except(own).ToList();
                for (var axis = 0; axis < 2; axis++)
                {
                    var before = body.transform.position;
                    body.transform.position = before + (axis == 0 ? new Vector3(body.velocity.x, 0) : new Vector3(0, body.velocity.y)) * Time.deltaTime;
                    if (!own.Any(a => others.Any(a.Touches))) continue;
                    body.transform.position = before;
                    body.velocity = axis == 0 ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
                }
            }
            Contacts<Collider2D>(contacts, "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D");
            Contacts<Collider>(Physics.contacts, "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit");
        }

        static IEnumerable<Collider2D> Solid(IEnumerable<Collider2D> colliders) =>
            colliders.Where(c => !c.isTrigger && c.enabled && c.gameObject.InPlay);

        /// <summary>Sends trigger messages per pair of objects: enter on the first touch, stay after, exit when none is left.</summary>
        static void Contacts<T>(Dictionary<(GameObject, GameObject), BoxShape> known, string enter, string stay, string exit) where T : BoxShape
        {
            var colliders = Engine.Live<T>().Where(c => c.enabled).ToList();
            var now = new Dictionary<(GameObject, GameObject), BoxShape>();
            foreach (var a in colliders)
                foreach (var b in colliders)
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Touches(b))
                        now.TryAdd((a.gameObject, b.gameObject), b);
            foreach (var pair in known.Keys.Except(now.Keys).ToList())
            {
                if (pair.Item1.InPlay) pair.Item1.SendMessage(exit, known[pair]);
                known.Remove(pair);
            }
            foreach (var (pair, other) in now)
            {
                pair.Item1.SendMessage(known.ContainsKey(pair) ? stay : enter, other);
                known[pair] = other;
            }
        }
    }
}

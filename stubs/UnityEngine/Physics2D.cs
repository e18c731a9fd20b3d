// Stand-in for the engine's 2D physics (UnityEngine): bodies, circle, box, edge and polygon colliders, triggers and collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        private const float SLEEP_SPEED = 0.05f;
        private const float SLEEP_TIME = 0.5f;

        private Vector2 velocityValue;
        private Vector2 force;
        private Vector2? targetPosition;
        private float restingTime;

        [field: SerializeField] public RigidbodyType2D bodyType { get; set; }
        [field: SerializeField] public float mass { get; set; } = 1;
        [field: SerializeField] public bool simulated { get; set; } = true;
        [field: SerializeField] public float gravityScale { get; set; } = 1;

        public Vector2 velocity
        {
            get => velocityValue;
            set
            {
                velocityValue = value;
                restingTime = 0;
            }
        }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public float rotation
        {
            get => transform.rotation.eulerAngles.z;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        public void AddForce(Vector2 value, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += value / mass;
            else force += value;
            restingTime = 0;
        }

        /// <summary>
        /// The body moves there at the next physics step.
        /// </summary>
        public void MovePosition(Vector2 value) => targetPosition = value;

        /// <summary>
        /// True once the body has rested below a small speed for half a second.
        /// </summary>
        public bool IsSleeping() => restingTime >= SLEEP_TIME;

        internal void Integrate(float deltaTime)
        {
            if (targetPosition.HasValue)
            {
                position = targetPosition.Value;
                targetPosition = null;
            }

            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocityValue += (Physics2D.gravity * gravityScale + force / mass) * deltaTime;
            }

            force = Vector2.zero;
        }

        internal void UpdateRest(float deltaTime) => restingTime = velocity.magnitude < SLEEP_SPEED ? restingTime + deltaTime : 0;
    }

    public abstract class Collider2D : Behaviour
    {
        [field: SerializeField] public bool isTrigger { get; set; }
        [field: SerializeField] public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public Bounds bounds
        {
            get
            {
                var points = WorldPoints();
                var min = new Vector2(points.Min(p => p.x), points.Min(p => p.y));
                var max = new Vector2(points.Max(p => p.x), points.Max(p => p.y));
                return new Bounds((min + max) / 2, max - min);
            }
        }

        protected Vector2 World(Vector2 point) => transform.TransformPoint(point + offset);

        /// <summary>
        /// The outline in world space: the corners of a closed shape, or the points of an edge.
        /// </summary>
        internal abstract Vector2[] WorldPoints();

        internal virtual bool Closed => true;

        /// <summary>
        /// The push that takes a circle out of this collider, or null when they do not touch.
        /// </summary>
        internal virtual (Vector2 normal, float depth)? Penetration(Vector2 centre, float radius)
        {
            var points = WorldPoints();
            var closest = points[0];
            var best = float.MaxValue;
            var segments = Closed ? points.Length : points.Length - 1;
            for (var i = 0; i < segments; i++)
            {
                var candidate = ClosestOnSegment(points[i], points[(i + 1) % points.Length], centre);
                var distance = (candidate - centre).sqrMagnitude;
                if (distance < best)
                {
                    best = distance;
                    closest = candidate;
                }
            }

            var toCentre = centre - closest;
            var length = toCentre.magnitude;
            if (Closed && Contains(points, centre))
                return (length > 1e-6f ? -toCentre / length : Vector2.up, length + radius);
            if (length >= radius) return null;
            return (length > 1e-6f ? toCentre / length : Vector2.up, radius - length);
        }

        private static Vector2 ClosestOnSegment(Vector2 a, Vector2 b, Vector2 point)
        {
            var ab = b - a;
            var t = ab.sqrMagnitude < 1e-12f ? 0 : Mathf.Clamp01(Vector2.Dot(point - a, ab) / ab.sqrMagnitude);
            return a + ab * t;
        }

        private static bool Contains(Vector2[] polygon, Vector2 point)
        {
            var inside = false;
            for (int i = 0, j = polygon.Length - 1; i < polygon.Length; j = i++)
            {
                if ((polygon[i].y > point.y) != (polygon[j].y > point.y) &&
                    point.x < (polygon[j].x - polygon[i].x) * (point.y - polygon[i].y) / (polygon[j].y - polygon[i].y) + polygon[i].x)
                    inside = !inside;
            }

            return inside;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;

        internal Vector2 Centre => World(Vector2.zero);

        internal float WorldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));

        internal override Vector2[] WorldPoints() =>
            new[] {Centre - Vector2.one * WorldRadius, Centre + Vector2.one * WorldRadius};

        internal override (Vector2 normal, float depth)? Penetration(Vector2 centre, float otherRadius)
        {
            var toCentre = centre - Centre;
            var length = toCentre.magnitude;
            if (length >= WorldRadius + otherRadius) return null;
            return (length > 1e-6f ? toCentre / length : Vector2.up, WorldRadius + otherRadius - length);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2[] WorldPoints()
        {
            var half = size / 2;
            return new[]
            {
                World(new Vector2(-half.x, -half.y)), World(new Vector2(half.x, -half.y)),
                World(new Vector2(half.x, half.y)), World(new Vector2(-half.x, half.y))
            };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] private Vector2[] m_Points = new Vector2[0];

        public Vector2[] points
        {
            get => (Vector2[]) m_Points.Clone();
            set => m_Points = (Vector2[]) value.Clone();
        }

        internal override Vector2[] WorldPoints() => m_Points.Select(World).ToArray();
    }

    public class EdgeCollider2D : Collider2D
    {
        [SerializeField] private Vector2[] m_Points = {Vector2.left, Vector2.right};

        public Vector2[] points
        {
            get => (Vector2[]) m_Points.Clone();
            set => m_Points = (Vector2[]) value.Clone();
        }

        internal override bool Closed => false;

        internal override Vector2[] WorldPoints() => m_Points.Select(World).ToArray();
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float normalImpulse { get; internal set; }
    }

    public class Collision2D
    {
        private readonly ContactPoint2D[] contacts;

        internal Collision2D(Collider2D other, params ContactPoint2D[] contacts)
        {
            collider = other;
            this.contacts = contacts;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public int contactCount => contacts.Length;

        public ContactPoint2D GetContact(int index) => contacts[index];
    }

    public static class Physics2D
    {
        private const float RESTITUTION = 0.5f;
        private const float BOUNCE_THRESHOLD = 1f;
        private const float FRICTION = 0.1f;

        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        /// <summary>
        /// Moves the simulated bodies, then tests each circle of a dynamic body against every other
        /// collider in steps no longer than half its radius, so it cannot pass a thin edge.
        /// </summary>
        internal static void Simulate(float deltaTime)
        {
            var bodies = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToDictionary(c => c, c => c.attachedRigidbody);
            var colliders = bodies.Keys.Where(c => bodies[c] == null || bodies[c].simulated).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var events = new List<(Collider2D self, Collider2D other, ContactPoint2D contact, bool trigger)>();

            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>().Where(b => b.simulated))
            {
                body.Integrate(deltaTime);
                // Only circle colliders of a dynamic body are tested for contacts, so box, polygon
                // and edge colliders take part only as the other collider of a pair; Unity
                // collides every collider shape of a dynamic body.
                var circles = colliders.OfType<CircleCollider2D>().Where(c => bodies[c] == body).ToList();
                var move = body.velocity * deltaTime;
                var steps = body.bodyType != RigidbodyType2D.Dynamic || circles.Count == 0
                    ? 1
                    : Mathf.Max(1, (int) System.Math.Ceiling(move.magnitude / Mathf.Max(0.01f, circles.Min(c => c.WorldRadius) / 2)));
                for (var step = 0; step < steps; step++)
                {
                    body.position += move / steps;
                    if (body.bodyType != RigidbodyType2D.Dynamic) continue;
                    foreach (var circle in circles)
                    foreach (var other in colliders.Where(c => c != circle && bodies[c] != body))
                        Resolve(body, circle, other, now, events);
                }

                body.UpdateRest(deltaTime);
            }

            // Only the enter messages are sent, once on the first step a pair touches; Unity also
            // sends OnCollisionStay2D, OnCollisionExit2D, OnTriggerStay2D and OnTriggerExit2D.
            foreach (var (self, other, contact, trigger) in events.Where(e => !touching.Contains(Key(e.self, e.other))))
            {
                touching.Add(Key(self, other));
                if (trigger)
                {
                    SendAll(self.gameObject, "OnTriggerEnter2D", other);
                    SendAll(other.gameObject, "OnTriggerEnter2D", self);
                    continue;
                }

                SendAll(self.gameObject, "OnCollisionEnter2D", new Collision2D(other, contact));
                SendAll(other.gameObject, "OnCollisionEnter2D", new Collision2D(self, new ContactPoint2D
                    {point = contact.point, normal = -contact.normal, normalImpulse = contact.normalImpulse}));
            }

            touching = now;
        }

        private static void Resolve(Rigidbody2D body, CircleCollider2D circle, Collider2D other,
            HashSet<(Collider2D, Collider2D)> now, List<(Collider2D, Collider2D, ContactPoint2D, bool)> events)
        {
            var hit = other.Penetration(circle.Centre, circle.WorldRadius);
            if (!hit.HasValue) return;
            var (normal, depth) = hit.Value;
            var contact = new ContactPoint2D {point = circle.Centre - normal * circle.WorldRadius, normal = normal};
            var trigger = circle.isTrigger || other.isTrigger;
            if (!trigger)
            {
                // Only the circle's body is pushed out and has its velocity changed, and the other
                // collider's body is left as it was; Unity shares the response between two dynamic
                // bodies by their masses.
                body.position += normal * depth;
                var normalSpeed = Vector2.Dot(body.velocity, normal);
                if (normalSpeed < 0)
                {
                    var tangent = body.velocity - normal * normalSpeed;
                    // Bounce and friction use the fixed constants above for every pair instead of
                    // physics materials: a body hitting a floor at 4 units/s leaves at 2, while at
                    // 0.8 units/s it stops, and its sliding speed drops by a tenth on each
                    // contacting sub-step.
                    var bounce = -normalSpeed > BOUNCE_THRESHOLD ? -normalSpeed * RESTITUTION : 0;
                    body.velocity = tangent * (1 - FRICTION) + normal * bounce;
                    contact.normalImpulse = body.mass * (bounce - normalSpeed);
                }
            }

            if (now.Add(Key(circle, other))) events.Add((circle, other, contact, trigger));
        }

        private static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) =>
            a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

        private static void SendAll(GameObject target, string message, object argument)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray().Where(b => b.awoken))
                Engine.Send(behaviour, message, argument);
        }

        internal static void Reset() => touching.Clear();
    }
}

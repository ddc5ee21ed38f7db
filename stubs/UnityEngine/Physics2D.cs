// Stand-in for Unity's 2D physics, a plain one: bodies integrated each frame under
// Physics2D.gravity, axis-aligned BoxCollider2D boxes, trigger and collision messages, and
// bodies pushed back out of solid colliders that have no body, so that they can stand on ground.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2 force;
        float torque;
        Vector2? movePosition;
        float? moveRotation;

        [field: SerializeField]
        public float gravityScale { get; set; } = 1;

        [field: SerializeField]
        public Vector2 velocity { get; set; }

        /// <summary>
        /// Degrees per second, counter-clockwise positive.
        /// </summary>
        [field: SerializeField]
        public float angularVelocity { get; private set; }

        public Vector2 position
        {
            get { return this.transform.position; }
        }

        /// <summary>
        /// The z rotation in degrees.
        /// </summary>
        public float rotation
        {
            // Read back from the transform's euler angles, so it is wrapped into 0 to 360 degrees
            // here, unlike Unity, whose body rotation keeps counting past a full turn.
            get { return this.transform.eulerAngles.z; }
        }

        /// <summary>
        /// That of a box of the body's collider size, or of a unit box, at the default mass of 1.
        /// </summary>
        public float inertia
        {
            get
            {
                BoxCollider2D box = GetComponent<BoxCollider2D>();
                Vector2 size = box != null ? box.size : Vector2.one;
                return (size.x * size.x + size.y * size.y) / 12f;
            }
        }

        /// <summary>
        /// The force goes straight into velocity at the next Step, as though every body had a mass
        /// of 1; Unity divides by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        public void AddTorque(float torque)
        {
            this.torque += torque;
        }

        public void MovePosition(Vector2 position)
        {
            this.movePosition = position;
        }

        public void MoveRotation(float angle)
        {
            this.moveRotation = angle;
        }

        void SetPosition(Vector2 p)
        {
            this.transform.position = new Vector3(p.x, p.y, this.transform.position.z);
        }

        void SetRotation(float angle)
        {
            Vector3 euler = this.transform.eulerAngles;
            euler.z = angle;
            this.transform.eulerAngles = euler;
        }

        internal void Step(float dt)
        {
            if (this.movePosition.HasValue)
            {
                SetPosition(this.movePosition.Value);
                this.movePosition = null;
            }
            else
            {
                this.velocity += (Physics2D.gravity * this.gravityScale + this.force) * dt;
                if (this.velocity.sqrMagnitude > 0)
                    SetPosition(this.position + this.velocity * dt);
            }

            if (this.moveRotation.HasValue)
            {
                SetRotation(this.moveRotation.Value);
                this.moveRotation = null;
            }
            else
            {
                this.angularVelocity += this.torque / this.inertia * Mathf.Rad2Deg * dt;
                if (this.angularVelocity != 0)
                    SetRotation(this.rotation + this.angularVelocity * dt);
            }
            this.force = Vector2.zero;
            this.torque = 0;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        [field: SerializeField]
        public bool isTrigger { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }

        internal abstract Rect WorldBox();
    }

    public class BoxCollider2D : Collider2D
    {
        [field: SerializeField]
        public Vector2 size { get; set; } = Vector2.one;

        /// <summary>
        /// The box in world space, scaled with the object; its rotation is left out.
        /// </summary>
        internal override Rect WorldBox()
        {
            Vector3 center = this.transform.position;
            Vector3 scale = this.transform.lossyScale;
            float w = Mathf.Abs(this.size.x * scale.x);
            float h = Mathf.Abs(this.size.y * scale.y);
            return new Rect(center.x - w / 2, center.y - h / 2, w, h);
        }
    }

    public class Collision2D
    {
        internal Collider2D hit;

        public GameObject gameObject
        {
            get { return this.hit.gameObject; }
        }
    }

    public static class Physics2D
    {
        internal const float Skin = 0.01f;

        public static Vector2 gravity = new Vector2(0, -9.81f);

        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            contacts.Clear();
        }

        static bool Live(Component c)
        {
            Behaviour b = c as Behaviour;
            return !c.destroyed && c.gameObject.activeInHierarchy && (b == null || b.enabled);
        }

        static List<Collider2D> LiveColliders()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (Component c in Engine.components)
            {
                if (c is Collider2D && Live(c))
                    colliders.Add((Collider2D)c);
            }
            return colliders;
        }

        /// <summary>
        /// How far apart two boxes are; below zero they overlap by that much on their shallower
        /// axis.
        /// </summary>
        static float Gap(Rect a, Rect b)
        {
            float gapX = Math.Max(a.xMin - b.xMax, b.xMin - a.xMax);
            float gapY = Math.Max(a.yMin - b.yMax, b.yMin - a.yMax);
            return Math.Max(gapX, gapY);
        }

        internal static void Step(float dt)
        {
            foreach (Component c in Engine.components.ToArray())
            {
                if (c is Rigidbody2D && Live(c))
                    ((Rigidbody2D)c).Step(dt);
            }

            List<Collider2D> colliders = LiveColliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            // Every live pair is tested whatever its layers here; Unity also skips pairs whose
            // layers are turned off in its layer collision matrix.
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (((object)bodyA == null && (object)bodyB == null) || ReferenceEquals(bodyA, bodyB))
                        continue;
                    // Only a body meeting a collider that has no body is pushed apart; two bodies
                    // pass through each other here, unlike Unity, which resolves dynamic bodies
                    // against each other.
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        if ((object)bodyB == null)
                            PushOut(bodyA, a, b);
                        else if ((object)bodyA == null)
                            PushOut(bodyB, b, a);
                    }
                    if (Gap(a.WorldBox(), b.WorldBox()) > Skin)
                        continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b)))
                        entered.Add((a, b));
                }
            }

            List<(Collider2D, Collider2D)> exited = new List<(Collider2D, Collider2D)>();
            foreach ((Collider2D, Collider2D) pair in contacts)
            {
                if (!now.Contains(pair) && Live(pair.Item1) && Live(pair.Item2))
                    exited.Add(pair);
            }
            contacts.Clear();
            contacts.UnionWith(now);

            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { hit = b });
                    Send(b, "OnCollisionEnter2D", new Collision2D { hit = a });
                }
            }
            foreach ((Collider2D a, Collider2D b) in exited)
            {
                // Only trigger pairs get an exit message, and no Stay messages are sent at all;
                // Unity also sends OnCollisionExit2D and the Stay messages.
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerExit2D", b);
                    Send(b, "OnTriggerExit2D", a);
                }
            }
        }

        static void Send(Collider2D target, string message, object argument)
        {
            if (target.destroyed)
                return;
            foreach (Component c in target.gameObject.componentList.ToArray())
            {
                if (c.awoken && !c.destroyed)
                    Engine.SendMessage(c, message, argument);
            }
        }

        /// <summary>
        /// Moves the body out of the solid box along the shallower axis and takes away its
        /// velocity into that box.
        /// </summary>
        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D solid)
        {
            Rect a = own.WorldBox();
            Rect b = solid.WorldBox();
            float overlapX = Math.Min(a.xMax, b.xMax) - Math.Max(a.xMin, b.xMin);
            float overlapY = Math.Min(a.yMax, b.yMax) - Math.Max(a.yMin, b.yMin);
            if (overlapX <= 0 || overlapY <= 0)
                return;
            Vector2 velocity = body.velocity;
            Vector3 p = body.transform.position;
            if (overlapY <= overlapX)
            {
                float direction = a.center.y >= b.center.y ? 1 : -1;
                p.y += overlapY * direction;
                if (velocity.y * direction < 0)
                    velocity.y = 0;
            }
            else
            {
                float direction = a.center.x >= b.center.x ? 1 : -1;
                p.x += overlapX * direction;
                if (velocity.x * direction < 0)
                    velocity.x = 0;
            }
            body.transform.position = p;
            body.velocity = velocity;
        }

        /// <summary>
        /// True while the collider's box overlaps or meets a solid collider on a layer in the mask.
        /// </summary>
        internal static bool Touches(Collider2D own, int layerMask)
        {
            Rect box = own.WorldBox();
            Rigidbody2D body = own.attachedRigidbody;
            foreach (Collider2D other in LiveColliders())
            {
                if (ReferenceEquals(other, own) || other.isTrigger || ((1 << other.gameObject.layer) & layerMask) == 0)
                    continue;
                if ((object)body != null && ReferenceEquals(other.attachedRigidbody, body))
                    continue;
                if (Gap(box, other.WorldBox()) <= Skin * 5)
                    return true;
            }
            return false;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in LiveColliders())
            {
                Rect box = c.WorldBox();
                float dx = point.x - Mathf.Clamp(point.x, box.xMin, box.xMax);
                float dy = point.y - Mathf.Clamp(point.y, box.yMin, box.yMax);
                if (dx * dx + dy * dy <= radius * radius)
                    found.Add(c);
            }
            return found.ToArray();
        }
    }
}

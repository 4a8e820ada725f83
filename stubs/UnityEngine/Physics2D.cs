// Stand-in for Unity's 2D physics: bodies move under gravity each frame, box colliders send
// OnTriggerEnter2D to both objects when they start to overlap and one has a simulated body.
// There are no solid collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public float angularVelocity, rotation;
        private Vector2 mForce;
        private float mTorque;

        // The engine's fixed physics step: a force acts over one such step, as with ForceMode2D.Force.
        private const float FixedStep = 0.02f;

        public void AddForce(Vector2 force) { mForce += force; }
        public void AddTorque(float torque) { mTorque += torque; }

        internal void Step(float dt)
        {
            velocity += new Vector2(0, Physics2D.gravity * gravityScale) * dt + mForce * (FixedStep / mass);
            angularVelocity += mTorque / mass * FixedStep;
            // Rotation is only a number here; unlike Unity, it never turns the transform.
            rotation += angularVelocity * dt;
            mForce = Vector2.zero;
            mTorque = 0;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * sa.x) + Math.Abs(other.size.x * sb.x)
                && Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * sa.y) + Math.Abs(other.size.y * sb.y);
        }
    }

    public static class Physics2D
    {
        public const float gravity = -9.81f;
        private static readonly HashSet<(BoxCollider2D, BoxCollider2D)> mTouching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        private static bool Simulated(Collider2D c)
        {
            Rigidbody2D body = c.attachedRigidbody;
            return body != null && body.simulated;
        }

        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && body.simulated && go.activeInHierarchy) body.Step(dt);
            }
            BoxCollider2D[] all = Host.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    BoxCollider2D a = all[i], b = all[j];
                    // There is no isTrigger flag: any overlap counts as a trigger, unlike Unity,
                    // which sends OnTriggerEnter2D only when one collider is marked isTrigger.
                    if (!a.isActiveAndEnabled || !b.isActiveAndEnabled || !(Simulated(a) || Simulated(b)) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (mTouching.Contains((a, b))) continue;
                    Trigger(a, b);
                    Trigger(b, a);
                }
            // Pairs that stop overlapping just drop out of the set; no OnTriggerExit2D or
            // OnTriggerStay2D is sent, unlike Unity.
            mTouching.Clear();
            mTouching.UnionWith(now);
        }

        private static void Trigger(BoxCollider2D self, BoxCollider2D other)
        {
            if (!self.isActiveAndEnabled || !other.isActiveAndEnabled) return;
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Host.Send(mb, "OnTriggerEnter2D", other);
        }
    }
}

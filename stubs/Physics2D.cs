// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, CircleCollider2D, Collision2D,
// Physics2D), plain: bodies are moved each frame by their velocities, forces and drags; circle
// colliders (radius times scale) that start to overlap get OnTriggerEnter2D on both objects where
// either is a trigger, else OnCollisionEnter2D on both. No bounce, no rotation of the shapes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        public float angularDrag = 0.05f;
        public float mass = 1;
        public float inertia = 1;
        [NonSerialized] Vector2 force;
        [NonSerialized] float torque;

        /// <summary>
        /// Only ForceMode2D.Force exists in this stub, and the mode argument is not read.
        /// </summary>
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            this.torque += torque;
        }

        /// <summary>
        /// The force is added as given, not turned by the body's rotation as in Unity.
        /// </summary>
        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            force += relativeForce;
        }

        internal void Simulate(float dt)
        {
            velocity = (velocity + force * (dt / mass)) * (1 / (1 + dt * drag));
            // angularVelocity changes but never turns the transform, unlike Unity, where it
            // rotates the body.
            angularVelocity = (angularVelocity + torque / inertia * dt * Mathf.Rad2Deg) * (1 / (1 + dt * angularDrag));
            force = new Vector2(0, 0);
            torque = 0;
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        [NonSerialized] internal HashSet<Collider2D> ignored = new HashSet<Collider2D>();

        internal Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore)
            {
                collider1.ignored.Add(collider2);
                collider2.ignored.Add(collider1);
            }
            else
            {
                collider1.ignored.Remove(collider2);
                collider2.ignored.Remove(collider1);
            }
        }

        internal static void Simulate(float dt)
        {
            if (dt <= 0)
                return;
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                body.Simulate(dt);
            CircleCollider2D[] colliders = Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.enabled).ToArray();
            Rigidbody2D[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
            Vector3[] centers = colliders.Select(c => c.transform.position).ToArray();
            float[] radii = colliders.Select(c => c.WorldRadius).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                if (!bodies[i])
                    continue;
                for (int j = 0; j < colliders.Length; j++)
                {
                    if (i == j || (bodies[j] && (j < i || bodies[j] == bodies[i])) || colliders[i].ignored.Contains(colliders[j]))
                        continue;
                    float dx = centers[i].x - centers[j].x, dy = centers[i].y - centers[j].y, reach = radii[i] + radii[j];
                    if (dx * dx + dy * dy >= reach * reach)
                        continue;
                    (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                    now.Add(pair);
                    if (!touching.Contains(pair))
                        entered.Add(pair);
                }
            }
            // Only entering is reported: OnTriggerExit2D, OnCollisionExit2D and the Stay messages
            // are never sent, unlike Unity.
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b }, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a }, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}

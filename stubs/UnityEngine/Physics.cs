// A stand-in for the Unity engine: bodies that fall and take forces, and box colliders that report when they start
// to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3 velocity, acceleration, impulse;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.VelocityChange)
                impulse += force;
            else if (mode == ForceMode.Impulse)
                impulse += force * (1 / mass);
            else
                acceleration += mode == ForceMode.Force ? force * (1 / mass) : force;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        internal ContactPoint contact;

        /// <summary>
        /// The index is ignored and the one contact, the middle of the overlap, is returned. In
        /// Unity each index picks its own contact point.
        /// </summary>
        public ContactPoint GetContact(int index) => contact;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Moves the bodies, then sends OnCollisionEnter or OnTriggerEnter to both sides of each pair that has just
        /// started to overlap, where one side has a body that is not kinematic (any body, for a trigger).
        /// </summary>
        internal static void Step(float seconds)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.velocity += body.impulse + (body.acceleration + (body.useGravity ? gravity : default)) * seconds;
                body.velocity *= System.Math.Max(0, 1 - body.drag * seconds);
                body.transform.position += body.velocity * seconds;
                body.acceleration = body.impulse = default;
            }

            BoxCollider[] colliders = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).ToArray();
            Rigidbody[] bodies = colliders.Select(c => c.GetComponent<Rigidbody>()).ToArray();
            HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
            List<(BoxCollider, BoxCollider, Vector3)> started = new List<(BoxCollider, BoxCollider, Vector3)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = bodies[i], bodyB = bodies[j];
                    bool moving = a.isTrigger || b.isTrigger ? bodyA != null || bodyB != null
                        : (bodyA != null && !bodyA.isKinematic) || (bodyB != null && !bodyB.isKinematic);
                    if (moving && Overlap(a, b, out Vector3 point) && overlapping.Add((a, b)) && !contacts.Contains((a, b)))
                        started.Add((a, b, point));
                }
            contacts = overlapping;

            // Only Enter messages are sent; Unity also sends Stay and Exit messages.
            foreach ((BoxCollider a, BoxCollider b, Vector3 point) in started)
            {
                Tell(a, b, point);
                Tell(b, a, point);
            }
        }

        static void Tell(Collider self, Collider other, Vector3 point)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (MonoBehaviour behaviour in self.GetComponents<MonoBehaviour>())
                if (behaviour.live)
                    PlayerLoop.Send(behaviour, trigger ? "OnTriggerEnter" : "OnCollisionEnter",
                        trigger ? other : new Collision { collider = other, contact = new ContactPoint { point = point } });
        }

        static bool Overlap(BoxCollider a, BoxCollider b, out Vector3 point)
        {
            float[] lowA = Corner(a, -1), highA = Corner(a, 1), lowB = Corner(b, -1), highB = Corner(b, 1), middle = new float[3];
            for (int axis = 0; axis < 3; axis++)
            {
                float low = System.Math.Max(lowA[axis], lowB[axis]), high = System.Math.Min(highA[axis], highB[axis]);
                middle[axis] = (low + high) / 2;
                if (low >= high)
                {
                    point = default;
                    return false;
                }
            }
            point = new Vector3(middle[0], middle[1], middle[2]);
            return true;
        }

        static float[] Corner(BoxCollider box, float side)
        {
            // Boxes sit on the transform's position, unscaled and unrotated. Unity's BoxCollider
            // also applies its center offset, the object's scale and its rotation.
            Vector3 corner = box.transform.position + box.size * (side / 2);
            return new[] { corner.x, corner.y, corner.z };
        }
    }
}

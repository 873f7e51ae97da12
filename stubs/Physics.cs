// Stand-in for the Unity engine: plain physics on a flat ground at y = 0, a character controller and
// trigger boxes.
using System;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public static class Physics
    {
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Sweeps a sphere along direction; it hits the ground when it reaches y = radius within maxDistance.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit();
            float down = -direction.normalized.y;
            if (down <= 0 || (origin.y - radius) / down > maxDistance) return false;
            hitInfo.normal = Vector3.up;
            return true;
        }
    }

    /// <summary>An axis-aligned trigger box centred on the object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        internal bool Contains(Vector3 point)
        {
            Vector3 offset = point - transform.position;
            return Math.Abs(offset.x) <= size.x / 2 && Math.Abs(offset.y) <= size.y / 2 && Math.Abs(offset.z) <= size.z / 2;
        }
    }

    /// <summary>A capsule centred on its object, stopped by the ground; moving it in or out of trigger boxes
    /// sends OnTriggerEnter or OnTriggerExit to its object's scripts.</summary>
    public class CharacterController : Component
    {
        public float height = 2;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            isGrounded = to.y <= height / 2;
            if (isGrounded) to.y = height / 2;
            transform.position = to;
            velocity = (to - from) / Time.deltaTime;
            foreach (Collider box in Object.FindObjectsOfType<Collider>())
            {
                bool wasInside = box.Contains(from), isInside = box.Contains(to);
                if (isInside && !wasInside) SendMessage("OnTriggerEnter", box);
                if (wasInside && !isInside) SendMessage("OnTriggerExit", box);
            }
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }
}

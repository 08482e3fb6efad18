// A plain stand-in for the Unity engine: box colliders, the character controller, triggers and rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box centred on its transform's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal virtual Vector3 extents => size * 0.5f;

        /// <summary>How far the two boxes, grown by margin, overlap along each axis; they touch where all three are positive.</summary>
        internal Vector3 Overlap(Collider other, float margin)
        {
            Vector3 apart = transform.position - other.transform.position, reach = extents + other.extents;
            return new Vector3(reach.x + margin - MathF.Abs(apart.x), reach.y + margin - MathF.Abs(apart.y), reach.z + margin - MathF.Abs(apart.z));
        }

        internal bool Touches(Collider other, float margin)
        {
            Vector3 overlap = Overlap(other, margin);
            return overlap.x > 0 && overlap.y > 0 && overlap.z > 0;
        }
    }

    public class CharacterController : Collider
    {
        const float skinWidth = 0.08f;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 extents => new Vector3(radius, height / 2, radius);

        /// <summary>Moves by motion, then stands the skin clear of each solid collider it reached, along the axis of
        /// least overlap, and tells its scripts what it hit.</summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            foreach (var other in Physics.Colliders().Where(c => c != this && !c.isTrigger))
            {
                if (!Touches(other, skinWidth))
                    continue;
                Vector3 overlap = Overlap(other, skinWidth), apart = transform.position - other.transform.position;
                transform.position += overlap.x < overlap.y && overlap.x < overlap.z ? new Vector3(Away(apart.x) * overlap.x, 0, 0)
                    : overlap.y < overlap.z ? new Vector3(0, Away(apart.y) * overlap.y, 0)
                    : new Vector3(0, 0, Away(apart.z) * overlap.z);
                gameObject.Send("OnControllerColliderHit", new ControllerColliderHit { gameObject = other.gameObject });
            }
        }

        static float Away(float apart) => apart < 0 ? -1 : 1;
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<(CharacterController, Collider)> touching = new HashSet<(CharacterController, Collider)>();

        /// <summary>The colliders of the active objects in the scene.</summary>
        internal static List<Collider> Colliders() =>
            Host.Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>()).ToList();

        /// <summary>The nearest solid box that the ray enters ahead of its origin; boxes that hold the origin are passed over.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var box in Colliders().Where(c => !c.isTrigger))
            {
                Vector3 low = box.transform.position - box.extents, high = box.transform.position + box.extents;
                float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
                Slab(origin.x, direction.x, low.x, high.x, ref enter, ref leave);
                Slab(origin.y, direction.y, low.y, high.y, ref enter, ref leave);
                Slab(origin.z, direction.z, low.z, high.z, ref enter, ref leave);
                if (enter > 0 && enter <= leave && (hitInfo.transform == null || enter < hitInfo.distance))
                    hitInfo = new RaycastHit { transform = box.transform, distance = enter };
            }
            return hitInfo.transform != null;
        }

        static void Slab(float origin, float direction, float low, float high, ref float enter, ref float leave)
        {
            if (direction == 0)
            {
                if (origin < low || origin > high)
                    enter = float.PositiveInfinity;
                return;
            }
            float a = (low - origin) / direction, b = (high - origin) / direction;
            enter = MathF.Max(enter, MathF.Min(a, b));
            leave = MathF.Min(leave, MathF.Max(a, b));
        }

        /// <summary>Sends OnTriggerEnter to a character controller's scripts when it starts to overlap a trigger, and
        /// OnTriggerExit when it no longer does.</summary>
        internal static void Step()
        {
            var colliders = Colliders();
            var now = (from controller in colliders.OfType<CharacterController>()
                       from trigger in colliders
                       where trigger.isTrigger && controller.Touches(trigger, 0)
                       select (controller, trigger)).ToHashSet();
            foreach (var (controller, trigger) in now.Except(touching).ToList())
                controller.gameObject.Send("OnTriggerEnter", trigger);
            foreach (var (controller, trigger) in touching.Except(now).ToList())
                controller.gameObject.Send("OnTriggerExit", trigger);
            touching = now;
        }
    }
}

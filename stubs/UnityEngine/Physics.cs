// Stand-in for Unity's physics types: no collision detection (contacts come from the host through
// Engine.Contact); a Rigidbody moves by its velocity each frame, with gravity, drag and forces.
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange,
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float drag;
        public float mass = 1f;
        /// <summary>
        /// Only stored here: Step moves position alone and never rotates, so no constraint has any
        /// effect, unlike in Unity.
        /// </summary>
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Every mode changes velocity at once here, with Force and Acceleration scaled by
            // Time.deltaTime, while Unity gathers forces and applies them at its next physics
            // step.
            switch (mode)
            {
                case ForceMode.Force:
                    velocity += force / mass * Time.deltaTime;
                    break;
                case ForceMode.Acceleration:
                    velocity += force * Time.deltaTime;
                    break;
                case ForceMode.Impulse:
                    velocity += force / mass;
                    break;
                case ForceMode.VelocityChange:
                    velocity += force;
                    break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode)
        {
            AddForce(rotation * force, mode);
        }

        internal void Step(float dt)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (useGravity)
            {
                velocity += new Vector3(0, -9.81f, 0) * dt;
            }
            foreach (ConstantForce cf in GetComponents<ConstantForce>())
            {
                if (cf.enabled)
                {
                    velocity += cf.force / mass * dt;
                }
            }
            velocity = velocity * Mathf.Clamp01(1f - drag * dt);
            transform.position += velocity * dt;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class Collision
    {
        readonly GameObject other;

        internal Collision(GameObject other)
        {
            this.other = other;
        }

        public Transform transform
        {
            get { return other.transform; }
        }
    }
}

// Stand-in for the Unity engine (physics: colliders and bodies hold their values; no simulation), written from the game's callers.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionY = 4,
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
        ContinuousDynamic = 2,
    }

    public struct LayerMask
    {
        private static readonly string[] s_builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        private static readonly System.Collections.Generic.List<string> s_userLayers = new System.Collections.Generic.List<string>();

        private int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m = new LayerMask(); m.m_Mask = intVal; return m; }

        // Built-in layers keep their numbers; the game's own layer names get 8, 9, ... in the order they are asked for.
        public static int NameToLayer(string layerName)
        {
            int i = Array.IndexOf(s_builtIn, layerName);
            if (i >= 0 && layerName != "")
            {
                return i;
            }
            // A name that is not a built-in layer is added to the list instead of failing, so
            // every unknown or misspelt name gets a number from 8 up. Unity returns -1 for a layer
            // name that is not defined.
            if (!s_userLayers.Contains(layerName))
            {
                s_userLayers.Add(layerName);
            }
            return 8 + s_userLayers.IndexOf(layerName);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Every ray misses with an empty hit here, while Unity tests the ray against the scene's
        /// colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return false; }
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction;
        public float staticFriction;
        public float bounciness;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// This is a zero-size box at the transform's position. Unity's collider bounds enclose the
        /// collider's shape in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip;
        public float extremumValue;
        public float asymptoteSlip;
        public float asymptoteValue;
        public float stiffness;
    }

    public struct WheelHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float force;
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
        public JointSpring suspensionSpring;
        public float mass = 1f;
        public WheelFrictionCurve forwardFriction;
        public WheelFrictionCurve sidewaysFriction;
        public float brakeTorque;

        public bool isGrounded { get { return false; } }
        public bool GetGroundHit(out WheelHit hit) { hit = new WheelHit(); return false; }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];

        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public float maxAngularVelocity = 7f;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;
        public CollisionDetectionMode collisionDetectionMode;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force) { }
        public void AddRelativeForce(Vector3 force) { }
        public void AddRelativeTorque(Vector3 torque) { }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }
}

// Stand-in for Unity's colliders and rigidbody as plain data; there is no physics solver.
namespace UnityEngine
{
    /// <summary>
    /// Plain data holders: no collision, gravity or motion is ever simulated.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        // The last force the game applied.
        public Vector3 lastForce { get; private set; }
        /// <summary>
        /// Only records the force in this stub; in Unity the force changes the body's motion.
        /// </summary>
        public void AddForce(Vector3 force) { lastForce = force; }
        public void Sleep() { velocity = Vector3.zero; }
    }

    public class InteractiveCloth : Component
    {
        public bool enabled { get; set; } = true;
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }
}

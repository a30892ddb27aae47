// Stand-in for UnityEngine's physics components (Unity is not available here): a Rigidbody's velocity
// moves it each fixed step; overlapping axis-aligned boxes raise trigger or collision messages
// (Engine's physics step). No forces, gravity or collision response.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // World box: centre and half size, rotation ignored.
        internal virtual void GetBox(out Vector3 center, out Vector3 half)
        {
            center = transform.position;
            half = Vector3.zero;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }

        internal override void GetBox(out Vector3 worldCenter, out Vector3 half)
        {
            Vector3 s = transform.lossyScale;
            worldCenter = transform.position + Vector3.Scale(center, s);
            Vector3 hs = Vector3.Scale(size, s) * 0.5f;
            half = new Vector3(System.Math.Abs(hs.x), System.Math.Abs(hs.y), System.Math.Abs(hs.z));
        }
    }

    /// <summary>What OnCollisionEnter/Stay/Exit receive: the other side of the contact.</summary>
    public class Collision
    {
        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        // As in Unity: the object of the Rigidbody that was hit when there is one, else the collider's.
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }

        internal Collision(Collider other)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
        }
    }
}

// Stand-in for Unity's physics, plain: a rigidbody moves by its velocity each frame and slows by its drag,
// and colliders are spheres that send trigger messages where they overlap.
namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;

        // An impulse on a body of mass 1.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force;
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }
}

// A stand-in for the Unity engine, not the engine: bodies, colliders and contacts. Nothing here
// detects contacts; the host hands them to the scripts, and moves each body once a fixed step.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float inertia = 1;

        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);

        public void AddTorque(float torque) => angularVelocity += torque / inertia * Time.fixedDeltaTime;

        public void moveBody() => transform.position += velocity * Time.fixedDeltaTime;
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds(transform.position, new Vector3(2 * radius, 2 * radius, 0));
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>
    /// A contact as one body sees it: gameObject is the other body's.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; }
        public ContactPoint2D[] contacts { get; }

        public Collision2D(GameObject other, Vector2 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }
}

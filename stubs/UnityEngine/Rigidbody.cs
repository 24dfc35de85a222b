// Stand-in for Unity's Rigidbody (Unity is not here): a velocity that Physics.Simulate moves the
// object by each step (no gravity, no rotation); forces change the velocity.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public bool isKinematic;
        public Vector3 velocity = Vector3.zero;
        public Vector3 angularVelocity = Vector3.zero;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                velocity += Change(force, mode);
        }

        // Kept only: bodies do not turn here.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic)
                angularVelocity += Change(torque, mode);
        }

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return v * (1f / mass);
                case ForceMode.VelocityChange: return v;
                case ForceMode.Acceleration: return v * Time.deltaTime;
                default: return v * (Time.deltaTime / mass);
            }
        }
    }
}

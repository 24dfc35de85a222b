// Stand-in for Unity's Collider, BoxCollider and CharacterController (Unity is not here): each is an
// axis-aligned box at its object's world position plus its center; no rotation, no scale.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 BoxCenter => Vector3.zero;
        internal virtual Vector3 BoxSize => new Vector3(1f, 1f, 1f);

        internal void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.position + BoxCenter, h = BoxSize * 0.5f;
            min = c - h;
            max = c + h;
        }

        // Contacts need a Rigidbody on this collider's own object, or a CharacterController.
        internal bool HasBody() => this is CharacterController || GetComponent<Rigidbody>() != null;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => size;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center = Vector3.zero;

        internal override Vector3 BoxCenter => center;
        internal override Vector3 BoxSize => new Vector3(2f * radius, height, 2f * radius);

        // Moves (y is not forced) and reports every solid box it then overlaps, with the box's
        // point closest to the controller's center.
        public void Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            transform.position += motion;
            Vector3 me = transform.position + center;
            foreach (var other in Physics.Live())
            {
                if (other.isTrigger || Physics.Related(this, other) || !Physics.Touch(this, other))
                    continue;
                other.GetBox(out Vector3 min, out Vector3 max);
                var point = new Vector3(Mathf.Clamp(me.x, min.x, max.x), Mathf.Clamp(me.y, min.y, max.y), Mathf.Clamp(me.z, min.z, max.z));
                if (gameObject.activeInHierarchy && enabled)
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit(other, point), SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}

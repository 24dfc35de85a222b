/*
 * Drives a physics projectile: Awake caches the Rigidbody and schedules its self-destruction,
 * FixedUpdate pushes it along its local down axis every physics step, and the first collision or
 * the timer destroys it.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tactical
{
	public class Bullet : MonoBehaviour
	{
		public float damageAmount = 5;
		public float selfDestructTime = 5; // The amount of time before the bullet selfdestructs.
        public float speed;

        private Rigidbody m_Rigidbody; // Reference to add force

        private Transform m_Transform;
        private Vector3 forwardPos;

		private void Awake()
		{
			m_Rigidbody = GetComponent<Rigidbody>();
			m_Transform = transform;
            selfDestructTime = 5;
			Invoke("SelfDestruct", selfDestructTime);
			
		}

        public void setAngle(Vector3 point)
        {
            forwardPos = point;
        }

        void FixedUpdate()
        {
            // Force is added on every step, so the bullet keeps speeding up instead of moving at a
            // fixed speed.
            m_Rigidbody.AddForce(-transform.up * speed);
        }

		private void OnCollisionEnter( Collision collision )
		{

			SelfDestruct();
		}

		private void SelfDestruct()
		{
			GameObject.Destroy( gameObject );
		}
	}
}

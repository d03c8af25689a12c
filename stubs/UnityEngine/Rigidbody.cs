// Stand-in for the Unity engine: Rigidbody, integrated by Physics.Simulate (gravity, forces, velocity, spin).
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool freezeRotation;
		public RigidbodyInterpolation interpolation;

		internal bool sleeping;
		Vector3 force, torque;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }

		public void AddForce(Vector3 f, ForceMode mode)
		{
			sleeping = false;
			// Mass is not modelled here, so Force and Impulse act as if the mass were 1, where
			// Unity divides them by the body's mass.
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				force += f;
			else
				velocity += f;
		}

		public void AddTorque(Vector3 t, ForceMode mode)
		{
			sleeping = false;
			if (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange)
				angularVelocity += t;
			else
				torque += t;
		}

		// Impulse away from the centre, falling off linearly to zero at radius, plus an upward part.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius)
				return;
			float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			Vector3 dir = (d + Vector3.up * upwardsModifier).normalized;
			AddForce(dir * explosionForce * k, ForceMode.Impulse);
		}

		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }

		public void WakeUp() { sleeping = false; }

		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping)
			{
				force = torque = Vector3.zero;
				return;
			}
			velocity += Physics.gravity * dt;
			velocity += force * dt;
			angularVelocity += torque * dt;
			force = torque = Vector3.zero;
			transform.position = transform.position + velocity * dt;
			if (!freezeRotation && angularVelocity.sqrMagnitude > 1e-8f)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}
}

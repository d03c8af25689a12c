// Stand-in for the Unity engine: colliders, kept as world-space boxes (AABBs) for the simple physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		public Bounds bounds { get { return GetWorldBounds(); } }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		internal virtual Bounds GetWorldBounds() { return new Bounds(transform.position, AbsScale()); }

		// World box of a local box (center, size) through the transform's rotation and scale.
		internal Bounds LocalBoxToWorld(Vector3 center, Vector3 size)
		{
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				corners[i] = center + Vector3.Scale(corner, size);
			}
			return Bounds.Enclosing(transform, corners);
		}

		// World box of a capsule along local Y (also used for spheres with height 0).
		internal Bounds CapsuleToWorld(Vector3 center, float radius, float height)
		{
			Vector3 s = AbsScale();
			float r = radius * Mathf.Max(s.x, s.z);
			float h = Mathf.Max(height * s.y * 0.5f, r);
			return new Bounds(transform.TransformPoint(center), new Vector3(r * 2f, h * 2f, r * 2f));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Bounds GetWorldBounds() { return LocalBoxToWorld(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Bounds GetWorldBounds()
		{
			Vector3 s = AbsScale();
			float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
			return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
		}
	}
}

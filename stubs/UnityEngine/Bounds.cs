// Stand-in for the Unity engine: axis-aligned bounding box value type.
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		/// <summary>
		/// Unity makes extents, ClosestPoint and Intersects public. Here they are internal, so
		/// scripts reach only center, size, min, max and Contains.
		/// </summary>
		internal Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}

		internal Vector3 ClosestPoint(Vector3 p) { return Vector3.Max(min, Vector3.Min(max, p)); }

		internal bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		internal static Bounds FromMinMax(Vector3 lo, Vector3 hi) { return new Bounds((lo + hi) * 0.5f, hi - lo); }

		// World box of points given in t's local space.
		internal static Bounds Enclosing(Transform t, Vector3[] points)
		{
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
			foreach (Vector3 p in points)
			{
				Vector3 w = t.TransformPoint(p);
				lo = Vector3.Min(lo, w);
				hi = Vector3.Max(hi, w);
			}
			return FromMinMax(lo, hi);
		}

		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}
}

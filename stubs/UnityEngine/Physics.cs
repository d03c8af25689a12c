// Stand-in for the Unity engine: simple physics over collider boxes (queries, layer/pair ignores, rigidbody
// steps with push-out from solid colliders, trigger enter/exit messages).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	/// <summary>
	/// Every collider is treated as its axis-aligned bounds box for queries, push-out and triggers;
	/// Unity tests the collider's real sphere, capsule or mesh shape.
	/// </summary>
	public static class Physics
	{
		internal static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly bool[,] ignoredLayers = new bool[32, 32];
		static readonly HashSet<(Collider, Collider)> ignoredPairs = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			ignoredLayers[layer1 & 31, layer2 & 31] = ignore;
			ignoredLayers[layer2 & 31, layer1 & 31] = ignore;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore)
				ignoredPairs.Add(Key(collider1, collider2));
			else
				ignoredPairs.Remove(Key(collider1, collider2));
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in LiveColliders())
				if (InMask(c, layerMask) && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius)
					found.Add(c);
			return found.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Collider c in LiveColliders())
			{
				float t;
				Vector3 n;
				if (InMask(c, layerMask) && RayBox(ray, c.bounds, out t, out n) && t <= distance && (!any || t < hitInfo.distance))
				{
					any = true;
					hitInfo.distance = t;
					hitInfo.point = ray.GetPoint(t);
					hitInfo.normal = n;
					hitInfo.collider = c;
				}
			}
			return any;
		}

		// Called by the host after the FixedUpdate messages.
		internal static void Simulate(float dt)
		{
			List<Collider> live = LiveColliders();
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				Rigidbody rb = (Rigidbody)o;
				if (rb.isKinematic || rb.sleeping)
					continue;
				// Solid contacts only move the body out and zero its velocity toward the obstacle;
				// no OnCollision messages are sent and there is no bounce or friction, as there is
				// in Unity.
				rb.Integrate(dt);
				foreach (Collider own in rb.GetComponents<Collider>())
					if (own.enabled && !own.isTrigger)
						PushOut(rb, own, live);
			}

			int n = live.Count;
			Bounds[] box = new Bounds[n];
			bool[] body = new bool[n];
			for (int i = 0; i < n; i++)
			{
				box[i] = live[i].bounds;
				body[i] = live[i] is CharacterController || live[i].attachedRigidbody != null;
			}
			// Unity reports triggers only where a rigidbody or a character controller takes part; parts of one
			// hierarchy branch do not trigger each other.
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < n; i++)
				for (int j = i + 1; j < n; j++)
				{
					Collider a = live[i], b = live[j];
					if ((a.isTrigger || b.isTrigger) && (body[i] || body[j]) && box[i].Intersects(box[j])
						&& CanTouch(a, b) && !Within(a.transform, b.transform) && !Within(b.transform, a.transform))
						now.Add(Key(a, b));
				}
			HashSet<(Collider, Collider)> before = touching;
			touching = now;
			// Only enter and exit messages are sent; Unity also sends OnTriggerStay on each
			// physics step for every pair that stays in contact.
			foreach ((Collider a, Collider b) in now)
				if (!before.Contains((a, b)))
					Send(a, b, "OnTriggerEnter");
			// Only pairs that moved apart get an exit; disabled or destroyed colliders leave silently.
			foreach ((Collider a, Collider b) in before)
				if (!now.Contains((a, b)) && live.Contains(a) && live.Contains(b))
					Send(a, b, "OnTriggerExit");
		}

		internal static void Reset()
		{
			System.Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
			ignoredPairs.Clear();
			touching.Clear();
		}

		static void Send(Collider a, Collider b, string message)
		{
			if (a && b)
				a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (a && b)
				b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		// True when t is root or below it.
		internal static bool Within(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == root)
					return true;
			return false;
		}

		static (Collider, Collider) Key(Collider a, Collider b)
		{
			return a.GetInstanceID() <= b.GetInstanceID() ? (a, b) : (b, a);
		}

		static bool InMask(Collider c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

		internal static bool CanTouch(Collider a, Collider b)
		{
			return !ignoredLayers[a.gameObject.layer & 31, b.gameObject.layer & 31] && !ignoredPairs.Contains(Key(a, b));
		}

		// Enabled colliders on active objects.
		internal static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).enabled)
					list.Add((Collider)o);
			return list;
		}

		// Moves the body out of solid colliders along the shallowest axis and stops it along that axis.
		static void PushOut(Rigidbody rb, Collider own, List<Collider> live)
		{
			foreach (Collider c in live)
			{
				if (c.isTrigger || c.attachedRigidbody == rb || !CanTouch(own, c))
					continue;
				Bounds a = own.bounds, b = c.bounds;
				if (!a.Intersects(b))
					continue;
				Vector3 push = PushOutOf(a, b);
				rb.transform.position = rb.transform.position + push;
				Vector3 v = rb.velocity;
				for (int k = 0; k < 3; k++)
					if (push[k] != 0f && v[k] * push[k] < 0f)
						v[k] = 0f;
				rb.velocity = v;
			}
		}

		// Shortest move along one axis that takes box a out of box b.
		internal static Vector3 PushOutOf(Bounds a, Bounds b)
		{
			Vector3 push = Vector3.zero;
			float best = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float up = b.max[k] - a.min[k], down = a.max[k] - b.min[k];
				float d = up < down ? up : -down;
				if (Mathf.Abs(d) < best)
				{
					best = Mathf.Abs(d);
					push = Vector3.zero;
					push[k] = d;
				}
			}
			return push;
		}

		// Slab test; as in Unity, a ray starting inside a box does not hit it.
		internal static bool RayBox(Ray ray, Bounds box, out float t, out Vector3 normal)
		{
			if (box.Contains(ray.origin))
			{
				t = 0f;
				normal = Vector3.zero;
				return false;
			}
			float tmin = 0f, tmax = float.MaxValue;
			Vector3 o = ray.origin, d = ray.GetDirection(), lo = box.min, hi = box.max;
			normal = -d;
			t = 0f;
			for (int k = 0; k < 3; k++)
			{
				if (Mathf.Abs(d[k]) < 1e-8f)
				{
					if (o[k] < lo[k] || o[k] > hi[k])
						return false;
					continue;
				}
				float t1 = (lo[k] - o[k]) / d[k], t2 = (hi[k] - o[k]) / d[k];
				float sign = -1f;
				if (t1 > t2)
				{
					float s = t1; t1 = t2; t2 = s;
					sign = 1f;
				}
				if (t1 > tmin)
				{
					tmin = t1;
					normal = Vector3.zero;
					normal[k] = sign;
				}
				tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax)
					return false;
			}
			t = tmin;
			return true;
		}
	}
}

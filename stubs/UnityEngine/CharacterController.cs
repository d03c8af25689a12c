// Stand-in for the Unity engine: CharacterController, a capsule kept as a box that slides against solid colliders.
using System.Collections.Generic;

namespace UnityEngine
{
	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 moveDirection { get; internal set; }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public float stepOffset = 0.3f;

		CollisionFlags flags;

		public bool isGrounded { get { return (flags & CollisionFlags.Below) != 0; } }
		public CollisionFlags collisionFlags { get { return flags; } }

		internal override Bounds GetWorldBounds() { return CapsuleToWorld(center, radius, height); }

		// Moves one axis at a time (Y first), stopping at the first solid collider in the way; a side blocked by
		// a ledge no higher than stepOffset is climbed. Hits are sent as OnControllerColliderHit afterwards.
		public CollisionFlags Move(Vector3 motion)
		{
			List<Collider> solids = new List<Collider>();
			foreach (Collider c in Physics.LiveColliders())
				if (!c.isTrigger && c != this && !Physics.Within(c.transform, transform) && Physics.CanTouch(this, c))
					solids.Add(c);

			// First step out of anything the controller was moved or spawned into.
			foreach (Collider c in solids)
			{
				Bounds me = bounds, b = c.bounds;
				if (OverlapsOther(me, b, -1))
					transform.position = transform.position + Physics.PushOutOf(me, b);
			}
			flags = CollisionFlags.None;
			List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
			int[] order = { 1, 0, 2 };
			foreach (int axis in order)
			{
				float d = motion[axis];
				if (d == 0f)
					continue;
				Collider hit = Sweep(solids, axis, ref d);
				if (hit != null && axis != 1 && StepUp(solids, axis, motion[axis], hit))
				{
					d = motion[axis];
					hit = Sweep(solids, axis, ref d);
				}
				Vector3 p = transform.position;
				p[axis] += d;
				transform.position = p;
				if (hit != null)
				{
					flags |= axis != 1 ? CollisionFlags.Sides : motion[axis] < 0f ? CollisionFlags.Below : CollisionFlags.Above;
					ControllerColliderHit h = new ControllerColliderHit();
					h.collider = hit;
					h.moveDirection = motion.normalized;
					hits.Add(h);
				}
			}
			foreach (ControllerColliderHit h in hits)
				if (this && h.collider)
					gameObject.SendMessage("OnControllerColliderHit", h, SendMessageOptions.DontRequireReceiver);
			return flags;
		}

		// Shortens d so the box stops at the nearest solid in the way; returns that collider.
		Collider Sweep(List<Collider> solids, int axis, ref float d)
		{
			Bounds me = bounds;
			Collider hit = null;
			foreach (Collider c in solids)
			{
				Bounds b = c.bounds;
				if (!OverlapsOther(me, b, axis))
					continue;
				if (d > 0f && me.max[axis] <= b.min[axis] + 1e-4f && me.max[axis] + d > b.min[axis])
				{
					d = Mathf.Max(0f, b.min[axis] - me.max[axis]);
					hit = c;
				}
				else if (d < 0f && me.min[axis] >= b.max[axis] - 1e-4f && me.min[axis] + d < b.max[axis])
				{
					d = Mathf.Min(0f, b.max[axis] - me.min[axis]);
					hit = c;
				}
			}
			return hit;
		}

		// Lifts onto a low ledge when there is room above it.
		bool StepUp(List<Collider> solids, int axis, float d, Collider ledge)
		{
			Bounds me = bounds;
			float rise = ledge.bounds.max.y - me.min.y;
			if (rise <= 0f || rise > stepOffset)
				return false;
			Bounds lifted = new Bounds(me.center + new Vector3(0f, rise + 1e-3f, 0f), me.size);
			Vector3 shift = Vector3.zero;
			shift[axis] = d;
			Bounds ahead = new Bounds(lifted.center + shift, lifted.size);
			foreach (Collider c in solids)
				if (c.bounds.Intersects(lifted) || c.bounds.Intersects(ahead))
					return false;
			transform.position = transform.position + new Vector3(0f, rise + 1e-3f, 0f);
			return true;
		}

		// True when the boxes overlap (strictly) on the axes other than the one moved along (-1: on all three).
		static bool OverlapsOther(Bounds a, Bounds b, int axis)
		{
			for (int k = 0; k < 3; k++)
				if (k != axis && (a.max[k] <= b.min[k] + 1e-4f || a.min[k] >= b.max[k] - 1e-4f))
					return false;
			return true;
		}
	}
}

// Stand-in for the Unity engine: Transform (hierarchy, local and world position/rotation/scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 m_lpos;
		Quaternion m_lrot = Quaternion.identity;
		Vector3 m_lscale = Vector3.one;
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_lpos; } set { m_lpos = value; } }
		public Quaternion localRotation { get { return m_lrot; } set { m_lrot = value; } }
		public Vector3 localScale { get { return m_lscale; } set { m_lscale = value; } }

		public Vector3 position
		{
			get { return m_parent == null ? m_lpos : m_parent.TransformPoint(m_lpos); }
			set { m_lpos = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_lrot : m_parent.rotation * m_lrot; }
			set { m_lrot = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// World scale here is the product of the local scales axis by axis, so the parents'
		/// rotations play no part. Unity derives lossyScale from the world matrix, which gives
		/// other values for a rotated child under a parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale { get { return m_parent == null ? m_lscale : Vector3.Scale(m_parent.lossyScale, m_lscale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		/// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (value == m_parent) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				m_lscale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}
		public int childCount { get { return m_children.Count; } }
		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_lpos + m_lrot * Vector3.Scale(m_lscale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null) p = m_parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_lrot) * (p - m_lpos);
			return new Vector3(Div(v.x, m_lscale.x), Div(v.y, m_lscale.y), Div(v.z, m_lscale.z));
		}
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }

		public void Rotate(float x, float y, float z) { m_lrot = m_lrot * Quaternion.Euler(x, y, z); }

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
	}
}

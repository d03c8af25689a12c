// Stand-in for the Unity engine: Component (owner GameObject, Unity 3 shortcut properties).
using System;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Component : Object
	{
		internal GameObject m_go;
		internal bool m_awoken, m_started, m_onEnabled;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go != null ? m_go.transform : null; } }
		public override string name { get { return m_go != null ? m_go.name : base.name; } set { if (m_go != null) m_go.name = value; else base.name = value; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public Component GetComponent(Type type) { return m_go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return m_go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return m_go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_go.GetComponentsInChildren<T>(); }

		internal Vector3 AbsScale()
		{
			Vector3 s = transform.lossyScale;
			return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
		}

		/// Called by the host once a frame, after Update and coroutines, for every component on an active GameObject.
		protected internal virtual void OnEngineFrame(float deltaTime) { }
		/// Called on each component clone made by Instantiate, after fields were copied and references remapped.
		protected internal virtual void AfterClone() { }
	}
}

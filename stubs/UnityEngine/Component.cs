// Stand-in for the Unity engine: Component (owner GameObject, Unity 3 shortcut properties, messages).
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
		public bool CompareTag(string tag) { return m_go.CompareTag(tag); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public Component GetComponent(Type type) { return m_go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return m_go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return m_go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return m_go.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_go.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { m_go.BroadcastMessage(methodName, value); }

		/// Called by the host once a frame, after Update and coroutines, for every component on an active GameObject.
		protected internal virtual void OnEngineFrame(float deltaTime) { }
		/// Called on each component clone made by Instantiate, after fields were copied and references remapped.
		protected internal virtual void AfterClone() { }
	}
}

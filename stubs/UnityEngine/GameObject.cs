// Stand-in for the Unity engine: GameObject (name, tag, layer, Unity 3 per-object active flag, components, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_comps = new List<Component>();
		internal bool m_active = true, m_asset, m_keep;
		internal string m_tag = "Untagged";
		Transform m_transform;

		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			EngineHost.Register(this);
			if (withTransform) Attach(new Transform());
		}

		internal void Attach(Component c)
		{
			c.m_go = this;
			m_comps.Add(c);
			if (c is Transform) m_transform = (Transform)c;
		}

		/// <summary>
		/// Any string is stored here; Unity throws when the tag is not defined in its tag list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool active { get { return m_active; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			EngineHost.ActiveChanged(this);
		}
		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform t in transform) t.gameObject.SetActiveRecursively(state);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in m_comps) if (c is T) found.Add((T)c);
			return found.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!m_active) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform t in m_transform.m_children)
				if ((c = t.gameObject.GetComponentInChildren(type)) != null) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<Component> found = new List<Component>();
			Collect(typeof(T), false, found);
			return found.ConvertAll(c => (T)c).ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!m_active && !includeInactive) return;
			foreach (Component c in m_comps) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform t in m_transform.m_children) t.gameObject.Collect(type, includeInactive, found);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// Awake (and OnEnable) run at once when the object is active; inactive objects get them when activated.
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			EngineHost.Wake(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in m_comps.ToArray())
				if (!c.m_destroyed) found |= EngineHost.Call(c, methodName, value, value != null);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		/// Active objects only; "a/b" names a child b of a parent a.
		public static GameObject Find(string name)
		{
			string[] path = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (path.Length == 0) return null;
			foreach (GameObject g in EngineHost.s_scene)
			{
				if (!g.m_active || g.m_destroyed || g.name != path[path.Length - 1]) continue;
				Transform t = g.transform;
				int i = path.Length - 2;
				for (; i >= 0 && (t = t.parent) != null && t.name == path[i]; i--) { }
				if (i < 0) return g;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.s_scene.FindAll(g => g.m_active && !g.m_destroyed && g.m_tag == tag).ToArray();
		}
	}
}

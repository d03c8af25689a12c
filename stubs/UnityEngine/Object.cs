// Stand-in for the Unity engine: Object, the base of every engine object (null semantics, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		int m_id = ++s_nextId;
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public int GetInstanceID() { return m_id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aa = Alive(a), bb = Alive(b);
			return aa && bb ? ReferenceEquals(a, b) : aa == bb;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		/// <summary>
		/// Equals compares references only, so a destroyed object is not Equal to null in this
		/// stub; Unity's Equals treats a destroyed object as null, as == does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return m_id; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) EngineHost.s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object obj)
		{
			Component c = obj as Component;
			GameObject g = c != null ? c.gameObject : obj as GameObject;
			if (g != null) g.m_keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		/// Live objects of the loaded scene (DontDestroyOnLoad ones too); components only on active GameObjects.
		/// The array's runtime type is the asked type, so `as Foo[]` works.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in EngineHost.s_scene.ToArray())
			{
				if (!g.m_active || g.m_destroyed) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.m_comps)
					if (type.IsInstanceOfType(c) && !c.m_destroyed) found.Add(c);
			}
			Object[] result = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, found.Count) : new Object[found.Count];
			found.CopyTo(result);
			return result;
		}
		public static Object[] FindSceneObjectsOfType(Type type) { return FindObjectsOfType(type); }

		public static Object Instantiate(Object original) { return Clone(original); }

		/// Deep clone of the object's hierarchy: components are MemberwiseClone'd, references to Objects inside the
		/// source hierarchy (fields, arrays, List<T>) point at the clones, then AfterClone, then Awake/OnEnable.
		static Object Clone(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component oc = original as Component;
			GameObject src = oc != null ? oc.gameObject : original as GameObject;
			if (src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.m_id = ++s_nextId;
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> comps = new List<Component>();
			GameObject root = CloneTree(src, null, map, comps);
			root.name = src.name + "(Clone)";
			root.transform.position = src.transform.position;
			root.transform.rotation = src.transform.rotation;
			foreach (Component c in comps) RemapFields(c, c.GetType(), map);
			foreach (Component c in comps) c.AfterClone();
			EngineHost.WakeTree(root);
			return oc != null ? (Object)map[oc] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> comps)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_tag = src.m_tag;
			go.layer = src.layer;
			go.m_active = src.m_active;
			map[src] = go;
			foreach (Component c in src.m_comps)
			{
				// MemberwiseClone copies every field, private and non-serialized ones too; Unity's
				// Instantiate copies only serialized fields and leaves the rest at their initial
				// values.
				Component k = (Component)c.MemberwiseClone();
				k.m_id = ++s_nextId;
				k.m_awoken = k.m_started = k.m_onEnabled = false;
				go.Attach(k);
				map[c] = k;
				comps.Add(k);
			}
			Transform t = go.transform;
			t.m_children = new List<Transform>();
			t.m_parent = parent;
			if (parent != null) parent.m_children.Add(t);
			foreach (Transform ch in src.transform.m_children)
				CloneTree(ch.gameObject, t, map, comps);
			return go;
		}

		static void RemapFields(object o, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)) continue;
					object v = f.GetValue(o);
					object n = Remap(v, map);
					if (!ReferenceEquals(v, n)) f.SetValue(o, n);
				}
		}

		// Objects inside the cloned hierarchy are swapped for their clones; arrays, List<T> and Dictionary<K,V>
		// are copied so the clone does not share them with its source.
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object n;
			if (v is Object) return map.TryGetValue(v, out n) ? n : v;
			Type type = v.GetType();
			if (map.TryGetValue(v, out n)) return n;
			if (type.IsArray)
			{
				Array a = (Array)((Array)v).Clone();
				map[v] = a;
				if (!type.GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(type);
				map[v] = l;
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
				return map[v] = Activator.CreateInstance(type, v);
			// Other class instances come back unchanged, so the source and the clone share them;
			// Unity gives each clone its own copy of a serializable nested class.
			return v;
		}
	}
}

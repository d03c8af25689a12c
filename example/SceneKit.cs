// The example's shared scene builders: objects, the main camera, GUI groups, push buttons and texts with their tags
// and elemData1, the text-style prefabs SimpleGUI loads, and blank placeholders for art.
using UnityEngine;

namespace Example
{
	public static class SceneKit
	{
		public static GameObject Obj(string name, Transform parent = null, string tag = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			if (tag != null) go.tag = tag;
			return go;
		}

		/// A blank stand-in for art: a material with an empty texture.
		public static Material Blank(string name)
		{
			Material m = new Material(Shader.Find("Unlit/Transparent"));
			m.name = name;
			m.mainTexture = new Texture2D(0, 0);
			return m;
		}

		/// The camera tagged MainCamera, with an Animation (a blank clip when clipName is given).
		public static Camera MainCamera(string clipName)
		{
			GameObject go = Obj("Main Camera", null, "MainCamera");
			go.transform.position = new Vector3(0f, 1f, -10f);
			Camera cam = go.AddComponent<Camera>();
			Animation anim = go.AddComponent<Animation>();
			if (clipName != null) anim.clip = new AnimationClip(clipName, 3f);
			return cam;
		}

		/// A top-level GUI group: a container at the screen centre, named and tagged after the group SimpleGUI shows.
		public static SimpleGUIContainer Group(string tag, bool shown)
		{
			SimpleGUIContainer group = Obj(tag, null, tag).AddComponent<SimpleGUIContainer>();
			group.isEnabled = shown;
			return group;
		}

		/// A push button under parent at an offset from it (screen fractions, y down), with a label.
		public static SimplePushButton Button(SimpleGUIElement parent, string name, string label, string data1, float x, float y)
		{
			SimplePushButton b = Element<SimplePushButton>(parent, name, label, x, y);
			b.elemData1 = data1;
			return b;
		}

		/// A quad element of type T with a label (none if null): under parent at an offset from it, shown as parent; or,
		/// with no parent, top-level (relPos from the upper left), hidden and tagged tag.
		public static T Element<T>(SimpleGUIElement parent, string name, string label, float x, float y, string tag = null) where T : SimpleQuad
		{
			if (parent != null) tag = parent.tag;
			T b = Obj(name, parent != null ? parent.transform : null, tag).AddComponent<T>();
			b.relPos = new Vector2(x, y);
			b.isEnabled = parent != null && parent.isEnabled;
			b.mat = Blank(name);
			b.size = new Vector2(0.3f, 0.1f);
			b.sizeIsScreenRel = true;
			if (label != null) Text(b.transform, name + "Label", label, 0f, 0f, tag, b.isEnabled);
			return b;
		}

		/// A text; relPos is from the upper left for a top-level text, an offset from the parent element otherwise.
		public static SimpleText Text(Transform parent, string name, string text, float x, float y, string tag, bool shown)
		{
			SimpleText t = Obj(name, parent, tag).AddComponent<SimpleText>();
			t.text = text;
			t.relPos = new Vector2(x, y);
			t.isEnabled = shown;
			return t;
		}

		/// The seven text styles SimpleGUI.Awake loads, for low and high resolution: a TextMesh and a MeshRenderer each.
		public static void RegisterTextStyles()
		{
			for (int i = 1; i <= 7; i++)
				foreach (string rez in new[] { "LowRez", "HighRez" })
				{
					string name = "TextStyle" + i + rez;
					EngineHost.RegisterResource("Framework/Prefabs/" + name, () =>
					{
						GameObject go = new GameObject(name, typeof(TextMesh), typeof(MeshRenderer));
						go.GetComponent<MeshRenderer>().material = Blank(name);
						return go;
					});
				}
		}
	}

	/// Points buttons at the GameConfig object, as an inspector link would: that object is only made at run time
	/// (MenuInit.Awake, which runs before this Awake), before SimpleGUI.Start collects the buttons' handlers.
	public class ConfigHandlerLink : MonoBehaviour
	{
		public SimplePushButton[] buttons;

		void Awake()
		{
			foreach (SimplePushButton b in buttons) b.objHandler = GameConfig.instance.gameObject;
		}
	}
}

// Stand-in for the Unity engine: renderers, materials, shaders, meshes, textures, text meshes, GUI textures and
// particle emitters as plain data (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

		// Any name is found; the same name gives the same Shader.
		public static Shader Find(string name)
		{
			Shader s;
			if (!byName.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				byName[name] = s;
			}
			return s;
		}

		public static void WarmupAllShaders() { }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public int renderQueue = 2000;

		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
			name = source.name;
			vectors = new Dictionary<string, Vector4>(source.vectors);
		}

		public bool HasProperty(string propertyName)
		{
			return propertyName == "_Color" || propertyName == "_MainTex" || vectors.ContainsKey(propertyName);
		}

		public void SetVector(string propertyName, Vector4 vector) { vectors[propertyName] = vector; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh mesh
		{
			get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; }
			set { m_Mesh = value; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		Material instance;

		// The renderer's own copy of its shared material, made on first use.
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material(Shader.Find("Diffuse"));
					sharedMaterial = instance;
				}
				return instance;
			}
			set { instance = sharedMaterial = value; }
		}

		// World box of a text mesh's text, of a mesh filter's vertices, or else of the object's scale.
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				if (text != null)
					return text.LocalBounds(transform);
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter != null && filter.mesh.vertices.Length > 0)
					return Bounds.Enclosing(transform, filter.mesh.vertices);
				return new Bounds(transform.position, AbsScale());
			}
		}

		// A clone makes its own material copy on first use instead of sharing the original's.
		protected internal override void AfterClone() { instance = null; }

		bool visible;
		static Object[] cameras = new Object[0];
		static int camerasFrame = -1;

		// OnBecameVisible / OnBecameInvisible when the box centre enters or leaves the view of an enabled camera that
		// draws the object's layer.
		protected internal override void OnEngineFrame(float deltaTime)
		{
			if (camerasFrame != Time.frameCount)
			{
				cameras = FindObjectsOfType(typeof(Camera));
				camerasFrame = Time.frameCount;
			}
			bool now = false;
			foreach (Camera c in cameras)
			{
				if (!enabled || !c || !c.enabled || (c.cullingMask & (1 << gameObject.layer)) == 0)
					continue;
				Vector3 p = c.WorldToScreenPoint(bounds.center);
				Rect r = c.pixelRect;
				if (p.z > 0f && p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height)
					now = true;
			}
			if (now != visible)
			{
				visible = now;
				gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public TextAlignment alignment;

		// Text is measured as half a unit per character and one unit per line before the transform's scale.
		internal Bounds LocalBounds(Transform t)
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines)
				longest = Mathf.Max(longest, l.Length);
			float w = longest * 0.5f, h = lines.Length;
			int col = (int)anchor % 3, row = (int)anchor / 3;
			float left = -w * col * 0.5f, top = h * row * 0.5f;
			Vector3 a = t.TransformPoint(new Vector3(left, top - h, 0f)), b = t.TransformPoint(new Vector3(left + w, top, 0f));
			return Bounds.FromMinMax(Vector3.Min(a, b), Vector3.Max(a, b));
		}
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
	}

	// Legacy particles: only the emitting switch is kept.
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;

		public void ClearParticles() { }
	}
}

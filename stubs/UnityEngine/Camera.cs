// Stand-in for the Unity engine: Camera with real perspective/orthographic projection to screen pixels.
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		// Normalized viewport rectangle.
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// The enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				GameObject[] tagged = GameObject.FindGameObjectsWithTag("MainCamera");
				if (tagged != null)
					foreach (GameObject go in tagged)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled)
							return c;
					}
				return null;
			}
		}

		internal Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		float aspect
		{
			get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; }
		}

		// Half sizes of the view at distance 1 (perspective) or of the whole view (orthographic).
		Vector2 HalfView()
		{
			float h = orthographic ? orthographicSize : (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f);
			return new Vector2(h * aspect, h);
		}

		// Screen pixels (origin lower left); z is the distance in front of the camera in world units.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView();
			float k = orthographic || v.z == 0f ? 1f : 1f / v.z;
			Rect r = pixelRect;
			return new Vector3(r.x + (v.x * k / half.x + 1f) * 0.5f * r.width, r.y + (v.y * k / half.y + 1f) * 0.5f * r.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector2 half = HalfView();
			float k = orthographic ? 1f : position.z;
			Vector3 v = new Vector3(((position.x - r.x) / r.width * 2f - 1f) * half.x * k, ((position.y - r.y) / r.height * 2f - 1f) * half.y * k, position.z);
			return transform.position + transform.rotation * v;
		}

	}
}

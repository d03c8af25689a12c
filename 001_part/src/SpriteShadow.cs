/*
 * Gives a sprite a flat square shadow. Awake creates a child object whose mesh renderer uses
 * shadowMaterial, and Start builds a spriteSize-wide quad lying in the XZ plane. Update casts a
 * ray down from one unit above the sprite against world and moving-platform layers, then places
 * the quad shadowOffsetY above the hit and tilts it to the surface normal. With no hit within 100
 * units, the shadow is hidden and parked far below.
 */
using UnityEngine;

public class SpriteShadow : MonoBehaviour
	{
	public Material shadowMaterial;
	public float spriteSize 			= 1f;
	public float shadowOffsetY			= 0.05f;
	
	private Transform myTransform;
	private GameObject objShadow;
	private Transform shadowTransform;
	private Mesh shadowMesh;
	
	private Ray ray;
	private RaycastHit rayHit;
	private int rayMask;
	
	private Vector3 startRay;
	private Vector3 shadowPos;
	
	private MeshRenderer shadowRenderer;

	void Awake ()
		{		
		// cache
		myTransform = transform;

		// create the shadow object
		objShadow 						= new GameObject("SpriteShadow");
		shadowTransform 				= objShadow.transform;
		shadowTransform.parent 			= transform;
		shadowTransform.localPosition 	= Vector3.zero;
		shadowTransform.localRotation 	= Quaternion.identity;

		// create the mesh
		MeshFilter mf 					= (MeshFilter)objShadow.AddComponent(typeof(MeshFilter));
		shadowRenderer 					= (MeshRenderer)objShadow.AddComponent(typeof(MeshRenderer));
		shadowRenderer.material 		= shadowMaterial;
		shadowMesh 						= mf.mesh;

		// ray cast mask
		rayMask = 0;
		// Masking with 31 keeps the shift count within an int's 32 bits.
		rayMask |= 1 << (EtGameMgr.LAYER_MOVING_PLATFORM & 31);
		rayMask |= 1 << (EtGameMgr.LAYER_WORLD & 31);
		}
		
	void Start ()
		{
		Vector3[] vertices 				= new Vector3[4];
		Vector2[] uvs 					= new Vector2[4];
		int[] triangles 				= new int[6];

		// build mesh
		float spriteWidth 				= spriteSize/2;
		// Half-width corners: spriteSize 1 puts them at plus or minus 0.5 on x and z.
		vertices[0] 					= new Vector3(-spriteWidth, 0,	-spriteWidth);
		vertices[1] 					= new Vector3(-spriteWidth, 0,	spriteWidth);
		vertices[2] 					= new Vector3(spriteWidth, 	0,	spriteWidth);
		vertices[3] 					= new Vector3(spriteWidth, 	0,	-spriteWidth);

		uvs[0] 							= new Vector2(0, 0);
		uvs[1] 							= new Vector2(0, 1);
		uvs[2] 							= new Vector2(1, 1);
		uvs[3] 							= new Vector2(1, 0);

		// Triangles 0-1-2 and 0-2-3 share the 0-2 diagonal and together cover the square.
		triangles[0] 					= 0;
		triangles[1] 					= 1;
		triangles[2] 					= 2;
		triangles[3] 					= 0;
		triangles[4] 					= 2;
		triangles[5] 					= 3;

		shadowMesh.Clear();
		shadowMesh.vertices 			= vertices;
		shadowMesh.uv 					= uvs;
		shadowMesh.triangles 			= triangles;
		
		ray 							= new Ray(Vector3.zero, new Vector3(0, -1, 0));
		}
		
	void Update ()
		{
		// raycast down to see if the sprite has collided with anything
		startRay 						= myTransform.position;
		// Starting one unit up lets the ray still find ground when the sprite sits on it or
		// slightly into it.
		startRay.y 						+= 1;
		ray.origin 						= startRay;
		if (Physics.Raycast(ray, out rayHit, 100, rayMask))
			{
			shadowRenderer.enabled 			= true;
			shadowPos 						= rayHit.point;
			// The small lift keeps the quad from z-fighting with the surface it lies on.
			shadowPos.y 					+= shadowOffsetY;
			shadowTransform.position 		= shadowPos;
			// Turns the quad's up axis onto the hit normal, so it lies flat on slopes.
			shadowTransform.rotation 		= Quaternion.FromToRotation(Vector3.up, rayHit.normal);
			}
		else
			{
			shadowRenderer.enabled 		= false;
			shadowTransform.position 	= new Vector3(0, -10000, 0);
			}
		}
	

	}

using UnityEngine;
using System.Collections;

/// <summary>
/// An element drawn as a mesh of quads with the material mat (usually an atlas), built in the
/// element's local space. Build it with allocateQuads, addQuad for each quad, then updateMesh.
/// </summary>
public class SimpleGUIMesh : SimpleGUIElement
{
	public Material mat;
	
	/// <summary>
	/// Lower left UV of the image and its UV size; uv2LL is a second image of the same size.
	/// </summary>
	public Vector2 uvLL;
	public Vector2 uvSize = new Vector2(1f, 1f);
	public Vector2 uv2LL;
	
	/// <summary>
	/// Size in world units, or in fractions of the screen when sizeIsScreenRel is set.
	/// </summary>
	public Vector2 size = new Vector2(1f, 1f);
	public bool sizeIsScreenRel;
	
	protected MeshRenderer meshRenderer;
	
	// four entries per quad, in the order lower left, upper left, upper right, lower right
	protected Vector3[] myVertices;
	protected Vector2[] myUv;
	private Color[] myColors;
	private int[] myTriangles;
	private int numQuads;
	
	private Mesh mesh;
	private Color color = Color.white;
	
	
	/// <summary>
	/// A size left at zero takes the pixel size of the image on screen.
	/// </summary>
	protected void initMeshSize()
	{
		if (size.x == 0f && size.y == 0f && mat != null && mat.mainTexture != null)
		{
			// the GUI camera shows 2*ORTHO_SIZE world units over the screen height
			float unitsPerPixel = 2f*SimpleGUI.ORTHO_SIZE/Screen.height;
			size = new Vector2(uvSize.x*mat.mainTexture.width*unitsPerPixel, uvSize.y*mat.mainTexture.height*unitsPerPixel);
		}
	}
	
	/// <summary>
	/// Adds the mesh filter, renderer and mesh. Later calls keep the mesh already made.
	/// </summary>
	public void createMesh()
	{
		if (mesh != null)
		{
			return;
		}
		
		MeshFilter meshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
		if (meshFilter == null)
		{
			meshFilter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
		}
		
		meshRenderer = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
		if (meshRenderer == null)
		{
			meshRenderer = (MeshRenderer)gameObject.AddComponent(typeof(MeshRenderer));
		}
		if (mat != null)
		{
			meshRenderer.material = mat;
		}
		
		mesh = meshFilter.mesh;
	}
	
	/// <summary>
	/// Makes room for n quads; the next addQuad writes the first one.
	/// </summary>
	public void allocateQuads(int n)
	{
		myVertices = new Vector3[4*n];
		myUv = new Vector2[4*n];
		myColors = new Color[4*n];
		myTriangles = new int[6*n];
		numQuads = 0;
		
		for (int i = 0; i < myColors.Length; i++)
		{
			myColors[i] = color;
		}
	}
	
	public void addQuad(Vector2 uvMin, Vector2 uvMax, Vector2 posMin, Vector2 posMax)
	{
		int v = numQuads*4;
		myVertices[v] = new Vector3(posMin.x, posMin.y, 0f);
		myVertices[v+1] = new Vector3(posMin.x, posMax.y, 0f);
		myVertices[v+2] = new Vector3(posMax.x, posMax.y, 0f);
		myVertices[v+3] = new Vector3(posMax.x, posMin.y, 0f);
		
		myUv[v] = new Vector2(uvMin.x, uvMin.y);
		myUv[v+1] = new Vector2(uvMin.x, uvMax.y);
		myUv[v+2] = new Vector2(uvMax.x, uvMax.y);
		myUv[v+3] = new Vector2(uvMax.x, uvMin.y);
		
		// two clockwise triangles, facing the GUI camera
		int t = numQuads*6;
		myTriangles[t] = v;
		myTriangles[t+1] = v+1;
		myTriangles[t+2] = v+2;
		myTriangles[t+3] = v;
		myTriangles[t+4] = v+2;
		myTriangles[t+5] = v+3;
		
		numQuads++;
	}
	
	/// <summary>
	/// Hands the vertices, UVs and colours to the mesh.
	/// </summary>
	public void updateMesh()
	{
		mesh.Clear();
		mesh.vertices = myVertices;
		mesh.uv = myUv;
		mesh.colors = myColors;
		mesh.triangles = myTriangles;
	}
	
	/// <summary>
	/// Sets the image's UVs; SimpleQuad sets them on its one quad. Call updateMesh afterwards.
	/// </summary>
	public virtual void updateUVs(Vector2 lowerLeftUV, Vector2 upperRightUV)
	{
	}
	
	/// <summary>
	/// Tints every vertex. The colours go to the mesh at once, so no updateMesh is needed.
	/// </summary>
	public void setColor(Color c)
	{
		color = c;
		
		if (myColors != null)
		{
			for (int i = 0; i < myColors.Length; i++)
			{
				myColors[i] = c;
			}
			
			mesh.colors = myColors;
		}
	}
	
	public MeshRenderer getMeshRenderer()
	{
		return meshRenderer;
	}
	
	public override void onShow()
	{
		if (meshRenderer != null)
		{
			meshRenderer.enabled = true;
			calcScreenRect();
		}
	}
	
	public override void onHide()
	{
		if (meshRenderer != null)
		{
			meshRenderer.enabled = false;
		}
	}
	
	public override void setClipRect(Vector4 clipRect)
	{
		meshRenderer.material.SetVector("_ClipRect", clipRect);
	}
	
	/// <summary>
	/// Fades the tint to each of anim.colors in turn, in real time.
	/// </summary>
	public override void animateColors(SimpleGUIElementAnimator anim)
	{
		StartCoroutine(doAnimateColors(anim));
	}
	
	private IEnumerator doAnimateColors(SimpleGUIElementAnimator anim)
	{
		float delay = anim.startDelay;
		while (delay > 0f)
		{
			yield return null;
			delay -= SimpleGUI.instance.timeDeltaReal;
		}
		
		for (int i = 0; i < anim.colors.Length; i++)
		{
			Color start = color;
			float elapsed = 0f;
			while (elapsed < anim.animTimes[i])
			{
				setColor(Color.Lerp(start, anim.colors[i], elapsed/anim.animTimes[i]));
				yield return null;
				elapsed += SimpleGUI.instance.timeDeltaReal;
			}
			setColor(anim.colors[i]);
		}
	}
}

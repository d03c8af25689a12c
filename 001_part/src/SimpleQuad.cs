using UnityEngine;

/// <summary>
///  SimpleQuad is the fundamental unit of displayed art
///  in SimpleGUI. Use it to display single image elements 
///  on the GUI.
/// </summary>

[AddComponentMenu("SimpleGUI/SimpleQuad")]
public class SimpleQuad : SimpleGUIMesh
{	
	public static float factor43 = 0.8f;
	public static float factor169 = 1.3f;
	public static bool adjustSizeForScreenRatio = true;
	/// <summary>
	/// Does setup to create the quad mesh.
	/// </summary>
	public override void init()
	{	
		if (initialized)
		{
			return;
		}
		
		// Read before base.init so screen-relative sizes can be scaled by the current screen
		// shape.
		float ssAspectRatio = (float)Screen.width/(float)Screen.height;
		
		base.init();
		initMeshSize();		
		

		//the following code is designed to:
		//offset the side that is scaled more than the other
		//by resizing so that the element takes up roughly same amount of space on screen.
		float scaleFactor = 1f;
		// Aspect scaling only applies to absolute sizes; screen-relative sizes already follow the
		// screen. For example a 16:9 screen turns size (2,1) into (2.6,1.3).
		if (adjustSizeForScreenRatio && !sizeIsScreenRel)
		{
			if (SimpleGUI.aspect == SimpleGUI.ScreenAspect.Aspect16x9)
			{
				scaleFactor = factor169;
			}
			else if (SimpleGUI.aspect == SimpleGUI.ScreenAspect.Aspect4x3)
			{
				scaleFactor = factor43;
			}
			size *= scaleFactor;
		}

		// Screen-relative sizes are fractions of the camera view: the view is 2*ORTHO_SIZE tall
		// and 2*ORTHO_SIZE*aspect wide.
		if (sizeIsScreenRel) {
			size.x *= 2f*SimpleGUI.ORTHO_SIZE*ssAspectRatio;
			size.y *= 2f*SimpleGUI.ORTHO_SIZE;

			// A zero component means keep it square, so a zero width takes the height and a zero
			// height takes the width.
			if (size.x == 0f)
			{
				size.x = size.y;
			}

			if (size.y == 0f)
			{
				size.y = size.x;
			}
		}

		createQuad();
		
		//add ourself to simpleGUI via handler
		SimpleGUI.instance.addElement(this, false);
		
	}	
				
	public void createQuad()
	{
		createMesh();
		updateQuadGeometry();
		updatePosition();
	}
	
	/// <summary>
	/// Updates the quad's geometry, useful for setting a new size on the fly.
	/// </summary>
	public void updateQuadGeometry()
	{
		allocateQuads(1);
		// The quad is centered on the transform, so its vertices span from -size/2 to +size/2.
		Vector2 ll = new Vector2(-0.5f*size.x, -0.5f*size.y);
		Vector2 ur = new Vector2(0.5f*size.x, 0.5f*size.y);
		addQuad(uvLL, uvLL+uvSize, ll, ur);
		updateMesh();
	}
		
	public override void calcScreenRect()
	{
		// Vertices 0 and 2 are the lower left and upper right corners as laid out by addQuad; the
		// rectangle assumes no rotation.
		screenLL = (Vector2)myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[0]));	
		screenUR = (Vector2)myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[2]));		
		r.Set(screenLL.x, screenLL.y, screenUR.x-screenLL.x, screenUR.y-screenLL.y);
		
	}
	
	/// <summary>
	/// Changes the size of the quad geometry.
	/// </summary>
	/// <param name="newSize">New size.</param>
	public void setSize(Vector2 newSize)
	{
		size = newSize;	
		updateQuadGeometry();
	}

	/// <summary>
	/// Scales the element between 0,0 - 1,1 from the lower left.
	/// updateMesh and calcScreenRect will be called.
	/// </summary>
	/// <param name="currentScale">Current scale from 0,0 - 1,1</param>
	public void meshScaleParametric(Vector2 currentScale)
	{		
		allocateQuads(1);
		Vector2 ll = new Vector2(-0.5f*size.x, -0.5f*size.y);
		// The lower left corner stays fixed while the upper right moves. The UV range shrinks by
		// the same factor, so the image is cropped, not squashed; for example scale (0.5,1) shows
		// the left half.
		Vector2 ur = ll+new Vector2(size.x*currentScale.x, size.y*currentScale.y);
		Vector2 uvScale = new Vector2(uvSize.x*currentScale.x, uvSize.y*currentScale.y);
		addQuad(uvLL, uvLL+uvScale, ll, ur);
		updateMesh();
		calcScreenRect();
	}
	
	/// <summary>
	/// Scales the element between 0,0 - 1,1 from the upper right.
	/// updateMesh and calcScreenRect will be called.
	/// </summary>
	/// <param name="currentScale">Current scale from 0,0 - 1,1</param>
	public void meshScaleParametricLeftToRight(Vector2 currentScale)
	{		
		allocateQuads(1);
		Vector2 ur = new Vector2(0.5f*size.x, 0.5f*size.y);
		// The upper right corner stays fixed, so the quad grows toward the lower left, and the UVs
		// are cropped from the upper right.
		Vector2 ll = ur-new Vector2(size.x*currentScale.x, size.y*currentScale.y);
		Vector2 uvScale = new Vector2(uvSize.x*currentScale.x, uvSize.y*currentScale.y);
		addQuad(uvLL+uvSize-uvScale, uvLL+uvSize, ll, ur); 
		updateMesh();
		calcScreenRect();
	}
	
	//****************************************
	// These functions are used for uv animation
	//****************************************
	public override void updateUVs(Vector2 lowerLeftUV, Vector2 upperRightUV)
	{
		// The order lower left, upper left, upper right, lower right must match the vertex order
		// addQuad writes.
		myUv[0] = new Vector2(lowerLeftUV.x, lowerLeftUV.y);
		myUv[1] = new Vector2(lowerLeftUV.x, upperRightUV.y);
		myUv[2] = new Vector2(upperRightUV.x, upperRightUV.y);
		myUv[3] = new Vector2(upperRightUV.x, lowerLeftUV.y);
	}
	
}

using UnityEngine;

/// <summary>
/// Sliced quad builds its image from three quads: the lower left
/// corner, the left edge and the center, each inset by
/// borderSlicePercent.
///</summary>

[AddComponentMenu("SimpleGUI/SlicedQuad")]
public class SlicedQuad : SimpleQuad
{
	public float borderSlicePercent = 0.04f;
	
	//****************************************
	// SimpleGUIElement functions
	//****************************************	
	public override void init()
	{
		// Replaces the SimpleQuad init entirely: no aspect scaling, size or initialized guard
		// apply here.
		myTransform = transform;
		myCam = SimpleGUI.instance.getCamera();
		createSlicedQuad();
		SimpleGUI.instance.addElement(this, false);
	}
	
	
	//****************************************
	// SlicedQuad specific methods
	//****************************************		
	public void createSlicedQuad()
	{
		createMesh();
		
		// corner, left edge and center
		allocateQuads(3);
		
		// Geometry is a unit square; borderSlicePercent is used both as a UV offset and as a
		// local-space offset.
		Vector2 ll = new Vector2(-0.5f, -0.5f);
		Vector2 ur = new Vector2(0.5f, 0.5f);
		Vector2 slice = new Vector2(borderSlicePercent, borderSlicePercent);
		
		Vector2 topCorner = uvLL+uvSize;
		Vector2 sliceCorner = new Vector2(uvLL.x, topCorner.y);
		
		// Quad 0 is the corner and quad 2 the centre, so the panel runs from vertex 0 to vertex 10.
		addQuad(uvLL, uvLL+slice, ll, ll+slice);
		addQuad(new Vector2(uvLL.x, uvLL.y+borderSlicePercent), new Vector2(sliceCorner.x+borderSlicePercent, sliceCorner.y-borderSlicePercent), 
				new Vector2(ll.x, ll.y+borderSlicePercent), new Vector2(ll.x+borderSlicePercent, ur.y-borderSlicePercent));
		addQuad(new Vector2(uvLL.x+borderSlicePercent, uvLL.y+borderSlicePercent), new Vector2(topCorner.x-borderSlicePercent, topCorner.y-borderSlicePercent), 
				new Vector2(ll.x+borderSlicePercent, ll.y+borderSlicePercent), new Vector2(ur.x-borderSlicePercent, ur.y-borderSlicePercent));

	
		updateMesh();
		updatePosition();
	}
	
	public override void calcScreenRect()
	{
		screenLL = (Vector2)myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[0]));	
		
		//*********** WARNING!.....this will work incorrectly if you rotate the textureMesh
		screenUR = (Vector2)myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[10]));		
		r.Set(screenLL.x, screenLL.y, screenUR.x-screenLL.x, screenUR.y-screenLL.y);
		
	}
	

}

using UnityEngine;

/// <summary>
/// Shows a 3D object (a model, a weapon, or a prefab with a label) on the GUI: setObject puts the
/// object under the element, on the element's GUI layer, and shows it while the element is shown.
/// </summary>
[AddComponentMenu("SimpleGUI/SimpleObject")]
public class SimpleObject : SimpleGUIElement
{
	public GameObject myObject;
	
	// the object's first renderer, which gives the screen rectangle
	protected Renderer myRenderer;
	
	public override void init()
	{
		if (initialized)
		{
			return;
		}
		
		base.init();
		
		// registered first, so the object below gets the GUI layer
		SimpleGUI.instance.addElement(this, false);
		
		if (myObject != null)
		{
			setObject(myObject);
		}
	}
	
	public void setObject(GameObject obj)
	{
		myObject = obj;
		myRenderer = null;
		
		if (obj == null)
		{
			return;
		}
		
		obj.transform.parent = transform;
		obj.transform.localPosition = Vector3.zero;
		setLayer(obj.transform, gameObject.layer);
		
		obj.SetActiveRecursively(true);
		myRenderer = (Renderer)obj.GetComponentInChildren(typeof(Renderer));
		if (!isEnabled)
		{
			obj.SetActiveRecursively(false);
		}
	}
	
	private static void setLayer(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		for (int i = 0; i < t.childCount; i++)
		{
			setLayer(t.GetChild(i), layer);
		}
	}
	
	public override void onShow()
	{
		if (myObject != null)
		{
			myObject.SetActiveRecursively(true);
		}
		calcScreenRect();
	}
	
	public override void onHide()
	{
		if (myObject != null)
		{
			myObject.SetActiveRecursively(false);
		}
	}
	
	public override Bounds getWorldBounds()
	{
		if (myRenderer != null)
		{
			return myRenderer.bounds;
		}
		return base.getWorldBounds();
	}
}

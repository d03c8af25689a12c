using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SimpleSlider is a slider GUI element similair to what you would see on 
/// a monitor to adjust brightness or contrast. It is basically a rect where 
/// a button inside of the rect can slide from side to side. The slider value 
/// is stored in the elemFloat variable of the SimpleGUIElement class.
///</summary>

[AddComponentMenu("SimpleGUI/SimpleSlider")]
public class SimpleSlider : SimpleQuad
{
    /// <summary>
    ///  Optional game object that's event handler will be used for slider callbacks. 
    /// The event handlers on this game object will be called first followed
    /// by the handlers on the SimpleSlider object
    /// </summary>
    public GameObject objHandler;
    
	// the slider's button material
	public Material matSliderButton;

	// the slider button uv coord
	public Vector2 uvSliderButton;

	/// <summary>
	/// UV size of the slider's button.
	/// </summary>	
	public Vector2 uvSliderSize = new Vector2(1, 1);

	protected List<SimpleEventHandler> btnHandlers = new List<SimpleEventHandler>();

	protected float screenSizeSlider;
	protected float sliderHalfScreenSize;

	protected SimpleQuad btnSlider;
	protected Transform tButton;
	private float scratchAxisValue;
	

	public override void init()
	{			
		if (initialized)
		{
			return;
		}
		
		// The authored size is kept because base.init rescales size; it becomes the square
		// button's edge.
		Vector2 ssSize = size;

		base.init();
				
		//apply size since its not called by init chain
		if (sizeIsScreenRel)
		{
			// Screen-relative sizes are converted by base.init, so the converted value is used for
			// them instead.
			ssSize = size;
		}

		// Handlers on objHandler come first, then handlers on this object, so they are called in
		// that order.
		if (objHandler != null)
		{
			SimpleEventHandler[] btnHandlers = objHandler.GetComponents<SimpleEventHandler>();
			foreach (SimpleEventHandler btnHandler in btnHandlers)
			{				
				this.btnHandlers.Add(btnHandler);
			}
		}
		
		SimpleEventHandler[] btnHandlers1 = gameObject.GetComponents<SimpleEventHandler>();
		foreach (SimpleEventHandler btnHandler1 in btnHandlers1)
		{				
			this.btnHandlers.Add(btnHandler1);				
		}
		
		if (this.btnHandlers.Count < 1)
		{
			print("Warning no button handlers for slide : " + name);				
		}
		
		SimpleGUI.instance.addElement(this, true);
		
		
		GameObject objSlider = new GameObject("SliderButton");
		tButton = objSlider.transform;
		// The slider button is a child quad whose side equals the track height.
		btnSlider = (SimpleQuad)objSlider.AddComponent(typeof(SimpleQuad));
		
		if (matSliderButton != null)
		{
			btnSlider.mat = matSliderButton;
		}
		else {
			btnSlider.mat = mat;
		}
		btnSlider.anchorPoint = SimpleGUIElement.AnchorPoint.CENTER;
		btnSlider.guiLayer = guiLayer;
		btnSlider.relPos = new Vector2(0f, 0f);
		
		
		btnSlider.useAutoLayout = false;
		
		btnSlider.size = new Vector2(ssSize.y, ssSize.y);		
		btnSlider.uvLL = uvSliderButton;
		btnSlider.uvSize = uvSliderSize;
		btnSlider.isEnabled = this.isEnabled;
		
		tButton.parent = myTransform;
		btnSlider.init();
		// One queue step above its own material so it draws over the track.
		btnSlider.getMeshRenderer().material.renderQueue = btnSlider.getMeshRenderer().material.renderQueue+1;
		
		tButton.parent = myTransform;
		tButton.localPosition = new Vector3(0f, 0f, 0f);
		
		
		// Half the button's screen width keeps the button centre inset, so the button never sticks
		// out past either end.
		this.sliderHalfScreenSize = btnSlider.r.getWidth()*0.5f;
		
		
		 
		this.updateSlider(this.elemFloat);	
	}
	
	//****************************************
	// Event functions
	//****************************************
	public override void calcScreenRect()
	{
		screenLL = (Vector2)myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[0]));	
		screenUR = (Vector2)myCam.WorldToScreenPoint(myTransform.TransformPoint(myVertices[2]));		
		r.Set(screenLL.x, screenLL.y, screenUR.x-screenLL.x, screenUR.y-screenLL.y);
	}
	
	/// <summary>
	/// This function is called when the function is shown, for example
	/// when it is in its 'active state'.
	/// </summary>
	public override void onShow()
	{
		meshRenderer.enabled = true;
		btnSlider.getMeshRenderer().enabled = true;
		
		calcScreenRect();
		updateSlider(elemFloat);	
		
		if (btnHandlers != null)
		{
			foreach (SimpleEventHandler btnHandler in btnHandlers)
			{
				btnHandler.onShowElement(this);
			}
		}
	}
	
	/// <summary>
	/// This function is called when the function is hidden,
	/// for example when is in its 'inactive state'.
	/// </summary>	
	public override void onHide()
	{
		meshRenderer.enabled = false; 
		
		btnSlider.getMeshRenderer().enabled = false;
	}
	
	
	
	/// <summary>
	/// This functions changes the position
	/// of the slider button to reflect the
	/// slider's current elemFloat value.
	/// </summary>
	/// <param name="t">Slider value between 0 and 1.</param>
	public void updateSlider(float t)
	{
		elemFloat = Mathf.Clamp(t, 0f, 1f);
		Vector2 pos = getCurrentScreenPos();
		
		// For example, with the track from x=100 to x=300 and a 20 px button, t=0.5 puts the
		// button centre at x=200, and t runs over 110 to 290.
		float sX = Mathf.Lerp(screenLL.x + sliderHalfScreenSize, screenUR.x - sliderHalfScreenSize, elemFloat);
		
		btnSlider.setPositionScreenAbsolute(new Vector2(sX, pos.y));
	}
	
	//****************************************
	// Code for slider updates based on moving 
	// its button 
	//****************************************
	public void updateFromScreenPos(Vector2 screenPos)
	{					
		Vector2 pos1 = screenPos;
		float sX = this.screenLL.x + this.sliderHalfScreenSize;
		float sY = this.screenUR.x - this.sliderHalfScreenSize;
		
		if (pos1.x < sX)
		{
			pos1.x = sX;
		}
		
		if (pos1.x > sY)
		{
			pos1.x = sY;
		}
		
		// The position has already been clamped to the inset range, so t stays between 0 and 1. If
		// the track is no wider than the button, the divisor is zero or negative.
		float t = (pos1.x-sX)/(sY-sX);
			
		updateSlider(t);
	}
		
	/// <summary>
	/// Called when the input is pressed/holding,
	/// and the pointer is in the button's bounds.
	/// </summary>
	public override bool  processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId)
	{
		// Handlers read the new value from elemFloat, so it is updated before they are called.
		updateFromScreenPos(pos);
		
		foreach (SimpleEventHandler btnHandler in btnHandlers)
		{
			btnHandler.onEvent(this);
		}
		
		return true;
	}
	
	/// <summary>
	/// Called when the input is released; updates the slider
	/// from the position and notifies the handlers.
	/// </summary>
	/// <returns>Always true.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="fingerId">Finger identifier.</param>
	public override bool  processReleased(Vector2 pos, int fingerId)
	{
		updateFromScreenPos(pos);
			
		foreach (SimpleEventHandler btnHandler in btnHandlers)
		{
			btnHandler.onEvent(this);
		}
				
		return true;
	}
	
}

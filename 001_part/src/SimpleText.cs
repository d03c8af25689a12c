using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Class used to render text onto the GUI Layer. Use it to create text labels on your screen.
/// </summary>
[AddComponentMenu("SimpleGUI/SimpleText")]
public class SimpleText : SimpleGUIElement
{
	
	/// <summary>
	/// SimpleGUI.TextStyle represents the 
	/// text style of this object, used to pick
	/// the text prefab.
	/// </summary>
	public SimpleGUI.TextStyle textStyle;
	
	/// <summary>
	/// This is the text that will be displayed on-screen
	/// </summary>
	public string text;
	
	/// <summary>
	/// If non-zero, SimpleText will automatically split text into
	/// lines of at most this many characters.
	/// </summary>
	public int autoSplitLineLength;
	
	/// <summary>
	/// Position of the label relative to the SimpleText element.
	/// </summary>
	public SimpleGUIElement.LabelPos labelPos;
	
	/// <summary>
	/// Game object whose event handlers are notified
	/// when the text is shown.
	/// </summary>
	public GameObject objHandler;
	
	// are we creating shadow for this text
	public bool createShadow = true;
	
	// the TextMesh associated with this. TextMesh is Unity's way of rendering text
	protected TextMesh textMesh;
	
	// the mesh renderer for textMesh
	protected MeshRenderer meshRenderer;
	
	// the textMesh's shadow
	protected TextMesh textMeshShadow;
	
	// mesh renderer for shadow...
	protected MeshRenderer meshRendererShadow;

	protected List<SimpleEventHandler> refreshHandlers = new List<SimpleEventHandler>();
	
	/// <summary>
	/// TextAlignment enum describes the alignment of the text
	/// </summary>
	public TextAlignment textAlignment = TextAlignment.Center;
	
	public static SimpleText create(string txt)
	{
		return create(txt, true, SimpleGUI.TextStyle.TextStyle1);
	}
	
	public static SimpleText create(string txt, bool createShadow, SimpleGUI.TextStyle textStyle)
	{
		GameObject go = new GameObject("SimpleText");
		go.transform.parent = SimpleGUI.instance.transform;
		SimpleText st = (SimpleText)go.AddComponent<SimpleText>();					
		
		st.text = txt;
		st.createShadow = createShadow;
		st.textStyle = textStyle;
		st.init();
		
		
		return st;
	}
	
	/// <summary>
	/// Called to setup the text. Basically finds the set font, creates the text meshes
	/// (and shadow if enabled) and establishes some internal reference.
	/// </summary>
	public override void init()
	{		
		if (initialized)
		{
			return;
		}
		
		// Shadow creation is always turned off here, so the createShadow flag and create's
		// argument have no effect.
		createShadow = false;
		
		base.init();
		
		if (objHandler != null)
		{
			SimpleEventHandler[] refreshHandlers = objHandler.GetComponents<SimpleEventHandler>();
			foreach (SimpleEventHandler refreshHandler in refreshHandlers)
			{				
				this.refreshHandlers.Add(refreshHandler);
			}
		}
		
		SimpleEventHandler[] refreshHandlers1 = gameObject.GetComponents<SimpleEventHandler>();
		foreach (SimpleEventHandler refreshHandler in refreshHandlers1)
		{				
			this.refreshHandlers.Add(refreshHandler);
		}
		
		// Must come before createText, which needs myTransform and the camera set up by base.init.
		SimpleGUI.instance.addElement(this, false);
		createText();
		setText(text);		
	}
	
	/// <summary>
	/// Creates a reference to the actual font texts
	/// and creates the TextMesh and optionally creates a shadow
	/// </summary>
	public void createText()
	{		
		GameObject copyTextObj;			
		
		copyTextObj = Instantiate(SimpleGUI.instance.getTextPrefab(textStyle)) as GameObject;		
		copyTextObj.transform.parent = myTransform;
		copyTextObj.transform.localPosition = Vector3.zero;
		copyTextObj.layer = gameObject.layer;
		
		meshRenderer = (MeshRenderer)copyTextObj.GetComponent(typeof(MeshRenderer));							
		textMesh = (TextMesh)copyTextObj.GetComponent(typeof(TextMesh));
		// Text draws three queue steps above its material, above a slider button's +1 and its own
		// shadow's +2.
		meshRenderer.material.renderQueue = meshRenderer.material.renderQueue+3;
		
		if (createShadow)
		{
			// we add a small amount of depth, 2 extra depths and send this slightly behind the text
			copyTextObj = Instantiate(SimpleGUI.instance.getTextPrefab(textStyle)) as GameObject;			
			copyTextObj.transform.parent = myTransform;
			// The offset puts the shadow slightly right and below the text.
			copyTextObj.transform.localPosition = new Vector3(0.03f, -0.03f, 0f);
			copyTextObj.layer = gameObject.layer;
			
			meshRendererShadow = (MeshRenderer)copyTextObj.GetComponent(typeof(MeshRenderer));							
			textMeshShadow = (TextMesh)copyTextObj.GetComponent(typeof(TextMesh));			
			meshRendererShadow.material.renderQueue = meshRendererShadow.material.renderQueue+2;
			meshRendererShadow.material.color = Color.black;
			
		}
		
		if (labelPos == LabelPos.CENTER)
		{
			setTextAnchor(TextAnchor.MiddleCenter);
		}
		else if (labelPos == LabelPos.RIGHT)
		{
			setTextAnchor(TextAnchor.MiddleRight);
		}
		else if (labelPos == LabelPos.LEFT)
		{
			setTextAnchor(TextAnchor.MiddleLeft);
		}
		else if (labelPos == LabelPos.UPPER_CENTER)
		{
			setTextAnchor(TextAnchor.UpperCenter);
		}
		else if (labelPos == LabelPos.UPPER_RIGHT)
		{
			setTextAnchor(TextAnchor.UpperRight);
		}
		else if (labelPos == LabelPos.UPPER_LEFT)
		{
			setTextAnchor(TextAnchor.UpperLeft);
		}
		else if (labelPos == LabelPos.LOWER_CENTER)
		{
			setTextAnchor(TextAnchor.LowerCenter);
		}
		else if (labelPos == LabelPos.LOWER_RIGHT)
		{
			setTextAnchor(TextAnchor.LowerRight);
		}
		else if (labelPos == LabelPos.LOWER_LEFT)
		{
			setTextAnchor(TextAnchor.LowerLeft);
		}
		
		
		setTextAlignment(textAlignment);
		
		updatePosition();
	}
	
	
	public override bool hasText()
	{
		return true;
	}
	
	/// <summary>
	/// Returns the SimpleText reference
	/// </summary>
	/// <returns>The text element.</returns>
	public override SimpleText getTextElement()
	{
		return (this);
	}
	
	/// <summary>
	/// Set the text in a TextMesh-compatible fashion. ALlows
	/// you to use '\n' things to add multi-line entries.
	/// </summary>
	/// <param name="s">Text to be added</param>
	public void setText(string s)
	{
		// setText can run before init; the initialized guard makes this a no-op after the first
		// call.
		init(); // just to make sure things are setup
		string s1;
		
		// Zero means no wrapping. When wrapping is on, the wrapped string is stored back in text,
		// so each later wrap starts from the already-wrapped text.
		if (autoSplitLineLength != 0)
		{				
			int numLines;
			s1 = splitText(autoSplitLineLength, s, out numLines);
		}
		else
		{
			s1 = s;
		}
		
		this.text = s1;
		
		textMesh.text = s1;
		
		// The shadow mesh exists only when createShadow was true during createText.
		if (createShadow)
		{
			textMeshShadow.text = s1;
		}
		
		updatePosition();	
	}
	
	/// <summary>
	/// Sets a clip rectangle on the text materials.
	/// </summary>
	/// <param name="clipRect">New Rectangle x,y,width,height</param>
	public override void setClipRect(Vector4 clipRect)
	{
		if (meshRenderer != null)
		{
			meshRenderer.material.SetVector("_ClipRect", clipRect);
		}
		
		if (meshRendererShadow != null)
		{
			meshRendererShadow.material.SetVector("_ClipRect", clipRect);
		}
	}
	
	/// <summary>
	/// Sets the text anchor on TextMesh.
	/// </summary>
	/// <param name="txtAnchor">Unity builds the anchor point into the object itself. Just like alignment.</param>
	public void setTextAnchor(TextAnchor txtAnchor)
	{
		init(); // just to make sure things are setup
		textMesh.anchor = txtAnchor;
		
		if (createShadow)
		{
			textMeshShadow.anchor = txtAnchor;
		}
	}
	
	/// <summary>
	/// Sets the text alignment on TextMesh.
	/// </summary>
	/// <param name="align">Alignment mode</param>
	public void setTextAlignment(TextAlignment align)
	{
		init(); // just to make sure things are setup
		textMesh.alignment = align;
		
		if (createShadow)
		{
			textMeshShadow.alignment = align;
		}
	}
	
	/// <summary>
	/// Sets the text alpha, used for cross-fading since unity
	/// does not support colors on TextMesh directly.
	/// </summary>
	/// <param name="a">New alpha</param>
	public void setTextAlpha(float a)
	{
		// Only the alpha changes; the shadow is kept black at the same alpha.
		Color startColor = meshRenderer.material.color;
		meshRenderer.material.color = new Color(startColor.r, startColor.g, startColor.b, a);
		
		if (createShadow)
		{
			meshRendererShadow.material.color = new Color(0f, 0f, 0f, a);
		}
	}
	
	public float getTextAlpha()
	{
		return (meshRenderer.material.color.a);
	}
	
	/// <summary>
	/// Sets the text color on TextMesh.
	/// </summary>
	/// <param name="c">New Color</param>
	public void setTextColor(Color c)
	{
		meshRenderer.material.color = c;
	}
		
	/// <summary>
	/// Color animation event.
	/// </summary>
	public override void animateColors(SimpleGUIElementAnimator anim)
	{
		StartCoroutine(AnimateTextAlpha(anim));
	}
	
	public IEnumerator AnimateTextAlpha(SimpleGUIElementAnimator anim)
	{		
        bool done = false;
        // Waits startDelay seconds of unscaled-by-game time before the fades begin.
        float currentTime = anim.startDelay;
        while (!done)
        {
            if (currentTime <= 0f)
            {
                done = true;
            }
            else
            {
                yield return null;
            }
            currentTime -= SimpleGUI.instance.timeDeltaReal;
        }
        
        done = false;
        var t = 0f;
        currentTime = 0f;
        var index = 0;
        while (!done)
        {
            // Squaring t eases in: at half the time, the fade is a quarter done.
            t = currentTime / anim.animTimes[index];
            if (t >= 1f)
            {
                t = 1f;
            }
            else
            {
                t *= t;
            }
            
            Color startColor = meshRenderer.material.color;
            // Lerps from the current colour, not a fixed start, so each frame moves from where the
            // previous frame ended. Only alpha is applied.
            Color c = Color.Lerp(startColor, anim.colors[index], t);
            setTextAlpha(c.a);
            
            currentTime += SimpleGUI.instance.timeDeltaReal;

            // When a step finishes, the next colour starts with the timer reset; the loop ends
            // after the last colour.
            if (t == 1)
            {
                index++;
                if (index < anim.colors.Length)
                {
                    t = 0f;
                    currentTime = 0f;
                }
                else
                {
                    done = true;
                }
            }
            
            yield return null;
        }
        
		// After fading, a disabled element hides and an enabled one lays out again.
		if(!isEnabled)
		{
			hide(true);
		}
		else
		{
			layout();
		}

	}
	
	
	/// <summary>
	/// This function is called when the function is shown, for example
	/// when it is in its 'active state'.
	/// </summary>
	public override void onShow()
	{
		meshRenderer.enabled = true;			
		textMesh.gameObject.layer = gameObject.layer;
		
		if (meshRendererShadow != null)
		{
			meshRendererShadow.enabled = true;
			textMeshShadow.gameObject.layer = gameObject.layer;
		}
		
		if (refreshHandlers != null)
		{
			foreach (SimpleEventHandler refreshHandler in refreshHandlers)
			{
				refreshHandler.onShowElement(this);   
			}
		}
		this.calcScreenRect();
	}
	
	/// <summary>
	/// This function is called when the function is hidden,
	/// for example when is in its 'inactive state'.
	/// </summary>	
	public override void onHide()
	{
		meshRenderer.enabled = false;
		
		if (meshRendererShadow != null)
		{
			meshRendererShadow.enabled = false;
		}
	}

	public override void calcScreenRect()
	{
		// Text uses its renderer bounds because it has no quad vertices.
		screenLL = (Vector2)myCam.WorldToScreenPoint(meshRenderer.bounds.min);
		screenUR = (Vector2)myCam.WorldToScreenPoint(meshRenderer.bounds.max);	
		r.Set(screenLL.x, screenLL.y, screenUR.x-screenLL.x, screenUR.y-screenLL.y);
	}
		
	
	public override Vector2 getWorldSize()
	{
		return new Vector2(meshRenderer.bounds.size.x, meshRenderer.bounds.size.y);
	}
	
	public override Bounds getWorldBounds()
	{
		return (meshRenderer.bounds);
	}

	public override Vector3 getWorldOffsetCenter()
	{
		return Vector3.zero;
	}
	
	//****************************************
	// SimpleText specific functions
	//****************************************
	
	/// <summary>
	/// Simple version of text splitting.
	/// </summary>
	public static string splitText(int charsPerTextLine, string text, out int numLines)
	{
		// don't split if we have short text
		if (text.Length < charsPerTextLine)
		{
			numLines = 1;
			return text;
		}
		
		char[] splitChars = "\n".ToCharArray();
		StringBuilder sb = new StringBuilder();				
		numLines = 0;
		// Existing line breaks are kept; each segment is wrapped on its own.
		string[] txArr = text.Split(splitChars);
		foreach (string line in txArr)
		{
			
			int nl = parseLine(charsPerTextLine, line, sb);
			numLines += nl;
		}
		
		return sb.ToString();
		
		
	}
	
	private static int parseLine(int charsPerTextLine, string line, StringBuilder sb)
	{
		int nl=0;
		string[] textArr;
		
		textArr = line.Split(' ');
		
		int curWidth=0;
		for (int a=0; a<textArr.Length; a++)
		{
			string splitLine = textArr[a];
			// The +1 counts the trailing space. A word longer than the limit still goes on its own
			// line unbroken, and a break may come before the first word.
			if ((curWidth+splitLine.Length+1) > charsPerTextLine)
			{
				sb.Append("\n");
				curWidth = 0;
				nl++;
			}
			
			sb.Append(splitLine+" ");
			curWidth += splitLine.Length+1;
		}
		// Each word ends with a space and each source line ends with a newline, so the result has
		// a trailing space and newline.
		sb.Append("\n");
		nl++;
		return nl;
	}
	
	/// <summary>
	/// On trying to get a line ending left and right, this function fills the
	/// section in the middle with spaces and produces close to the correct fit.
	/// </summary>
	/// <returns>The text with spacer.</returns>
	/// <param name="s1">First end string</param>
	/// <param name="s2">Second end string</param>
	/// <param name="len">Length of string to sum up to</param>
	public static string getTextWithSpacer(string s1, string s2, int len)
	{
		int lenS = s1.Length+s2.Length;
		
		StringBuilder sb = new StringBuilder();
		sb.Append(s1);
		// When the two ends are already as long as len or longer, no spaces are added and the
		// result is longer than len.
		for (int a=0; a<(len-lenS); a++)
		{
			sb.Append(" ");
		}
		// we can also auto-fill with . instead of spaces! or any other character
		sb.Append(s2);
		
		return (sb.ToString());
	}	
}

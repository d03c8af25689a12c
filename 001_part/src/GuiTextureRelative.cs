using UnityEngine;

/// <summary>
/// This will set to any size you like 
/// </summary>
public class GuiTextureRelative : MonoBehaviour
{

    /// <summary>
    /// Position as a fraction of the screen; the x value is shifted by -0.5 to measure from the
    /// horizontal centre.
    /// </summary>
    public Vector2 relPos;
    public float relHeight = .04f; 
    public float relWidth = .6f;

	// Use this for initialization
	void Start () {

        // Sizes are taken from the screen once at start.
        updateDimensions();
	}

    /// <summary>
    /// Sets the inset size from screen fractions and centres it on relPos.
    /// </summary>
    public virtual void updateDimensions()
    {
        //height is set once
        Rect texInset = guiTexture.pixelInset;
        // Example: on a 960x640 screen with the defaults the inset is 576x25.6 px.
        texInset.height = Screen.height * relHeight;
        texInset.width = Screen.width * relWidth;

        //position it the center
        texInset.x = -texInset.width / 2;
        // These centred values are replaced just below, once the offset from relPos is known.
        texInset.y = -texInset.height / 2;

        //calculate gui pos
        Vector2 v = new Vector2((relPos.x - .5f) * Screen.width, relPos.y * Screen.height);

        //adjust the center by the gui pos
        texInset.x = v.x - texInset.width / 2;
        // relPos.y is not shifted by 0.5, so it measures up from the object's own anchor.
        texInset.y = v.y - texInset.height / 2;

        guiTexture.pixelInset = texInset;
    }
}

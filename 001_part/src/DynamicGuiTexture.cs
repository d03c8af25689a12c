using UnityEngine;

/// <summary>
/// dynamically resizes a guiTexture component, to match the resolution independent size
/// specifiable by a scale factor
/// </summary>
public class DynamicGuiTexture : MonoBehaviour {

    //the scale factor (1 will be same size as screen)
    public float screenFactor = 1;

	// Use this for initialization
	void Start () {

        // The scale is applied once, so a later change to the screen size or to screenFactor has
        // no effect.
        configure(guiTexture, screenFactor);
        	
	}
	

	/// <summary>
	/// Grows the inset by a whole-number factor and centres it on the texture's anchor.
	/// </summary>
	public static void configure(GUITexture tex, float fScale)
    {
        Rect texInset = tex.pixelInset;

        int n = getTexSizeMultiplier(tex, fScale);

        //take the texture's pixelInset size and multiply it by the multiplier

        
        texInset.width = n * texInset.width;
        // Example: a 256 px texture on a 960 px screen with fScale 1 gets n = 4, so a 100x50 inset
        // becomes 400x200.
        texInset.height = n * texInset.height;

        //position it the center
        texInset.x = -texInset.width / 2;
        // Negative half sizes put the inset's centre on the object's position.
        texInset.y = -texInset.height / 2;

        tex.pixelInset = texInset;
    }

    /// <summary>
    /// Returns the smallest integer n at which n times the texture width reaches Screen.width *
    /// fScale, and never less than 1.
    /// </summary>
    protected static int getTexSizeMultiplier(GUITexture tex, float fScale)
    {
        //get the texture size so that it scaled to the screen
        //it's a multiple, that I can keep applying until I get to the
        //proper size
 
        bool done = false;
        int n = 1;

        while (done == false)
        {
            // Example: 960 * 0.5 = 480; a 128 px texture gives n = 4 (512 >= 480).
            if (n * tex.texture.width >= Screen.width*fScale)
                done = true;
            else
                n++;
        }

        return n;
    }
}

/*
 * Maps an icon index to a square cell of a grid texture and writes that cell into a mesh element's
 * UVs. Awake derives the cell size from the material's texture width, so configure only gives
 * correct UVs after Awake has run.
 */
using UnityEngine;

public class IconConfigMgr : MonoBehaviour
{

    public Material iconMaterial;



    public int iconsPerRow =  8; // assumes a 8x8 grid of icons
    
    
	// Use this for initialization
	void Awake () {

        imageWidth = iconMaterial.mainTexture.width;
        imageHeight = iconMaterial.mainTexture.height;
        iconSizePixels = imageWidth / iconsPerRow;
        // Integer cell width over image width, e.g. 512 pixels and 8 per row give 64 pixels, so
        // uvSize is 0.125.
        uvSize = (float)iconSizePixels / (float)imageWidth;

	}
	

    protected int imageWidth;
    protected int imageHeight;
    protected int iconSizePixels; 
    protected float uvSize;

    public void configure(SimpleGUIMesh elem, int iconId)
    {
        elem.uvLL = calcUV(iconId);
        elem.uvSize = new Vector2(uvSize, uvSize);
        elem.updateUVs(elem.uvLL, elem.uvLL + elem.uvSize);
        elem.updateMesh();
        
    }
    //returns the "lower left UV" as a Vector2
    protected Vector2 calcUV(int index)
    {
        // With 8 per row, index 10 gives row 1 and col 2, so the lower-left UV is (2*uvSize,
        // 1*uvSize).
        int row = index / iconsPerRow;
        int col = index % iconsPerRow;

        return new Vector2(col * uvSize, row * uvSize);   
    }
}

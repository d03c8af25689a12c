/*
 * Draws a bar whose width is currentProgress times the full relative width. Its position comes
 * from the full width, so the left edge stays fixed while it grows. setProgress stores the value
 * and recalculates.
 */
using UnityEngine;

public class ProgressBarGuiTexture : GuiTextureRelative
{

    public float currentProgress;

    void OnEnable()
    {
          
    }
	



    public void setProgress(float f)
    {
        currentProgress = f;
        updateDimensions();
    }

    public override void updateDimensions()
    {
        //height is set once

        Rect texInset = guiTexture.pixelInset;
        
        texInset.height = Screen.height * relHeight;
        
        
        
        float maxWidth = Screen.width * relWidth;
        // Progress 0.5 on a 1000-pixel screen with relWidth 0.6 gives 300 of 600 pixels; values
        // over 1 are clamped to 600.
        texInset.width = currentProgress * maxWidth;
        if (texInset.width > maxWidth)
        {
            texInset.width = maxWidth;
        }
        //calculate gui pos
        Vector2 v = new Vector2((relPos.x - .5f) * Screen.width, relPos.y * Screen.height);

        //adjust the center by the gui pos
        texInset.x = v.x - maxWidth / 2;
        texInset.y = v.y - texInset.height / 2;

        guiTexture.pixelInset = texInset;
    
    }
}

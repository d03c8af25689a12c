using UnityEngine;

/// <summary>
/// this is a general purpose GUIEffect that enables switching
/// UVs, animating colors, position and scale, and playing a sound
/// </summary>
[AddComponentMenu("SimpleGUI/GUIEffectBasic")]
public class GUIEffectBasic : GUIEffect
{
    /// <summary>
    /// Picks which of a mesh's two lower-left UV origins to show; both use the same uvSize.
    /// </summary>
    public enum UvSet
    {
        UV_1,
        UV_2,
    }
    //-- update UVs
    public bool doUpdateUVs = false;
    //which UV set to use
    public UvSet uvSet;
    
    //-- set color
    public bool doSetMeshColor = false;
    /// <summary>
    /// Set on the mesh at once, without animation.
    /// </summary>
    public Color targetColor;

    //-- animate colors
    public bool doAnimateColor = false;
    public float animColorDelayTime;
    /// <summary>
    /// animColors and animColorTimes are paired by index and handed together to
    /// SimpleGUIElementAnimator.
    /// </summary>
    public Color[] animColors;

    //time for each color (the first one should always be 0, the last must be 1)
    public float[] animColorTimes;
    

    //-- animate from position
    public bool doSetPos = false;
    public Vector2 targetPos;

    //-- animate to position
    public bool doAnimateToPos = false;
    public float animDelayTime;
    /// <summary>
    /// Positions are relative to the GUI and paired by index with animTimes.
    /// </summary>
    public Vector2[] animPositions;

    public float posAnimTime = 0.3f;
    //time for each position (the first one should always be 0, the last must be 1)
    public float[] animTimes;

    // -- animate position
    public TransformAnimator.TransformOp positionOp = TransformAnimator.TransformOp.NONE;
    /// <summary>
    /// Offsets added to the element's local position at the moment execute runs, not to a fixed
    /// base.
    /// </summary>
    public Vector3 vPos1;
    public Vector3 vPos2;
 
    //-- animate scale
    public TransformAnimator.TransformOp scaleOp = TransformAnimator.TransformOp.NONE;
    /// <summary>
    /// The scale animation runs from vScale1 to vScale2 over scaleAnimTime seconds.
    /// </summary>
    public Vector3 vScale1 = new Vector3(1, 1, 1);
    public Vector3 vScale2 = new Vector3(1, 1, 1);
    public float scaleAnimTime = 0.3f;

    //-- rotate
    public bool doRotate = false;
    /// <summary>
    /// rotSpeed, vRotateAxis and doRotate are not read by the shown code.
    /// </summary>
    public float rotSpeed;
    public Vector3 vRotateAxis;

    //-- play sound
    public bool doSound = false;
    public float soundDelayTime = 0;
    /// <summary>
    /// Played through this object's AudioSource, which Start adds if it is missing.
    /// </summary>
    public AudioClip soundClip;


    // Use this for initialization
    void Start()
    {
        // The AudioSource is set up only when sound is enabled and a clip is assigned; otherwise
        // audioSrc stays null.
        if (doSound)
        {
            if (soundClip != null)
            {
                audioSrc = GetComponent<AudioSource>();

                if (audioSrc == null)
                {
                    // Added at runtime so that sound effects need no AudioSource set up by hand.
                    audioSrc = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
                }
            }
        }
    }

    protected AudioSource audioSrc;

    /// <summary>
    /// Applies every enabled step to elem in order: mesh UVs and colour, then position, scale and a
    /// delayed sound.
    /// </summary>
    public override void execute(SimpleGUIElement elem)
    {
        // Stops any earlier animation first, so a new one does not fight a running one over the
        // same properties.
        elem.stopAnimation();//see if a previous animation is running

        //-- first the stuff that is relevant for mesh elements

        if (elem is SimpleGUIMesh)
        {
            SimpleGUIMesh e = (SimpleGUIMesh)elem;
            
            if (doUpdateUVs)
            {
                //should I use the second uv set
                if (uvSet == UvSet.UV_1)
                {
                    // The upper-right UV is lower-left plus uvSize.
                    e.updateUVs(e.uvLL, e.uvLL + e.uvSize);
                }
                else
                {
                    e.updateUVs(e.uv2LL, e.uv2LL + e.uvSize);
                }
            }

            //set color
            if (doSetMeshColor)
            {
                e.setColor(targetColor);
            }

            //if UVs or color were updated, I need to update the mesh
            if (doUpdateUVs || doSetMeshColor)
            {
                // One mesh rebuild covers both the UV change and the colour change.
                e.updateMesh();
            }

            //animate color
            if (doAnimateColor)
            {
                SimpleGUIElementAnimator anim = new SimpleGUIElementAnimator(animColorDelayTime, animColors, animColorTimes);
                e.animateColors(anim);
            }

        }
            //now for other elements

            //set position
            if (doSetPos)
            {
                // Position is set before the animations so that they start from targetPos.
                elem.setPositionGuiRelative(targetPos);
            }

            //animate to position
            if (doAnimateToPos)
            {
                //i'm using the guiRelative version
                SimpleGUIElementAnimator anim = new SimpleGUIElementAnimator(animDelayTime, animPositions, animTimes);
                elem.animateToPositionGuiRelative(anim);
            }
            //animate local position
            if (positionOp != TransformAnimator.TransformOp.NONE)
            {
                // The offsets are taken from the local position at this moment, so calling execute
                // again moves the range along.
                elem.animateLocalPos(positionOp, elem.getTransform().localPosition + vPos1, elem.getTransform().localPosition + vPos2, 0, posAnimTime);
            }

            //animate scale
            if (scaleOp != TransformAnimator.TransformOp.NONE)
            {
                elem.animateScale(scaleOp, vScale1, vScale2, 0, scaleAnimTime);
            }
        
        //play sound
        if (doSound)
        {
            // Invoke calls by method name, so renaming playSound stops the sound silently.
            Invoke("playSound", soundDelayTime);
        }
        
    }

    /// <summary>
    /// Called by Invoke after soundDelayTime; it plays nothing without a clip.
    /// </summary>
    public void playSound()
    {
        if (soundClip != null)
        {
            audioSrc.PlayOneShot(soundClip);
        }


    }

}

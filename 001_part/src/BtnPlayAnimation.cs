/*
 * When its GUI event fires, cross-fades the Animation on obj to the clip named animName.
 */
using UnityEngine;

public class BtnPlayAnimation : SimpleEventHandler {

    public GameObject obj;
    public string animName;

	// Use this for initialization
	void Start () {
	
	}
	
    public override void onEvent(SimpleGUIElement elem)
    {
        obj.animation.CrossFade(animName);
        
    }
}

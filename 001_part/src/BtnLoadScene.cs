/// <summary>
/// On the first GUI event, fades the music out and loads the scene named by the element's elemData1
/// after delayTime; later events are ignored.
/// </summary>
[UnityEngine.AddComponentMenu("SimpleGUI/BtnLoadScene")]
public class BtnLoadScene : SimpleEventHandler
{
    public float delayTime = 1f;
    protected bool hasFired;
    protected string sceneToLoad;
    
    // Use this for initialization
    private void Awake()
    {
        hasFired = false;
    }

    public override void onEvent (SimpleGUIElement elem)
    {
        UnityEngine.MonoBehaviour.print ("on envent btnLoadScene: " + elem.elemData1);
        if (hasFired == true)
        {
            return;
        }

        hasFired = true;
        sceneToLoad = elem.elemData1;

        // The fade uses the same delayTime as the wait, so the music is faded down as the load
        // starts.
        MusicMgr.getInstance().setVolume (0f, delayTime);
        StartCoroutine (waitForGuiTime(delayTime));
    }

    public System.Collections.IEnumerator waitForGuiTime(float t)
    {
        float timeElapsed = 0;
        while (timeElapsed < t)
        {
            timeElapsed += SimpleGUI.instance.timeDeltaReal;
            yield return null;
        }
        
        onFire ();
    }

    public void onFire()
    {
        UnityEngine.Application.LoadLevel(sceneToLoad);
    }
}

/// <summary>
/// Loads levelName after delayTime once a GUI event arrives; later events are ignored once the wait
/// has started.
/// </summary>
[UnityEngine.AddComponentMenu("SimpleGUI/BtnLoadLevel")]
public class BtnLoadLevel : SimpleEventHandler
{
    public string levelName;
    public float delayTime = 1f;
    protected UnityEngine.AsyncOperation op;

    /// <summary>
    /// Set on the first event so repeated clicks do not start more delays.
    /// </summary>
    protected bool hasFired;
    
	// Use this for initialization
	private void Awake()
    {
        hasFired = false;
	}

    public override void onEvent (SimpleGUIElement elem)
    {
        UnityEngine.MonoBehaviour.print ("on envent btnLoadLevel");
        if (hasFired == true)
        {
            return;
        }       

        hasFired = true;
        StartCoroutine (waitForGuiTime(delayTime));
    }

    public System.Collections.IEnumerator waitForGuiTime(float t)
    {
        float timeElapsed = 0;
        while (timeElapsed < t)
        {
            // Counts SimpleGUI's timeDeltaReal instead of Time.deltaTime, so the wait follows
            // SimpleGUI's own clock. The level loads on the first frame where the total reaches t.
            timeElapsed += SimpleGUI.instance.timeDeltaReal;
            yield return null;
        }
        
        onFire ();
    }

    public void onFire()
    {
        UnityEngine.Application.LoadLevel(levelName);
    }

    public System.Collections.IEnumerator waitForLoad()
    {        
        while (op.isDone == false)
        {
            UnityEngine.MonoBehaviour.print ("Progress: " + op.progress);
            yield return null;
        }

        UnityEngine.MonoBehaviour.print ("load level done");
    }
}

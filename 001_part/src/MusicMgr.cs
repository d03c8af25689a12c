/// <summary>
/// Controls the music on this object's AudioSource. Volume comes from the MusicVolume game variable
/// at start and can be set at once or faded over time. A clip change fades out, swaps the clip,
/// then fades back in, and a game reset switches back to the clip found at Awake.
/// </summary>
public class MusicMgr : GameBehaviour
{
    public static string VAR_MUSIC_VOLUME = "MusicVolume";
    protected UnityEngine.AudioClip defaultClip;

    /// <summary>
    /// Searches the scene on every call and returns null if no MusicMgr exists.
    /// </summary>
    public static MusicMgr getInstance()
    {
        return (MusicMgr) UnityEngine.Object.FindObjectOfType (typeof(MusicMgr));
    }

	// Use this for initialization
	private void Awake()
    {
        defaultClip = audio.clip;

        if (GameMgr.instance != null)
        {
           GameMgr.instance.registerGameBehaviour (this);            
        }                
    }

    // Use this for initialization
    private void Start()
    {
        onApplyOptions();
    }

    public void onApplyOptions()
    {
        setVolume (GameVarMgr.getFloat (VAR_MUSIC_VOLUME));       
    }

    public void setVolume(float vol)
    {
        setVolume(vol, -1);
    }
    public void setVolume(float vol, float time)
    {
        if (time > 0)
        {
            StartCoroutine (doSetVolume (vol, time));
        }
        else
        {
            // Only an immediate set stores the volume. A timed fade leaves the saved option alone,
            // which lets setMusicClip fade to 0 and back to the saved value.
            audio.volume = vol;
            GameVarMgr.setFloat(VAR_MUSIC_VOLUME, vol);
        }
    }

    private System.Collections.IEnumerator doSetVolume(float vol, float time)
    {    
        float startVol = audio.volume;

        float timeTotal = 0f;
        float t = 0f;
        // t grows by deltaTime/time each frame and Lerp clamps it, so the last step lands exactly
        // on vol.
        while (t <= 1f)
        {
            timeTotal += UnityEngine.Time.deltaTime;
            t = timeTotal / time;

            audio.volume = UnityEngine.Mathf.Lerp(startVol, vol, t);
            yield return null;
        }
        yield return null;
    }

    public void setMusicClip(UnityEngine.AudioClip clip)
    {
        setVolume (0f, 1f);
        StartCoroutine (doSetMusicClip (clip));
    }

    private System.Collections.IEnumerator doSetMusicClip(UnityEngine.AudioClip clip)
    {
        yield return new UnityEngine.WaitForSeconds (1f);
        audio.clip = clip;
        audio.Play ();

        setVolume(GameVarMgr.getFloat(VAR_MUSIC_VOLUME), 1f);        
    }

    public override void onGameReset()
    {
        setMusicClip(defaultClip);
    }
}

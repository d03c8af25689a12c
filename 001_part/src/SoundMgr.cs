/// <summary>
/// Keeps the sound volume option and applies it by lowering this object below its starting local
/// position.
/// </summary>
public class SoundMgr : UnityEngine.MonoBehaviour
{
    public static SoundMgr instance;

    public static string VAR_SOUND_VOLUME = "SoundVolume";
    public static float MAX_DISTANCE = 100f;

    protected UnityEngine.Transform myTransform;
    protected UnityEngine.Vector3 startLocalPos;

	// Use this for initialization
	private void Awake()
    {
        instance = this;
        myTransform = transform;
        startLocalPos = myTransform.localPosition;
    }

    // Use this for initialization
    private void Start()
    {
        onApplyOptions();
    }

    public void onApplyOptions()
    {
        myTransform.localPosition = startLocalPos;

        // The drop is (1 - volume) * MAX_DISTANCE. Example: a volume of 0.25 moves it 75 units
        // down, and a volume of 1 leaves it at the start.
        myTransform.localPosition += -UnityEngine.Vector3.up * ((1-GameVarMgr.getFloat(VAR_SOUND_VOLUME)) * MAX_DISTANCE);
    }

    public void setVolume(float vol)
    {
        // Clamped to 0..1 before storing, which keeps the drop between 0 and MAX_DISTANCE.
        if (vol < 0 )
        {
            vol = 0;
        }

        if (vol > 1)
        {
            vol = 1;
        }

        GameVarMgr.setFloat(VAR_SOUND_VOLUME, vol);
        onApplyOptions();
    }
}

/// <summary>
/// Loads the scene named by levelToLoad when a collider on the player layer enters this object's
/// trigger; doLoad loads it directly.
/// </summary>
public class ActivateLevel : UnityEngine.MonoBehaviour
{
    public string levelToLoad;
    public float loadDelay = 1f;
    public SimpleGUIElement elemToShow;

    // Use this for initialization
    private void Start()
    {
        
    }

    private void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER)
        {
            return;
        }

        doLoad();
    }

    public void doLoad()
    {
        UnityEngine.Application.LoadLevel(levelToLoad);
    }
}

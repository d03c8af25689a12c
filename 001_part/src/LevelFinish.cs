/// <summary>
/// When a collider on the player layer enters the trigger, shows only the GUI elements tagged
/// GuiLevelComplete; onFinish can also be called directly.
/// </summary>
public class LevelFinish : UnityEngine.MonoBehaviour
{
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
        
        onFinish();
    }

    public void onFinish()
    {
        SimpleGUI.instance.showOnlyElementsWithTag("GuiLevelComplete");
    }
    
    protected void load()
    {
    }
}

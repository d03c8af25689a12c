public class ChapterIntroMgr : UnityEngine.MonoBehaviour
{
	// Use this for initialization
	private void Start()
    {
        
        // When this scene is opened directly, no config exists yet, so a debug game is made before
        // it is read.
        if (GameConfig.instance == null)
        {
            // debug, we are starting game from this level
            GameConfig.createDebugGame();
        }        
        
        // A null tale here would throw on the next line, so the config's tale name must match a
        // loaded tale.
        TaleInfo tale = TaleInfoMgr.getTaleByName (GameConfig.instance.tale);
        ChapterInfo chapterInfo = tale.getChapter (GameConfig.instance.chapterIndex);
        // Leaves the intro visible for three seconds before the chapter starts.
        Invoke ("startGame", 3f);
        
    }
	
	// Update is called once per frame
	private void Update()
    {

    }
    
    protected void startGame()
    {
        GameConfig.instance.playChapter();
    }
}

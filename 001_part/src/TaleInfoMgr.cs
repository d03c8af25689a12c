/// <summary>
/// Holds the catalog of tales in a static list built once by loadTaleInfo, with lookups by name and
/// by single- or multiplayer. Awake sets instance, builds the catalog and keeps its object across
/// scene loads. Because the data is static, loadTaleInfo and the lookups also work without any
/// instance. The catalog is written out in code as one tale of seven chapters, each made of scenes
/// that carry their goals.
/// </summary>
public class TaleInfoMgr : UnityEngine.MonoBehaviour
{
    public static TaleInfoMgr instance;
    /// <summary>
    /// Guards loadTaleInfo so the catalog is built once per run, even if Awake or direct calls
    /// repeat.
    /// </summary>
    protected static bool initialized;
    /// <summary>
    /// Static, so the tales survive scene loads and are shared by every TaleInfoMgr.
    /// </summary>
    protected static System.Collections.Generic.List<TaleInfo> listTales = new System.Collections.Generic.List<TaleInfo>();
    
	// Use this for initialization
    private void Awake ()
    {
        // Each Awake overwrites instance, so it points at the most recently awakened manager.
        instance = this;
        loadTaleInfo();

        DontDestroyOnLoad(this.gameObject);
    }

    //--------------------------
    //== load all tale info
    //--------------------------
    public static void loadTaleInfo()
    {
        if (initialized == true)
        {
            return;
        }
        
        // Set before building, so a second call returns at once and listTales does not gain
        // duplicate tales.
        initialized = true;

        //=== scratch variables
        TaleInfo taleInfo = null;
        ChapterInfo chapterInfo = null;
        SceneInfo sceneInfo = null;

        //========================
        //== Tale #1
        //========================
        taleInfo = new TaleInfo("The Dark Lord of Darkness", 0, false);
        listTales.Add(taleInfo);

        //=========
        //== Chapter #1
        chapterInfo = new ChapterInfo("You spilled my ale, prepare to die.");
        // Chapters and scenes are appended in the order written, so this order is the order the
        // tale's lists hold.
        taleInfo.addChapterInfo(chapterInfo);

        //== scene 0

        sceneInfo = new SceneInfo("Tavern");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("DwarfBoss"));


        //=========:
        //== Chatper #2
        chapterInfo = new ChapterInfo("The Forbidden Forest");
        taleInfo.addChapterInfo(chapterInfo);

        //== scene 0
        sceneInfo = new SceneInfo("Forest");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalLocation("Exit"));

        //== scene 1
        sceneInfo = new SceneInfo("Forest2");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("ForestBoss"));


        //==========================
        //== chapter #3
        chapterInfo = new ChapterInfo("Shipwrecks and Pirates, oh my!");
        taleInfo.addChapterInfo(chapterInfo);

        //== scene 0
        sceneInfo = new SceneInfo("Shipsmain");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("PirateCaptain"));

        //== scene 1
        sceneInfo = new SceneInfo("Ships2");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("SeaSerpent"));


        //==============================
        //== chapter #4: Cavern
        chapterInfo = new ChapterInfo("Caverns of Carnivores");
        taleInfo.addChapterInfo(chapterInfo);

        //== scene 0
        sceneInfo = new SceneInfo("Cave2");
        chapterInfo.addScene(sceneInfo);
        // This scene's goal targets RatmanBoss with a count of 3 rather than a single NPC goal.
        sceneInfo.addGoal(new GameGoalNpcDeadMulti("RatmanBoss", 3));

        //== scene 1
        sceneInfo = new SceneInfo("Cave");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("RockGolem"));


        //==============================
        //== chapter #5: Graveyard
        chapterInfo = new ChapterInfo("The Old Graveyard");
        taleInfo.addChapterInfo(chapterInfo);

        //== scene 0
        sceneInfo = new SceneInfo("Graveyardmain");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("SkeletonArcherBoss"));

        //== scene 1
        sceneInfo = new SceneInfo("Graveyard2");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("LichBoss"));


        //===============================
        //== chapter #6: Dungeon
        chapterInfo = new ChapterInfo("The Dark Lord's Fortress");
        taleInfo.addChapterInfo(chapterInfo);

        //== scene 0
        sceneInfo = new SceneInfo("Dungeon01");
        chapterInfo.addScene(sceneInfo);
        // This scene carries two goals, a location goal and an NPC goal.
        sceneInfo.addGoal(new GameGoalLocation("Exit"));
        sceneInfo.addGoal(new GameGoalNpcDead("SkeletonSoldier"));

        //== scene 1
        sceneInfo = new SceneInfo("Dungeon");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("DarkLord"));
        
        //== conclusion
        sceneInfo = new SceneInfo("Conclusion");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("Unattainable"));


        //========================
        //== Survival Mode
        chapterInfo = new ChapterInfo("A Grave Mistake");
        taleInfo.addChapterInfo(chapterInfo);

        //== scene 0
        sceneInfo = new SceneInfo("Survival");
        chapterInfo.addScene(sceneInfo);
        sceneInfo.addGoal(new GameGoalNpcDead("Unattainable"));
        
        taleInfo.unlock();
    }

    /// <summary>
    /// A linear search that returns the first tale whose name matches exactly, or null when none
    /// does.
    /// </summary>
    public static TaleInfo getTaleByName(string name)
    {
        foreach (TaleInfo tale in listTales)
        {
            if (tale.taleName == name)
            {
                return tale;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds a new list on each call, so callers may change it without touching listTales; the
    /// tales in it are the shared objects.
    /// </summary>
    public static System.Collections.Generic.List<TaleInfo> getSinglePlayerTales()
    {
        // collect all tales that are not for multiplayer
        System.Collections.Generic.List<TaleInfo> list = new System.Collections.Generic.List<TaleInfo>();
        foreach (TaleInfo tale in listTales)
        {
            if (tale.isMultiplayer() == false)
            {
                list.Add(tale);
            }
        }

        return list;
    }

    public static System.Collections.Generic.List<TaleInfo> getMultiplayerTales()
    {
        System.Collections.Generic.List<TaleInfo> list = new System.Collections.Generic.List<TaleInfo>();

        foreach (TaleInfo tale in listTales)
        {
            if (tale.isMultiplayer() == true)
            {
                list.Add(tale);
            }
        }

        return list;
    }
}

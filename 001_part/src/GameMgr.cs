/*
 * Drives registered GameBehaviour components from a single scene manager. Newly registered
 * behaviours wait in a pending list, and on the next unpaused frame they receive all four init
 * levels before joining the main list. Behaviours in the main list then get optional reset calls,
 * interval-based onUpdate and per-frame onFrame. Pause, unpause and reset requests fan out from
 * GameMgr to every behaviour in the main list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBehaviour : MonoBehaviour {
	/// <summary>
	/// Seconds between onUpdate calls; zero or less means GameMgr never calls onUpdate.
	/// </summary>
	public float updateInterval;
	public float timeUpdateElapsed;
	public bool updateFrame;
	public enum InitLevel {
		ZERO,
		ONE,
		TWO,
		THREE,
	};
	// base game behavoiur class, so child classes can register to GameMgr easily
	public virtual void onGameInit(InitLevel initLevel) { }
	public virtual void onUpdate() { }
	public virtual void onFrame() { }
	// called from GameMgr.pause()
	public virtual void onGamePause() { }
	// called from GameMgr.unpause()
	public virtual void onGameUnpause() { }
	public virtual void onGameTick() { }
	public virtual void onGameSave() { }
	public virtual void onGameReset() { }
	
	private void OnDestroy() {
		if(GameMgr.hasInstance()) {
        	// hasInstance only checks the cached reference, so teardown does not trigger the
        	// instance getter's scene search.
        	GameMgr.instance.unregisterGameBehaviour(this);
		}
    }
}

public class GameMgr : MonoBehaviour {
	protected List<GameBehaviour> listGbNeedInit = new List<GameBehaviour>();
	protected List<GameBehaviour> listGb = new List<GameBehaviour>();
	
	protected bool runUpdate = true;
	
	protected float timeLastTick;
	
	
	protected bool isPaused = false;
	protected bool doReset = false;
	
	// singleton implementation
	private static GameMgr myInstance;
	public static GameMgr instance {
        get {
            // Looks up the manager lazily by type, then by object name; callers can still receive
            // null.
            if (myInstance == null) {
                myInstance = (GameMgr)Object.FindObjectOfType( typeof(GameMgr) );
            }
            if (myInstance == null) {
                print ("Cant find GameMgr!!!");
                GameObject gameMgrObj = GameObject.Find("GameMgr");
                if(gameMgrObj != null) {
                    myInstance = gameMgrObj.GetComponent<GameMgr>();
                    if (myInstance == null) {
                        print ("still Cant find GameMgr!!!");
                    }
                }
            }
            return myInstance;
        }
    }
	
	public static bool hasInstance() {
		if (myInstance == null) {
			return false;
		}
		return true;
	}
	
	public void initAwake() {
		
	}
	
	private void OnDestroy() {
	    myInstance = null;
	    
	    
	}
	
	private void Update() {
		if(isPaused) {
			// A paused game also holds back initialization of new registrations.
			return;
		}

		// init new behaviors first
		if(listGbNeedInit.Count > 0) {
			GameBehaviour[] tmpArray = listGbNeedInit.ToArray();
			// Copying and clearing first means behaviours registered during onGameInit wait for
			// the next frame instead of changing the array being walked.
			listGbNeedInit.Clear();
			
			// Every pending behaviour finishes level ZERO before any starts level ONE, and so on
			// through THREE.
			for(int i=0; i<4; i++) {
				for(int j=0; j<tmpArray.Length; j++) {
					tmpArray[j].onGameInit((GameBehaviour.InitLevel)i);
				}
			}
			
			for(int j=0; j<tmpArray.Length; j++) {
				listGb.Add(tmpArray[j]);
			}
		}
		
		if(!runUpdate) {
			return;
		}
		
		if(doReset) {
			doReset = false;
			// reset for all
			onReset();
			// tell all game behavors to reset too
			foreach(GameBehaviour gb in listGb) {
				gb.onGameReset();
			}
		}
		
		// update game mgr
		onUpdate();
		
		// update all game behaviors
		foreach(GameBehaviour gb in listGb) {
			if(gb.gameObject.active && gb.enabled) {
				if(gb.updateInterval > 0.0f) {
					gb.timeUpdateElapsed += Time.deltaTime;
					// The counter restarts at zero rather than keeping the overshoot: with
					// interval 0.5 and 0.3-second frames, onUpdate fires on the second frame and
					// the extra 0.1 is dropped.
					if(gb.timeUpdateElapsed >= gb.updateInterval) {
						gb.onUpdate();
						gb.timeUpdateElapsed = 0.0f;
					}
				}
				if(gb.updateFrame && gb.enabled) {
					gb.onFrame();
				}
			}
		}
	}
	
	public void registerGameBehaviour(GameBehaviour gb) {
		registerGameBehaviour(gb, 0.0f);
	}
	public void registerGameBehaviour(GameBehaviour gb, float updateInterval) {
		// Duplicates in either list are ignored, so the interval of the first registration stays.
		if(listGb.Contains(gb)) {
			return;
		}
		if(listGbNeedInit.Contains(gb)) {
			return;
		}
		
		listGbNeedInit.Add(gb);
		
		gb.updateInterval = updateInterval;
		gb.timeUpdateElapsed = 0;
		
	}
	public void unregisterGameBehaviour(GameBehaviour gb) {
		listGbNeedInit.Remove(gb);
		listGb.Remove(gb);
	}
	
	public void reset() {
		doReset = true;
	}
	
	public virtual float getTickTime() {
		return 2.0f;
	}
	
	public void pauseGame() {
		isPaused = true;
		// Zero timeScale freezes scaled time, so ActionTimer deadlines and delayed animations also
		// wait.
		Time.timeScale = 0.0f;
		onPause();
		foreach(GameBehaviour gb in listGb) {
			gb.onGamePause();
		}
	}
	
	public void unpauseGame() {
		Time.timeScale = 1.0f;
		onUnpause();
		foreach(GameBehaviour gb in listGb) {
			gb.onGameUnpause();
		}
		isPaused = false;
	}
	
	public bool isGamePaused() {
		return isPaused;
	}
	
	public void setRunUpdate(bool b) {
		runUpdate = b;
	}
	
	public virtual void onUpdate() { }
	public virtual void onPause() { }
	public virtual void onUnpause() { }
	public virtual void onReset() { }

}

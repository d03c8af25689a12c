/*
 * Singleton that plays pooled one-shot audio and caches combat sound pools. Awake sets the static
 * instance and pre-creates ten child AudioSource objects; playClip reuses the first one not
 * playing, or grows the pool, then moves it to the source object's position before playing. Source
 * and target pools are kept in dictionaries keyed by pool id: pools that register from their own
 * Start are adopted, and a lookup miss loads the prefab from Resources, instantiates it and
 * registers it. Registered pools are reparented under this object and kept across scene loads.
 */
using UnityEngine;

using System.Collections.Generic;

public class SoundPoolMgr : MonoBehaviour {

    /// <summary>
    /// Prefix for the Resources paths built by the pools' getPoolPrefabName.
    /// </summary>
    public static string RESOURCE_BASE = "soundPools/";

    // -------------------------- Interface --------------------
    public static SoundPoolMgr instance;

    // ------------------------- variables --------------------
    protected GameObject objScratchAudio;

    protected Dictionary<SoundPoolCombatSource.PoolId, SoundPoolCombatSource> dictCombatSource = new Dictionary<SoundPoolCombatSource.PoolId, SoundPoolCombatSource>();
    protected Dictionary<SoundPoolCombatTarget.PoolId, SoundPoolCombatTarget> dictCombatTarget = new Dictionary<SoundPoolCombatTarget.PoolId, SoundPoolCombatTarget>();

    protected List<GameObject> listAudioSourcePool = new List<GameObject>();

    private void Awake() {
        // Pools call registerCombatSource/Target from their Start, which depends on this having
        // been set beforehand.
        instance = this;
                            
        for (int i = 0; i < 10; i++) {
            listAudioSourcePool.Add(createGameAudioObj());
        }
    }
    protected GameObject createGameAudioObj() {
        GameObject obj = new GameObject ("_SoundPoolMgrSource");
        obj.AddComponent ( typeof(AudioSource) );
        obj.audio.playOnAwake = false;
        obj.audio.loop = false;
        obj.audio.rolloffMode = AudioRolloffMode.Linear;
        obj.audio.maxDistance = 1000f;
        obj.transform.parent = transform;

        GameObject.DontDestroyOnLoad(obj);
        return obj;
    }
    /// <summary>
    /// A clip still playing keeps its object busy, so with all ten playing an eleventh call adds a
    /// new object; the pool never shrinks.
    /// </summary>
    public GameObject getNextGameAudioObject() {
        foreach (GameObject obj in listAudioSourcePool) {
            if (obj.audio.isPlaying == false)
                return obj;
        }

        GameObject newObj = createGameAudioObj();
        listAudioSourcePool.Add(newObj);

        return newObj;
    }
    public void playClip(GameObject objSource, AudioClip clip) {
        objScratchAudio = getNextGameAudioObject();
        objScratchAudio.audio.clip = clip;
        objScratchAudio.transform.position = objSource.transform.position;
        objScratchAudio.audio.Play();
    }
    
    public void registerCombatSource( SoundPoolCombatSource.PoolId srcPoolId, SoundPoolCombatSource srcPool ) {

        // The first pool registered for an id wins; a later one with the same id is neither
        // reparented nor kept across loads.
        if( dictCombatSource.ContainsKey( srcPoolId ) == false ) {
            srcPool.gameObject.transform.parent = transform;
            GameObject.DontDestroyOnLoad( srcPool.gameObject );
            dictCombatSource.Add( srcPoolId, srcPool );
        }
    }

    public SoundPoolCombatSource getSoundPoolCombatSource( SoundPoolCombatSource.PoolId srcPoolId ) {

        SoundPoolCombatSource srcPool = null;
        if( dictCombatSource.TryGetValue( srcPoolId, out srcPool ) ) {
            return srcPool; 
        }

        // need to instantiate...
        GameObject objNew = (GameObject)GameObject.Instantiate( Resources.Load( SoundPoolCombatSource.getPoolPrefabName( srcPoolId ) ) as GameObject ) as GameObject;
        objNew.transform.parent = transform;
        srcPool = objNew.GetComponent<SoundPoolCombatSource>();

        // The new instance's own Start will also call registerCombatSource, and the ContainsKey
        // check turns that second call into a no-op.
        registerCombatSource( srcPoolId, srcPool ); // we register it so we don't have to create it again later.

        print( "********created sound pool: " + objNew.name );
        return srcPool;
    }

    public void registerCombatTarget( SoundPoolCombatTarget.PoolId srcPoolId, SoundPoolCombatTarget srcPool ) {
        if( dictCombatTarget.ContainsKey( srcPoolId ) == false ) {
            srcPool.gameObject.transform.parent = transform;
            GameObject.DontDestroyOnLoad( srcPool.gameObject );
            dictCombatTarget.Add( srcPoolId, srcPool );
        }
    }

    public SoundPoolCombatTarget getSoundPoolCombatTarget( SoundPoolCombatTarget.PoolId srcPoolId ) {

        SoundPoolCombatTarget srcPool = null;
        if( dictCombatTarget.TryGetValue( srcPoolId, out srcPool ) ) {
            return srcPool; 
        }

        // need to instantiate...
        GameObject objNew = (GameObject)GameObject.Instantiate( Resources.Load( SoundPoolCombatTarget.getPoolPrefabName( srcPoolId ) ) as GameObject ) as GameObject;
        srcPool = objNew.GetComponent<SoundPoolCombatTarget>();

        registerCombatTarget( srcPoolId, srcPool ); // we register it so we don't have to create it again later.

        print( "created sound pool: " + objNew.name );

        return srcPool;
    }

}

/*
 * Counterpart pool for things being struck: holds hit and block clip arrays, registers with
 * SoundPoolMgr on Start, and returns a random clip per event or null when that array is empty.
 */
using UnityEngine;

public class SoundPoolCombatTarget : MonoBehaviour {

	public enum PoolId {
        NONE = -1,
        ARMORED = 0,
        FLESH,
        SCALED,
        ROCK,
        WARRIOR,
        ELF,
        WIZARD
    }

    public enum EventId {
        HIT = 0,
        BLOCK
    }

    public PoolId poolId;
    public AudioClip[] clipHit;
    public AudioClip[] clipBlock;

    private void Awake() {
    }
    // Use this for initialization
    void Start() {
        SoundPoolMgr.instance.registerCombatTarget( poolId, this );
    }

    public AudioClip getClip( EventId evt ) {

        if( evt == EventId.HIT ) {
            return getClip( clipHit );
        } else if( evt == EventId.BLOCK ) {
           return getClip( clipBlock );
        }

        return null;
    }

    protected AudioClip getClip( AudioClip[] clipArray ) {
        if( clipArray.Length < 1)
            return null;

        return clipArray[Random.Range(0, clipArray.Length)];
    }

    public static string getPoolPrefabName( PoolId poolId ) {
        // ROCK, for example, yields "soundPools/CombatTargetROCK", the Resources path SoundPoolMgr
        // loads.
        return SoundPoolMgr.RESOURCE_BASE + "CombatTarget" + poolId.ToString();
    }
}

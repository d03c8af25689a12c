/*
 * Holds per-event clip arrays for one kind of combatant and registers itself with SoundPoolMgr
 * under its poolId on Start. getClip picks a uniformly random clip from the requested event's
 * array, returning null when that array is empty. getPoolPrefabName builds the Resources path
 * SoundPoolMgr loads when no pool has registered for an id.
 */
using UnityEngine;

public class SoundPoolCombatSource : MonoBehaviour {
	
    public enum PoolId {
        NONE = -1,
        HUMAN = 0,
        ELF,
        GOBLIN,
        WARG,
        UNDEAD,
        SERPENT,
        GOLEM,
        SHROOM,
        BAT,
        DRAGONFLY,
        RATMAN,
        DWARF,
        WIZARD,
        SPIDER,
        RAVEN,
        DWARFBOSS
    }

    public enum EventId {
        WANDER = 0,
        ATTACK,
        PAIN,
        DIE,
        TAUNT
    }

    public PoolId poolId;
    public AudioClip[] clipWander;
    public AudioClip[] clipAttack;
    public AudioClip[] clipPain;
    public AudioClip[] clipDie;
    public AudioClip[] clipTaunt;

    private void Awake() {
    }

    // Use this for initialization
    void Start() {
        SoundPoolMgr.instance.registerCombatSource( poolId, this );
    }

    public AudioClip getClip( EventId evt ) {

        if( evt == EventId.WANDER ) {
            return getClip( clipWander );
        } else if( evt == EventId.ATTACK ) {
            return getClip( clipAttack );
        } else if( evt == EventId.PAIN ) {
            return getClip( clipPain );
        } else if( evt == EventId.DIE ) {
            return getClip( clipDie );
        } else if( evt == EventId.TAUNT ) {
            return getClip( clipTaunt );
        }

        return null;
    }

    protected AudioClip getClip( AudioClip[] clipArray ) {

        if( clipArray.Length < 1)
            return null;

        // The int overload of Random.Range excludes its maximum, so a three-clip array yields
        // index 0, 1 or 2.
        return clipArray[Random.Range(0, clipArray.Length)];
    }

    public static string getPoolPrefabName( PoolId poolId ) {
        return SoundPoolMgr.RESOURCE_BASE + "CombatSource" + poolId.ToString();
    }
}

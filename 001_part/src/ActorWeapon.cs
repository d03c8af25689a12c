/*
 * Base weapon component owned and driven by an actor: the actor binds itself through configure,
 * then calls onAttack for each attack, and reads getWeaponType and getWeaponRange to pick its
 * behaviour. The base versions do nothing, or return MELEE and weaponRange unchanged, and
 * subclasses override them. doCameraShake passes cameraShake's x and y to the SideScroller on the
 * main camera.
 */
using UnityEngine;

public class ActorWeapon: MonoBehaviour
{
    public enum WeaponType
    {
        MELEE,
        PROJECTILE,
        THROWN
    }

    [HideInInspector]
    public int damage = 10;
    public float knockbackPower = 5.0f;

    [HideInInspector]
    public float weaponRange = 2;

    public float attackEffectDelay = 0.3f;
    public float attackInterval = 1.0f;
    public float moveSpeedMultiplier = 1.0f;
    public float moveDelay = 0.3f;
    public string animationGroupName = "attack";
    public float animationSpeedFactor = 1.0f;
    public Vector2 cameraShake = Vector2.zero;

    [HideInInspector]
    public GameActor actor;

    protected GameObject movePath;
    protected Transform myTransform;

    [HideInInspector]
    public GameObject hitEffectPrefab;

    [HideInInspector]
    public float hitEffectReturnDelay = 0.5f;
    /// <summary>
    /// Subclasses reuse this to hold the HitZone found on a hit collider that has no GameActor.
    /// </summary>
    protected HitZone zoneScratch;

    void Awake()
    {
        myTransform = transform;
    }

    virtual public void configure(GameActor actorOwner)
    {
    }

    virtual public ActorWeapon.WeaponType getWeaponType()
    {
        return ActorWeapon.WeaponType.MELEE;
    }

    virtual public float getWeaponRange()
    {
        return weaponRange;
    }

    virtual public void onAttack()
    {
    }

    /// <summary>
    /// Pools are keyed by the prefab's name, so hitEffectPrefab must be set before this is called.
    /// </summary>
    protected string getHitEffectPoolName()
    {
        return hitEffectPrefab.name;
    }

    public bool hasCameraShake()
    {
        if(cameraShake != Vector2.zero)
            return true;
        return false;
    }

    /// <summary>
    /// Does nothing when both components are zero; otherwise the main camera must carry a
    /// SideScroller.
    /// </summary>
    public void doCameraShake()
    {
        if(!hasCameraShake())
            return;

        SideScroller scroller = Camera.main.GetComponent<SideScroller>();
        scroller.shakeCamera(cameraShake.x, cameraShake.y);
    }
}

/*
 * Weapon that fires pooled projectiles after attackEffectDelay. configure binds the owner and
 * makes sure pools exist for the hit effect and the projectile, keyed by prefab name. onAttack
 * queues the animation and schedules releaseProjectile. That method fires one projectile per entry
 * of rangeFactors and sets currentFireIndex before configuring each one, so getWeaponRange and
 * getFireForceY report the values for the shot being fired.
 */
using UnityEngine;

public class ActorWeaponRange: ActorWeapon, ObjectPoolEntryInitializer
{
    public GameObject projectilePrefab;

    public bool autoAimAtPlayer = false;
    public bool fireDirUseWeapon = false;

    public float fireTorque = 2.0f;
    /// <summary>
    /// fireForceY is read with the same index as rangeFactors, so it needs at least as many
    /// entries; the defaults give a single shot.
    /// </summary>
    public float[] fireForceY = { 3.0f };
    public float[] rangeFactors = { 1f };
    protected int currentFireIndex;

    void ObjectPoolEntryInitializer.initPoolObject(GameObject obj)
    {

    }

    void Awake()
    {
        myTransform = transform;
    }

    override public ActorWeapon.WeaponType getWeaponType()
    {
        return ActorWeapon.WeaponType.PROJECTILE;
    }

    override public float getWeaponRange()
    {
        // With weaponRange 10 and rangeFactors {1, 0.5}, this reports 10 for the first shot and 5
        // for the second; after the loop it keeps reporting the last shot's value.
        return rangeFactors[currentFireIndex] * weaponRange;
    }

    public float getFireForceY()
    {
        return fireForceY[currentFireIndex];
    }

    /// <summary>
    /// Unlike the melee version, this runs in full on every call, with hasPool guarding pool
    /// creation; projectilePrefab must be set because its name is read here.
    /// </summary>
    override public void configure(GameActor actorOwner)
    {
        actor = actorOwner;
        actorOwner.getGameModel().setGroupAnimSpeed(animationGroupName, animationSpeedFactor);

        if(hitEffectPrefab && !ObjectPoolMgr.instance.hasPool(getHitEffectPoolName()))
        {
            ObjectPool pool;
            // Both pools start with 5 objects and grow on demand.
            pool = ObjectPoolMgr.instance.createObjectPool(hitEffectPrefab, 5);
            pool.autoExpand = true;
            pool.reset();
        }

        if(!ObjectPoolMgr.instance.hasPool(projectilePrefab.name))
        {
            ObjectPool pool;
            pool = ObjectPoolMgr.instance.createObjectPool(projectilePrefab, 5);
            pool.autoExpand = true;
            pool.reset();
        }
    }

    override public void onAttack()
    {
        // Missing weapon
        if(projectilePrefab == null) return;

        if(actor.getGameModel()  == null)
        {
            print("***************ranged onAttack npc: " + gameObject.name + " has no model!***************");
            Debug.Break();
            return;
        }

        actor.getGameModel().queueAnimationFromGroup(animationGroupName);
        Invoke("releaseProjectile", attackEffectDelay);
    }

    public void releaseProjectile()
    {
        for(int i=0; i < rangeFactors.Length; i++)
        {
            currentFireIndex = i;

            GameObject obj = ObjectPoolMgr.instance.retrieveObject(projectilePrefab.name);
            GameTriggerProjectile projectile = obj.GetComponent<GameTriggerProjectile>();

            Vector3 vPos = myTransform.position;
            // The spawn point takes the weapon's x and the owner's z; players fire from 1 unit
            // above the owner, and others from the weapon's height.
            vPos.z = actor.myTransform.position.z;
            if(actor.isPlayer())
                vPos.y = actor.myTransform.position.y + 1.0f;
            else
                vPos.y = myTransform.position.y;
            projectile.configure(this);
            projectile.myTransform.position = vPos;

            // Reset happens after configure and positioning, before onFire.
            projectile.reset();

            if(autoAimAtPlayer)
            {
                // Aims at the first player in the list, using the normalised direction from the
                // projectile's spawn point.
                projectile.onFire((EtGameMgr.getInstance().listAllPlayers[0].myTransform.position - projectile.myTransform.position).normalized);
            }
            else if(fireDirUseWeapon)
            {
                projectile.onFire(myTransform.forward);
            }
            else
            {
                projectile.onFire(actor.myTransform.forward);
            }
        }
    }
}

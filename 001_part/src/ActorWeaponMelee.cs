/*
 * Close-range weapon that checks a sphere in front of its owner a short time after the attack
 * starts. configure binds the owner once, builds the layer mask, sets animation speed and move
 * speed, and creates the hit-effect pool. onAttack queues the animation and uses Invoke to
 * schedule hitCheckMelee after attackEffectDelay. doHitCheck fills the shared hitColliders and
 * hitCheckStart fields, which onMeleeHit then walks, so a hit check must run before onMeleeHit.
 */
using UnityEngine;

public class ActorWeaponMelee: ActorWeapon
{
    /// <summary>
    /// Only the first maxTargetsHit entries of hitColliders are handled; with 1, only the first
    /// collider the overlap returns counts.
    /// </summary>
    public int maxTargetsHit = 1;

    protected int layerMask;
    protected TrailRenderer trail;

    protected RaycastHit hitInfo;
    protected Vector3 hitCheckStart;
    protected Collider[] hitColliders;

    void Awake()
    {
        myTransform = transform;
        trail = GetComponentInChildren<TrailRenderer>();
    }

    override public ActorWeapon.WeaponType getWeaponType()
    {
        return ActorWeapon.WeaponType.MELEE;
    }

    override public void configure(GameActor actorOwner)
    {
        // A repeated call for the same owner returns early, so this setup runs once per owner.
        if(actor == actorOwner)
            return;

        actor = actorOwner;
        // The owner's weapon-effect layer is always hit, and players also hit the breakable layer;
        // the & 31 keeps the layer index in 0–31 for a 32-bit mask.
        layerMask = 1<<actor.getWeaponEffectLayer();

        if(actor.isPlayer())
            layerMask |= (1 << (EtGameMgr.LAYER_BREAKABLE & 31));

        actorOwner.getGameModel().setGroupAnimSpeed(animationGroupName, animationSpeedFactor);
        // Speed is derived from baseSpeed, not from the current speed, so baseSpeed 6 with
        // multiplier 0.5 gives 3 however many times this runs.
        actorOwner.speed = actorOwner.baseSpeed * moveSpeedMultiplier;

        // The pool starts with 3 objects and grows on demand.
        if(hitEffectPrefab && !ObjectPoolMgr.instance.hasPool(getHitEffectPoolName()))
        {
            ObjectPool pool;
            pool = ObjectPoolMgr.instance.createObjectPool(getHitEffectPoolName(), hitEffectPrefab, 3);
            pool.autoExpand = true;
            pool.reset();
        }
    }

    override public void onAttack()
    {
        // When nothing is inside the check sphere yet, the owner is pushed along its facing with
        // force 4.
        if(!isNearbyTarget())
        {
            actor.applyForce(actor.myTransform.forward, 4f);
        }

        if(actor.getGameModel()  == null)
        {
            print("***************Melee onAttack npc: " + gameObject.name + " has no model!***************");
            Debug.Break();
            return;
        }

        actor.getGameModel().queueAnimationFromGroup(animationGroupName, 0.05f);
        // Invoke finds the method by this string, so it must match the method name; the delay
        // lines the hit up with the animation.
        Invoke("hitCheckMelee", attackEffectDelay);

        if(audio)
            SoundPoolMgr.instance.playClip(gameObject, audio.clip);

        if(trail != null)
        {
            // The trail shows from 0.2 s to 0.5 s after the attack starts, by switching its time
            // on and off.
            Invoke("startTrail", 0.2f);
            Invoke("stopTrail", 0.5f);
        }
    }

    protected bool doHitCheck()
    {
        // The sphere's centre sits half the range ahead of the controller centre and its radius is
        // half the range, so it reaches from the controller centre to weaponRange ahead; with
        // range 2, the centre is 1 unit forward and the radius is 1.
        hitCheckStart = actor.myTransform.position + actor.getCharacterController().center;
        hitCheckStart += (actor.myTransform.forward * (weaponRange * 0.5f));
        hitColliders = Physics.OverlapSphere(hitCheckStart, weaponRange * 0.5f, layerMask);
        if(hitColliders.Length > 0)
            return true;
        else
            return false;
    }

    protected bool isNearbyTarget()
    {
        return doHitCheck();
    }

    protected void hitCheckMelee()
    {
        // Skips the delayed hit if the owner died during attackEffectDelay.
        if(actor.isDead()) return;

        if(doHitCheck())
        {
            doCameraShake();
            onMeleeHit();
        }
    }

    public void onMeleeHit()
    {
        // Walks the colliders found by the latest hit check.
        for(int i=0; i<hitColliders.Length; i++)
        {
            if(i >= maxTargetsHit)
                continue;

            // Check for breakable
            if(hitColliders[i].gameObject.layer == EtGameMgr.LAYER_BREAKABLE)
            {
                Breakable breakable = hitColliders[i].gameObject.GetComponent<Breakable>();
                breakable.onBreak();
            }
            else
            {
                // Find whether it was a zone or actor hit
                GameActor enemy = hitColliders[i].gameObject.GetComponent<GameActor>();
                if(enemy == null)
                {
                    zoneScratch = hitColliders[i].gameObject.GetComponent<HitZone>();
                    enemy = zoneScratch.getActor();
                }

                // When the target rejects the hit, it is skipped, including its hit effect.
                if(!enemy.verifyHit(this)) continue;

                enemy.onHit(this);
            }

            if(hitEffectPrefab!=null)
            {
                GameObject effect = ObjectPoolMgr.instance.retrieveObject(getHitEffectPoolName());
                // The effect is placed at the point on the collider's bounds nearest the sphere
                // centre, and goes back to the pool after hitEffectReturnDelay.
                effect.transform.position = hitColliders[i].ClosestPointOnBounds(hitCheckStart);
                ObjectPoolMgr.instance.returnObject(effect, hitEffectReturnDelay);
            }
        }
    }

    public void startTrail()
    {
        trail.time = 1;
    }

    public void stopTrail()
    {
        trail.time = 0;
    }
}

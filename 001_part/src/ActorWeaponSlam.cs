/*
 * Ground-slam melee variant. After attackEffectDelay, it shakes the camera, plays its audio if the
 * audio is idle, and checks a sphere of radius weaponRange around the owner, or around the weapon
 * when useWeaponPositionHitCheck is set. onSlamHit breaks breakables and hits a target only when
 * its CharacterController is grounded, so airborne targets escape. It applies no maxTargetsHit cap
 * and no verifyHit check. It uses the inherited configure.
 */
using UnityEngine;

public class ActorWeaponSlam: ActorWeaponMelee
{
    public bool useWeaponPositionHitCheck = false;

    void Awake()
    {
        myTransform = transform;
    }

    override public void onAttack()
    {
        if(actor.getGameModel()  == null)
        {
            print("***************Melee onAttack npc: " + gameObject.name + " has no model!***************");
            Debug.Break();
            return;
        }

        actor.getGameModel().queueAnimationFromGroup(animationGroupName, 0.05f);
        Invoke("hitCheckMeleeRadial", attackEffectDelay);

        if(trail != null)
        {
            Invoke("startTrail", 0.2f);
            Invoke("stopTrail", 0.5f);
        }
    }

    public bool doHitCheckRadial()
    {
        Debug.DrawLine(myTransform.position, myTransform.position + (myTransform.forward * weaponRange), Color.white, 2);
        hitCheckStart = actor.myTransform.position;

        if(useWeaponPositionHitCheck)
            hitCheckStart = myTransform.position;

        hitColliders = Physics.OverlapSphere(hitCheckStart, weaponRange, layerMask);
        if(hitColliders.Length > 0)
            return true;
        else
            return false;
    }

    protected void hitCheckMeleeRadial()
    {
        if(actor.isDead()) return;

        doCameraShake();
        // The sound plays when the slam lands rather than when the attack starts, and is not
        // restarted while it is still playing.
        if(audio!=null && !audio.isPlaying)
            audio.Play();

        if(doHitCheckRadial())
        {
            onSlamHit();
        }
    }

    public void onSlamHit()
    {
        for(int i=0; i<hitColliders.Length; i++)
        {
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

                // Airborne targets are skipped, including their hit effect.
                if(enemy.getCharacterController().isGrounded)
                    enemy.onHit(this);
                else
                    continue;
            }

            if(hitEffectPrefab!=null)
            {
                GameObject effect = ObjectPoolMgr.instance.retrieveObject(getHitEffectPoolName());
                effect.transform.position = hitColliders[i].ClosestPointOnBounds(hitCheckStart);
                ObjectPoolMgr.instance.returnObject(effect, hitEffectReturnDelay);
            }
        }
    }
}

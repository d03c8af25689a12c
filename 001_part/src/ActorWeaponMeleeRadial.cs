/*
 * Melee variant that checks a full sphere of radius weaponRange around the owner, or around the
 * weapon itself when useWeaponPositionHitCheck is set, rather than in front of the owner. onAttack
 * schedules hitCheckMeleeRadial. That method shakes the camera before checking, so the shake
 * happens even on a miss, and it reuses the inherited onMeleeHit with its maxTargetsHit cap.
 * Unlike its base, it never pushes the owner forward.
 */
using UnityEngine;

public class ActorWeaponMeleeRadial: ActorWeaponMelee
{
    public bool useWeaponPositionHitCheck = false;

    void Awake()
    {
        myTransform = transform;
        trail = GetComponentInChildren<TrailRenderer>();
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

        if(audio)
            SoundPoolMgr.instance.playClip(gameObject, audio.clip);

        if(trail != null)
        {
            Invoke("startTrail", 0.2f);
            Invoke("stopTrail", 0.5f);
        }
    }

    public bool doHitCheckRadial()
    {
        // Debug line along the weapon's forward, drawn for 2 seconds.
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
        if(doHitCheckRadial())
        {
            onMeleeHit();
        }
    }
}

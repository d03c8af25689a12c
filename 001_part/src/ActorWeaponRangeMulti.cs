/*
 * Ranged variant that fires a timed burst from a coroutine instead of a single Invoke. For each
 * entry of attackEffectDelays, it waits that many seconds after the previous shot and fires one
 * projectile with currentFireIndex set to that entry's index, so rangeFactors and fireForceY need
 * at least as many entries for the inherited getters. The aim point starts weaponRange along the
 * weapon's or the owner's forward, and can take the first player's x, y or z axis by axis.
 */
using UnityEngine;
using System.Collections;

public class ActorWeaponRangeMulti: ActorWeaponRange, ObjectPoolEntryInitializer
{
    /// <summary>
    /// The delays add up: {0.2, 0.1} fires at 0.2 s and at 0.3 s after onAttack.
    /// </summary>
    public float []attackEffectDelays;

    // Whether or not to use the player's position as reference
    public bool autoAimPlayerX = false;
    public bool autoAimPlayerY = false;
    public bool autoAimPlayerZ = false;

    void ObjectPoolEntryInitializer.initPoolObject(GameObject obj)
    {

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
        StartCoroutine(releaseProjectiles());
    }

    IEnumerator releaseProjectiles()
    {
        for(int i=0; i < attackEffectDelays.Length; i++)
        {
            yield return new WaitForSeconds(attackEffectDelays[i]);

            currentFireIndex = i;

            GameObject obj = ObjectPoolMgr.instance.retrieveObject(projectilePrefab.name);
            GameTriggerProjectile projectile = obj.GetComponent<GameTriggerProjectile>();

            Vector3 vPos = myTransform.position;
            vPos.z = actor.myTransform.position.z;
            if(actor.isPlayer())
                vPos.y = actor.myTransform.position.y + 1.3f;
            else
                vPos.y = myTransform.position.y;
            projectile.configure(this);
            projectile.myTransform.position = vPos;
            // The projectile takes the weapon's rotation as well as a spawn point built like the
            // single-shot version, but 1.3 above a player owner.
            projectile.myTransform.rotation = myTransform.rotation;

            projectile.reset();
            
            Vector3 targetPos;
            if(fireDirUseWeapon)
            {
                targetPos = vPos + (myTransform.forward * weaponRange);
                Debug.DrawRay(vPos, myTransform.forward, Color.cyan, 2);
            }
            else
            {
                targetPos = vPos + (actor.myTransform.forward * weaponRange);
            }

            // Check whether to aim on certain access
            Vector3 playerPos = EtGameMgr.getInstance().listAllPlayers[0].myTransform.position;

            if(autoAimPlayerX)
                targetPos.x = playerPos.x;
            if(autoAimPlayerY)
                targetPos.y = playerPos.y + 0.5f;
            if(autoAimPlayerZ)
                targetPos.z = playerPos.z;

            // The direction runs from the spawn point to the adjusted target, so aiming on one
            // axis still keeps the forward offset on the others.
            projectile.onFire((targetPos - projectile.myTransform.position).normalized);
        }
    }
}

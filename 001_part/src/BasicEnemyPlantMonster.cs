/*
 * Stationary enemy that uses BasicEnemy's init and target search. Each frame it faces the nearest
 * living player and attacks once the target is within weapon range and the attack timer allows.
 * Its onFrame never calls a move or doMovement.
 */
using UnityEngine;

public class BasicEnemyPlantMonster : BasicEnemy 
{
	private Transform tPlantBoneHack;

	void Awake()
	{
		GameMgr.instance.registerGameBehaviour(this, 2.0f);
		this.updateFrame = true;
		
		// increase delay so they aren't in sync
		this.chargeDelay += Random.Range(0f, 3f);
		
		Physics.IgnoreLayerCollision(EtGameMgr.LAYER_ENEMY, EtGameMgr.LAYER_ENEMY);
	}


	
	public override void onUpdate()
	{
		this.findTarget();
		
		// Looks up the child named plant_bone on every update and forces its local rotation to -90
		// degrees about Y.
		GameObject plant_bone = GameUtil.FindFromBase(this.gameObject, "plant_bone").gameObject;
		plant_bone.transform.localRotation = Quaternion.Euler(0, -90, 0);
	}
	
	public override void onFrame()
	{
		// set state
		this.m_actorNpc.moveDir = Vector3.zero;
		this.m_actorNpc.moveStateBase = Actor.MoveState.IDLE;

		// do actions
		if (this.targetActor != null)
		{
			this.m_actorNpc.faceActor(this.targetActor);
			
			// move towards our target
			this.seekPos = this.targetActor.myTransform.position; 

			// are we in range?
			if (this.m_actorNpc.isInRangePosition(this.targetActor.myTransform.position, this.m_actorNpc.getCurrentWeapon().weaponRange))
			{
				if (this.m_actorNpc.timerAttack.isReady())
				{
					this.m_actorNpc.onAttack();
				}
			}
		}
	}
}

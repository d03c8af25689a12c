/*
 * Drives the other player's actor without input. It works out walking, facing and vertical motion
 * from how far its transform moved since the last frame. Awake caches components and registers
 * with GameMgr. onGameInit at level ZERO then builds the timers, the model and the network link,
 * and seeds the last position. After that, onFrame runs doMovement, and the moveY and
 * moveStateBase it writes are read by the model's LateUpdate to pick clips.
 */
using UnityEngine;

public class GameActorPlayerRemote : GameActorPlayer
{
	protected static string MY_ATTACK_POOL = "PlayerRemoteAttack";
	protected SideScroller camSideScroller;

	// Use this for initialization
	private void Awake()
	{
		myTransform = transform;
		controller = (CharacterController)gameObject.GetComponent (typeof(CharacterController));
		tCam = Camera.main.transform;
		camSideScroller = tCam.gameObject.GetComponent<SideScroller>();

		updateLookDir (1f);
		GameMgr.instance.registerGameBehaviour (this, 0.25f);
		
		updateFrame = true;
	}
	
	// Use this for initialization
	public override void onGameInit(GameBehaviour.InitLevel initLevel)
	{
		if (initLevel == GameBehaviour.InitLevel.ZERO) {
			// ----------------- ADD_SELECT ----------------------
			timerMove = new ActionTimer (this, 0.3f);
			timerAttack = new ActionTimer (this, 1.0f);
		
			// Model
			createModel ("Models/" + GameConfig.instance.characterOther);
		
			// Actor sync
			EtGameMgr.getInstance().listAllPlayers.Add(this);

			if (EtGameMgr.isMultiplayer()) {
				netObject = NetObjectMgr.setNetObjectInfo(gameObject, false, getNetId());
			}
			
			// Seeding with the spawn position keeps the first doMovement from reading the spawn
			// offset as a step.
			posLastFrame = myTransform.position;
		}
	}

	protected void createModel(string modelName) {
		GameObject modelObj = (GameObject)Object.Instantiate (Resources.Load (modelName));
		modelObj.transform.parent = myTransform;
		modelObj.transform.localPosition = Vector3.zero;
		modelObj.transform.localRotation = Quaternion.identity;
		
		gameModel = (GameModel)modelObj.GetComponent (typeof(GameModel));
		gameModel.init (this);
	}

	/// <summary>
	/// The names are swapped relative to the local role: on the master this actor stands for the
	/// client's player, and elsewhere for the server's player.
	/// </summary>
	public override string getNetId() {
		if (EtGameMgr.isMaster ()) {
			return "PlayerClient";
		} else {
			return "PlayerServer";
		}
	}

	public override void onUpdate() {
		// Only Z is overwritten, which keeps the actor on the PLAYER_Z plane whatever moved it.
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, GameActorPlayer.PLAYER_Z);
	}

	public override void onFrame()
	{
		doMovement ();
	}

	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Rigidbody body = hit.collider.attachedRigidbody;
		if (body == null || body.isKinematic) {
			return;
		}
		
		// A move direction pointing below -0.3 in Y means the actor is standing on the body, so
		// the body is not pushed.
		if (hit.moveDirection.y < -0.3f) {
			return;
		}
		
		// The vertical part is dropped, and the body's velocity is replaced rather than added to.
		var pushDir = new Vector3 (hit.moveDirection.x, 0f, hit.moveDirection.z);
		body.velocity = pushDir * pushPower;
	}

	private void OnTriggerEnter(Collider other)
	{
	}

	public override void onAction(string sData1, string sData2, int nData, float fData)
	{
		// Unknown action names do nothing. Attack is dropped while timerAttack is not ready, and
		// Jump runs only when grounded.
		if (sData1 == "Attack") {
			if (timerAttack.isReady()) {
				onAttack();
			}
		} else if (sData1 == "Jump") {
			if (getCharacterController().isGrounded) {
				startJump();
			}
		} else if (sData1 == "Power") {
			camSideScroller.shakeCamera(0.2f, 1.0f);
			gameModel.queueAnimationSequenced (GameModel.ANIM_CAST1, 0.3f);
		}
	}

	public override void onAttack()
	{
		gameModel.queueAnimationFromGroup (GameModel.ANIM_GROUP_ATTACK);
	}

	// -------------------------------------------------------------------------

	private Vector3 posLastFrame;
	private float diffX;

	// Update is called once per frame
	public override void doMovement ()
	{
		// Example: x goes from 4.0 to 4.1, so diffX is 0.1, the state becomes WALK and the actor
		// looks toward positive X. Any nonzero change counts as walking.
		diffX = myTransform.position.x - posLastFrame.x;
		if (Mathf.Abs (diffX) > 0f) {
			moveStateBase = MoveState.WALK;
		} else {
			moveStateBase = MoveState.IDLE;
		}

		updateLookDir (diffX);

		// Per-frame vertical change. The model scripts treat above 0.1 as rising and below -0.2 as
		// falling.
		moveY = myTransform.position.y - posLastFrame.y;

		posLastFrame = myTransform.position;
	}

	public void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireCube (transform.position, Vector3.one);
	}
}

/*
 * Launches the player on entry by giving them a jump bonus and pressing the pad down over
 * timeBounce seconds. It then starts the jump if the bonus is still set and raises the pad back
 * over the same time. An optional bounce animation plays at the start.
 */
using UnityEngine;
using System.Collections;

public class SpringPad : MonoBehaviour {
	
	public GameObject objBounce;
	public string animBounce;
	
	protected Transform tBounce;
	protected Vector3 basePos;
	protected Vector3 bouncePos;
	
	public float springPower = 10.0f;
	public Vector3 springDir = Vector3.up;
	
	public float bounceMoveOffset = 0.3f;
	public float timeBounce = 0.5f; // seconds
	
	// Use this for initialization
	void Start () {
		if (animBounce == null) {
			animBounce = string.Empty;
		}
		// set start and end position for bounce
		tBounce = objBounce.transform;
		basePos = tBounce.position;
		// The pressed position sits bounceMoveOffset below the rest position, which is 0.3 units
		// by default.
		bouncePos = tBounce.position + bounceMoveOffset*-Vector3.up;
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.layer == EtGameMgr.LAYER_PLAYER) {
			// set player position
			GameActorPlayer player = other.gameObject.GetComponent<GameActorPlayer>();
			
			StartCoroutine( doBounce(player) );
		}
	}
	
	IEnumerator doBounce (GameActorPlayer player) {
		if (animBounce != string.Empty) {
			objBounce.animation.CrossFade(animBounce);
		}
		player.jumpBonus = springPower;
		
		float timeElapsed = 0.0f;
		while (timeElapsed <= timeBounce) {
			tBounce.position = Vector3.Lerp(basePos, bouncePos, (timeElapsed/timeBounce));
			timeElapsed += Time.deltaTime;
			yield return null;
		}
		
		// If the bonus was zeroed during the press, no jump is started here.
		if (player.jumpBonus != 0.0f) {
			player.startJump();
			player.jumpBonus = 0.0f;
		}
		
		
		timeElapsed = 0.0f;
		while (timeElapsed <= timeBounce) {
			tBounce.position = Vector3.Lerp(bouncePos, basePos, (timeElapsed/timeBounce));
			timeElapsed += Time.deltaTime;
			yield return null;
		}
	}
}

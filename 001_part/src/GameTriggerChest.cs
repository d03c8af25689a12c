/*
 * Opens a chest once, when a player-layer collider enters. It plays effects, credits coins to
 * GoalTracker and floats a pooled coin label from the chest. After one second it plays the loot
 * sound and fades the chest out over two seconds, then destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTriggerChest : GameTrigger {
	public int coinAmount = 5;
	public GameObject prefabCoinCount;
	public AudioClip audioOpen;
	public AudioClip audioLoot;
	
	protected bool isDone;

	private Shader transparentShader;

	// Use this for initialization
	void Start () {
		addTriggerFilter (new TriggerFilterLayer(EtGameMgr.LAYER_PLAYER));
	}

	public Shader getTransparentShader() {
		if (transparentShader == null) {
			transparentShader = Shader.Find("Transparent/Diffuse");
		}
		return transparentShader;
	}

	public override void onGameTriggerEnter(Collider other) {
		// isDone makes opening one-shot, so later entries do nothing, including during the fade.
		if (isDone) {
			return;
		}

		isDone = true;
		ParticleEmitter pe = (ParticleEmitter)GetComponentInChildren (typeof(ParticleEmitter));
		if (pe != null) {
			pe.emit = true;
		}
		animation.Play ();
		audio.PlayOneShot (audioOpen);

		GoalTracker.instance.coinsCollected += coinAmount;
		GoalTracker.instance.chestsOpened++;

		GameObject objCoins = ObjectPoolMgr.instance.retrieveAutoObject(prefabCoinCount);
		SimpleObject simpleObject = objCoins.GetComponent<SimpleObject>();
		simpleObject.init();
		simpleObject.setLabelText(coinAmount.ToString());
		// The label starts at the chest's screen point, offset by 0.2 on the GUI-relative Y axis,
		// and is returned to the pool after 1 s.
		simpleObject.setPositionGuiRelative(simpleObject.screenToGui(Camera.main.WorldToScreenPoint(myTransform.position)) - new Vector2(0f, 0.2f));
		simpleObject.animateToPositionGuiRelative(new Vector2(simpleObject.relPos.x, -0.1f), 0.0f, 3.0f);
		ObjectPoolMgr.instance.returnObject (objCoins, 1.0f);

		Invoke ("doFade", 1.0f);
	}

	protected void doFade() {
		audio.PlayOneShot (audioLoot);
		StartCoroutine (fadeOut ());
	}
	
	public IEnumerator fadeOut() {
		float timeLast = 0f;

		List<Renderer> myRenderers = new List<Renderer> ();
		myRenderers.Add (renderer);
		MeshRenderer[] meshRends = GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer mr in meshRends) {
			// GetComponentsInChildren can also return the chest's own MeshRenderer, so this check
			// keeps it from being listed twice.
			if (!myRenderers.Contains (mr)) {
				myRenderers.Add(mr);
			}
		}

		foreach (Renderer rend in myRenderers) {
			rend.material.shader = getTransparentShader();
		}
		
		while (timeLast < 2.0f) {
			timeLast += Time.deltaTime;

			foreach (Renderer rend in myRenderers) {
				// Alpha falls from 1 to 0 over two seconds; for example, at timeLast 0.5 it is
				// 0.75.
				rend.material.color = new Color(1.0f, 1.0f, 1.0f, 1f - (timeLast / 2.0f));
			}

			yield return null;
		}
		
		DestroyObject (gameObject);
		
		yield return null;
	}
}

/*
 * Plays this object's animation and turns on a child particle emitter when coins are collected,
 * then uses Invoke to stop emission one second later.
 */
using UnityEngine;

public class CoinCollectEffect : MonoBehaviour {
	
	protected ParticleEmitter emitter;
	
	
	private void Start() {
		emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
	}
	
	public void onCoinsCollected() {
		animation.Play();
		emitter.emit = true;
		
		Invoke("stopEmitting",1f);
	}
	public void stopEmitting() {
		emitter.emit = false;
	}
}

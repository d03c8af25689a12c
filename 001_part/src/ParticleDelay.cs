/*
 * Disables the attached ParticleEmitter on Start and re-enables it after delay seconds through a
 * named Invoke.
 */
using UnityEngine;

public class ParticleDelay : MonoBehaviour {
	
	public float delay;
	private ParticleEmitter emitter;
	
	// Use this for initialization
	void Start () {
		emitter = (ParticleEmitter)GetComponent(typeof(ParticleEmitter));
		emitter.enabled = false;
		Invoke("enableParticles",delay);
	}
	
	public void enableParticles(){
		emitter.enabled = true;
	}
}

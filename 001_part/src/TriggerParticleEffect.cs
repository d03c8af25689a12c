/*
 * When an object on triggerLayer enters, takes an effect from the object pool, places it, and
 * hands it back to the pool with duration and half of duration.
 */
using UnityEngine;

public class TriggerParticleEffect : MonoBehaviour {
	public GameObject prefabEffect;
	public float duration = 2.0f;
	
	public int triggerLayer = EtGameMgr.LAYER_EFFECT_TRIGGER;

	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.layer != triggerLayer) {
			return;
		}
		
		doEffect(other);
	}
	
	protected void doEffect (Collider other) {
		GameObject objEffect = ObjectPoolMgr.instance.retrieveAutoObject(prefabEffect);
		
		Vector3 pos = this.transform.position;
		// The effect keeps this trigger's height and depth but takes the entering object's X.
		pos.x = other.transform.position.x;
		objEffect.transform.position = pos;
		
		ObjectPoolMgr.instance.returnObject(objEffect, duration, duration*0.5f);
	}
}

using UnityEngine;


/// <summary>
/// ActivateWave
/// 
/// Activates a WaveAnimator2 when the player collides with this.
/// 
/// </summary>
public class ActivateWave : MonoBehaviour
	{	
	public WaveAnimator2 wave2;
	
	void Start ()
		{
		}
		
		void OnTriggerEnter( Collider other  )
		{
		// Only the player layer can start the wave.
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER)
			return;
			
			wave2.enabled = true;
		}
		
		
	}

using UnityEngine;

/// <summary>
/// Starts the Google billing plug-in on Android. It sits on the GameConfig object.
/// </summary>
public class InitGooglePurchaseApi : MonoBehaviour
{
	// The app's licence key from the Google Play console, set in the inspector.
	public string publicKey = string.Empty;
	
	public InitGooglePurchaseApi()
	{}
	
	void Start()
	{
		if ( Application.platform == RuntimePlatform.Android )
		{
			GoogleIAB.init(publicKey);
		}
	}
}

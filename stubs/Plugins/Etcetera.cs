// Stand-in for the iOS web-view part of the Etcetera plug-in: logs the address instead of showing the page.
using UnityEngine;

public static class EtceteraBinding
{
	public static void showWebPage(string url)
	{
		Debug.Log("showWebPage: " + url);
	}
}

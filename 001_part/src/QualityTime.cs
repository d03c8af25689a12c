/*
 * Unity camera hook that runs before each render and does nothing.
 */
using UnityEngine;

public class QualityTime : MonoBehaviour
{
	void OnPreRender()
	{
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Animates a transform's local scale or local position in real time (SimpleGUI.timeDeltaReal),
/// so GUI animations also run while the game is paused. Elements run it as their own coroutine.
/// </summary>
public class TransformAnimator
{
	/// <summary>
	/// NONE does nothing. Set jumps to v1 when the delay is over, then goes to v2. Animate goes from
	/// the current value to v2; v1 is not used.
	/// </summary>
	public enum TransformOp
	{
		NONE,
		Set,
		Animate
	}
	
	public static IEnumerator animate(Transform t, bool scale, TransformOp op, Vector3 v1, Vector3 v2, float delay, float time)
	{
		if (op == TransformOp.NONE)
		{
			yield break;
		}
		
		while (delay > 0f)
		{
			yield return null;
			delay -= SimpleGUI.instance.timeDeltaReal;
		}
		
		if (op == TransformOp.Set)
		{
			setValue(t, scale, v1);
		}
		
		Vector3 start = scale ? t.localScale : t.localPosition;
		float elapsed = 0f;
		while (elapsed < time)
		{
			setValue(t, scale, Vector3.Lerp(start, v2, elapsed/time));
			yield return null;
			elapsed += SimpleGUI.instance.timeDeltaReal;
		}
		setValue(t, scale, v2);
	}
	
	private static void setValue(Transform t, bool scale, Vector3 v)
	{
		if (scale)
		{
			t.localScale = v;
		}
		else
		{
			t.localPosition = v;
		}
	}
}

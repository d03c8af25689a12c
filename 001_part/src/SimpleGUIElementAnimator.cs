using UnityEngine;

/// <summary>
/// Describes a keyed element animation: after startDelay real seconds the element goes to each
/// of positions (or colors) in turn, animTimes[i] seconds for step i. A step time of 0 jumps.
/// </summary>
public class SimpleGUIElementAnimator
{
	public float startDelay;
	
	/// <summary>
	/// GUI-relative positions, paired by index with animTimes.
	/// </summary>
	public Vector2[] positions;
	
	/// <summary>
	/// Colours, paired by index with animTimes.
	/// </summary>
	public Color[] colors;
	
	public float[] animTimes;
	
	/// <summary>
	/// One move to targetRelPos taking time seconds.
	/// </summary>
	public SimpleGUIElementAnimator(float startDelay, Vector2 targetRelPos, float time)
	{
		this.startDelay = startDelay;
		positions = new Vector2[] {targetRelPos};
		animTimes = new float[] {time};
	}
	
	public SimpleGUIElementAnimator(float startDelay, Color[] colors, float[] times)
	{
		this.startDelay = startDelay;
		this.colors = colors;
		animTimes = times;
	}
	
	public SimpleGUIElementAnimator(float startDelay, Vector2[] positions, float[] times)
	{
		this.startDelay = startDelay;
		this.positions = positions;
		animTimes = times;
	}
}

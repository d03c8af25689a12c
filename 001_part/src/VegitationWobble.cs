/// <summary>
/// Pulses this object's y scale around its starting value on a sine wave.
/// </summary>
public class VegitationWobble : UnityEngine.MonoBehaviour
{
    protected UnityEngine.Transform myTransform;
    protected float yScale;
    protected UnityEngine.Vector3 scale;

    public float wobbleSpeed = 1f;
    public float wobbleAmount = 0.2f;

	// Use this for initialization
	private void Start()
    {
        myTransform = transform;
        scale = myTransform.localScale;
        yScale = myTransform.localScale.y;

        // Shifts the speed by up to 10% either way so copies do not move in step.
        wobbleSpeed += UnityEngine.Random.Range (wobbleSpeed * -0.1f, wobbleSpeed * 0.1f);
    }
	
    // Update is called once per frame
    private void Update ()
    {
        // Example: with yScale 2 and wobbleAmount 0.2, the y scale swings between 1.6 and 2.4, and
        // one cycle takes 2π × wobbleSpeed seconds.
        scale.y = yScale + UnityEngine.Mathf.Sin(UnityEngine.Time.time / wobbleSpeed) * wobbleAmount * yScale;
        myTransform.localScale = scale;
    }
}

/*
 * Each frame while its quad is enabled, reads a float game variable as a 0–1 fraction, rounds it
 * to a whole percent, and moves the displayed percent one step toward it, so the bar moves by one
 * percent per frame. The displayed percent maps linearly onto the quad's x scale, from offsetZero
 * when empty to offsetFull when full.
 */
using UnityEngine;
using System.Collections;

/**********************************************************
 * A status bar that shows a float game variable.
 **********************************************************/
public class StatusBarFloatVar: MonoBehaviour
{
    public float offsetZero = 0.2f;
    public float offsetFull = 0.6f;
    public string gameVarKey;

    SimpleQuad quad;

    public int displayedPercent;
    float total;
    Vector2 meshScale;
    int varPercent;
    bool increase;

    void Start()
    {
        quad = GetComponent<SimpleQuad>();

        // This is the scale range between empty and full: the defaults give 0.4, so 50% gives an x
        // scale of 0.2 + 0.5 * 0.4 = 0.4.
        total = offsetFull - offsetZero;

        // Starts full, so a lower value drains the bar down from 100 over the first frames.
        displayedPercent = 100;
    }

    void Update()
    {
        if(!quad.isEnabled) return;

        // A value of 0.456 becomes 46.
        varPercent = Mathf.RoundToInt(GameVarMgr.getFloat(gameVarKey) * 100f);
        if(varPercent != displayedPercent)
        {
            if(varPercent > displayedPercent)
                displayedPercent++;
            else
                displayedPercent--;
            meshScale.y = 1.0f;
            float percentFactor = displayedPercent * 0.01f;
            meshScale.x = offsetZero + (percentFactor * total);
            quad.meshScaleParametric(meshScale);
        }
    }

    /// <summary>
    /// Coroutine that sweeps varPercent up and down between 0 and 100, one step every 0.05 s; while
    /// the quad is enabled, Update overwrites varPercent each frame.
    /// </summary>
    public IEnumerator test()
    {
        while(true)
        {
            if(increase)
            {
                if(varPercent < 100)
                    varPercent++;
                else
                    increase = false;
            }
            else
            {
                if(varPercent > 0)
                    varPercent--;
                else
                    increase = true;
            }

            yield return new WaitForSeconds(0.05f);
        }
    }
}

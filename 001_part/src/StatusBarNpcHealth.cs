/*
 * Each frame while its quad is enabled and an NPC is assigned, reads the NPC's health percent and
 * moves the displayed percent one step toward it, scaling the quad's x between offsetZero and
 * offsetFull. With no NPC, the bar stops updating and keeps its last scale.
 */
using UnityEngine;
using System.Collections;

/**********************************************************
 * A status bar that shows the health of an NPC.
 **********************************************************/
public class StatusBarNpcHealth: MonoBehaviour
{
    public float offsetZero = 0.2f;
    public float offsetFull = 0.6f;
    public GameActorNpc actorNpc;

    SimpleQuad quad;
    GameActor actorPlayer;

    /// <summary>
    /// This is not set in Start, so it begins at 0 and the bar grows one percent per frame toward
    /// the NPC's current health.
    /// </summary>
    int displayedPercent;
    float total;
    Vector2 meshScale;
    public int varPercent;
    bool increase;

    void Start()
    {
        quad = GetComponent<SimpleQuad>();

        total = offsetFull - offsetZero;
    }

    void Update()
    {
        if(!quad.isEnabled) return;
        if(actorNpc == null) return;

        varPercent = actorNpc.getHealthPercent();
        if(varPercent != displayedPercent)
        {
            if(varPercent > displayedPercent)
                displayedPercent++;
            else
                displayedPercent--;
            meshScale.y = 1.0f;
            float percentFactor = displayedPercent * 0.01f;
            // With the defaults and 75 displayed, the x scale is 0.2 + 0.75 * 0.4 = 0.5.
            meshScale.x = offsetZero + (percentFactor * total);
            quad.meshScaleParametric(meshScale);
        }
    }

    /// <summary>
    /// Coroutine that sweeps varPercent up and down between 0 and 100, one step every 0.05 s;
    /// Update overwrites varPercent while an NPC is set and the quad is enabled.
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

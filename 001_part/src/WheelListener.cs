/*
 * Forwards any event to the actor as an action built from the wheel's current element. If no actor
 * is assigned, Start uses the GameActorPlayer on the GameObject named Player.
 */
using UnityEngine;

public class WheelListener : SimpleEventHandler
{
    public GameActor actor;

    protected SelectWheel myWheel;

    void Start()
    {
        if(actor == null)
        {
            GameObject player = GameObject.Find("Player");
            actor = player.GetComponent<GameActorPlayer>();
        }

        myWheel = GetComponent<SelectWheel>();
    }

    override public void onEvent(SimpleGUIElement elem)
    {
        SimpleGUIElement selected = myWheel.getCurrentElement();
        actor.onAction(selected.elemData1, selected.elemData2, selected.elemInt, selected.elemFloat);
    }
}

/// <summary>
/// Passes each GUI event's elemData1, elemData2, elemInt and elemFloat to the actor's onAction;
/// Start falls back to the Actor on the object named Player.
/// </summary>
public class BtnActorAction : SimpleEventHandler
{
    public Actor actor;

	// Use this for initialization
	private void Start()
    {
	    if (actor == null)
        {
            UnityEngine.GameObject obj = UnityEngine.GameObject.Find ("Player");
            actor = (Actor) obj.GetComponent<Actor>();
        }
	}

    public override void onEvent(SimpleGUIElement elem)
    {
        actor.onAction (elem.elemData1, elem.elemData2, elem.elemInt, elem.elemFloat);        
    }
}

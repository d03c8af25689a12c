/// <summary>
/// Empty base receiver for AnimatedButton events; a subclass overrides the hooks it needs to react
/// to press, drag, deactivation and release of the button.
/// </summary>
public class AnimatedButtonHandler : UnityEngine.MonoBehaviour
{
    public virtual void processButtonActivated(AnimatedButton btn, UnityEngine.Vector2 pos, int fingerId)
    {

    }

    public virtual void processButtonActiveContinued(AnimatedButton btn, UnityEngine.Vector2 pos, UnityEngine.Vector2 posDelta, int fingerId)
    {
    }

    public virtual void processButtonDeactivated(AnimatedButton btn, UnityEngine.Vector2 pos, int fingerId)
    {

    }

    public virtual void processButtonReleased(AnimatedButton btn, UnityEngine.Vector2 pos, int fingerId)
    {
    }
}

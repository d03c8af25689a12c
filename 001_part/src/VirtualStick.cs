using UnityEngine;

[AddComponentMenu("SimpleGUI/VirtualStick")]
public class VirtualStick : SimpleQuad {

	public float minRadius = 0.1f;
	public float maxRadius = 1.0f;
	public string btnData1;
	public string btnData2;
	public int btnInt;
	public bool enableGrab = true;
	public bool animateMovement = true;
	public bool floatingPos = true;
	
	public Vector2 vDir;
	public float power;
	public bool simulateWASDKeys = false;
	
	public GameObject objHandler;
	protected VirtualStickHandler btnHandler;
	protected Vector2 centerPos;
	protected float span;
	protected float minSpan;
	protected float maxSpan;
	protected float totalSpan;
	public bool isGrabbed = false;
	protected int fingerId = 0;
	
	protected Vector2 vDiff;
	protected float vDiffMag;
	
	protected bool isFloatingPinned = false;

	private bool keysDownLastFrame = false;

	void Awake () {
	}

	public override void init() {
		if(initialized)	return;
		base.init();
		fingerId = -1;
		calcScreenRect ();
		centerPos = r.getCenter ();
		// The outer radius is 40% of the rect width; e.g. width 200 gives span 80, and the radius
		// defaults give minSpan 8 and maxSpan 80.
		span = r.getSize ().x * 0.4f;
		minSpan = minRadius * span;
		maxSpan = maxRadius * span;
		
		if(objHandler!=null) {
			btnHandler = (VirtualStickHandler)objHandler.GetComponent( typeof (VirtualStickHandler) );
		} else {
			btnHandler = (VirtualStickHandler)gameObject.GetComponent( typeof (VirtualStickHandler) );
		}
		// The touch callbacks call btnHandler without a null check, so a stick with no handler
		// throws on its first touch.
		if (btnHandler == null) {
				print ("Warning: Button handler is null for VirtualStick: " + gameObject.name); }
		
		
		SimpleGUI.instance.addElement(this, true);
		
		// Reset runs before the floating check so the stick starts centred with zero power.
		reset(true);


		// In editor, floating pos breaks WASD simulation, so disable floating when simulating
		if(simulateWASDKeys && Application.isEditor) {
			floatingPos = false;
		}
		
		if(floatingPos) {
			unpin(false);
		} 
	}

	protected void setNewScreenPos(Vector2 p) {
		Vector2 newGuiRel = screenToGui(p);
		setPositionGuiRelative(newGuiRel);

		// this is becuase the screenToGui function does not realize there can be a scale() applied to the transform, so we have to need compensate for that 
		Vector3 oldS = myTransform.localScale;
		myTransform.localScale = Vector3.one;

		calcScreenRect();
		centerPos = r.getCenter ();
		
		// now reset it back
		myTransform.localScale = oldS;
	}
	
	void Update() {
	
		// simulate WASD keys with virtual stick for testing
		if(Application.isEditor && simulateWASDKeys) {
			bool isKeyDown = false;
			Vector2 simVect = Vector2.zero;
			if(Input.GetKey(KeyCode.W)) {
				isKeyDown = true;
				simVect.y += maxSpan;
			}
			if(Input.GetKey(KeyCode.S)) {
				isKeyDown = true;
				simVect.y -= maxSpan;
			}
			if(Input.GetKey(KeyCode.D)) {
				isKeyDown = true;
				simVect.x += maxSpan;
			}
			if(Input.GetKey(KeyCode.A)) {
				isKeyDown = true;
				simVect.x -= maxSpan;
			}

			if(isKeyDown) {
				calcState(centerPos + simVect);
				keysDownLastFrame = true;
			} else {
				// Resets once on the frame after the keys are released, not on every idle frame.
				if(keysDownLastFrame) {
					reset(true);
					keysDownLastFrame = false;
				}
			}
		}
	}
	
	// Called when a finger touches inside the clickable area
	public override bool processActivated(Vector2 pos, int fingerId) {
		// since this triggers when processActivated finger touches, cancel any deactivation animation that may be ongoing
		base.StopAllCoroutines();
		
		// move to center of this area, if floating
		if(floatingPos) {
			// A floating stick moves its centre to the touch point, so the first calcState there
			// gives zero power.
			pinToPos(pos, true);
		}
		
		if(enableGrab) {
			isGrabbed = true;
			this.fingerId = fingerId;
		}
		
		calcState(pos);
		btnHandler.onStick(this);

		return true;
	}
	
	// Called when a finger is moving along on the screen
	public override bool processActiveContinued(Vector2 pos, Vector2 posDelta, int fingerId) {
		
		calcState(pos);
		btnHandler.onStick(this);
	
		return true;
	}
	
	// Called when a finger is released, after a down state
	public override bool processDeactivated(Vector2 pos, int fingerId) {

		// With grab off, release is handled here; with grab on, it is handled in processReleased
		// so the held finger can leave the bounds.
		if(!enableGrab) {
			reset (true);
			btnHandler.onStick(this);
			
			if(floatingPos) {
				unpin (true);
			}
		}
		
		return true;
	}
	
	// Called when a finger is released, regardless of state
	public override bool processReleased(Vector2 pos, int fingerId) {
	
		if(enableGrab) {
			reset (true);
			btnHandler.onStick(this);
			
			if(floatingPos) {
				unpin (true);
			}
		}
		
		return true;
	}
	
	private void reset(bool animateToCenter) {
		power = 0.0f;
		isGrabbed = false;
		vDir = Vector2.zero;
		
		if(animateToCenter) {
			animateToPositionGuiRelative(relPos, 0, 0.3f);
		} else {
			// continue to call setPos so that animators key off of new pos
			setPositionGuiRelative(relPos);
		}
	}
	
	private void calcState(Vector2 pos) {
		vDir = (pos - centerPos);
		// Power is the distance as a fraction of maxSpan, capped at 1; e.g. 120 px from centre
		// with maxSpan 80 gives 1.
		power = vDir.magnitude / maxSpan;
		if(power > 1.0f) {
			power = 1.0f;
		}
		// A magnitude is never negative, so this branch never runs.
		if(power < 0.0f) {
			// out of bounds, reset and ignore this event
			reset(true);
		} else {
			// compensate for exceeding maxrange
			vDir = vDir.normalized;
			setPositionScreenAbsolute(centerPos + vDir * (power * maxSpan));
		}

		
	}
	
	protected void pinToPos(Vector2 pos, bool animate) {
		setNewScreenPos(pos);

		if(animate) {
			animateScale( TransformAnimator.TransformOp.Animate, Vector3.one, Vector3.one, 0.0f, 0.5f);
		} else {
			myTransform.localScale = Vector3.one;
		}

		isFloatingPinned = true;
		
	}
	
	protected void unpin(bool animate) {
		isFloatingPinned = false;
		if(animate) {
			// animate unpinning
			animateScale( TransformAnimator.TransformOp.Animate, Vector3.zero, Vector3.zero, 0.0f, 0.5f);

		} else {
			myTransform.localScale = Vector3.zero;
		}
	}
	
	// Called to determine if touch position hits our element
	public override bool isInBounds(Vector2 pos, int fingerId) {
		// While unpinned, any touch in the lower-left 30% by 65% of the screen can spawn the
		// stick.
		if(floatingPos && !isFloatingPinned && inLowerLeft(pos)) {
			// a new virtual stick, accept this touch independant of our span
			return true;
		}
		
		// The grabbing finger stays in bounds even outside the ring.
		if(isGrabbed && fingerId == this.fingerId) {
			return true;
		}
		
		vDiff = pos - centerPos;
		vDiffMag = vDiff.magnitude;
		
		// The touch must land in the ring between minSpan and maxSpan; a touch right at the centre
		// is rejected.
		if(vDiffMag > maxSpan)		return false;
		if(vDiffMag < minSpan)		return false;
		

		return true;
	}
	
	private bool inLowerLeft(Vector2 pos) {
			if(pos.x < Screen.width * 0.30f && pos.y < Screen.height * 0.65f) {
			return true;
		}
		return false;
	}
	
	public void forceReset() {
		reset(false);
		if(floatingPos) {
			unpin(false);
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// handles touches and input
/// </summary>
public class InputHandler
{

    //non-static
    public List<ProcessTouchHandler> listTouchHandlers;
    /// <summary>
    /// Text from the on-screen keyboard, copied from it every frame while it is open.
    /// </summary>
    public string keyInput;

    private bool mouseDown = false;
    private Vector2 lastPosMouse;

    private bool needShow = false;
    /// <summary>
    /// Null while no keyboard is open.
    /// </summary>
    private iPhoneKeyboard keyboard;

    public InputHandler()
    {
        listTouchHandlers = new List<ProcessTouchHandler>();
    }


    /// <summary>
    /// Static and shared by every handler; init turns it off in the editor so the mouse stands in
    /// for touches.
    /// </summary>
    static public bool useTouches = true;

    static public void init()
    {
        if (Application.isEditor)
            useTouches = false;
    
        MonoBehaviour.print("Use touches: " + useTouches);
    }

	/// <summary>
	/// Opens the keyboard when asked and copies its text every GUI update.
	/// </summary>
	public void onGuiUpdate()
	{
		if (needShow)
		{
			MonoBehaviour.print("showing keyboard");
			needShow = false;
			// The keyboard opens with "Player" as the placeholder text.
			keyboard = iPhoneKeyboard.Open(null, iPhoneKeyboardType.Default, false, false, false, false, "Player");
		}


		if (keyboard != null)
		{
			keyInput = keyboard.text;
			if (keyboard.done == true)
			{
				keyboard = null;
			}
		}

	}

    public void onUpdate()
    {
        if (useTouches)
        {
            //touches
            int fingerCount = Input.touchCount;
            // Every touch is passed to every handler, so handlers must check fingerId themselves.
            if (fingerCount > 0)
            {
                //process multiple touches (don't want to miss one using continue)
                for (int i = 0; i < fingerCount; i++)
                {
                    Touch myTouch = Input.GetTouch(i);

					//let the handlers process the touch
					foreach (ProcessTouchHandler handler in listTouchHandlers)
					{
						handler(myTouch.position, myTouch.phase, myTouch.fingerId, myTouch.tapCount, myTouch.deltaPosition);
					}

                }
            }


			// The keyboard text is copied here as well as in onGuiUpdate, but only on touch
			// devices.
			if (keyboard != null)
			{
				keyInput = keyboard.text;
				if (keyboard.done == true)
				{
					keyboard = null;
				}
			}


        }
        else
        {

            //emulate "touch" with mouse
            if (mouseDown)
            {
                Vector2 mousePos = Input.mousePosition;
                // Delta is measured against the previous frame's position while the button is
                // held.
                Vector2 delta = mousePos - lastPosMouse;
                lastPosMouse = Input.mousePosition;

                //let the handlers process the touch
                foreach (ProcessTouchHandler handler in listTouchHandlers)
                {
                    // The mouse always reports fingerId 1 and tapCount 0.
                    handler(Input.mousePosition, TouchPhase.Moved, 1, 0, delta);
                }

            }

            // Only one of down, up and right click is handled per frame, in that order.
            if (Input.GetMouseButtonDown(0))
            {
                //example << Vector2 pos, TouchPhase phase, int fingerId, int tapCount, Vector2 posDelta
                lastPosMouse = Input.mousePosition;
                mouseDown = true;

                //let the handlers process the touch
                foreach (ProcessTouchHandler handler in listTouchHandlers)
                {
                    handler(Input.mousePosition, TouchPhase.Began, 1, 0, Vector2.zero);
                }

            }
            else if (Input.GetMouseButtonUp(0))
            {
                //example << Vector2 pos, TouchPhase phase, int fingerId, int tapCount, Vector2 posDelta
                mouseDown = false;

                //let the handlers process the touch
                foreach (ProcessTouchHandler handler in listTouchHandlers)
                {
                    handler(Input.mousePosition, TouchPhase.Ended, 1, 0, Vector2.zero);
                }


            }
            else if (Input.GetMouseButtonDown(1))
            {
                //right click generates a "cancel" touch
                foreach (ProcessTouchHandler handler in listTouchHandlers)
                {
                    // tapCount 2 with phase Ended is the signal the handlers read as a cancel.
                    handler(Input.mousePosition, TouchPhase.Ended, 1, 2, Vector2.zero);
                }

            }
            

        }

    }
}

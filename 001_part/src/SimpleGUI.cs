/*
 * Lays out the GUI as orthographic cameras, one per GUI layer, and sends touch input to the GUI
 * elements. Awake resets time scale and loads text prefabs. It removes the GUI layers from the
 * main camera, creates the layer cameras, sets up per-finger tracking and registers ProcessTouch
 * with an InputHandler. Elements join through addElement and leave through removeElement, which
 * only queues them. LateUpdate runs a three-frame startup phase before it pumps input and destroys
 * queued elements. The static instance is set at the end of Awake.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu ("SimpleGUI/SimpleGUI")]


public class SimpleGUI : MonoBehaviour
{
	public enum ScreenAspect
	{
		Aspect3x2       = 0,
		Aspect4x3       = 1,
		Aspect16x10     = 2,
		Aspect16x9      = 3
	}
	
	public static SimpleGUI.ScreenAspect aspect;
	
	
	// ---------------------------------------------
	// Instance
	// ---------------------------------------------
	public static SimpleGUI instance;
	
	
	
	// ---------------------------------------------
	// Orthographic size override
	// ---------------------------------------------
	public static float ORTHO_SIZE = 5.0f;
	
	
	
	// ---------------------------------------------
	// Maximum # of multitouches supported
	// ---------------------------------------------
	public static int MAX_TOUCHES = 24;
		
	
	
	// ---------------------------------------------
	// Base layer to use for GUI elements
	// ---------------------------------------------
	public int guiBaseLayer = 28;
	
	
	
	// ---------------------------------------------
	// Number of layers to use for GUI elements
	// ---------------------------------------------	
	public int numGuiLayers = 4;



	// ---------------------------------------------
	// Name of camera game object
	// ---------------------------------------------
	public static string GAME_OBJECT_GUI_CAMERA = "SimpleGUICamera";
	
	
	
	// ---------------------------------------------
	// Default button color
	// ---------------------------------------------
	public Color colorButton = Color.white;
	
	// ---------------------------------------------
	// Default button pressed color
	// ---------------------------------------------	
	public Color colorButtonPressed = Color.grey;
	
	
	// ---------------------------------------------
	// List of text prefabs available
	// ---------------------------------------------
	public enum TextStyle
	{
		TextStyle1      = 0,
		TextStyle2      = 1,
		TextStyle3      = 2,
		TextStyle4      = 3,
		TextStyle5      = 4,
		TextStyle6      = 5,
		TextStyle7      = 6
	}
	
	/// <summary>
	/// Filled once by loadTextStyles; a style whose prefab failed to load has no key here.
	/// </summary>
	private Dictionary< TextStyle, GameObject > dictTextStyle = new Dictionary<TextStyle, GameObject>();
	
	
	
	// ---------------------------------------------
	// Time delta for last frame based on real time
	// ---------------------------------------------
	public float timeDeltaReal;
	
	
	public Material maskMaterial;



	/// <summary>
	/// Only ever clears the layer's bit, never sets it, so repeated calls are harmless. C# masks
	/// int shift counts to the low five bits, so both shifts pick the same bit; for layer 28 that
	/// is 0x10000000.
	/// </summary>
	public static void cullLayer( Camera cam, int layer )
	{
		if ( ( cam.cullingMask & ( 1 << layer ) ) != 0 )
		{
			cam.cullingMask ^= ( 1 << ( layer & 31 ) );
		}
	}
	
	/// <summary>
	/// With the defaults 28 and 4 this clears layers 28 to 31, the same layers the per-layer
	/// cameras draw. Unity layers run 0 to 31, so guiBaseLayer + numGuiLayers must stay at or below
	/// 32.
	/// </summary>
	public void cullGuiLayers( Camera cam )
	{
		for ( int i = 0; i < numGuiLayers; i++ )
		{
			int guiLayer = guiBaseLayer + i;
			cullLayer( cam, guiLayer );
		}
	}
	
	
	// ---------------------------------------------
	// Initialization (called at load time)
	// ---------------------------------------------
	void Awake()
	{
		// LateUpdate's startup phases key off this counter, so it must start at zero.
		frameCount = 0;
		
		// timeScale is global, so this clears any 0 left by pauseGame.
		Time.timeScale = 1.0f;
		
		// Force main GUI object to origin
		transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
		transform.rotation = Quaternion.identity;
		transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		
		loadTextStyles();
		
		// Cull all GUI layers from main camera, render them this way instead
		cullGuiLayers( Camera.main );
		
		// uiLayerCam[i] draws layer guiBaseLayer + i; getCamera(index) reads this array directly.
		uiLayerCam = new Camera[ numGuiLayers ];
		for ( int i = 0; i < numGuiLayers; i++ )
		{
			int guiLayer = guiBaseLayer + i;
			uiLayerCam[ i ] = createLayerCam( guiLayer );
		}
		
		// Both arrays are indexed by fingerId in ProcessTouch, so finger ids must be below
		// MAX_TOUCHES.
		uiTouchFlag = new bool[ MAX_TOUCHES ];
		for ( int i = 0; i < MAX_TOUCHES; i++ )
		{
			uiTouchFlag[ i ] = false;
		}
		uiTouchElem = new SimpleGUIElement[ MAX_TOUCHES ];
	
		// Create element lists
		listAllElements = new List< SimpleGUIElement >();
		listEventElements = new List< SimpleGUIElement >();
		listRemoveElements = new List< SimpleGUIElement >();
				
		InputHandler.init();
				
		inputHandler = new InputHandler();
		// ProcessTouch is reached through this handler, and inputHandler.onUpdate is only called
		// from LateUpdate after the startup frames.
		inputHandler.listTouchHandlers.Add( new ProcessTouchHandler( ProcessTouch ) );
		
		// The first LateUpdate overwrites this from realtimeSinceStartup and zeroes timeDeltaReal,
		// so this clock never shows up in a reported delta.
		timeLastUpdate = Time.time;
		
		// Set last, so code reading instance sees lists and cameras already built.
		instance = this;
	}
	
	
	void Start()
	{
		// Start runs after every Awake, so elements can rely on instance and the lists in init.
		// FindObjectsOfType skips inactive objects, so those are not initialised here.
		SimpleGUIElement[] guiElements = FindObjectsOfType( typeof( SimpleGUIElement ) ) as SimpleGUIElement[];
		
		foreach ( SimpleGUIElement elem in guiElements )
		{
			elem.init();
		}
	}
	
	
	/// <summary>
	/// Loads one prefab per TextStyle, choosing a resolution suffix from Screen.width; for a width
	/// of 1024 and TextStyle3 the path is Framework/Prefabs/TextStyle3HighRez.
	/// </summary>
	private void loadTextStyles()
	{
		for ( TextStyle style = TextStyle.TextStyle1; style <= TextStyle.TextStyle7; style++ )
		{
			string screenType = "LowRez";
			// A width above 1400 picks VeryHighRez, any other above 500 HighRez.
			if ( Screen.width > 1400 )
			{
				screenType = "VeryHighRez";	
			}
			else if ( Screen.width > 500 )
			{
				screenType = "HighRez";	
			}
			
			// Concatenating the enum inserts its name, such as TextStyle3, not its number.
			string pathPrefab = "Framework/Prefabs/" + style + screenType;
				
			GameObject objItem = Resources.Load( pathPrefab ) as GameObject;
			if ( objItem != null )
			{
				dictTextStyle.Add( style, objItem );
			}
			else
			{
				MonoBehaviour.print( "Text prefab not found: " + pathPrefab );
			}
		}
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for a style whose prefab was not found at load time.
	/// </summary>
	public GameObject getTextPrefab( TextStyle style )
	{
		return dictTextStyle[ style ];
	}
	
	
	/// <summary>
	/// Each camera draws only its own layer. Depth is 32 + layer, so layer 28 gets 60 and higher
	/// layers render later, on top. Clearing only depth keeps the pixels already drawn by the main
	/// camera and lower GUI cameras.
	/// </summary>
	private Camera createLayerCam( int layerToDraw )
	{
		GameObject objCam = new GameObject( GAME_OBJECT_GUI_CAMERA + layerToDraw );
		objCam.transform.position = Vector3.zero;
		objCam.transform.rotation = Quaternion.identity;
		Camera guiCam = (Camera) objCam.AddComponent( typeof( Camera ) );
		guiCam.depth = 32 + layerToDraw;
		guiCam.clearFlags = CameraClearFlags.Depth;
		guiCam.cullingMask = 1 << layerToDraw;
		guiCam.orthographic = true;
		guiCam.orthographicSize = 5.0f;
		
		return guiCam;
	}
	
	
	/// <summary>
	/// Index 0 is the camera for guiBaseLayer.
	/// </summary>
	public Camera getCamera()
	{
		return getCamera( 0 );
	}
	
	public Camera getCamera( int index )
	{
		return uiLayerCam[ index ];
	}
		
	
	/// <summary>
	/// timeDeltaReal is measured with realtimeSinceStartup, so it keeps advancing while timeScale
	/// is 0.
	/// </summary>
	public void pauseGame()
	{
		Time.timeScale = 0.0f;
	}
	
	public void unpause()
	{
		Time.timeScale = 1.0f;
	}
	
	
	// Adds element to GUI elements list
	public void addElement( SimpleGUIElement elem, bool receiveEvents = true )
	{
		// A negative guiLayer leaves the object's layer untouched; guiLayer 2 with base 28 moves
		// it to layer 30.
		if ( elem.guiLayer > -1 )
		{
			elem.gameObject.layer = guiBaseLayer + elem.guiLayer;
		}
		
		// Add to full list
		if ( !listAllElements.Contains( elem ) )
		{
			listAllElements.Add( elem );
		}
		
		// Add to event list and sort event list if desired
		if ( receiveEvents )
		{
			if ( !listEventElements.Contains( elem ) )
			{
				listEventElements.Add( elem );
			}
			
			// Sorts by layer, highest first, so ProcessTouch tests elements on the top-drawn layer
			// before lower ones. List.Sort is not stable, so order among equal layers can change
			// on each call.
			listEventElements.Sort
			(
				delegate( SimpleGUIElement p1, SimpleGUIElement p2 )
				{
					return p2.gameObject.layer.CompareTo( p1.gameObject.layer );
				}	
			);
		}
	}
	
	
	
	// ---------------------------------------------
	// Removes element from the GUI
	// ---------------------------------------------
	public void removeElement( SimpleGUIElement elem )
	{
		// Removal is deferred to LateUpdate, after input has run, so the element lists are never
		// changed while ProcessTouch iterates them.
		listRemoveElements.Add( elem );
	}
	
	
	
	// ---------------------------------------------
	// All of the GUI Elements
	// ---------------------------------------------
	private List< SimpleGUIElement > listAllElements;
	
	// ---------------------------------------------
	// Only elements that can receive events
	// ---------------------------------------------
	private List< SimpleGUIElement > listEventElements;
	
	
	// ---------------------------------------------
	// List of elements to remove at end of update
	// ---------------------------------------------
	private List< SimpleGUIElement > listRemoveElements;
	
	
	
	// ---------------------------------------------
	// Time check
	// ---------------------------------------------
	private float timeLastUpdate;
	
	
	
	// ---------------------------------------------
	// Touch handler for our UI
	// ---------------------------------------------
	private InputHandler inputHandler;
	
	
	
	// ---------------------------------------------
	// Touch flags 
	// ---------------------------------------------
	private bool[] uiTouchFlag;
	
	
	
	// ---------------------------------------------
	// Track touch elements
	// ---------------------------------------------
	private SimpleGUIElement[] uiTouchElem;
	
	
	// ---------------------------------------------
	// GUI Layer cameras
	// ---------------------------------------------
	private Camera[] uiLayerCam;
	
	
	private Shader guiClipShader;
	
	
	// Called every frame after updates
	private void LateUpdate()
	{
		// Determine real world time delta
		timeDeltaReal = Time.realtimeSinceStartup - timeLastUpdate;
		// Uses real time rather than Time.deltaTime, so the value is unaffected by pauseGame.
		timeLastUpdate = Time.realtimeSinceStartup;
		
		frameCount++;
		
		// Frame 1 applies initial visibility; frames 2 and 3 only zero the delta; input and
		// removals start on frame 4, so touches in the first three frames are not processed.
		if ( frameCount == 1 )
		{
			// Time smoothing kicks in after about 3 frames
			timeDeltaReal = 0.0f;
			timeLastUpdate = Time.realtimeSinceStartup;
			
			configuGuiElements();
		}
		else if ( frameCount < 4 )
		{
			// Force reasonable values at start of game
			timeDeltaReal = 0.0f;
			timeLastUpdate = Time.realtimeSinceStartup;	
		}
		else
		{		
			// Update elements
			inputHandler.onUpdate();
			
			// Remove any elements flagged for removal
			if ( listRemoveElements.Count > 0 )
			{
				// Each queued element leaves both lists and its GameObject is destroyed.
				foreach ( SimpleGUIElement p in listRemoveElements )
				{
					listAllElements.Remove( p );
					listEventElements.Remove( p );
					Destroy( p.gameObject );
				}
				
				listRemoveElements.Clear();
			}
		}		
	}
	
	
	
	/// <summary>
	/// Passes true to show and hide so every element immediately matches its isEnabled state.
	/// </summary>
	private void configuGuiElements()
	{
		// Hide or show 
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( element.isEnabled )
			{
				element.show( true );				
			}
			else
			{
				element.hide( true );	
			}
		}
		
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( element.isContainer() )
			{
			}
		}
	}
	
	
	// Show all elements with given tag
	public void showElementsWithTag( string tagToShow )
	{
		// Only root elements, those with no parent, are considered; each is shown only if
		// currently disabled, avoiding repeat show calls.
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( element.getParent() == null )
			{
				if ( element.tag == tagToShow )
				{
					if ( !element.isEnabled )
					{
						element.show( false );
					}
				}
			}
		}
	}

	
	// Hide all elements with given tag
	public void hideElementsWithTag( string tagToHide )
	{
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( element.getParent() == null )
			{
				if ( element.tag == tagToHide )
				{
					if ( element.isEnabled )
					{
						element.hide( false );
					}
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so while the game is paused the hide does not happen
	/// until unpause.
	/// </summary>
	public void hideElementsWithTag( string tagToHide, float delay )
	{
		StartCoroutine( doHideWithTag( tagToHide, delay ) );
	}
	
	private IEnumerator doHideWithTag( string tagToHide, float delay )
	{
		yield return new WaitForSeconds( delay );
		
		hideElementsWithTag( tagToHide );
	}

	
	// Hide all elements
	public void hideAllElements()
	{
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( element.getParent() == null )
			{
				if ( element.isEnabled )
				{
					element.hide( false );
				}
			}
		}
	}	
	
	/// <summary>
	/// Root elements whose tag is in the list are shown and every other root element is hidden.
	/// </summary>
	public void showOnlyElementsWithTags( List< string > tags )
	{
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( element.getParent() == null )
			{
				if ( tags.Contains( element.tag ) )
				{
					if ( !element.isEnabled )
					{
						element.show( false );
					}
				}
				else
				{
					if ( element.isEnabled )
					{
						element.hide( false );	
					}
				}
			}
		}
	}	
	
	// Show ONLY elements with given tag
	public void showOnlyElementsWithTag( string tag )
	{
		showOnlyElementsWithTag( tag, false );
	}

	/// <summary>
	/// immediate is passed straight through to show and hide.
	/// </summary>
	public void showOnlyElementsWithTag( string tag, bool immediate )
	{	
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( element.getParent() == null )
			{
				if ( element.tag == tag )
				{
					if ( !element.isEnabled )
					{
						element.show( immediate );
					}
				}
				else
				{
					if ( element.isEnabled )
					{
						element.hide( immediate );	
					}
				}
			}
		}
	}



	// Show ONLY the given elements
	public void showOnlyElements( List< SimpleGUIElement > listElements )
	{
		// Unlike the tag variants, this covers child elements too, not just roots.
		foreach ( SimpleGUIElement element in listAllElements )
		{
			if ( listElements.Contains( element ) )
			{
				if ( !element.isEnabled )
				{
					element.show( false );
				}
			}
			else
			{
				if ( element.isEnabled )
				{
					element.hide( false );	
				}
			}
		}
	}




	/// <summary>
	/// A null entry in the array throws.
	/// </summary>
	public void showElements( SimpleGUIElement[] elements )
	{
		for ( int i = 0; i < elements.Length; i++ )
		{
			if ( !elements[ i ].isEnabled )
			{
				elements[ i ].show( false );
			}
		}
	}
	
	
	public void hideElements( SimpleGUIElement[] elements )
	{
		for ( int i = 0; i < elements.Length; i++ )
		{
			if ( elements[ i ].isEnabled )
			{
				elements[ i ].hide( false );
			}
		}
	}
		
	
	
	// Touch processing
	public void ProcessTouch( Vector2 pos, TouchPhase phase, int fingerId, int tapCount, Vector2 posDelta )
	{
		// Check for any elements that currently are active
		if ( phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary )
		{
			// A finger with no tracked element grabs the first enabled event element under it,
			// highest layer first. A finger that slides onto an element in the Moved phase
			// activates it too.
			if ( uiTouchElem[ fingerId ] == null )
			{
				// Element not already set, check for a new match
				foreach ( SimpleGUIElement elem in listEventElements )
				{
					if ( elem.isEnabled && elem.isInBounds( pos, fingerId ) )
					{
						uiTouchElem[ fingerId ] = elem;
						
						if ( elem.effectActivated != null )
						{
							elem.effectActivated.execute( elem );
						}
						
						elem.processActivated( pos, fingerId );
						break;
					}
				}
			}
			else
			{
				// Element already set, check if we're still in bounds
				if ( uiTouchElem[ fingerId ].isInBounds( pos, fingerId ) )
				{
					// Still positioned over tracked element, call
					uiTouchElem[ fingerId ].processActiveContinued( pos, posDelta, fingerId );
				}
				else
				{
					// Run effect
					if ( uiTouchElem[ fingerId ].effectDeactivated != null )
					{
						uiTouchElem[ fingerId ].effectDeactivated.execute( uiTouchElem[ fingerId ] );
					}
					
					uiTouchElem[ fingerId ].processDeactivated( pos, fingerId );
					uiTouchElem[ fingerId ] = null;
				}
			}
		}
		else if ( phase == TouchPhase.Ended || phase == TouchPhase.Canceled )
		{
			// Check for release in element
			if ( uiTouchElem[ fingerId ] != null )
			{
				// Release fires only when the finger lifts inside the element, and always after
				// deactivation.
				if ( uiTouchElem[ fingerId ].isInBounds( pos, fingerId ) )
				{
					// touch ended, notify deactivation
					if ( uiTouchElem[ fingerId ].effectDeactivated != null )
					{
						uiTouchElem[ fingerId ].effectDeactivated.execute( uiTouchElem[ fingerId ] );
					}
					
					uiTouchElem[ fingerId ].processDeactivated( pos, fingerId );
					
					// and Released
					if ( uiTouchElem[ fingerId ].effectReleased != null )
					{
						uiTouchElem[ fingerId ].effectReleased.execute( uiTouchElem[ fingerId ] );
					}

					// run 
					uiTouchElem[ fingerId ].processReleased( pos, fingerId );
				}
				else
				{
					// Run effect
					if ( uiTouchElem[ fingerId ].effectDeactivated != null )
					{
						uiTouchElem[ fingerId ].effectDeactivated.execute( uiTouchElem[ fingerId ] );
					}
					
					uiTouchElem[ fingerId ].processDeactivated( pos, fingerId );
				}
				
				// Clears the finger's slot so its next touch searches for a new element.
				uiTouchElem[ fingerId ] = null;
			}
		}
	}
	
	
	
	// Number of frames rendered
	private int frameCount;
	
	
}

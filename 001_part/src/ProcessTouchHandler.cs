using UnityEngine;

/// <summary>
/// Receives one touch (or emulated mouse touch) from InputHandler: screen position in pixels,
/// phase, finger, tap count and the movement since the last event.
/// </summary>
public delegate void ProcessTouchHandler(Vector2 pos, TouchPhase phase, int fingerId, int tapCount, Vector2 posDelta);

using System;
using UnityEngine;

/// <summary>
/// Touch swipe detector: raises one Swipe event per finger movement on the first touch, in the
/// dominant axis.
/// </summary>
public class SW : MonoBehaviour
{

	public static event Action<SwipeDirection> Swipe;
	
	public enum SwipeDirection {
		Up,
		Down,
		Right,
		Left,
	};
		
	private bool swiping = false;  //true while player moving finger while touching screen
	private bool eventSent = false; //so that we send swipe event only once for each swipe

	private Vector2 lastPosition; // touch position when fingers goes down


	void Update ()
	{
		if (Input.touchCount == 0) {
			
			return;
		}
		
		// if this is the first time, we save position of finger touch
		if (Input.GetTouch (0).deltaPosition.sqrMagnitude != 0) { 
			
			// The first moving sample only records the start point; the direction is judged on the
			// next Update.
			if (!swiping) {   
				
				swiping = true;
				lastPosition = Input.GetTouch (0).position;
				
				return;
			}
			
			// this is the second Update call while swiping, we check the finger movement and raise swipe event
			if (!eventSent && Swipe != null) { 
				
				Vector2 delta = Input.GetTouch (0).position - lastPosition; // direction of finger movement
				
				// Ties go to the vertical axis, and a zero vertical delta there counts as Down.
				if (Mathf.Abs (delta.x) > Mathf.Abs (delta.y)) {
					
					if (delta.x > 0) {
						
						Swipe (SwipeDirection.Right);
						
					} else {
						
						Swipe (SwipeDirection.Left);
					}
					
				} else {
					
					if (delta.y > 0) {
						
						Swipe (SwipeDirection.Up);
					} else {
						
						Swipe (SwipeDirection.Down);
					}
				}
				
				eventSent = true; 
			}			
			
		} else {    // no touch, we need to reset
			
			swiping = false;
			eventSent = false;
		}	
	}	
}

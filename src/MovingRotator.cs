/*
 * Moves the object back and forth between waypoints[0] and waypoints[1] at speed units per second
 * in physics steps, spinning it rotateX degrees about X each step and reversing the spin at every
 * turn.
 */
using UnityEngine;

public class MovingRotator : MonoBehaviour {

	public GameObject[] waypoints;
	public float speed;
	public Transform target ;
	public int rotateX = 2;

	void Awake()
	{
		target = waypoints [0].transform;
	}

	void FixedUpdate()
	{		
		transform.Rotate (rotateX,0, 0);

		transform.position = Vector3.MoveTowards (transform.position, target.position,   speed * Time.fixedDeltaTime);
		if(transform.position == target.position)
		{
			if (target == waypoints [0].transform) {
				target = waypoints [1].transform;
				rotateX = -rotateX;
			}
			else if(target == waypoints [1].transform) {
				target = waypoints [0].transform;
				rotateX = -rotateX;
			}
		}
	}
}

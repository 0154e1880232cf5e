/*
 * Spins the object 5 degrees about its Z axis every frame.
 */
using UnityEngine;

public class Rotater : MonoBehaviour {

	void Start () {
	
	}

	void Update () {

		transform.Rotate (0, 0, 5);
	}
}

/*
 * Destroys this object once the Player-tagged object is within 25 units and its HorseController
 * count exceeds zero.
 */
using UnityEngine;

public class ObjectsDestroyWhenSaved : MonoBehaviour {

	GameObject target;


	void Start () 
	{
		target = GameObject.FindGameObjectWithTag("Player");
	}

	void Update () 
	{
		 if(Vector3.Distance(target.transform.position, transform.position) < 25 && target.GetComponent<HorseController>().count > 0)
		{
			Destroy (gameObject);
		}
	}
}

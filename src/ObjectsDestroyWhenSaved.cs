using UnityEngine;

public class ObjectsDestroyWhenSaved : MonoBehaviour {

	GameObject target;


	void Start () 
	{
		target = GameObject.FindGameObjectWithTag("Player");
	}

	void Update () 
	{
		 // Compares distances from the world origin rather than the distance between the two
		 // objects.
		 if(target.transform.position.magnitude - transform.position.magnitude < 25 && target.GetComponent<HorseController>().count > 0)
		{
			Destroy (gameObject);
		}
	}
}

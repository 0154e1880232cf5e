/*
 * Spins each heart pickup and, while the shared static magnet flag is on, pulls it toward the
 * Player-tagged object once within 3 units, destroying it a second later.
 */
using UnityEngine;

public class LoveRotater : MonoBehaviour {
	public static bool magnet = false;
	GameObject target;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.Rotate (0, 10, 0);
		if (magnet) {
			if (Vector3.Distance (target.transform.position, transform.position) < 3f) {
				transform.position = Vector3.MoveTowards(transform.position,target.transform.position,Time.deltaTime*3);
				Destroy (gameObject, 1f);
			}
		}
	}
}

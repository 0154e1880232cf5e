/*
 * Spawns and recycles the player's track content and runs three timed power-ups. init fills two
 * track segments with coins, obstacles and pickups at waypoint transforms, and entering a trigger
 * tagged 1 or 2 moves one segment 93 units past the other along negative x and respawns its
 * content. Magnet, boost and score multiplier each drain a fill image in Update, sharing state
 * through HorseController's speed and scoremultiple and the static LoveRotater.magnet. While
 * boosting or dashing, obstacle colliders become triggers, so OnTriggerEnter destroys them with an
 * explosion.
 */
using UnityEngine;
using UnityEngine.UI;

public class SideActivities : MonoBehaviour {

	public Transform[] waypointstrack1;
	public Transform[] waypointstrack2;
	public Transform[] waypointsObstrack1;
	public Transform[] waypointsObstrack2;
	public Transform[] waypointspowtrack1;
	public Transform[] waypointspowtrack2;

	public GameObject[] coins;
	public GameObject[] tracks;
	public GameObject[] powers;
	public GameObject[] Obstacles;


	/// <summary>
	/// instance1 and instance2 hold the coins and instance3 and instance4 the obstacles of segments
	/// one and two, 13 slots each; instance5 and instance6 hold each segment's pickups.
	/// </summary>
	public GameObject[] instance1;
	public GameObject[] instance2;
	public GameObject[] instance3;
	public GameObject[] instance4;
	public GameObject[] instance5;
	public GameObject[] instance6;
	public GameObject[] transparent;
	public GameObject[] remainigObst;
	/// <summary>
	/// Index 0 wraps the magnet slider, 1 the boost slider and 2 the multiplier slider.
	/// </summary>
	public GameObject[] sliderParents;
	public GameObject HorsePos;
	public GameObject explosion;
	public GameObject dashParticle;
	public GameObject boostParticle;
	public GameObject magnetParticle;

	/// <summary>
	/// Seconds a full slider takes to empty, set by MenuScript from stored levels 5 to 10; boost
	/// and magnet also end this many seconds after pickup.
	/// </summary>
	public float BoostTimeRate;
	public float MagnetTimeRate;
	public float ScoreMultiplierTimeRate;
	
	public Image MagnetSlider;
	public Image BoostSlider;
	public Image ScoreMultiplierSlider;

	private SwipeDetector swipeDetector;
	private float BoostnextTime;
	private float MagnetnextTime;

	int rand;

	void Start () {
	
		swipeDetector = GetComponent<SwipeDetector>();
	}

	
	void Update () {
	
		// Each slider loses 1/rate per second, so at rate 5 it drops 0.2 per second and empties
		// after 5 seconds; its parent shows only while it is above 0.
		if (MagnetSlider.fillAmount > 0) {
			MagnetSlider.fillAmount -= 1f / MagnetTimeRate * Time.deltaTime;
			sliderParents [0].SetActive (true);
		} else {
			sliderParents [0].SetActive (false);
		}

		if (BoostSlider.fillAmount > 0) {
			BoostSlider.fillAmount -= 1f / BoostTimeRate * Time.deltaTime;
			sliderParents [1].SetActive (true);
		} else {
			sliderParents [1].SetActive (false);
		}
		

		if (ScoreMultiplierSlider.fillAmount > 0) {
			ScoreMultiplierSlider.fillAmount -= 1f / ScoreMultiplierTimeRate * Time.deltaTime;
			sliderParents [2].SetActive (true);
		} else {
			sliderParents [2].SetActive (false);
			GetComponent<HorseController> ().scoremultiple = 2;
		}

		// Runs every frame once boost time has passed and no dash is on, keeping obstacle
		// colliders solid, boost visuals off and speed at 3.
		if (BoostnextTime < Time.time && !swipeDetector.dash) {
			transparent [0].SetActive (false);
			transparent [1].SetActive (false);
			boostParticle.SetActive (false);

			settingGameObjectsfalse ();
			GetComponent<HorseController> ().speed = 3f;
		} 
		// The magnet ends by time, not by its slider, though both use MagnetTimeRate.
		if (MagnetnextTime < Time.time) {
			magnetParticle.SetActive (false);
			LoveRotater.magnet = false;
		}

		// Pickups on both segments are hidden while any slider is above 0 and shown again once all
		// are empty.
		if (MagnetSlider.fillAmount > 0 || BoostSlider.fillAmount > 0 || ScoreMultiplierSlider.fillAmount > 0) {
			for (int i = 0; i < waypointspowtrack2.Length; i++) {
					if (instance5 [i] != null) {
						instance5 [i].SetActive (false);
					}
					if (instance6 [i] != null) {
						instance6 [i].SetActive (false);
					}
				}
		} 
		else 
		{

				for (int i = 0; i < waypointspowtrack2.Length; i++) {
					if (instance5 [i] != null) {
						instance5 [i].SetActive (true);
					}
					if (instance6 [i] != null) {
						instance6 [i].SetActive (true);
					}
				}
			
		}
		if (swipeDetector.dash) { 
			settingGameObjectstrue ();
			dashParticle.SetActive(true);
		} else {
			dashParticle.SetActive(false);
		}
	}



	/// <summary>
	/// Destroys every spawned coin, obstacle and pickup, skipping empty slots.
	/// </summary>
	public void destroy()
	{
//Remove instances
		for (int i = 0; i < 13; i++) {
			if (instance1 [i] != null) {
				Destroy (instance1[i]);
			}
			if (instance2 [i] != null) {
				Destroy (instance2[i]);
			}
			if (instance3 [i] != null) {
				Destroy (instance3[i]);
			}
			if (instance4 [i] != null) {
				Destroy (instance4[i]);
			}
		}

		for (int i = 0; i < waypointspowtrack2.Length; i++) {
			if (instance5 [i] != null) {
				Destroy (instance5[i]);
			}
			if (instance6 [i] != null) {
				Destroy (instance6[i]);
			}
		}
		


	}

	public void init()
	{
		
//Initialisation
		//coins
		for (int i = 0; i < 13; i++) {
			
			rand = Random.Range (0, coins.Length);
			instance1[i] =  Instantiate(coins[rand],waypointstrack1[i].position,Quaternion.identity)as GameObject;

			rand = Random.Range (0, coins.Length);
			instance2[i] = Instantiate (coins [rand], waypointstrack2 [i].position, Quaternion.identity) as GameObject;



			rand = Random.Range (0, Obstacles.Length);
			instance3[i] = Instantiate (Obstacles [rand], waypointsObstrack1 [i].position, Quaternion.identity) as GameObject;

			// The obstacle prefab at index 3 is placed at a fixed height of -0.627 instead of its
			// waypoint's y.
			if (rand == 3) {
				instance3 [i].transform.position = new Vector3 (instance3 [i].transform.position.x, -0.627f, instance3 [i].transform.position.z);
			}
			rand = Random.Range (0, Obstacles.Length); 
			instance4[i] = Instantiate (Obstacles [rand], waypointsObstrack2 [i].position, Quaternion.identity) as GameObject;
			if (rand == 3) {
				instance4 [i].transform.position = new Vector3 (instance4 [i].transform.position.x, -0.627f, instance4 [i].transform.position.z);
			}


		}


		//powers
		for (int i = 0; i < waypointspowtrack2.Length; i++) {

			// Pickups keep their prefab rotation while coins and obstacles spawn unrotated; both
			// power loops use waypointspowtrack2.Length, so waypointspowtrack1 and instance5 need
			// at least that many entries.
			rand = Random.Range (0, powers.Length);
			instance5[i] = Instantiate(powers[rand],waypointspowtrack1[i].position,powers[rand].transform.rotation) as GameObject;

			rand = Random.Range (0, powers.Length); 
			instance6[i] = Instantiate (powers [rand], waypointspowtrack2 [i].position,powers [rand].transform.rotation) as GameObject;

		}

		transform.position = HorsePos.transform.position;
	}

	/// <summary>
	/// Setting both end times to now lets the next Update end boost and magnet.
	/// </summary>
	public void Reset()
	{
		MagnetSlider.fillAmount = 0;
		BoostSlider.fillAmount = 0;
		ScoreMultiplierSlider.fillAmount = 0;
		BoostnextTime = Time.time;
		MagnetnextTime = Time.time;
		BoostnextTime = Time.time;
		GetComponent<HorseController> ().scoremultiple = 2;
	}


	/// <summary>
	/// Turns colliders of spawned obstacles not tagged empty, and of remainigObst, into triggers;
	/// settingGameObjectsfalse reverses it. Each needs a Collider component.
	/// </summary>
	void settingGameObjectstrue()
	{
//make dash obstacles
		for (int i = 0; i < 13; i++) { 
			
				if (instance3 [i] != null &&instance3[i].tag!="empty") {
					instance3 [i].GetComponent<Collider> ().isTrigger = true;
				}
				if (instance4 [i] != null && instance4[i].tag !="empty") {
					instance4 [i].GetComponent<Collider> ().isTrigger = true;
				}

		}
		//remaining
		for (int i = 0; i < remainigObst.Length; i++) {			
			remainigObst[i].GetComponent<Collider> ().isTrigger = true;
		}
	}

	void settingGameObjectsfalse()
	{
		//reset dash obstacles
		for (int i = 0; i < 13; i++) { 

			if (instance3 [i] != null && instance3[i].tag != "empty") {
				instance3 [i].GetComponent<Collider> ().isTrigger = false;
			}
			if (instance4 [i] != null && instance4[i].tag != "empty") {
				instance4 [i].GetComponent<Collider> ().isTrigger = false;
			}

		}
		//remaining
		for (int i = 0; i < remainigObst.Length; i++) {			
			remainigObst[i].GetComponent<Collider> ().isTrigger = false;
		}
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "1")
		{
			// Tag 1 recycles segment two: with segment one at x -186 it moves to -279, and its
			// coins, obstacles and pickups are respawned. Tag 2 mirrors this for segment one.
			tracks [1].transform.position = new Vector3 (tracks [0].transform.position.x -93, 0, 0);
			for (int i = 0; i < 13; i++) 
			{
				if(instance2[i] != null)	Destroy (instance2[i]);
				if(instance4[i] != null)	Destroy (instance4[i]);
				rand = Random.Range (0, coins.Length);
				instance2[i] =  Instantiate (coins [rand], waypointstrack2 [i].position, Quaternion.identity) as GameObject;


				rand = Random.Range (0, Obstacles.Length);
				instance4[i] = Instantiate (Obstacles [rand], waypointsObstrack2 [i].position, Quaternion.identity) as GameObject;
				if (rand == 3) {
					instance4 [i].transform.position = new Vector3 (instance4 [i].transform.position.x, -0.627f, instance4 [i].transform.position.z);
				}
			}

			for (int i = 0; i < waypointspowtrack2.Length; i++) {
				if (instance6 [i] != null) {
					Destroy (instance6 [i]);
				}
				rand = Random.Range (0, powers.Length); 
				instance6[i] = Instantiate (powers [rand], waypointspowtrack2 [i].position, powers [rand].transform.rotation) as GameObject;

			}

		}
		if(other.gameObject.tag == "2")
		{
			tracks [0].transform.position = new Vector3 (tracks [1].transform.position.x -93, 0, 0);
			for (int i = 0; i < 13; i++) 
			{
					if(instance1[i] != null) Destroy (instance1[i]);
				if(instance3[i] != null) Destroy (instance3[i]);
				rand = Random.Range (0, coins.Length);
				instance1[i]= Instantiate (coins [rand], waypointstrack1 [i].position, Quaternion.identity) as GameObject;

				rand = Random.Range (0, Obstacles.Length);
				instance3[i] = Instantiate (Obstacles [rand], waypointsObstrack1 [i].position, Quaternion.identity) as GameObject;
				if (rand == 3) {
					instance3 [i].transform.position = new Vector3 (instance3 [i].transform.position.x, -0.627f, instance3 [i].transform.position.z);
				}	
			}

			for (int i = 0; i < waypointspowtrack1.Length; i++) {
				if (instance5 [i] != null) {
					Destroy (instance5 [i]);
				}
				rand = Random.Range (0, powers.Length); 
				instance5[i] = Instantiate (powers [rand], waypointspowtrack1 [i].position, powers [rand].transform.rotation) as GameObject;

			}

		}
	

		if (other.gameObject.tag == "Obstacle") {
			// Destroy is deferred to the end of the frame, so the position read next is still
			// valid; the explosion removes itself after 2 seconds.
			Destroy(other.gameObject);
			Destroy (Instantiate(explosion,other.gameObject.transform.position,explosion.transform.rotation),2);
		}

		// Each power-up restarts its slider at full on pickup and plays the attached AudioSource
		// unless it is already playing.
		if(other.gameObject.tag == "Magnet")
		{
			LoveRotater.magnet = true;
			MagnetnextTime = Time.time + MagnetTimeRate;
			MagnetSlider.fillAmount = 1;
			magnetParticle.SetActive (true);
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}

		if (other.gameObject.tag == "Boost") {
			transparent [0].SetActive (true);
			transparent [1].SetActive (true);
			// Boost hides the pickup, raises speed to 4 until Update restores 3, and makes
			// obstacles triggers at once.
			other.gameObject.SetActive (false);
			BoostnextTime = Time.time + BoostTimeRate;
			BoostSlider.fillAmount = 1;
			boostParticle.SetActive (true);
			settingGameObjectstrue ();
			GetComponent<HorseController> ().speed = 4f;
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}

		if (other.gameObject.tag == "ScoreMultiplier") {
			ScoreMultiplierSlider.fillAmount = 1;
			// The multiplier has no end time; it lasts until Update finds its slider empty and
			// resets scoremultiple to 2.
			GetComponent<HorseController> ().scoremultiple = 3;
			if (!GetComponent<AudioSource> ().isPlaying) {
				GetComponent<AudioSource> ().Play ();
			}
		}
	}
}

/*
 * Drives the player horse: FixedUpdate moves it until a collision sets dead, and LateUpdate adds
 * score, refreshes the UI and runs a one-second countdown that clears dead. A death opens a
 * four-second window in which saveme can spend lives kept in PlayerPrefs before the game-over page
 * appears, and Reset banks the run's score and hearts into PlayerPrefs totals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class HorseController : MonoBehaviour {
	public bool dead = false;
	int love = 0;
	float DashNextTime = 0;
	public bool dash = false;
	public bool ground = true;
	public int tiltSpeed;
	public float jumpSpeed;
	public float speed;
	public float DashTimeRate;
	float score;
	public float ScoreTimeRate;
	public Text lovetext;
	public Text scoretext;
	public Text goScoreText;
	public Text goHeartText;
	public Text savedHearts;
	public Text ScoreMultipleText;
	public Text LifeText;
	public Text SaveMeLifeText;
	public Text CountDownText;
	public MenuScript menuScript;
	public GameObject savemeButton;
	/// <summary>
	/// Cost in lives of the next save; starts at 1, rises by one per save and returns to 1 on Reset
	/// or game over.
	/// </summary>
	int savemeCount;
	float nextTime = 0, ScoreNextTime = 0;
	public int count = 0;
	public int lifes;
	public int scoremultiple =1;
	Vector3 temp;
	Rigidbody rb;
	public bool saved = false;


	// Use this for initialization
	void Start () {
		savemeCount = 1;
		lifes = PlayerPrefs.GetInt ("Lifes", 5);
		rb = GetComponent<Rigidbody>();
	}
		
	public void Reset()
	{
		// Banks a tenth of the run's score, truncated, so a score of 1234 adds 123 to the stored
		// total.
		PlayerPrefs.SetInt ("scoreC", (int)(score*0.1f) + PlayerPrefs.GetInt ("scoreC", 0));
		PlayerPrefs.SetInt ("loveC", love + PlayerPrefs.GetInt ("loveC", 0));
		lifes = PlayerPrefs.GetInt ("Lifes", 5);
		savedH ();
		score = 0;
		love = 0;
		savemeCount = 1;
	}
	public void savedH()
	{
		savedHearts.text = PlayerPrefs.GetInt ("loveC", 0).ToString();
	}
	// Update is called once per frame
	void LateUpdate () {
		SaveMeLifeText.text = savemeCount.ToString ();
		LifeText.text = lifes.ToString ();
		// Ticks once per second: after saveme sets count to 4 the text shows 3, 2, 1, then GO at
		// zero, and at -1 dead turns false so movement and scoring resume.
		if (count >= 0) {
			if (Time.time > nextTime) {
				count--;
				if (count < 0) {
					dead = false;
				} else {
					CountDownText.text = count.ToString ();
				}
					if (count == 0) {

						CountDownText.text = "GO";
					}
				nextTime = Time.time + 1f;
			}
		}
		if (count < 0) {
			CountDownText.text = string.Empty;
		}
		ScoreMultipleText.text = scoremultiple.ToString () + "x";
		if (!dead) {
			// Adds scoremultiple every running frame (none while paused), not per second; the text
			// refreshes only every ScoreTimeRate seconds.
			score = score + scoremultiple * Time.timeScale;
			if (ScoreNextTime < Time.time) {
				scoretext.text = ((int)score).ToString ();
				ScoreNextTime = Time.time + ScoreTimeRate;
			}
			lovetext.text = love.ToString ();
			goScoreText.text = scoretext.text;
			goHeartText.text = lovetext.text;
		}
	}
	IEnumerator GameOverUnlessSaved () {
		yield return new WaitForSeconds (4f);
		// Reached four seconds after a death; a save in between sets saved, which is consumed here
		// instead of showing game over.
		if (!saved && dead) {
			savemeCount = 1;
			menuScript.gameOverPage.SetActive (true);
		} else {
			saved = false;
		}
	}
	public void saveme()
	{
		lifes = PlayerPrefs.GetInt ("Lifes", 5);
		// Each save costs savemeCount lives, so with 5 lives the first save leaves 4, the second
		// leaves 2, and a third needing 3 does nothing.
		if (lifes >= savemeCount) {
			
			lifes = lifes - savemeCount;
			PlayerPrefs.SetInt ("Lifes", lifes);
			savemeCount++;
			count = 4;
			saved = true;
			savemeButton.SetActive (false);
			StopCoroutine (GameOverUnlessSaved ());
		}
	}
	void FixedUpdate () {
		if (!dead) {
			HorseMovement ();
		}
	}
	void HorseMovement () {
		transform.Translate (0f, 0f, Input.acceleration.x * Time.smoothDeltaTime*tiltSpeed);//acceleration
		transform.Translate (new Vector3 (-1f, 0f, 0f) * Time.fixedDeltaTime * speed);
		if (Input.touchCount > 0) { 
		}
		else
		{
			if (Input.GetKey(KeyCode.LeftArrow)) {
				transform.Translate (new Vector3 (0f, 0f,-0.8f) * Time.fixedDeltaTime * speed);
			}
			if (Input.GetKey(KeyCode.RightArrow)) {
				transform.Translate (new Vector3 (0f, 0f, 0.8f) * Time.fixedDeltaTime * speed);
			}
			if (Input.GetKey(KeyCode.Space)) {
				jump ();
			}
		}

		// dash is cleared only here, so it stays true until DashTimeRate seconds have passed on a
		// running frame.
		if (DashNextTime < Time.time) {
			dash = false;
		}
		rb.position = new Vector3(rb.position.x, rb.position.y, Mathf.Clamp(rb.position.z, -0.38f, 0.38f));
	}
	public void dashMethod()
	{
		if (!dash) {
			dash = true;
			DashNextTime = Time.time + DashTimeRate;
		}
	}
	public void jump()
	{
		if (ground) {
			rb.velocity = new Vector3(0f, jumpSpeed, 0f);
			ground = false;
		}
	}
	public void skip()
	{
		menuScript.gameOverPage.SetActive (true);
	}
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag == "Ground") {
			ground = true;
		}
		if (other.gameObject.tag == "Obstacle" || other.gameObject.tag == "Obst") {
			if (!dead) {
				dead = true;
				// Moves the horse back half a unit along x and recentres it on z, then opens the
				// save window and shows the save button.
				transform.position = new Vector3 (transform.position.x - 0.5f, transform.position.y, 0);
				StartCoroutine (GameOverUnlessSaved ());
				savemeButton.SetActive (true);
			}
		}
		if (other.gameObject.tag == "Down") {
			dead = true;
			transform.position = new Vector3 (transform.position.x - 1f, 1f, 0);
			StartCoroutine (GameOverUnlessSaved ());
			savemeButton.SetActive (true);
		}
	}
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Coin") {
			love++;
			other.gameObject.SetActive (false);
		}
		if (other.gameObject.tag == "Life") {
			// Increments the stored count rather than the field alone so the extra life persists
			// across runs.
			lifes = PlayerPrefs.GetInt ("Lifes", 5);
			lifes++;
			PlayerPrefs.SetInt ("Lifes", lifes);
			Destroy (other.gameObject);
		}
	}


}

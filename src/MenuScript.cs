/*
 * Switches the game between menu, play, pause, game-over and shop states by toggling UI pages and
 * the components of the player object gamePlay[0], which carries HorseController, SideActivities
 * and a Rigidbody. Start restores the sound setting and three power-up levels from PlayerPrefs;
 * each level runs from 5 to 10 and is handed to SideActivities as a duration in seconds. Upgrade
 * buttons go through Upgrades, which charges the stored loveC currency by the tier the bar shows,
 * then raise the level by one and save it. PlayGame spawns track content through
 * SideActivities.init, and Home and Retry remove it with destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour {

	public GameObject[] gamePlay;
	public GameObject[] horses;
	public Sprite[] soundsTex;
	public Button[] soundButtons;
	public Image[] UpgradeBars;
	public Text[] RequiredHearts;
	public GameObject pauseImage;
	public GameObject gameOverPage;
	public GameObject PowerUPPage;
	public GameObject HorsePos;
	public GameObject menuPage;
	public GameObject particle;
	public GameObject gameOn;
	public GameObject moreapps;


	private int i = 0;
	/// <summary>
	/// 0 means audio plays and 1 means AudioListener is paused; the value is also the index into
	/// soundsTex, so that array needs two sprites.
	/// </summary>
	private int soundState = 0;
	

	public void RateThis()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.appmain");
	}

	public void MoreGames()
	{
		moreapps.SetActive (true);
	}
	public void No()
	{
		moreapps.SetActive (false);
	}
	public void _1()
	{	
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.appone");
	}
	public void _2()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.apptwo");
	}

	public void _3()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.appthree");
	}


	/// <summary>
	/// Escape, which Android also reports for the back button, opens the moreapps panel on every
	/// press.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			moreapps.SetActive (true);

		}
	}
	void Start () 
	{
		PowerUPPage.SetActive (false);

		//getting sound state 
		if (PlayerPrefs.GetInt ("sound", 0) == 0) {
			soundButtons [0].image.sprite = soundsTex [0];
			soundButtons [1].image.sprite = soundsTex [0];
			AudioListener.pause = false;
			soundState = 0;
		} else {
			soundButtons [0].image.sprite = soundsTex [1];
			soundButtons [1].image.sprite = soundsTex [1];
			AudioListener.pause = true;
			soundState = 1;
		}

		// The default of 5 is the lowest level, so a fresh install gets 5-second magnet, boost and
		// multiplier effects.
		gamePlay [0].GetComponent<SideActivities> ().MagnetTimeRate = PlayerPrefs.GetInt ("magnet", 5);
		gamePlay [0].GetComponent<SideActivities> ().BoostTimeRate = PlayerPrefs.GetInt ("boost", 5);
		gamePlay [0].GetComponent<SideActivities> ().ScoreMultiplierTimeRate = PlayerPrefs.GetInt ("multi", 5);

		// Bar and text index 0 is the multiplier, 1 the magnet and 2 the boost, matching UpgradeX,
		// UpgradeM and UpgradeB.
		GettingValues (0, "multi");
		GettingValues (1, "magnet");
		GettingValues (2, "boost");


	}

	/// <summary>
	/// Maps a stored level to its bar fill and the price of the next step, adding 0.2 fill per
	/// level: 5 gives 0 and 500, 7 gives 0.4 and 3000, and 10 gives a full bar reading full. Any
	/// other value leaves the scene's bar and text unchanged.
	/// </summary>
	void GettingValues(int p,string key)
	{		
		if (PlayerPrefs.GetInt (key, 5) == 5) {
			UpgradeBars [p].fillAmount = 0f;
			RequiredHearts [p].text = "500";
		} else if (PlayerPrefs.GetInt (key, 5) == 6) {
			UpgradeBars [p].fillAmount = 0.2f;
			RequiredHearts [p].text = "1000";
		} else if (PlayerPrefs.GetInt (key, 5) == 7) {
			UpgradeBars [p].fillAmount = 0.4f;
			RequiredHearts [p].text = "3000";
		} else if (PlayerPrefs.GetInt (key, 5) == 8) {
			UpgradeBars [p].fillAmount = 0.6f;
			RequiredHearts [p].text = "5000";
		} else if (PlayerPrefs.GetInt (key, 5) == 9) {
			UpgradeBars [p].fillAmount = 0.8f;
			RequiredHearts [p].text = "10000";
		} else if (PlayerPrefs.GetInt (key, 5) == 10) {
			UpgradeBars [p].fillAmount = 1;
			RequiredHearts [p].text = "full";
		} else {
			return;
		}
	}


	/// <summary>
	/// Time is unfrozen in case a pause left timeScale at 0, init spawns the track, horses[0] is
	/// shown in place of horses[1], which Home shows on the menu, and gravity is switched on.
	/// </summary>
	public void PlayGame()
	{
		Time.timeScale = 1;
		menuPage.SetActive (false);
		gamePlay [0].GetComponent<HorseController> ().enabled = true;
		gamePlay [0].GetComponent<SideActivities> ().enabled = true;
		gamePlay [0].GetComponent<SideActivities> ().init ();
		gamePlay [2].SetActive (true);
		gamePlay [3].SetActive (true);
		horses [0].SetActive (true);
		horses [1].SetActive (false);
		particle.SetActive (true);
		gameOn.SetActive (true);
		gamePlay [0].GetComponent<Rigidbody> ().useGravity = true;
		gamePlay [0].GetComponent<HorseController> ().savemeButton.SetActive (false);
	}
	/// <summary>
	/// An open PowerUPPage is one of the two conditions under which Home returns to the menu
	/// instead of quitting.
	/// </summary>
	public void Shop()
	{
		Time.timeScale = 1;
		PowerUPPage.SetActive (true);

		gamePlay [0].GetComponent<HorseController> ().Reset ();
		gamePlay [0].GetComponent<SideActivities> ().Reset ();
	}
	public void Home()
	{
		// This reduces to "a run is on or the shop is open"; either way the run is torn down to
		// the menu, while from the plain menu the button quits.
		if (gameOn.activeSelf || (PowerUPPage.activeSelf && !gameOn.activeSelf) ) {
			Time.timeScale = 1;
			menuPage.SetActive (true);
			pauseImage.SetActive (false);
			gameOverPage.SetActive (false);
			PowerUPPage.SetActive (false);
			gamePlay [0].GetComponent<SideActivities> ().enabled = false;
			gamePlay [0].GetComponent<Rigidbody> ().useGravity = false;
			gamePlay [2].SetActive (false);
			gamePlay [3].SetActive (false);
			horses [0].SetActive (false);
			horses [1].SetActive (true);
			particle.SetActive (false);
			gameOn.SetActive (false);
			gamePlay [0].GetComponent<HorseController> ().enabled = false;
			gamePlay [0].transform.position = HorsePos.transform.position;
			gamePlay [0].GetComponent<HorseController> ().dead = false;
			gamePlay [0].GetComponent<HorseController> ().Reset ();
			gamePlay [0].GetComponent<SideActivities> ().Reset ();
			gamePlay [0].GetComponent<SideActivities> ().destroy ();
			gamePlay [0].GetComponent<HorseController> ().savemeButton.SetActive (false);
			No ();
		} else {
			Application.Quit ();
		}
	}

	public void Sound()
	{
		if (soundState == 0) {
			soundState = 1;
			AudioListener.pause = true;
		}  else {
			soundState = 0;
			AudioListener.pause = false;
		}
		PlayerPrefs.SetInt ("sound", soundState);
		soundButtons [0].image.sprite = soundsTex [soundState];
		soundButtons [1].image.sprite = soundsTex [soundState];
	}
	public void Pause()
	{
		// Ignored while the save-me button shows; timeScale 0 makes Time.deltaTime 0, which also
		// stops the slider drain in SideActivities.
		if (!gamePlay [0].GetComponent<HorseController> ().savemeButton.activeSelf) {
			Time.timeScale = 0;
			PlayerPrefs.SetInt ("sound", soundState);
			pauseImage.SetActive (true);
		}
	}
	public void Resume()
	{
		Time.timeScale = 1;
		pauseImage.SetActive (false);
	}
	public void Retry()
	{
		Time.timeScale = 1;
		// destroy must come before init, because init overwrites the instance array slots and
		// objects still held there would stay in the scene unreferenced.
		gamePlay [0].GetComponent<SideActivities> ().destroy ();
		gamePlay [0].transform.position = HorsePos.transform.position;
		gamePlay [0].GetComponent<SideActivities> ().init ();
		gamePlay [0].GetComponent<HorseController> ().dead = false;
		gamePlay [0].GetComponent<HorseController> ().Reset ();
		gamePlay [0].GetComponent<SideActivities> ().Reset ();
		pauseImage.SetActive (false);
		gameOverPage.SetActive (false);
		gamePlay [0].GetComponent<HorseController> ().savemeButton.SetActive (false);
	}



	/// <summary>
	/// UpgradeX, UpgradeM and UpgradeB share one pattern: once Upgrades has charged the price, the
	/// duration rises by 1 second, the bar by 0.2 and the new level is saved, so five purchases
	/// take a level from 5 to 10.
	/// </summary>
	public void UpgradeX()
	{
		if (Upgrades (0)) {
			gamePlay [0].GetComponent<HorseController> ().savedH ();
			gamePlay [0].GetComponent<SideActivities> ().ScoreMultiplierTimeRate += 1;
			UpgradeBars [0].fillAmount += 0.2f;
			PlayerPrefs.SetInt ("multi", (int)gamePlay [0].GetComponent<SideActivities> ().ScoreMultiplierTimeRate);
		} else {
			return;
		}
	}

	public void UpgradeM()
	{
		if (Upgrades (1)) {
			gamePlay [0].GetComponent<HorseController> ().savedH ();
			gamePlay [0].GetComponent<SideActivities> ().MagnetTimeRate += 1;
			UpgradeBars [1].fillAmount += 0.2f;
			PlayerPrefs.SetInt ("magnet", (int)gamePlay [0].GetComponent<SideActivities> ().MagnetTimeRate);
		} else {
			return;
		}
	}

	public void UpgradeB()
	{
		if (Upgrades (2)) {
			gamePlay [0].GetComponent<HorseController> ().savedH ();
			gamePlay [0].GetComponent<SideActivities> ().BoostTimeRate += 1;
			UpgradeBars [2].fillAmount += 0.2f;
			PlayerPrefs.SetInt ("boost", (int)gamePlay [0].GetComponent<SideActivities> ().BoostTimeRate);
		} else {
			return;
		}
	}

	/// <summary>
	/// Charges loveC for the next tier of bar p and sets the following price text, returning true
	/// only when it charged. The tier is picked by exact fill values 0, 0.2, 0.4, 0.6 and 0.8,
	/// costing 500, 1000, 3000, 5000 and 10000; a full bar or any other value returns false.
	/// Example: bar at 0.2 with 1200 loveC leaves 200 and shows 3000.
	/// </summary>
	bool Upgrades(int p)
	{
		if(UpgradeBars[p].fillAmount != 1)
		{
			if(UpgradeBars[p].fillAmount == 0)
			{
				if(PlayerPrefs.GetInt("loveC",0)>= 500)
				{
					PlayerPrefs.SetInt("loveC",PlayerPrefs.GetInt("loveC",0)-500);
					RequiredHearts[p].text = "1000";
					return true;
				}
				return false;
			}
			else if(UpgradeBars[p].fillAmount == 0.2f)
			{
				if(PlayerPrefs.GetInt("loveC",0)>=1000)
				{
					PlayerPrefs.SetInt("loveC",PlayerPrefs.GetInt("loveC",0)-1000);
					RequiredHearts[p].text = "3000";
					return true;
				}
				return false;
			}
			else if(UpgradeBars[p].fillAmount == 0.4f)
			{
				if(PlayerPrefs.GetInt("loveC",0)>=3000)
				{
					PlayerPrefs.SetInt("loveC",PlayerPrefs.GetInt("loveC",0)-3000);
					RequiredHearts[p].text = "5000";
					return true;
				}
				return false;
			}
			else if(UpgradeBars[p].fillAmount == 0.6f)
			{
				if(PlayerPrefs.GetInt("loveC",0)>=5000)
				{
					PlayerPrefs.SetInt("loveC",PlayerPrefs.GetInt("loveC",0)-5000);
					RequiredHearts[p].text = "10000";
					return true;
				}
				return false;
			}
			else if(UpgradeBars[p].fillAmount == 0.8f)
			{
				if(PlayerPrefs.GetInt("loveC",0)>=10000)
				{
					PlayerPrefs.SetInt("loveC",PlayerPrefs.GetInt("loveC",0)-10000);
					RequiredHearts[p].text = "full";
					return true;
				}
				return false;
			}
			else 
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}


	
}

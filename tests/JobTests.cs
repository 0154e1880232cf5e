/*
 * Checks the game by driving a freshly loaded scene through the same Scene commands the console
 * uses and asserting on script fields, UI texts and PlayerPrefs. The constructor runs before each
 * test, clearing stored values and loading a new scene, so each test starts from default hearts,
 * lives and upgrades with Random reseeded. Expected numbers count 0.02 s frames, including the one
 * frame after each Click, Hit and Tilt.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine's time, input and objects are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One short test a job of shared/JOBS.md, driven as the example drives the scene.</summary>
public class JobTests
{
	readonly Scene scene;
	readonly MenuScript menu;
	readonly HorseController horse;
	readonly SideActivities side;

	public JobTests()
	{
		// Cleared before Load because Load's own frame already reads stored values, as the second
		// Load in the shop test shows.
		PlayerPrefs.DeleteAll();
		scene = Scene.Load();
		menu = scene.menu;
		horse = scene.controller;
		side = scene.side;
	}

	/// <summary>
	/// Destroyed objects compare equal to null, so this counts the slots whose objects are not yet
	/// destroyed.
	/// </summary>
	static int Live(GameObject[] objects) { return objects.Count(o => o != null); }

	[Fact]
	public void PlayGameStartsARun()
	{
		scene.horse.transform.position = new Vector3(5, 0, 0);
		scene.Click("PlayGame");
		Assert.False(menu.menuPage.activeSelf);
		Assert.True(menu.gameOn.activeSelf && menu.horses[0].activeSelf && horse.enabled);
		Assert.Equal(13, Live(side.instance1));
		Assert.Equal(13, Live(side.instance4));
		Assert.Equal(4, Live(side.instance5));
		Assert.Equal(4, Live(side.instance6));
		// Starting the horse at x 5 shows PlayGame moves it; -0.06 is x 0 after one 0.02 s frame
		// at speed 3 toward -x.
		Assert.Equal(-0.06f, scene.horse.transform.position.x, 3);
		Assert.True(scene.horse.GetComponent<Rigidbody>().useGravity);
	}

	[Fact]
	public void RunsAndSteersWithinTheTrack()
	{
		scene.Click("PlayGame");
		scene.Wait(1);
		var position = scene.horse.transform;
		// 51 frames, the click's one and Wait's 50, at 0.06 each make 3.06.
		Assert.Equal(-3.06f, position.position.x, 2);
		scene.Tilt(1);
		// One frame at tilt 1 times tiltSpeed 10 times 0.02 s gives 0.2.
		Assert.Equal(0.2f, position.position.z, 3);
		scene.Wait(0.1f);
		Assert.Equal(0.38f, position.position.z, 3);
		scene.Tilt(0);
		scene.Key(KeyCode.LeftArrow, 5);
		Assert.Equal(0.14f, position.position.z, 3);
		// Touch leaves the finger down as Stationary, and the arrow keys are expected to do
		// nothing then, so z stays 0.14.
		scene.Touch(TouchPhase.Began, 0, 0, 1);
		scene.Key(KeyCode.LeftArrow, 5);
		Assert.Equal(0.14f, position.position.z, 3);
	}

	[Fact]
	public void JumpsOncePerLanding()
	{
		scene.Click("PlayGame");
		var body = scene.horse.GetComponent<Rigidbody>();
		scene.Key(KeyCode.Space, 1);
		Assert.Equal(5f, body.velocity.y);
		body.velocity = new Vector3();
		scene.Key(KeyCode.Space, 1);
		// A second Space before any ground contact leaves the cleared velocity at 0.
		Assert.Equal(0f, body.velocity.y);
		scene.Hit("Ground");
		Assert.True(horse.ground);
		scene.Touch(TouchPhase.Began, 0, 0, 1);
		// The finger goes from y 0 to y 100, a deltaPosition of (0, 100) in the Ended frame.
		scene.Touch(TouchPhase.Ended, 0, 100, 1);
		Assert.Equal(3.5f, body.velocity.y);
		Assert.Equal("Jump", scene.swipe.anim.clip);
		body.velocity = new Vector3();
		scene.Touch(TouchPhase.Began, 0, 0, 1);
		scene.Touch(TouchPhase.Ended, 0, 100, 1);
		Assert.Equal(0f, body.velocity.y);
		// A finger put down while paused (as on Resume) starts the swipe: lifting it lower is no jump.
		scene.Hit("Ground");
		scene.Click("Pause");
		scene.Touch(TouchPhase.Began, 0, 300, 1);
		scene.Click("Resume");
		scene.Touch(TouchPhase.Ended, 0, 250, 1);
		Assert.Equal(0f, body.velocity.y);
	}

	[Fact]
	public void ScoreRisesByTheMultiplierEachFrame()
	{
		scene.Click("PlayGame");
		Assert.Equal("2", horse.scoretext.text);
		int frames = 0;
		while (horse.scoretext.text == "2") {
			scene.Frames(1);
			frames++;
		}
		Assert.True(frames > 1);
		// The expectation is built from the counted frames, frames + 1 in all with the click's
		// frame, at 2 points each.
		Assert.Equal((2 * (frames + 1)).ToString(), horse.scoretext.text);
		Assert.Equal("2x", horse.ScoreMultipleText.text);
		scene.Hit("Coin");
		Assert.Equal(horse.scoretext.text, horse.goScoreText.text);
		Assert.Equal("1", horse.goHeartText.text);
	}

	[Fact]
	public void HeartsAndLivesAreCollected()
	{
		scene.Click("PlayGame");
		var heart = GameObject.FindGameObjectWithTag("Coin");
		scene.Hit("Coin");
		Assert.Equal("1", horse.lovetext.text);
		Assert.False(heart.activeSelf);
		var life = GameObject.FindGameObjectWithTag("Life");
		scene.Hit("Life");
		Assert.Equal("6", horse.LifeText.text);
		Assert.Equal(6, PlayerPrefs.GetInt("Lifes", 5));
		// A collected heart is only deactivated while a collected life is destroyed, and a
		// destroyed object compares equal to null once Hit's frame has ended.
		Assert.True(life == null);
	}

	[Fact]
	public void CrashOffersSaveMeThenGameOver()
	{
		scene.Click("PlayGame");
		float x = scene.horse.transform.position.x;
		scene.Hit("Obstacle");
		Assert.True(horse.dead);
		Assert.Equal(x - 0.5f, scene.horse.transform.position.x, 3);
		Assert.True(horse.savemeButton.activeSelf);
		scene.Wait(3.8f);
		Assert.False(menu.gameOverPage.activeSelf);
		// Game over appears between 3.8 s (190 frames) and 4.0 s (200 frames) after the crash.
		scene.Wait(0.2f);
		Assert.True(menu.gameOverPage.activeSelf);
		scene.Click("Retry");
		scene.Hit("Down");
		Assert.True(horse.dead);
		Assert.Equal(1f, scene.horse.transform.position.y);
		scene.Click("skip");
		Assert.True(menu.gameOverPage.activeSelf);
	}

	[Fact]
	public void SaveMeCountsDownAndClearsNearObstacles()
	{
		scene.Click("PlayGame");
		scene.Hit("Obstacle");
		var ahead = scene.horse.transform.position;
		// The horse runs toward -x, so subtracting along x puts one obstacle 10 units ahead and
		// one 60 ahead; saving clears only the near one.
		side.instance3[0].transform.position = ahead - new Vector3(10, 0, 0);
		side.instance3[1].transform.position = ahead - new Vector3(60, 0, 0);
		scene.Click("saveme");
		Assert.Equal(4, PlayerPrefs.GetInt("Lifes", 5));
		Assert.False(horse.savemeButton.activeSelf);
		Assert.True(side.instance3[0] == null);
		Assert.True(side.instance3[1] != null);
		var shown = new List<string>();
		while (horse.dead) {
			scene.Frames(1);
			// Each text is recorded once when it first appears, so a value shown for many frames
			// is not repeated.
			if (horse.CountDownText.text != "" && shown.LastOrDefault() != horse.CountDownText.text)
				shown.Add(horse.CountDownText.text);
		}
		Assert.Equal(new[] { "3", "2", "1", "GO" }, shown);
		Assert.Equal("", horse.CountDownText.text);
		Assert.False(menu.gameOverPage.activeSelf);
	}

	[Fact]
	public void DashSmashesObstacles()
	{
		scene.Click("PlayGame");
		// An Ended touch with no finger down carries zero movement; with the five Stationary
		// frames after it a dash is expected.
		scene.Touch(TouchPhase.Ended, 0, 0, 1);
		scene.Touch(TouchPhase.Stationary, 0, 0, 5);
		Assert.True(scene.swipe.dash);
		Assert.True(side.dashParticle.activeSelf);
		var obstacle = GameObject.FindGameObjectWithTag("Obstacle");
		// While dashing obstacles are expected to be triggers, so the Hit below sends
		// OnTriggerEnter and no crash follows.
		Assert.True(obstacle.GetComponent<Collider>().isTrigger);
		scene.Hit("Obstacle");
		Assert.False(horse.dead);
		Assert.True(obstacle == null);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Explosion"));
		scene.Wait(2);
		Assert.Null(GameObject.FindGameObjectWithTag("Explosion"));
		Assert.False(scene.swipe.dash);
		Assert.False(GameObject.FindGameObjectWithTag("Obstacle").GetComponent<Collider>().isTrigger);
	}

	[Fact]
	public void MagnetPullsNearHearts()
	{
		scene.Click("PlayGame");
		var heart = side.instance1[0];
		float x = heart.transform.position.x;
		scene.Hit("Magnet");
		Assert.True(side.magnetParticle.activeSelf);
		scene.Wait(1);
		// Heart 0 starts ahead of the horse toward -x, so a pull toward the horse raises its x.
		Assert.True(heart.transform.position.x > x);
		scene.Wait(1);
		Assert.True(heart == null);
		// MagnetTimeRate is 5 without upgrades; a bar of 0.6 about 2 s in fits 3 of 5 s left.
		Assert.Equal(0.6f, side.MagnetSlider.fillAmount, 1);
		Assert.True(LoveRotater.magnet);
		scene.Wait(3.1f);
		Assert.Equal(0f, side.MagnetSlider.fillAmount);
		Assert.False(LoveRotater.magnet || side.magnetParticle.activeSelf);
	}

	[Fact]
	public void BoostSpeedsUpAndPassesObstaclesUntilItEnds()
	{
		scene.Click("PlayGame");
		scene.Hit("Boost");
		Assert.Equal(4f, horse.speed);
		Assert.True(side.transparent.All(o => o.activeSelf) && side.boostParticle.activeSelf);
		var obstacle = GameObject.FindGameObjectWithTag("Obstacle");
		scene.Hit("Obstacle");
		Assert.True(obstacle == null);
		Assert.False(horse.dead);
		scene.Wait(5);
		Assert.Equal(3f, horse.speed);
		Assert.False(side.transparent.Any(o => o.activeSelf) || side.boostParticle.activeSelf);
		Assert.False(GameObject.FindGameObjectWithTag("Obstacle").GetComponent<Collider>().isTrigger);
	}

	[Fact]
	public void MultiplierTriplesUntilItsBarEmpties()
	{
		scene.Click("PlayGame");
		scene.Hit("ScoreMultiplier");
		Assert.Equal("3x", horse.ScoreMultipleText.text);
		Assert.True(scene.horse.GetComponent<AudioSource>().isPlaying);
		Assert.DoesNotContain(side.instance5.Concat(side.instance6), p => p.activeSelf);
		scene.Wait(4.9f);
		Assert.Equal("3x", horse.ScoreMultipleText.text);
		// With ScoreMultiplierTimeRate at 5 the text turns back between 4.9 s and 5.1 s.
		scene.Wait(0.2f);
		Assert.Equal("2x", horse.ScoreMultipleText.text);
		Assert.All(side.instance5.Concat(side.instance6), p => Assert.True(p.activeSelf));
	}

	[Fact]
	public void TracksLeapFrog()
	{
		scene.Click("PlayGame");
		var heart = side.instance2[0];
		var obstacle = side.instance4[0];
		var power = side.instance6[0];
		scene.Hit("1");
		// Marker 1 moves the second track 93 units past the first, and its old hearts, obstacles
		// and powers are destroyed and respawned in full.
		Assert.Equal(side.tracks[0].transform.position.x - 93, side.tracks[1].transform.position.x);
		Assert.True(heart == null && obstacle == null && power == null);
		Assert.Equal(13, Live(side.instance2));
		Assert.Equal(13, Live(side.instance4));
		Assert.Equal(4, Live(side.instance6));
		heart = side.instance1[0];
		scene.Hit("2");
		// Marker 2 then moves the first track to -186, two track lengths of 93 past its start.
		Assert.Equal(-186f, side.tracks[0].transform.position.x);
		Assert.True(heart == null && side.instance1[0] != null);
	}

	[Fact]
	public void PauseStopsTimeUnlessSaveMeShows()
	{
		scene.Click("PlayGame");
		scene.Click("Pause");
		Assert.True(menu.pauseImage.activeSelf);
		var position = scene.horse.transform.position;
		float time = Time.time;
		string score = horse.scoretext.text;
		scene.Wait(1);
		// With timeScale 0 each frame adds nothing to Time.time and FixedUpdate is skipped, so 50
		// frames change neither time, position nor score.
		Assert.Equal(time, Time.time);
		Assert.Equal(position, scene.horse.transform.position);
		Assert.Equal(score, horse.scoretext.text);
		scene.Click("Resume");
		Assert.False(menu.pauseImage.activeSelf);
		Assert.True(scene.horse.transform.position.x < position.x);
		scene.Wait(0.1f);
		// Resume's frame plus Wait's 5 make 6 frames at 2 points each, hence 12.
		Assert.Equal((int.Parse(score) + 12).ToString(), horse.scoretext.text);
		scene.Hit("Obstacle");
		scene.Click("Pause");
		Assert.False(menu.pauseImage.activeSelf);
		// Pause is refused while the save-me offer shows, so the pause page stays hidden and time
		// keeps running.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void RetryBanksAndRespawns()
	{
		scene.Click("PlayGame");
		scene.Hit("Coin");
		scene.Wait(1);
		scene.Hit("Obstacle");
		scene.Wait(4);
		var heart = side.instance1[0];
		scene.Click("Retry");
		// Retry banks the run's hearts and score under loveC and scoreC before respawning.
		Assert.Equal(1, PlayerPrefs.GetInt("loveC", 0));
		Assert.True(PlayerPrefs.GetInt("scoreC", 0) > 0);
		Assert.True(heart == null);
		Assert.Equal(13, Live(side.instance1));
		Assert.False(horse.dead || menu.gameOverPage.activeSelf);
		Assert.Equal(-0.06f, scene.horse.transform.position.x, 3);
	}

	[Fact]
	public void HomeReturnsToTheMenuAndQuitsFromIt()
	{
		scene.Click("PlayGame");
		scene.Hit("Coin");
		scene.Click("Home");
		Assert.True(menu.menuPage.activeSelf);
		Assert.False(menu.gameOn.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("loveC", 0));
		Assert.Equal(0, Live(side.instance1) + Live(side.instance3) + Live(side.instance5));
		scene.Click("Shop");
		scene.Click("Home");
		Assert.False(menu.PowerUPPage.activeSelf || Application.quit);
		scene.Click("Home");
		// Home closes the shop first; only from the menu itself does it quit.
		Assert.True(Application.quit);
	}

	[Fact]
	public void ShopSellsUpgradesThatLast()
	{
		// Prices run 500, 1000, 3000, 5000, 10000: 19499 - 500 = 18999, - 1000 = 17999, - 3000 =
		// 14999, - 5000 = 9999, short of 10000, so the fifth purchase is refused.
		PlayerPrefs.SetInt("loveC", 19499);
		scene.Click("Shop");
		Assert.True(menu.PowerUPPage.activeSelf);
		var prices = new[] { "1000", "3000", "5000", "10000", "full" };
		var left = new[] { 18999, 17999, 14999, 9999, -1 };
		for (int i = 0; i < 4; i++) {
			scene.Click("UpgradeX");
			Assert.Equal(prices[i], menu.RequiredHearts[0].text);
			Assert.Equal(0.2f * (i + 1), menu.UpgradeBars[0].fillAmount, 3);
			// Each level fills the bar by 0.2 and raises ScoreMultiplierTimeRate by one from 5.
			Assert.Equal(6 + i, side.ScoreMultiplierTimeRate);
			Assert.Equal(left[i], PlayerPrefs.GetInt("loveC", 0));
		}
		scene.Click("UpgradeX");
		Assert.Equal("10000", menu.RequiredHearts[0].text);
		Assert.Equal(9999, PlayerPrefs.GetInt("loveC", 0));
		PlayerPrefs.SetInt("loveC", 10000);
		scene.Click("UpgradeX");
		Assert.Equal("full", menu.RequiredHearts[0].text);
		Assert.Equal(1f, menu.UpgradeBars[0].fillAmount);
		scene.Click("UpgradeM");
		scene.Click("UpgradeX");
		Assert.Equal(0, PlayerPrefs.GetInt("loveC", 0));
		Assert.Equal(10, side.ScoreMultiplierTimeRate);
		Assert.Equal("0", horse.savedHearts.text);
		// A second Load keeps PlayerPrefs, so the bought level survives while the untouched magnet
		// keeps its 500 price and rate 5.
		var again = Scene.Load();
		Assert.Equal("full", again.menu.RequiredHearts[0].text);
		Assert.Equal(1f, again.menu.UpgradeBars[0].fillAmount);
		Assert.Equal(10, again.side.ScoreMultiplierTimeRate);
		Assert.Equal("500", again.menu.RequiredHearts[1].text);
		Assert.Equal(5, again.side.MagnetTimeRate);
	}

	[Fact]
	public void SoundChoiceIsKept()
	{
		scene.Click("Sound");
		Assert.True(AudioListener.pause);
		Assert.All(menu.soundButtons, b => Assert.Same(menu.soundsTex[1], b.image.sprite));
		var again = Scene.Load();
		// AudioListener.pause is static and reset by neither NewScene nor DeleteAll, so the choice
		// carries into the new scene.
		Assert.True(AudioListener.pause);
		Assert.Same(again.menu.soundsTex[1], again.menu.soundButtons[0].image.sprite);
		again.Click("Sound");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void MoreGamesPanelAndStorePages()
	{
		scene.Click("MoreGames");
		Assert.True(menu.moreapps.activeSelf);
		scene.Click("No");
		Assert.False(menu.moreapps.activeSelf);
		scene.Key(KeyCode.Escape, 1);
		Assert.True(menu.moreapps.activeSelf);
		var pages = new HashSet<string>();
		foreach (var button in new[] { "_1", "_2", "_3", "RateThis" }) {
			scene.Click(button);
			pages.Add(Application.openedURL);
		}
		Assert.Equal(4, pages.Count);
	}

	[Fact]
	public void MouseShowsAnInterstitial()
	{
		scene.Click("mouse");
		Assert.Equal(1, scene.adload.ad.interstitialsShown);
	}

	[Fact]
	public void OneSwipeEventPerSwipe()
	{
		var swipes = new List<SW.SwipeDirection>();
		System.Action<SW.SwipeDirection> record = swipes.Add;
		SW.Swipe += record;
		try {
			scene.Touch(TouchPhase.Began, 0, 0, 1);
			scene.Touch(TouchPhase.Moved, 10, 0, 1);
			scene.Touch(TouchPhase.Moved, 20, 100, 1);
			scene.Touch(TouchPhase.Moved, 20, 200, 1);
			scene.Touch(TouchPhase.Ended, 20, 200, 1);
			// Touches are read each frame, also while paused.
			scene.Click("Pause");
			scene.Touch(TouchPhase.Began, 0, 0, 1);
			scene.Touch(TouchPhase.Moved, 100, 0, 1);
			scene.Touch(TouchPhase.Moved, 200, 0, 1);
		} finally {
			// SW.Swipe is static and outlives the scene, so the handler is removed even when a
			// step throws.
			SW.Swipe -= record;
		}
		// The first gesture's sideways step and two upward moves yield a single Up, and the paused
		// gesture a single Right without any Ended.
		Assert.Equal(new[] { SW.SwipeDirection.Up, SW.SwipeDirection.Right }, swipes);
	}

	[Fact]
	public void ThingsSpinSwingAndCycle()
	{
		var rotator = scene.rotator;
		Assert.Same(rotator.waypoints[1].transform, rotator.target);
		Assert.Equal(-2, rotator.rotateX);
		scene.Wait(1.1f);
		Assert.Same(rotator.waypoints[1].transform, rotator.target);
		scene.Wait(0.2f);
		// The swinger starts aimed at its second waypoint with rotateX -2 and turns back to the
		// first, flipping to 2, between 1.1 s and 1.3 s.
		Assert.Same(rotator.waypoints[0].transform, rotator.target);
		Assert.Equal(2, rotator.rotateX);
		var image = menu.horses[1].GetComponent<UnityEngine.UI.Image>();
		var sprites = new HashSet<Sprite>();
		for (int i = 0; i < 3; i++) {
			scene.Wait(0.1f);
			sprites.Add(image.sprite);
		}
		// Three 0.1 s waits, five frames each, show all three horse sprites.
		Assert.Equal(3, sprites.Count);
		scene.camera.transform.position = new Vector3(3, 2, 1);
		scene.Click("PlayGame");
		Assert.Equal(0f, scene.camera.transform.position.z);
		var heart = side.instance1[0].transform.rotation.eulerAngles.y;
		var power = side.instance5[0].transform.rotation.eulerAngles.z;
		scene.Frames(1);
		Assert.Equal(heart + 10, side.instance1[0].transform.rotation.eulerAngles.y);
		// In one frame a heart turns 10 degrees about y and a power 5 about z.
		Assert.Equal(power + 5, side.instance5[0].transform.rotation.eulerAngles.z);
	}

	[Fact]
	public void SaveMeCostGrowsEachSaveOfARunAndIsRefusedWhenLivesFallShort()
	{
		PlayerPrefs.SetInt("Lifes", 6);
		scene.Click("PlayGame");
		foreach (int left in new[] { 5, 3, 0, 0 }) {
			scene.Hit("Down");
			scene.Click("saveme");
			// Save-me costs grow 1, 2, 3 within a run: 6 - 1 = 5, 5 - 2 = 3, 3 - 3 = 0; the fourth
			// costs 4, more than the 0 left, so it is refused and the offer stays.
			Assert.Equal(left, PlayerPrefs.GetInt("Lifes", 5));
		}
		Assert.True(horse.savemeButton.activeSelf);
		Assert.Equal("4", horse.SaveMeLifeText.text);
	}
}

/*
 * Builds the game's objects in the engine the way the Unity scene wires them, keeps the scripts
 * the host drives, and turns each host command into input state followed by engine frames. Load
 * has to run before anything else: it starts a fresh engine scene, creates and wires the objects,
 * then runs one frame so the enabled scripts on active objects get Awake and Start. Every command
 * method ends by advancing frames, so its effects are visible when it returns, and Screen reads
 * the pages, texts and bars back into one line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built as the Unity scene wires it, and the host's part: buttons, keys, tilt,
/// touches, contacts, frames and the screen line.
/// </summary>
public class Scene
{
	public GameObject horse;
	public HorseController controller;
	public SideActivities side;
	public SwipeDetector swipe;
	public MenuScript menu;
	public Adload adload;
	public MovingRotator rotator;
	public GameObject camera;
	/// <summary>
	/// Where the first finger last rested, kept across Touch calls so the next call can report the
	/// move in deltaPosition; null when no finger is down.
	/// </summary>
	Vector2? finger;

	/// <summary>
	/// The GameObject constructor already adds the object to the engine's scene list; SetActive
	/// only flips activeSelf, so an inactive object stays listed but the frame loop and tag
	/// searches skip it.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static GameObject Hidden(string name) { return Make(name, active: false); }

	static Text Label(string name) { return Make(name).AddComponent<Text>(); }

	static Image Bar(string name)
	{
		var image = Make(name).AddComponent<Image>();
		image.fillAmount = 0f;
		return image;
	}

	// n waypoints 7 units apart toward -x.
	static Transform[] Points(string name, float x, float z, int n)
	{
		// For example Points("Heart1-", -4, 0, 13) makes Heart1-0 at x -4 through Heart1-12 at x
		// -88, all at y 0.
		return Enumerable.Range(0, n).Select(i => Make(name + i, x - 7 * i, 0, z).transform).ToArray();
	}

	static GameObject Pickup(string name, string tag, bool trigger)
	{
		var g = Make(name, tag: tag);
		g.AddComponent<Collider>().isTrigger = trigger;
		// Removing the original from the scene list keeps it out of the frame loop, tag searches
		// and Hit; only the copies Instantiate makes enter the scene.
		return Engine.Prefab(g);
	}

	public static Scene Load()
	{
		// NewScene clears objects, coroutines and pending destroys, resets time and input, and
		// reseeds Random with 0 so a load's spawns repeat; PlayerPrefs are kept, which is how a
		// second Load sees earlier purchases.
		Engine.NewScene();
		var s = new Scene();
		var horsePos = Make("HorsePos");
		s.horse = Make("Horse", tag: "Player");
		s.horse.AddComponent<Rigidbody>();
		s.horse.AddComponent<Collider>();
		s.horse.AddComponent<AudioSource>();
		s.controller = s.horse.AddComponent<HorseController>();
		s.side = s.horse.AddComponent<SideActivities>();
		s.swipe = s.horse.AddComponent<SwipeDetector>();
		// With both scripts disabled, the frame loop skips them, their Awake and Start included,
		// until something enables them.
		s.controller.enabled = s.side.enabled = false;
		var track1 = Make("Track1", active: false);
		var track2 = Make("Track2", -93, active: false);

		Make("Ground", 0, -0.5f, tag: "Ground").AddComponent<Collider>();
		Make("FallZone", 0, -5, tag: "Down").AddComponent<Collider>();
		Make("Marker1", -50, tag: "1").AddComponent<Collider>().isTrigger = true;
		// Both markers are triggers, so hitting one sends OnTriggerEnter; Marker2 at -143 is
		// Marker1's -50 plus one 93-unit track.
		Make("Marker2", -143, tag: "2").AddComponent<Collider>().isTrigger = true;
		var swinger = Make("Swinger", -40, 0, -0.3f, "Obst");
		swinger.AddComponent<Collider>();
		s.rotator = swinger.AddComponent<MovingRotator>();
		s.rotator.waypoints = new[] { Make("SwingA", -40, 0, -0.3f), Make("SwingB", -40, 0, 0.3f) };
		s.rotator.speed = 0.5f;

		s.camera = Make("Camera", 3, 2, 0);
		s.camera.AddComponent<CameraFollow>();
		s.camera.AddComponent<SW>();
		var menuHorse = Make("MenuHorse");
		menuHorse.AddComponent<Image>();
		var animation = menuHorse.AddComponent<HorseAnimation>();
		animation.sprites = new[] { new Sprite("Horse1"), new Sprite("Horse2"), new Sprite("Horse3") };
		animation.AnimationTime = 0.1f;

		var canvas = Make("Canvas");
		var m = s.menu = canvas.AddComponent<MenuScript>();
		s.adload = canvas.AddComponent<Adload>();
		s.adload.ad = canvas.AddComponent<GoogleMobileAdsDemoScript>();
		m.gamePlay = new[] { s.horse, s.camera, track1, track2 };
		m.horses = new[] { Hidden("GameHorse"), menuHorse };
		m.soundsTex = new[] { new Sprite("SoundOn"), new Sprite("SoundOff") };
		m.soundButtons = new[] { "SoundMenu", "SoundPause" }.Select(n => { var b = Make(n).AddComponent<Button>(); b.image = b.gameObject.AddComponent<Image>(); return b; }).ToArray();
		m.UpgradeBars = new[] { Bar("MultiplierBar"), Bar("MagnetBar"), Bar("BoostBar") };
		m.RequiredHearts = new[] { Label("MultiplierPrice"), Label("MagnetPrice"), Label("BoostPrice") };
		m.pauseImage = Hidden("Pause");
		m.gameOverPage = Hidden("GameOver");
		m.PowerUPPage = Make("Shop");
		m.HorsePos = horsePos;
		m.menuPage = Make("Menu");
		m.particle = Hidden("Particle");
		m.gameOn = Hidden("Game");
		m.moreapps = Hidden("MoreApps");

		var c = s.controller;
		c.tiltSpeed = 10;
		c.jumpSpeed = 5;
		c.speed = 3;
		c.DashTimeRate = 1;
		c.ScoreTimeRate = 0.1f;
		c.lovetext = Label("Hearts");
		c.scoretext = Label("Score");
		c.goScoreText = Label("GameOverScore");
		c.goHeartText = Label("GameOverHearts");
		c.savedHearts = Label("SavedHearts");
		c.ScoreMultipleText = Label("Multiplier");
		c.LifeText = Label("Lives");
		c.SaveMeLifeText = Label("SaveMeCost");
		c.CountDownText = Label("CountDown");
		c.menuScript = m;
		c.savemeButton = Hidden("SaveMe");

		var a = s.side;
		a.waypointstrack1 = Points("Heart1-", -4, 0, 13);
		a.waypointstrack2 = Points("Heart2-", -97, 0, 13);
		a.waypointsObstrack1 = Points("Obstacle1-", -7.5f, 0, 13);
		a.waypointsObstrack2 = Points("Obstacle2-", -100.5f, 0, 13);
		a.waypointspowtrack1 = Points("Power1-", -20, 0.2f, 4);
		a.waypointspowtrack2 = Points("Power2-", -113, 0.2f, 4);
		var heart = Pickup("Heart", "Coin", true);
		heart.AddComponent<LoveRotater>();
		a.coins = new[] { heart };
		a.tracks = new[] { track1, track2 };
		a.powers = new[] { "Magnet", "Boost", "ScoreMultiplier", "Life" }.Select(n => { var p = Pickup(n, n, true); p.AddComponent<Rotater>(); return p; }).ToArray();
		// Obstacles get solid colliders, so a plain Hit sends OnCollisionEnter; the dash and boost
		// tests expect them to turn into triggers. The gap is tagged empty, not Obstacle.
		a.Obstacles = new[] { ("Fence", "Obstacle"), ("Log", "Obst"), ("Gap", "empty"), ("Barrier", "Obstacle") }.Select(o => { var p = Pickup(o.Item1, o.Item2, false); p.AddComponent<ObjectsDestroyWhenSaved>(); return p; }).ToArray();
		// Each instance array is as long as its waypoint list; the tests treat 1 and 2 as hearts,
		// 3 and 4 as obstacles, 5 and 6 as powers, one of each pair per track.
		a.instance1 = new GameObject[13];
		a.instance2 = new GameObject[13];
		a.instance3 = new GameObject[13];
		a.instance4 = new GameObject[13];
		a.instance5 = new GameObject[4];
		a.instance6 = new GameObject[4];
		a.transparent = new[] { Hidden("Overlay1"), Hidden("Overlay2") };
		a.remainigObst = new[] { swinger };
		a.sliderParents = new[] { Hidden("MagnetBarFrame"), Hidden("BoostBarFrame"), Hidden("MultiplierBarFrame") };
		a.HorsePos = horsePos;
		a.explosion = Engine.Prefab(Make("Explosion", tag: "Explosion"));
		a.dashParticle = Hidden("DashParticle");
		a.boostParticle = Hidden("BoostParticle");
		a.magnetParticle = Hidden("MagnetParticle");
		a.MagnetSlider = Bar("MagnetSlider");
		a.BoostSlider = Bar("BoostSlider");
		a.ScoreMultiplierSlider = Bar("MultiplierSlider");

		var w = s.swipe;
		w.horseParticle = Hidden("HorseParticle");
		w.minSwipeDistX = w.minSwipeDistY = 50;
		w.DashTimeRate = 1;
		w.anim = s.horse.AddComponent<Animation>();
		// This frame advances time to 0.02 s and runs Awake and Start on the enabled scripts of
		// active objects, so the menu is running before the first command.
		Engine.Frame();
		return s;
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	/// <summary>
	/// Rounds to whole 0.02 s frames: 1 s is 50 frames, 0.1 s is 5, 3.8 s is 190. While timeScale
	/// is 0 the frames still run Update but Time.time stays put.
	/// </summary>
	public void Wait(float seconds) { Frames((int)Math.Round(seconds / 0.02)); }

	/// <summary>Presses the button wired to that public method of MenuScript, HorseController or Adload; false when none is.</summary>
	public bool Click(string method)
	{
		foreach (object script in new object[] { menu, controller, adload })
		{
			// Scripts are searched in this order, and only a public, parameterless method declared
			// on the script's own class counts, so inherited methods are no buttons; the first
			// match wins.
			var m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) {
				// DoNotWrapExceptions lets a script's exception reach Program's handler with its
				// own message.
				m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
				Frames(1);
				return true;
			}
		}
		return false;
	}

	public void Key(KeyCode key, int frames)
	{
		// A key newly added to the held set is also marked down, and each frame's end clears down,
		// so GetKeyDown is true only in the first frame while GetKey holds through all of them.
		Input.SetKey(key, true);
		Frames(frames);
		Input.SetKey(key, false);
	}

	public void Tilt(float x)
	{
		// The tilt stays set after this frame, so later frames of Wait or other commands keep
		// tilting until Tilt is called again.
		Input.acceleration = new Vector3(x, 0, 0);
		Frames(1);
	}

	/// <summary>The first finger at x, y in that phase for n frames; then, until an Ended, it stays there, Stationary.</summary>
	public void Touch(TouchPhase phase, float x, float y, int frames)
	{
		var at = new Vector2(x, y);
		// Only the first frame reports the move: after a finger rested at (0, 0), Touch(Ended, 0,
		// 100, 1) gives deltaPosition (0, 100); with no finger down the move is zero.
		var move = finger.HasValue ? at - finger.Value : new Vector2();
		for (int i = 0; i < frames; i++) {
			Input.touches = new[] { new Touch { position = at, deltaPosition = i == 0 ? move : new Vector2(), phase = phase } };
			Frames(1);
		}
		finger = phase == TouchPhase.Ended ? (Vector2?)null : at;
		// A Stationary touch is left so later frames, those of Wait, Click and Key included, still
		// see a finger down; only Ended empties the list.
		Input.touches = finger.HasValue ? new[] { new Touch { position = at, phase = TouchPhase.Stationary } } : new Touch[0];
	}

	/// <summary>The horse touches the first active object with that tag; false when there is none.</summary>
	public bool Hit(string tag)
	{
		var target = GameObject.FindGameObjectWithTag(tag);
		if (target == null) return false;
		// The horse's collider is no trigger, so the target's collider decides whether scripts on
		// both objects get OnTriggerEnter or OnCollisionEnter.
		Engine.Contact(horse, target);
		Frames(1);
		return true;
	}

	public string Screen()
	{
		var pages = new[] { ("menu", menu.menuPage), ("game", menu.gameOn), ("pause", menu.pauseImage), ("game over", menu.gameOverPage),
			("shop", menu.PowerUPPage), ("more apps", menu.moreapps), ("save me", controller.savemeButton) };
		Func<Text, string> text = t => t.text == "" ? "-" : t.text;
		Func<Image[], string> bars = b => string.Join("/", b.Select(i => i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)));
		var c = controller;
		return "[" + string.Join(", ", pages.Where(p => p.Item2.activeSelf).Select(p => p.Item1)) + "]"
			+ " score " + text(c.scoretext) + " hearts " + text(c.lovetext) + " lives " + text(c.LifeText)
			+ " save-me " + text(c.SaveMeLifeText) + " " + text(c.ScoreMultipleText) + " countdown " + text(c.CountDownText)
			+ " saved " + text(c.savedHearts) + " prices " + string.Join("/", menu.RequiredHearts.Select(text))
			+ " shop " + bars(menu.UpgradeBars) + " power " + bars(new[] { side.MagnetSlider, side.BoostSlider, side.ScoreMultiplierSlider })
			+ " sound " + (AudioListener.pause ? "off" : "on") + " horse " + horse.transform.position + (c.dead ? " dead" : " alive");
	}
}

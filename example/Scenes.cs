// The host's part: builds each scene of the game as plain objects on the engine stand-in, with the
// components, names, tags and inspector references that the scripts use (../shared/SCENES.md).
// No scene file is written; art is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;
using Soomla.Store.Example;

/// <summary>
/// Register hands each scene name to Host.Scene with the method that creates that scene's objects.
/// The name strings must match what the scripts and Program compare against, such as "HelpScene"
/// and "TestScene".
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program loads this scene first. Its builder, Loading, is the only one here that creates
	/// ThirdParties, and ThirdParties keeps its first instance across scene loads.
	/// </summary>
	public const string First = "LoadingScene";

	public static void Register()
	{
		Host.Scene(First, Loading);
		Host.Scene("StartScene", StartMenu);
		// HelpScene and MenuScene get a ButtonHandler without a sound button, so soundHandler
		// stays null in those scenes.
		Host.Scene("HelpScene", () => { Handler(); Shutter(); });
		Host.Scene("MenuScene", () => Handler());
		Host.Scene("GameScene", Game);
		Host.Scene("GameOverScene", GameOver);
		Host.Scene("TestScene", Test);
	}

	/// <summary>
	/// The position is given with z fixed at 0 and is set before the parent is assigned. The active
	/// flag is applied last, after the object has its transform.
	/// </summary>
	static GameObject Make(string name, float x = 0f, float y = 0f, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0f);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the component rather than its object, which sits at the origin under the given name
	/// with no parent.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() { return Make(name).AddComponent<T>(); }

	/// <summary>
	/// An alpha of 0 leaves the sprite present but invisible. Bubble uses this for the ice, which
	/// IceController later turns to alpha 1 and back to 0.
	/// </summary>
	static GameObject Sprite(string name, float alpha = 1f, bool active = true)
	{
		var go = Make(name, active: active);
		go.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
		return go;
	}

	static GameObject Solid(string name, float x = 0f, float y = 0f)
	{
		var go = Make(name, x, y);
		go.AddComponent<Collider2D>();
		return go;
	}

	static GameObject Label(string name, bool active = true)
	{
		var go = Make(name, active: active);
		go.AddComponent<UILabel>();
		return go;
	}

	/// <summary>
	/// Camera.main returns the first active object tagged "MainCamera" that has a Camera. Passing
	/// an existing object lets Loading put its own script on that same camera.
	/// </summary>
	static void MainCamera(GameObject camera = null)
	{
		camera = camera ?? Make("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}

	/// <summary>
	/// Each door's tween is left disabled so it holds still until a script enables it. Its from
	/// stays at the zero vector, so playing it forward slides the door out to x 3 (RightBg) or x -3
	/// (LeftBg).
	/// </summary>
	static void Shutter()
	{
		foreach (var door in new[] { "RightBg", "LeftBg" })
		{
			var tween = Make(door).AddComponent<TweenPosition>();
			tween.to = new Vector3(door == "RightBg" ? 3f : -3f, 0f, 0f);
			tween.enabled = false;
		}
	}

	// The sound button: child 0 shows while sound is on, child 1 while it is off.
	static GameObject SoundButton()
	{
		var button = Make("SoundButton");
		Make("on", parent: button.transform);
		Make("off", parent: button.transform);
		return button;
	}

	static ButtonHandler Handler(GameObject soundButton = null)
	{
		var handler = Add<ButtonHandler>("ButtonHandler");
		handler.soundHandler = soundButton;
		return handler;
	}

	static void Loading()
	{
		var camera = Make("Main Camera");
		MainCamera(camera);
		camera.AddComponent<Loading>();

		var hub = Make("ThirdParties");
		var parties = hub.AddComponent<ThirdParties>();
		parties.googleAnalytics = hub.AddComponent<GoogleAnalyticsV3>();
		parties.isBannerActiveOutgame = 1;
		parties.YoYoActive = 1;
		parties.ingame_promo_campaign = "spring";
		parties.b_isUpdatePupup = true;
		for (int n = 1; n <= 3; n++)
		{
			parties.moreGamesList.Add(new PromoGame { game_no = n.ToString(), game_name = "Game " + n, game_link = "https://example.com/games/" + n, image = new Texture2D(64, 64) });
			parties.yoyoGamesList.Add(new PromoGame { game_no = n.ToString(), game_name = "Promo " + n, game_link = "https://example.com/promo/" + n, image = new Texture2D(64, 64) });
		}
		hub.AddComponent<main>();

		var sound = Make("SoundController");
		var controller = sound.AddComponent<SoundController>();
		// Every one of the 13 slots gets its own AudioSource on the same object, so
		// SoundController can index any of gameSounds 0 to 12 without hitting null.
		controller.gameSounds = new AudioSource[13];
		for (int n = 0; n < 13; n++) controller.gameSounds[n] = sound.AddComponent<AudioSource>();

		Add<BuyTool>("BuyTool");
	}

	static void StartMenu()
	{
		MainCamera();
		Add<GameManager>("GameManager");
		Add<MainMenu_UI>("MainMenu_UI");
		Label("count");
		Shutter();
		var noAds = Make("NoAds");
		Make("Gplus", 1f, 1f);
		var scrollView = Make("MoreGamesScrollView");
		var grid = Make("MoreGamesGrid", 0f, 2f, scrollView.transform);
		// A disabled UIGrid does not run Start, so the five rows keep their own positions until a
		// script enables the grid.
		grid.AddComponent<UIGrid>().enabled = false;
		for (int n = 1; n <= 5; n++)
		{
			var row = Make("Row" + n, parent: grid.transform);
			row.AddComponent<UIButton>();
			Make("Icon", parent: row.transform).AddComponent<UITexture>();
			Label("Name").transform.parent = row.transform;
		}
		// The panel is placed at the tween's from point, so enabling the tween starts from where
		// the panel already sits. With duration 1 and to left at zero, the panel is at y -5 after
		// 0.5 s of frames, since -10 + 10 × 0.5 = -5.
		var panel = Make("MoreGamesPanel", 0f, -10f);
		var tween = panel.AddComponent<TweenPosition>();
		tween.from = new Vector3(0f, -10f, 0f);
		tween.enabled = false;

		var handler = Handler(SoundButton());
		handler.NoadsContainer = noAds;
		handler.moreGames = scrollView;
		// Patch and UpdatePopup start inactive. GameObject.Find skips inactive objects, so Program
		// sees the popup only after a script activates it.
		handler.patch = Make("Patch", active: false);
		handler._parentTween = panel;
		handler._scrollView = scrollView;
		handler.updatePopup = Make("UpdatePopup", active: false);

		Add<MoreGamesData>("MoreGamesData");
		// The collider is a unit box around (2, 3.5), so a raycast at (2.3, 3.2) hits the yo-yo
		// while one at (2.6, 3.5) misses.
		var yoyo = Sprite("YoYo");
		yoyo.transform.position = new Vector3(2f, 3.5f, 0f);
		yoyo.AddComponent<Collider2D>();
		var rope = Make("Rope");
		rope.AddComponent<Animator>();
		yoyo.AddComponent<YoYoController>().rope = rope;
		Add<ButtonWiggle>("PlayButton");

		// This camera has no MainCamera tag, so Camera.main still resolves to the camera made at
		// the top of this scene.
		var viewport = Make("UI Camera");
		viewport.AddComponent<Camera>();
		var fit = viewport.AddComponent<UIViewport>();
		fit.topLeft = Make("TopLeft", -2f, 2f).transform;
		fit.bottomRight = Make("BottomRight", 2f, -2f).transform;
	}

	static GameObject Fly(string name, string tag)
	{
		// The prefab is given its tag, collider, Animator and PointsController after Host.Prefab
		// returns it, so these parts are set on the object that the scripts hold as the template.
		var fly = Host.Prefab(Sprite(name));
		fly.tag = tag;
		fly.AddComponent<Collider2D>();
		fly.AddComponent<Animator>();
		fly.AddComponent<PointsController>();
		return fly;
	}

	static GameObject Bubble(string name, string tag)
	{
		var bubble = Host.Prefab(Sprite(name));
		bubble.tag = tag;
		bubble.AddComponent<Collider2D>();
		bubble.AddComponent<Animator>();
		bubble.AddComponent<BubbleController>();
		// The ice child starts at alpha 0. IceController shows it for 3 s, and across a pause
		// PlayerController hands back the time that was left.
		var ice = Sprite("Ice", 0f);
		ice.transform.parent = bubble.transform;
		ice.AddComponent<IceController>();
		return bubble;
	}

	static void Game()
	{
		MainCamera();
		// Program delivers the frog's contacts against these walls by their names, "Left" and
		// "Right".
		Solid("Left", -2.5f);
		Solid("Right", 2.5f);
		Solid("Y_LowerLimit", 0f, -6f);
		Solid("BubbleRemover", 0f, 7f).AddComponent<BubbleRemover>();
		Solid("FreezeBubbleRemover", 0f, -7f);
		var sticky = Solid("Sticky", -2.4f, 1f);
		sticky.AddComponent<SpriteRenderer>();
		sticky.AddComponent<StickyControloler>();

		// The score labels, pause button and player start inactive and are handed to EnablePlayer,
		// which holds these references.
		var score = Label("ScoreLabel", false);
		var best = Label("BestLabel", false);
		var pauseButton = Make("PauseButton", active: false);

		var player = Solid("Player", -2f, 0f);
		player.SetActive(false);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		var frog = player.AddComponent<PlayerController>();
		frog.ICE_BG = Sprite("ICE_BG", active: false);
		frog.leftWallFreeze = Sprite("LeftWallFreeze", active: false);
		frog.rightWallFreeze = Sprite("RightWallFreeze", active: false);
		frog.countDown = Sprite("CountDown", active: false);
		frog.countDownSprite = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
		frog.pauseBg = Make("PauseBg");
		frog.pauseBg.AddComponent<UISprite>();
		foreach (var part in new[] { "Resume", "Menu", "Sound", "Title" }) Make(part, parent: frog.pauseBg.transform);
		frog.ScoreLabel = score.GetComponent<UILabel>();
		frog.LifeLabel = best.GetComponent<UILabel>();
		frog.GreedyFlies = Make("GreedyFlies");
		// This same List instance is later given to the spawner, so PlayerController and
		// BubbleSpawner share one set of start points.
		frog.BubbleStartPosition = new List<GameObject> { Make("Start1", -1.5f, -6f), Make("Start2", 0f, -6f), Make("Start3", 1.5f, -6f) };
		frog.GreedyPointsPposition = new List<Vector2> { new Vector2(-1f, 1f), new Vector2(1f, 1f), new Vector2(-1f, 2.5f), new Vector2(1f, 2.5f) };
		frog.BubblesList = new List<GameObject>();
		frog._tapToJump = Make("TapToJump", active: false);
		frog._tapAndHold = Make("TapAndHold", active: false);
		frog.PointsObject = Fly("PointsObject", "Points");
		frog.GoldenPoints = Fly("GoldenPoints", "Golden");
		frog.GreedyPoints = Fly("GreedyPoints", "GreedyPoints");
		frog.GreedyBubble = Bubble("GreedyBubble", "Greedy");
		frog.FreezeBubble = Bubble("FreezeBubble", "Freeze");
		frog.LifeObject = Host.Prefab(Make("LifeObject"));
		frog.LifeObject.tag = "Life";
		frog.LifeObject.AddComponent<Collider2D>();
		frog.LifeObject.AddComponent<Animator>();
		frog.LifeObject.AddComponent<LifeController>();
		frog.jumpParticles = Host.Prefab(Make("JumpParticles"));
		frog.jumpParticles.AddComponent<JumpParticles>();
		frog.hotBuble_burst = Host.Prefab(Make("HotBubbleBurst"));
		frog.hotBuble_burst.AddComponent<BurstController>();

		var spawner = Add<BubbleSpawner>("BubbleSpawner");
		// All three spawner bubbles share the tag "Bubbles", unlike the greedy ("Greedy") and
		// freeze ("Freeze") bubbles.
		spawner.BubbleList = new List<GameObject> { Bubble("Bubble1", "Bubbles"), Bubble("Bubble2", "Bubbles"), Bubble("Bubble3", "Bubbles") };
		spawner.BubbleStartPosition = frog.BubbleStartPosition;

		var enabler = Add<EnablePlayer>("EnablePlayer");
		enabler.Player = player;
		enabler.scoreText = score;
		enabler.bestScoreText = best;
		enabler.pauseButton = pauseButton;
		// EnablePlayer and ButtonHandler both reference the one PauseButton object.
		Handler(SoundButton()).pauseBtnHandler = pauseButton;
	}

	static void GameOver()
	{
		var screen = Add<GameOver>("GameOver");
		// Program reads the text of "Score" and "Best" from these labels after the game ends.
		screen._scoreLabel = Label("Score").GetComponent<UILabel>();
		screen._bestScoreLabel = Label("Best").GetComponent<UILabel>();
		Handler();
		Add<G_Over_UI>("G_Over_UI");
		Shutter();
	}

	static void Test()
	{
		// When FBLogin runs while TestScene is open, it destroys the children of Grid and sends
		// Awake to TestShutter again. TestShutter builds its rows from this Row prefab.
		var tab = Host.Prefab(Make("Row"));
		Make("Picture", parent: tab.transform).AddComponent<UITexture>();
		Label("Name").transform.parent = tab.transform;
		Label("Score").transform.parent = tab.transform;
		Add<TestShutter>("TestShutter").tab = tab;
		Make("Grid").AddComponent<UIGrid>().enabled = false;
		Make("fconnect");
		Add<ButtonHandlers>("ButtonHandlers");
	}
}

/*
 * Drives the menus through the Host: tests boot to the start screen or load the first scene, step
 * frames or seconds, call the menu handlers directly, and check object state and the lines printed
 * to Host.Log. A level asked for by a handler is built only at the end of a frame, so a frame is
 * run before the level name is read.
 */
using System.Linq;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void J1_Boot()
	{
		// Loading directly rather than through Boot lets the test look at the first frame, before
		// the 3 s switch to the start screen.
		Host.Load(Scenes.First);
		Host.Frames(1);
		Assert.Contains("GA screen Loading", Host.Log);
		Assert.Equal(3f, ThirdParties.i.screenSize.x, 3);
		Assert.Equal(5f, ThirdParties.i.screenSize.y, 3);
		Assert.Contains("Store initialized with 5 items", Host.Log);
		// 2.9 s after the first frame the first scene is still loaded; the next 0.2 s crosses the
		// 3 s mark.
		Host.Seconds(2.9f);
		Assert.Equal(Scenes.First, Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("StartScene", Application.loadedLevelName);
		// Each of these passes only if its object survived the load, since Load kills every object
		// whose root is not marked persistent.
		Assert.True(ThirdParties.i && SoundController._obj && BuyTool.i);

		// Runs just the frames left until Time.frameCount is 300, however many the boot used, so
		// the event is counted over the first 300 frames.
		Host.Frames(300 - Time.frameCount);
		Assert.Equal(1, Count("Flurry event test update"));
		// Destroy only queues the object; the next frame's reap kills it and calls OnDestroy on
		// its awoken behaviours, which is when the session-end line appears.
		Object.Destroy(ThirdParties.i.gameObject);
		Host.Frames(1);
		Assert.Contains("Flurry session ended", Host.Log);
	}

	[Fact]
	public void J2_StartScreen()
	{
		PlayerPrefs.SetInt("HIGH_SCORE", 42);
		PlayerPrefs.SetInt("musicOn", 1);
		Boot();
		Assert.Equal("42", Text("count"));
		Assert.Contains("Social score YOUR_LEADERBOARD_ID: 42", Host.Log);
		Assert.Equal(1, Count("Interstitial loaded"));
		Assert.Equal(1, Count("Banner loaded"));
		Assert.Contains("TTS ready", Host.Log);
		Host.Seconds(1.1f);
		Assert.Equal(3f, Find("RightBg").transform.position.x);
		var sound = ButtonHandler._obj.soundHandler.transform;
		Assert.Equal((3f - 0.6f) / 5f, sound.position.x, 4);
		Assert.Equal((5f - 0.45f) / 5f, Find("NoAds").transform.position.y, 4);
		// With musicOn at 1 the second child is shown and every game sound is muted, the same
		// pairing that J11_Sound reaches with its first click.
		Assert.False(sound.GetChild(0).gameObject.activeSelf);
		Assert.True(sound.GetChild(1).gameObject.activeSelf);
		Assert.All(SoundController._obj.gameSounds, s => Assert.True(s.mute));
		Assert.Equal(1f, Find("Gplus").transform.position.x);
	}

	[Fact]
	public void J2_NoAdsBoughtShowsNoAds()
	{
		PlayerPrefs.SetInt("NO_ADS", 1);
		Boot();
		Assert.Null(ThirdParties.bannerView);
		Assert.Equal(0, Count("Banner loaded"));
		Assert.Equal(0, Count("Interstitial loaded"));
		Assert.Null(Find("NoAds"));
		Assert.Equal(0f, Find("Gplus").transform.position.x);
		ThirdParties.i.RequestBanner();
		ThirdParties.i.ShowInterstitial();
		Assert.Null(ThirdParties.bannerView);
		Assert.Equal(0, Count("Interstitial shown"));
	}

	[Fact]
	public void J3_Navigation()
	{
		Boot();
		Assert.NotNull(ThirdParties.bannerView);
		ButtonHandler._obj.PlayButton();
		Host.Frames(1);
		Assert.Equal("HelpScene", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
		Assert.Equal(0, PlayerPrefs.GetInt("TUTORIAL"));
		ButtonHandler._obj.LoadIntro();
		Host.Frames(1);
		Assert.Equal("MenuScene", Application.loadedLevelName);
		ButtonHandler._obj.PlayButton();
		Host.Frames(1);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Null(ThirdParties.bannerView);
		PlayerPrefs.SetInt("TUTORIAL", 1);
		ButtonHandler._obj.Help();
		Host.Frames(1);
		Assert.Equal("HelpScene", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("TUTORIAL"));
	}

	[Fact]
	public void J11_Sound()
	{
		PlayerPrefs.SetInt("FirstPlay", 1);
		Boot();
		var button = ButtonHandler._obj.soundHandler.transform;
		ButtonHandler._obj.soundButtonHandler();
		Assert.Equal(1, PlayerPrefs.GetInt("musicOn"));
		Assert.True(button.GetChild(1).gameObject.activeSelf);
		Assert.All(SoundController._obj.gameSounds, s => Assert.True(s.mute));
		ButtonHandler._obj.soundButtonHandler();
		Assert.True(button.GetChild(0).gameObject.activeSelf);
		Assert.All(SoundController._obj.gameSounds, s => Assert.False(s.mute));

		var sounds = SoundController._obj.gameSounds;
		SoundController._obj.PlayJump(true);
		// Outside the game scene PlayJump leaves sound 8 silent.
		Assert.False(sounds[8].isPlaying);
		ButtonHandler._obj.PlayButton();
		Host.Seconds(0.6f);
		Assert.True(sounds[0].isPlaying);
		SoundController._obj.PlayJump(true);
		sounds[3].Play();
		// StopAllSFX is expected to silence sound 8 while sound 0 and the hand-started sound 3
		// keep playing.
		SoundController._obj.StopAllSFX();
		Assert.False(sounds[8].isPlaying);
		Assert.True(sounds[3].isPlaying && sounds[0].isPlaying);
	}

	[Fact]
	public void J15_MoreGames()
	{
		Boot();
		var grid = Find("MoreGamesGrid").transform;
		Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(i => grid.GetChild(i).name));
		Assert.Equal("Game 2", grid.GetChild(1).GetChild(1).GetComponent<UILabel>().text);
		Assert.Same(ThirdParties.i.moreGamesList[0].image, grid.GetChild(0).GetChild(0).GetComponent<UITexture>().mainTexture);
		Assert.False(grid.GetChild(3).gameObject.activeSelf);
		Assert.Equal(1f, grid.GetChild(1).position.y);

		ButtonHandler._obj.MoreGames();
		Host.Seconds(0.5f);
		Assert.True(ButtonHandler._obj.b_isMoreGamesOn && ButtonHandler._obj.patch.activeSelf);
		Assert.True(ButtonHandler._obj._parentTween.transform.position.y > -10f);
		// UIButton.current is set to the second entry before the handler is called, so the link
		// for game 2 is expected.
		UIButton.current = grid.GetChild(1).GetComponent<UIButton>();
		ButtonHandler._obj.MoreGamesButtonClick();
		Assert.Contains("OpenURL https://example.com/games/2", Host.Log);
		ButtonHandler._obj.HideScrollView();
		Host.Seconds(1.1f);
		Assert.False(ButtonHandler._obj.b_isMoreGamesOn || ButtonHandler._obj.patch.activeSelf);
		Assert.Equal(-10f, ButtonHandler._obj._parentTween.transform.position.y);

		// An image that arrives after the grid is built reaches the grid only when
		// SetMoreGamesImage is called again.
		var late = new Texture2D(8, 8);
		ThirdParties.i.moreGamesList[2].image = late;
		MoreGamesData._obj.SetMoreGamesImage();
		Assert.Same(late, grid.GetChild(2).GetChild(0).GetComponent<UITexture>().mainTexture);
	}

	[Fact]
	public void J16_RateUsAndUpdatePopup()
	{
		Boot();
		Assert.True(ButtonHandler._obj.updatePopup.activeSelf);
		ButtonHandler._obj.NoHandler();
		Assert.False(ThirdParties.i.b_isUpdatePupup || ButtonHandler._obj.updatePopup.activeSelf);
		Assert.Equal(0, Count("OpenURL"));
		ButtonHandler._obj.MainMenu();
		Host.Frames(1);
		Assert.False(ButtonHandler._obj.updatePopup.activeSelf);
		ButtonHandler._obj.updatePopup.SetActive(true);
		ButtonHandler._obj.YesHandler();
		Assert.False(ButtonHandler._obj.updatePopup.activeSelf);
		Assert.Contains(Host.Log, l => l.StartsWith("OpenURL market://details?id="));
	}

	[Fact]
	public void J17_PromoYoYo()
	{
		Boot();
		var yoyo = YoYoController._obj;
		Assert.Equal(1, ThirdParties.i.showYoyoCounter);
		Assert.NotNull(yoyo.GetComponent<SpriteRenderer>().sprite);
		Assert.True(yoyo.rope.GetComponent<Animator>().GetBool("load"));
		var scale = yoyo.transform.localScale.x;
		Host.Frames(5);
		Assert.NotEqual(scale, yoyo.transform.localScale.x);

		// The yoyo's world position is turned into a screen point so that Press, which runs one
		// frame, lands on it.
		var point = Camera.main.WorldToScreenPoint(yoyo.transform.position);
		Host.Press(point.x, point.y);
		Assert.Contains("OpenURL https://example.com/promo/2", Host.Log);
		Assert.Contains("GA screen campaign : spring", Host.Log);
		// A tap on any other 2D collider leaves the promo closed.
		var other = new GameObject("Other");
		other.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(240f, 100f, 0f));
		other.AddComponent<Collider2D>();
		Host.Press(240f, 100f);
		// With the more-games view open, a press on the yoyo opens nothing, so only the first
		// press's link is counted.
		ButtonHandler._obj.MoreGames();
		Host.Press(point.x, point.y);
		Assert.Equal(1, Count("OpenURL"));

		ThirdParties.i.showYoyoCounter = 2;
		Host.Load("StartScene");
		Host.Frames(1);
		Assert.Equal(0, ThirdParties.i.showYoyoCounter);
	}

	[Fact]
	public void J19_MenuProps()
	{
		Boot();
		var wiggle = Find("PlayButton").transform;
		// Samples the play button's width over 40 frames: every value within 1 to 1.1 and a spread
		// above 0.05 show that it moves without leaving that range.
		var widths = Enumerable.Range(0, 40).Select(_ => { Host.Frames(1); return wiggle.localScale.x; }).ToList();
		Assert.All(widths, w => Assert.InRange(w, 1f, 1.1f));
		Assert.True(widths.Max() - widths.Min() > 0.05f);

		var view = Find("UI Camera").GetComponent<Camera>();
		// The viewport rect is in screen fractions: x 80/480 and width 320/480 leave 80 px on each
		// side of the 480 px screen, since 80 + 320 + 80 = 480.
		Assert.Equal(80f / 480f, view.rect.x, 4);
		Assert.Equal(0.3f, view.rect.y, 4);
		Assert.Equal(320f / 480f, view.rect.width, 4);
		Assert.Equal(0.4f, view.rect.height, 4);
		Assert.Equal(0.4f, view.orthographicSize, 4);
	}
}

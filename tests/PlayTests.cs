/*
 * Runs the game through simulated play in xUnit facts. Each fact starts with Boot or Play, moves
 * time on with Host.Frames, Host.Seconds and Until, and injects taps, presses, collisions and
 * triggers. It then checks the frog's PlayerController fields, GameManager statics, PlayerPrefs,
 * label text and the lines in Host.Log. GameManager counters are often set directly to reach a
 * case quickly. Left reads back the time each timer had left at the last pause, PauseAndResume
 * waits until the frog reports it has resumed, and Alphas samples a sprite frame by frame to catch
 * blinking.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void J4_JumpAndTutorial()
	{
		Boot();
		ButtonHandler._obj.PlayButton();
		Host.Frames(1);
		// Two PlayButton presses one frame apart. The asserts below place the player's arrival
		// between 0.4 s and 0.6 s after the second press, together with the score label, the pause
		// button and the tap hint.
		ButtonHandler._obj.PlayButton();
		Host.Seconds(0.4f);
		Assert.Null(Find("Player"));
		Host.Seconds(0.2f);
		var frog = PlayerController.instance;
		Assert.True(Find("Player") && Find("ScoreLabel") && Find("PauseButton") && frog._tapToJump.activeSelf);
		var body = frog.GetComponent<Rigidbody2D>();
		var animator = frog.GetComponent<Animator>();

		// A tap at screen point (240, 700) must not start a jump, while Tap() must. The jump is
		// seen through the Animator's Jump flag, positive x velocity, game sound 8 and a
		// JumpParticles clone.
		Host.Tap(240f, 700f);
		Assert.False(animator.GetBool("Jump"));
		Tap();
		Assert.True(animator.GetBool("Jump") && body.velocity.x > 0f);
		Assert.True(SoundController._obj.gameSounds[8].isPlaying);
		Assert.NotNull(Find("JumpParticles(Clone)"));

		// Landing on the Right wall sets Idle at once. 0.7 s later the hold hint shows and
		// TUTORIAL is stored as 1.
		Host.Collide(frog.gameObject, Find("Right"));
		Assert.True(animator.GetBool("Idle"));
		Host.Seconds(0.7f);
		Assert.True(frog._tapAndHold.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("TUTORIAL"));

		// A 0.55 s hold shrinks the frog, hides the hint, spawns the first fly and starts both
		// generator invokes. Releasing sends the frog left, mirrored with localScale.x at -1.
		Host.Press(240f, 300f);
		Host.Seconds(0.55f);
		Assert.True(animator.GetBool("Shrink"));
		Assert.False(frog._tapAndHold.activeSelf);
		Assert.NotNull(Find("PointsObject(Clone)"));
		Assert.True(frog.IsInvoking("GenerateFreezeBubble") && frog.IsInvoking("GenerateGoldenPoints"));
		Host.Release(240f, 300f);
		Assert.True(body.velocity.x < 0f);
		Assert.Equal(-1f, frog.transform.localScale.x);
		Host.Seconds(4f);
		Assert.Single(frog.BubblesList);
		// The freeze-bubble timer, 10-14 s, counts from the hold 4 s ago.
		ButtonHandler._obj.PauseHandler();
		Assert.InRange(Left("FreezeBubbleResumeTime"), 5.9f, 10f);
	}

	[Fact]
	public void J5_FlyBobsAndScores()
	{
		var frog = Play();
		Tap();
		var fly = Find("PointsObject(Clone)");
		float y = fly.transform.position.y;
		var heights = new List<float>();
		// Samples the fly's height over 40 frames. It must move by more than 0.15 yet stay between
		// its start height and 0.2 above it, so the bob only goes upward; 0.0001 is float slack.
		for (int frame = 0; frame < 40; frame++)
		{
			Host.Frames(1);
			heights.Add(fly.transform.position.y);
		}
		Assert.True(heights.Max() - heights.Min() > 0.15f);
		Assert.All(heights, h => Assert.InRange(h, y, y + 0.2001f));

		// Eating the fly scores 1, updates the best label and HIGH_SCORE, logs the leaderboard
		// report and starts the burst animation. The fly is gone within 0.85 s, and landing on a
		// wall brings a new one.
		Host.Trigger(frog.gameObject, fly);
		Assert.Equal("Score : 1", Text("ScoreLabel"));
		Assert.Equal("Best : 1", Text("BestLabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("HIGH_SCORE"));
		Assert.Contains("Social score YOUR_LEADERBOARD_ID: 1", Host.Log);
		Assert.True(fly.GetComponent<Animator>().GetBool("burst"));
		Host.Seconds(0.85f);
		Assert.True(fly == null);
		Host.Collide(frog.gameObject, Find("Right"));
		Assert.NotNull(Find("PointsObject(Clone)"));
	}

	[Fact]
	public void J5_GoldenFlyBlinksExpiresAndKeepsItsTimeOverAPause()
	{
		var frog = Play();
		Tap();
		Until(() => frog.GoldenFly);
		var golden = frog.GoldenFly;
		// Over 239 frames the golden fly is solid for the first 175 and fully transparent at some
		// frame after 180, so it blinks only near the end of its life.
		var alphas = Alphas(golden, 239);
		Assert.All(alphas.Take(175), a => Assert.Equal(1f, a));
		Assert.Contains(0f, alphas.Skip(180));
		// The counter is set to 3 shortly before the fly expires. Three frames later the fly is
		// gone and the counter reads 0, so an expiring golden fly resets it.
		GameManager.EAT_GOLDEN_FLIES_COUNT = 3;
		Host.Frames(3);
		Assert.True(golden == null && frog.GoldenFly == null);
		Assert.Equal(0, GameManager.EAT_GOLDEN_FLIES_COUNT);

		Until(() => frog.GoldenFly);
		Host.Seconds(1.5f);
		ButtonHandler._obj.PauseHandler();
		ButtonHandler._obj.ResumeGame();
		// Pausing 1.5 s after the fly appears, then waiting the 4.1 s countdown plus 2.4 s, gives
		// 3.9 s of play, and the fly is still there to eat. Eating it scores 5 and counts one
		// golden fly.
		Host.Seconds(4.1f + 2.4f);
		Host.Trigger(frog.gameObject, frog.GoldenFly);
		Assert.Equal("Score : 5", Text("ScoreLabel"));
		Assert.Equal(1, GameManager.EAT_GOLDEN_FLIES_COUNT);
	}

	[Fact]
	public void J5_GreedyBubbleReleasesAFlyAtEachPosition()
	{
		var frog = Play();
		Tap();
		// Touching a Greedy bubble fills GreedyFlies with four children. Both position lists are
		// sorted by x then y, so only the set of spots is compared and not the child order.
		Until(() => frog.BubblesList.Any(b => b.tag == "Greedy"));
		Host.Trigger(frog.gameObject, frog.BubblesList.First(b => b.tag == "Greedy"));
		var flies = frog.GreedyFlies.transform;
		Assert.Equal(4, flies.childCount);
		var spots = Enumerable.Range(0, 4).Select(i => (Vector2)flies.GetChild(i).position);
		Assert.Equal(frog.GreedyPointsPposition.OrderBy(p => p.x).ThenBy(p => p.y), spots.OrderBy(p => p.x).ThenBy(p => p.y));
		// Each greedy fly eaten adds 1 to the score and to EAT_GREEDY_FLY_COUNT.
		Host.Trigger(frog.gameObject, flies.GetChild(0).gameObject);
		Host.Trigger(frog.gameObject, flies.GetChild(1).gameObject);
		Assert.Equal("Score : 2", Text("ScoreLabel"));
		Assert.Equal(2, GameManager.EAT_GREEDY_FLY_COUNT);
	}

	[Fact]
	public void J6_BubblesRiseLeaveAndCostLives()
	{
		var frog = Play();
		Tap();
		// No bubble at 3.9 s and exactly one at 4.1 s puts the first spawn at about 4 s after Tap,
		// in one of three lanes: x of -1.5, 0 or 1.5.
		Host.Seconds(3.9f);
		Assert.Empty(frog.BubblesList);
		Host.Seconds(0.2f);
		var bubble = Assert.Single(frog.BubblesList);
		Assert.Contains(bubble.transform.position.x, new[] { -1.5f, 0f, 1.5f });
		float y = bubble.transform.position.y;
		Host.Frames(10);
		// Ten frames raise it 0.25 to 0.3, which is 0.025 to 0.03 per frame, the score-0 band in
		// J6_BubbleSpeedFollowsTheScoreBand.
		Assert.InRange(bubble.transform.position.y - y, 0.25f, 0.3f);
		// FreezeBubbleRemover leaves an ordinary bubble alone. Only BubbleRemover destroys it and
		// takes it out of BubblesList.
		Host.Trigger(bubble, Find("FreezeBubbleRemover"));
		Host.Frames(1);
		Assert.True(bubble);
		Host.Trigger(bubble, Find("BubbleRemover"));
		Host.Frames(1);
		Assert.True(bubble == null);
		Assert.Empty(frog.BubblesList);

		// With two lives, hitting one bubble leaves 1. Hitting a second, different bubble ends the
		// run, and GameOverScene is loaded within 1.1 s.
		GameManager.TOTAL_LIVES = 2;
		Until(() => frog.BubblesList.Count == 1);
		var hit = frog.BubblesList[0];
		Host.Trigger(frog.gameObject, hit);
		Assert.Equal(1, GameManager.TOTAL_LIVES);
		Until(() => frog.BubblesList.Any(b => b != hit));
		Host.Trigger(frog.gameObject, frog.BubblesList.First(b => b != hit));
		Host.Seconds(1.1f);
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	[Fact]
	public void J6_FreezeIcesEveryBubbleAndThawsAfterAPause()
	{
		var frog = Play();
		Tap();
		Host.Seconds(8.1f);
		Until(() => Find("FreezeBubble(Clone)"));
		var freeze = Find("FreezeBubble(Clone)");
		// Unlike ordinary bubbles, a freeze bubble moves down. Only FreezeBubbleRemover removes
		// it; BubbleRemover does not.
		float fall = freeze.transform.position.y;
		Host.Frames(2);
		Assert.True(freeze.transform.position.y < fall);
		Host.Trigger(freeze, Find("BubbleRemover"));
		Host.Frames(1);
		Assert.True(freeze);
		Host.Trigger(freeze, Find("FreezeBubbleRemover"));
		Host.Frames(1);
		Assert.True(freeze == null);
		Until(() => Find("FreezeBubble(Clone)"));
		// Catching a freeze bubble sets b_isFreezed, turns on the ice background and both wall
		// freezes, and makes the ice sprite (child 0) of every bubble fully opaque.
		Host.Trigger(frog.gameObject, Find("FreezeBubble(Clone)"));
		var bubbles = frog.BubblesList.ToList();
		Assert.True(bubbles.Count >= 2);
		Assert.True(frog.b_isFreezed && frog.ICE_BG.activeSelf && frog.leftWallFreeze.activeSelf && frog.rightWallFreeze.activeSelf);
		Assert.All(bubbles, b => Assert.Equal(1f, b.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a));
		float held = bubbles[1].transform.position.y;
		// Hitting an iced bubble adds to SMASH_20_ICEBALLS and leaves TOTAL_LIVES at 1.
		Host.Trigger(frog.gameObject, bubbles[0]);
		Assert.Equal(1, GameManager.TOTAL_LIVES);
		Assert.Equal(1, GameManager.SMASH_20_ICEBALLS);

		Host.Seconds(1.2f);
		// Iced bubbles keep their exact height while the freeze lasts.
		Assert.Equal(held, bubbles[1].transform.position.y);
		ButtonHandler._obj.PauseHandler();
		Host.Seconds(2f);
		ButtonHandler._obj.ResumeGame();
		// The 4.1 s countdown, the 1.8 s of freeze left, then the 1 s blink.
		Host.Seconds(5.8f);
		// After that wait the remaining ice sprites have HideIce pending but are still opaque. The
		// freeze holds at 1 s and ends by 1.2 s, and then each bubble sprite is opaque and each
		// ice sprite transparent. The ice background stays one second longer.
		var ices = bubbles.Skip(1).Select(b => b.transform.GetChild(0).GetComponent<IceController>()).ToList();
		Assert.All(ices, ice => Assert.True(ice.IsInvoking("HideIce") && ice.GetComponent<SpriteRenderer>().color.a == 1f));
		Host.Seconds(1f);
		Assert.True(frog.b_isFreezed);
		Host.Seconds(0.2f);
		Assert.False(frog.b_isFreezed || frog.leftWallFreeze.activeSelf);
		var left = frog.BubblesList.Where(b => bubbles.Contains(b)).ToList();
		Assert.NotEmpty(left);
		Assert.All(left, b => Assert.Equal(1f, b.GetComponent<SpriteRenderer>().color.a));
		Assert.All(left, b => Assert.Equal(0f, b.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a));
		Host.Seconds(1f);
		Assert.False(frog.ICE_BG.activeSelf);

		// A pause after the freeze is over must not schedule FreezeDoors or DeFreezeDoors again.
		ButtonHandler._obj.PauseHandler();
		ButtonHandler._obj.ResumeGame();
		Host.Seconds(4.2f);
		Assert.False(frog.IsInvoking("FreezeDoors") || frog.IsInvoking("DeFreezeDoors"));
	}

	[Fact]
	public void J6_BubbleSpeedFollowsTheScoreBand()
	{
		var frog = Play();
		Tap();
		// Each tuple is a score floor with the lowest and highest per-frame rise allowed at that
		// score. Once GAME_SCORE is set, the next bubble's mean rise over 10 frames, taken from
		// its second frame, must fall in that range, with 1e-5 of float slack.
		var bands = new (int score, float slow, float fast)[] { (0, 0.025f, 0.03f), (30, 0.04f, 0.045f), (150, 0.055f, 0.07f), (600, 0.09f, 0.1f) };
		foreach (var band in bands)
		{
			GameManager.GAME_SCORE = band.score;
			int count = frog.BubblesList.Count;
			Until(() => frog.BubblesList.Count > count);
			var bubble = frog.BubblesList.Last();
			Host.Frames(1);
			float y = bubble.transform.position.y;
			Host.Frames(10);
			Assert.InRange((bubble.transform.position.y - y) / 10f, band.slow - 1e-5f, band.fast + 1e-5f);
		}
	}

	[Fact]
	public void J6_SpawnDelayFollowsTheScoreBand()
	{
		var frog = Play();
		Tap();
		var times = new List<float>();
		float start = Time.time;
		for (int spawn = 1; spawn <= 4; spawn++)
		{
			Until(() => frog.BubblesList.Count == spawn);
			times.Add(Time.time);
			GameManager.GAME_SCORE = 200;
		}
		// The first spawn comes 4 s after Tap. With GAME_SCORE at 200 after it, the later gaps are
		// allowed to shrink: 3 to 4.02 s, then 2 to 4.02 s, then 0.1 to 0.52 s.
		Assert.InRange(times[0] - start, 3.99f, 4.02f);
		Assert.InRange(times[1] - times[0], 3f, 4.02f);
		Assert.InRange(times[2] - times[1], 2f, 4.02f);
		Assert.InRange(times[3] - times[2], 0.1f, 0.52f);
	}

	[Fact]
	public void J6_NewBubbleStaysThreeBelowALastOneLessThanTwoAbove()
	{
		var frog = Play();
		Tap();
		Until(() => frog.BubblesList.Count == 1);
		// With b_isFreezed set directly, the second bubble must spawn exactly 3 below the first,
		// to four decimal places.
		frog.b_isFreezed = true;
		Until(() => frog.BubblesList.Count == 2);
		Assert.Equal(frog.BubblesList[0].transform.position.y - 3f, frog.BubblesList[1].transform.position.y, 4);
	}

	[Fact]
	public void J7_GameOver()
	{
		GameManager.SESSION_COUNT = 2;
		var frog = Play();
		Tap();
		Host.Trigger(frog.gameObject, Find("PointsObject(Clone)"));
		// Eating a fly starts game sound 4, which is stopped once GameOverScene loads.
		Assert.True(SoundController._obj.gameSounds[4].isPlaying);
		// Falling onto Y_LowerLimit adds a death to HUNDRED_DEAD. The scene switches between 0.9 s
		// and 1.1 s later, and a frame after that the Score and Best labels show 1.
		Host.Collide(frog.gameObject, Find("Y_LowerLimit"));
		Assert.Equal(1, PlayerPrefs.GetInt("HUNDRED_DEAD"));
		Host.Seconds(0.9f);
		Assert.Equal("GameScene", Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("GameOverScene", Application.loadedLevelName);
		Assert.False(SoundController._obj.gameSounds[4].isPlaying);
		Host.Frames(1);
		Assert.Equal("1", Text("Score"));
		Assert.Equal("1", Text("Best"));
		Assert.Contains("GA screen 1-10", Host.Log);
		Assert.Contains("Flurry event 1-10", Host.Log);
		Assert.NotNull(ThirdParties.bannerView);
		// The banner exists at once, but the interstitial is shown only within the next 0.35 s.
		Assert.Equal(0, Count("Interstitial shown"));
		Host.Seconds(0.35f);
		Assert.Equal(1, Count("Interstitial shown"));
	}

	[Fact]
	public void J8_PauseCountdownAndResume()
	{
		var frog = Play();
		Tap();
		Host.Seconds(2f);
		// Pausing sets timeScale to 0, cancels both generator invokes and logs each timer's
		// remaining time. Time.time does not move while paused.
		ButtonHandler._obj.PauseHandler();
		Assert.True(frog.b_isGamePause && frog.pauseBg.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(frog.IsInvoking("GenerateGoldenPoints") || frog.IsInvoking("GenerateFreezeBubble"));
		float freezeLeft = Left("FreezeBubbleResumeTime"), goldenLeft = Left("GoldenFlyResumeTime");
		// Freeze-bubble delays are whole seconds, counted from when their timer is set.
		Assert.Equal(System.MathF.Round(freezeLeft), freezeLeft, 0.05f);
		float paused = Time.time;
		Host.Seconds(5f);
		Assert.Equal(paused, Time.time);

		ButtonHandler._obj.ResumeGame();
		Assert.False(frog.pauseBg.activeSelf);
		// After ResumeGame the countdown shows countDownSprite[0] to [3] at 0.15, 1.15, 2.15 and
		// 3.15 s. At 4.15 s it is hidden, resumeGameBoolean is true and both generators are
		// scheduled again.
		for (int step = 0; step < 4; step++)
		{
			Host.Seconds(step == 0 ? 0.15f : 1f);
			Assert.True(frog.countDown.activeSelf && !frog.resumeGameBoolean);
			Assert.Same(frog.countDownSprite[step], frog.countDown.GetComponent<SpriteRenderer>().sprite);
		}
		Host.Seconds(1f);
		Assert.False(frog.countDown.activeSelf);
		Assert.True(frog.resumeGameBoolean);
		Assert.True(frog.IsInvoking("GenerateGoldenPoints") && frog.IsInvoking("GenerateFreezeBubble"));

		// A second pause keeps only what is left after the play since the resume, and the frog,
		// at rest on a wall this time, stays at rest.
		Host.Collide(frog.gameObject, Find("Right"));
		Host.Seconds(0.45f);
		PauseAndResume(frog);
		Assert.Equal(Vector2.zero, frog.GetComponent<Rigidbody2D>().velocity);
		// The 4.1 s countdown ended 0.05 s before the 4.15 s check, and 0.45 s more passed on the
		// wall, so each timer lost 0.5 s.
		Assert.Equal(freezeLeft - 0.5f, Left("FreezeBubbleResumeTime"), 0.05f);
		Assert.Equal(goldenLeft - 0.5f, Left("GoldenFlyResumeTime"), 0.05f);
		float resumed = Time.time;
		Until(() => Find("FreezeBubble(Clone)"));
		// The freeze bubble then arrives after exactly the time the timer had left when the game
		// resumed.
		Assert.Equal(freezeLeft - 0.5f, Time.time - resumed, 0.05f);
		Host.Seconds(1f);
		PauseAndResume(frog);
		float greedyLeft = Left("GreedyBubbleResumeTime");
		freezeLeft = Left("FreezeBubbleResumeTime");
		Assert.Equal(System.MathF.Round(freezeLeft), freezeLeft, 0.05f);

		// The freeze bubble hit 2 s after it came, a pause 1 s into the freeze and another 0.5 s
		// after the resume: the next freeze bubble's timer counts from its coming, and the freeze
		// keeps 1.5 s. Two pauses 0.5 s and 0.75 s into its 1 s blink leave 0.25 s of it.
		Host.Seconds(1f);
		Host.Trigger(frog.gameObject, Find("FreezeBubble(Clone)"));
		var ice = frog.BubblesList[0].transform.GetChild(0).GetComponent<IceController>();
		Host.Seconds(1f);
		PauseAndResume(frog);
		// Since the last pause, 2 s of play have passed: 1 s waiting before the catch and 1 s
		// after it.
		Assert.Equal(greedyLeft - 2f, Left("GreedyBubbleResumeTime"), 0.05f);
		Assert.Equal(freezeLeft - 2f, Left("FreezeBubbleResumeTime"), 0.05f);
		Host.Seconds(0.5f);
		PauseAndResume(frog);
		Host.Seconds(1.45f);
		Assert.True(ice.IsInvoking("HideIce"));
		Host.Seconds(0.55f);
		Assert.False(ice.IsInvoking("HideIce"));
		PauseAndResume(frog);
		Host.Seconds(0.25f);
		PauseAndResume(frog);
		// 0.25 s of blink is left, so the freeze still holds at 0.2 s and is over by 0.3 s.
		Host.Seconds(0.2f);
		Assert.True(frog.b_isFreezed);
		Host.Seconds(0.1f);
		Assert.False(frog.b_isFreezed);

		// A golden fly paused 1 s after it appears and again 0.5 s after the resume has 2.5 s left,
		// and blinks in the last of them.
		Until(() => frog.GoldenFly == null);
		Until(() => frog.GoldenFly);
		var golden = frog.GoldenFly;
		Host.Seconds(1f);
		PauseAndResume(frog);
		Host.Seconds(0.5f);
		PauseAndResume(frog);
		var alphas = Alphas(golden, 114);
		Assert.All(alphas.Take(84), a => Assert.Equal(1f, a));
		Assert.Contains(0f, alphas.Skip(90));
		// Paused 3.4 s into its life, it blinks on after the resume and goes 0.6 s after.
		PauseAndResume(frog);
		alphas = Alphas(golden, 34);
		Assert.True(alphas.Contains(0f) && alphas.Contains(1f));
		Assert.True(golden);
		Host.Seconds(0.1f);
		Assert.True(golden == null);

		// Sending the app to the background pauses the game and the audio listener, and sets
		// timeScale to 0.
		Host.Background();
		Assert.True(frog.b_isGamePause && AudioListener.pause);
		Assert.Equal(0f, Time.timeScale);
	}

	// A sprite's alpha after each of the next frames.
	static List<float> Alphas(GameObject sprite, int frames)
	{
		var alphas = new List<float>();
		for (int frame = 0; frame < frames; frame++)
		{
			Host.Frames(1);
			alphas.Add(sprite.GetComponent<SpriteRenderer>().color.a);
		}
		return alphas;
	}

	// The time left that the last pause logged for a timer.
	static float Left(string timer) { return float.Parse(Host.Log.Last(l => l.StartsWith(timer)).Split(':')[1]); }

	/// <summary>
	/// Pauses, resumes, then runs frames until resumeGameBoolean is set, which the J8 countdown
	/// checks show happens only when the countdown ends.
	/// </summary>
	static void PauseAndResume(PlayerController frog)
	{
		ButtonHandler._obj.PauseHandler();
		ButtonHandler._obj.ResumeGame();
		Until(() => frog.resumeGameBoolean);
	}

	[Fact]
	public void J8_PlainPauseToggles()
	{
		var frog = Play();
		// PauseGame toggles: the first call pauses with timeScale 0, and the second unpauses with
		// timeScale 1.
		ButtonHandler._obj.PauseGame();
		Assert.True(frog.b_isGamePause);
		Assert.Equal(0f, Time.timeScale);
		ButtonHandler._obj.PauseGame();
		Assert.False(frog.b_isGamePause);
		Assert.Equal(1f, Time.timeScale);
		// After landing on Left, the first Tap must not jump and the second must.
		Host.Collide(frog.gameObject, Find("Left"));
		Tap();
		Assert.False(frog.GetComponent<Animator>().GetBool("Jump"));
		Tap();
		Assert.True(frog.GetComponent<Animator>().GetBool("Jump"));
	}

	[Fact]
	public void J19_SceneProps()
	{
		var frog = Play();
		Tap();
		var particles = Find("JumpParticles(Clone)");
		Host.Seconds(0.45f);
		// Jump particles are gone by 0.45 s, and a hotBuble_burst instance destroys itself within
		// 0.15 s.
		Assert.True(particles == null);
		var burst = (GameObject)Object.Instantiate(frog.hotBuble_burst, Vector2.zero, Quaternion.identity);
		Host.Seconds(0.15f);
		Assert.True(burst == null);

		var sticky = Find("Sticky").GetComponent<StickyControloler>();
		// Touching Sticky fades it: alpha is between 0.1 and 0.9 after 60 frames and near 0 after
		// 130, with b_isVisible false.
		Host.Trigger(frog.gameObject, sticky.gameObject);
		Host.Frames(60);
		Assert.InRange(sticky.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
		Host.Frames(70);
		Assert.InRange(sticky.GetComponent<SpriteRenderer>().color.a, 0f, 0.01f);
		Assert.False(sticky.b_isVisible);

		var life = (GameObject)Object.Instantiate(frog.LifeObject, Vector2.zero, Quaternion.identity);
		Host.Frames(1);
		// A new LifeObject moves 0.01 in x in its first frame. Touching Right turns it back, so
		// one frame later it is at x 0.
		float x = life.transform.position.x;
		Host.Trigger(life, Find("Right"));
		Host.Frames(1);
		Assert.Equal(0f, life.transform.position.x, 4);
		Assert.Equal(0.01f, System.Math.Abs(x), 4);
		// Collecting the pickup raises lives to 2 and starts its burst, and it is destroyed within
		// 0.25 s. At 3 lives a pickup leaves the count at 3.
		Host.Trigger(frog.gameObject, life);
		Assert.Equal(2, GameManager.TOTAL_LIVES);
		Assert.True(life.GetComponent<Animator>().GetBool("Burst"));
		Host.Seconds(0.25f);
		Assert.True(life == null);
		GameManager.TOTAL_LIVES = 3;
		Host.Trigger(frog.gameObject, (GameObject)Object.Instantiate(frog.LifeObject, Vector2.zero, Quaternion.identity));
		Assert.Equal(3, GameManager.TOTAL_LIVES);
	}
}

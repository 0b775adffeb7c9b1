/*
 * Exercises the buttons that reach outside services: ads, store purchases, social reports, sharing
 * and the FB leaderboard. Tests call ButtonHandler and ButtonHandlers methods, seed FB.Scores and
 * PlayerPrefs, and switch Host.Internet. They then check PlayerPrefs, the loaded scene, the UI
 * hierarchy and Host.Log lines, often counted with Count. Setting
 * SoomlaStore.MarketPaysForTestsOnly turns a purchase from cancelled into paid.
 */
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void J9_ReplayAndMainMenuReloadTheInterstitialByFrequency()
	{
		Boot();
		// Each case is the interstitial frequency, the session count and whether a press should
		// destroy, and so reload, the interstitial. Reload is expected at (3, 2) and (1, 7) but
		// not at (3, 3), with frequency 0 or with session 0. Both Replay and MainMenu are run
		// through every case.
		var cases = new (int frequency, int session, bool reload)[] { (3, 2, true), (3, 3, false), (1, 7, true), (0, 2, false), (3, 0, false) };
		foreach (var press in new Action[] { () => ButtonHandler._obj.Replay(), () => ButtonHandler._obj.MainMenu() })
			foreach (var c in cases)
			{
				ThirdParties.i.interstitialFrequency = c.frequency;
				GameManager.SESSION_COUNT = c.session;
				int before = Count("Interstitial destroyed");
				press();
				Host.Frames(1);
				Assert.Equal(c.reload ? before + 1 : before, Count("Interstitial destroyed"));
			}
		// The last press was MainMenu, so StartScene is the scene left loaded.
		Assert.Equal("StartScene", Application.loadedLevelName);

		Host.Load("GameOverScene");
		GameManager.GAME_SCORE = 7;
		// In GameOverScene the Re-Play GUI button loads GameScene and resets GAME_SCORE to 0.
		Host.ClickGUI("Re-Play");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal(0, GameManager.GAME_SCORE);
	}

	[Fact]
	public void J10_EachMilestoneIsReportedOnce()
	{
		// Starting at 98 means the two deaths here bring HUNDRED_DEAD to 100, since J7 shows one
		// death adds 1. With FLIES_WO_SLOW_DOWN at 49, one fly makes 50.
		PlayerPrefs.SetInt("HUNDRED_DEAD", 98);
		for (int game = 0; game < 2; game++)
		{
			var frog = Play();
			Tap();
			GameManager.FLIES_WO_SLOW_DOWN = 49;
			Host.Trigger(frog.gameObject, Find("PointsObject(Clone)"));
			// Sound 9 plays only in the first game. Each achievement below is logged exactly once
			// across both games.
			Assert.Equal(game == 0, SoundController._obj.gameSounds[9].isPlaying);
			Host.Collide(frog.gameObject, Find("Y_LowerLimit"));
			Host.Seconds(1.2f);
		}
		Assert.Equal(1, Count("Social achievement YOUR_ACHIEVEMENT_ID_SNACK_TIME"));
		Assert.Equal(1, Count("Social achievement YOUR_ACHIEVEMENT_ID_DONT_STOP"));
		Assert.Equal(1, Count("Social achievement YOUR_ACHIEVEMENT_ID_UNDEAD_HERO"));
		ButtonHandler._obj.ShowAchievements();
		Assert.Contains(Host.Log, l => l.StartsWith("Achievements screen") && l.Contains("YOUR_ACHIEVEMENT_ID_DONT_STOP 100%"));
		ButtonHandler._obj.ShowLeaderBoard();
		Assert.Contains("Leaderboard screen: YOUR_LEADERBOARD_ID 1", Host.Log);
	}

	[Fact]
	public void J10_AReportMadeSignedOutIsMadeAgainAfterSignIn()
	{
		// With the internet off while Play starts, the first fly leaves the snack achievement
		// unstored. After GoogleLogin and Replay the next fly stores it, and it is reported only
		// once.
		Host.Internet = false;
		var frog = Play();
		Host.Internet = true;
		Tap();
		Host.Trigger(frog.gameObject, Find("PointsObject(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_SNACK_TIME"));

		ButtonHandler._obj.GoogleLogin();
		ButtonHandler._obj.Replay();
		Host.Seconds(0.6f);
		frog = PlayerController.instance;
		Tap();
		Host.Trigger(frog.gameObject, Find("PointsObject(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("YOUR_ACHIEVEMENT_ID_SNACK_TIME"));
		Assert.Equal(1, Count("Social achievement YOUR_ACHIEVEMENT_ID_SNACK_TIME"));
	}

	[Fact]
	public void J12_NoAdsPurchase()
	{
		Boot();
		// Without MarketPaysForTestsOnly the purchase is cancelled and nothing changes.
		ButtonHandler._obj.Noads();
		Assert.Equal(0, PlayerPrefs.GetInt("NO_ADS"));
		Assert.NotNull(Find("NoAds"));
		Assert.NotNull(ThirdParties.bannerView);
		Assert.Contains("onMarketPurchaseCancelled : No More Ads!", Host.Log);

		SoomlaStore.MarketPaysForTestsOnly = true;
		ButtonHandler._obj.Noads();
		// A paid purchase sets NO_ADS, removes the NoAds button and the banner, destroys the
		// interstitial and logs two analytics lines.
		Assert.Equal(1, PlayerPrefs.GetInt("NO_ADS"));
		Assert.Null(Find("NoAds"));
		Assert.Null(ThirdParties.bannerView);
		Assert.Contains("Interstitial destroyed", Host.Log);
		Assert.Contains("GA event Purchase/No Ads/" + InApp.NO_ADS_LIFETIME_PRODUCT_ID + " 1", Host.Log);
		Assert.Contains("Flurry event No Ads Purchased", Host.Log);

		PlayerPrefs.DeleteAll();
		// After PlayerPrefs is wiped, RestorePurchase brings NO_ADS back. The two packs then leave
		// a GREEDY_CUR_ID balance of 10.
		BuyTool.RestorePurchase();
		Assert.Equal(1, PlayerPrefs.GetInt("NO_ADS"));
		BuyTool.purchaseLifePack();
		BuyTool.purchaseSlotPack();
		Assert.Equal(10, StoreInventory.GetItemBalance(InApp.GREEDY_CUR_ID));
	}

	[Fact]
	public void J13_ShareScreenshot()
	{
		Boot();
		ButtonHandler._obj.OnAllShare();
		Host.Frames(1);
		var path = Path.Combine(Application.persistentDataPath, "myImage.png");
		var png = File.ReadAllBytes(path);
		// Compares the first eight bytes with a fixed signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		// Bytes 16 to 19, read as a big-endian int, must equal Screen.width.
		Assert.Equal(Screen.width, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
		Assert.Contains(Host.Log, l => l.StartsWith("Share: ") && l.EndsWith(path));
	}

	[Fact]
	public void J14_FacebookLeaderboard()
	{
		FB.Scores["Bob"] = 12;
		FB.Scores["Ann"] = 300;
		Boot();
		GameManager.GAME_SCORE = 7;
		ButtonHandler._obj.FacebookAppShare();
		Assert.Contains("Facebook feed: I ate 7 flies!", Host.Log);
		ButtonHandler._obj.FacebookAppRequest();
		Assert.Contains(Host.Log, l => l.StartsWith("Facebook app request"));
		ButtonHandler._obj.LeaderBoard();
		// LeaderBoard posts 100 as the current user's score.
		Assert.Equal(100, FB.Scores[FB.UserName]);

		ButtonHandler._obj.Controls();
		var users = ThirdParties.localFbUsers;
		// Controls fills localFbUsers in descending score order, with scores as strings and a
		// picture for each user.
		Assert.Equal(new[] { "Ann", FB.UserName, "Bob" }, users.Select(u => u.userName));
		Assert.Equal(new[] { "300", "100", "12" }, users.Select(u => u.userScore));
		Assert.All(users, u => Assert.NotNull(u.userPic));

		// FBLeaderBoard hides fconnect and builds one Grid row per user, whose children are
		// picture, name and score. The third row sits at y -2.
		ButtonHandler._obj.FBLeaderBoard();
		Host.Frames(3);
		Assert.Null(Find("fconnect"));
		var grid = Find("Grid").transform;
		Assert.Equal(3, grid.childCount);
		var row = grid.GetChild(2);
		Assert.Same(users[2].userPic, row.GetChild(0).GetComponent<UITexture>().mainTexture);
		Assert.Equal("Bob", row.GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal("12", row.GetChild(2).GetComponent<UILabel>().text);
		Assert.Equal(-2f, row.position.y);

		FB.Scores["Cy"] = 50;
		// After Cy is given 50, FBLogin rebuilds the grid to four rows, with Cy between the user's
		// 100 and Bob's 12.
		Find("ButtonHandlers").GetComponent<ButtonHandlers>().FBLogin();
		Host.Frames(1);
		Assert.Equal(4, grid.childCount);
		Assert.Equal(new[] { "Ann", FB.UserName, "Cy", "Bob" }, Enumerable.Range(0, 4).Select(i => grid.GetChild(i).GetChild(1).GetComponent<UILabel>().text));
		Assert.All(Enumerable.Range(0, 4), i => Assert.Same(users[i].userPic, grid.GetChild(i).GetChild(0).GetComponent<UITexture>().mainTexture));
		Assert.Equal("50", grid.GetChild(2).GetChild(2).GetComponent<UILabel>().text);
	}

	[Fact]
	public void J18_TestPanelButtons()
	{
		FB.Scores["Bao"] = 310;
		Boot();
		ButtonHandler._obj.FBLeaderBoard();
		Host.Frames(1);
		var panel = Find("ButtonHandlers").GetComponent<ButtonHandlers>();
		// Each test-panel button is paired with the start of the log line it must produce. The log
		// is cleared before each press, so only that press's lines count.
		var presses = new (Action press, string shows)[]
		{
			(panel.RequestBanner, "Banner loaded"), (panel.ShowBanner, "Banner shown"), (panel.HideBanner, "Banner hidden"),
			(panel.RequestInterstitial, "Interstitial loaded"), (panel.ShowInterstitial, "Interstitial shown"),
			(panel.DestroyInterstitial, "Interstitial destroyed"), (panel.FBLogin, "Facebook login: True"),
			(panel.AppRequest, "Facebook app request"), (panel.AppShare, "Facebook feed"), (panel.GoogleLogin, "Social sign-in: signed in"),
			(panel.ShowLeaderBoard, "Leaderboard screen"), (panel.FlurryEvents, "Flurry event Test Scene"),
			(panel.SharePhoto, "Facebook photo"), (panel.PurchaseNoAds, "Market: " + InApp.NO_ADS_LIFETIME_PRODUCT_ID + " not paid"),
		};
		foreach (var p in presses)
		{
			Host.Log.Clear();
			p.press();
			Host.Frames(1);
			Assert.Contains(Host.Log, l => l.StartsWith(p.shows));
		}
		// The panel presses leave the leaderboard grid in place, with Bao first.
		Assert.Null(Find("fconnect"));
		Assert.Equal("Bao", Find("Grid").transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text);
	}

	[Fact]
	public void WithoutInternetTheOnlineButtonsShowAToast()
	{
		Boot();
		Host.Internet = false;
		Host.Log.Clear();
		var handler = ButtonHandler._obj;
		// Offline, each of these buttons must log the toast once, leave b_isMoreGamesOn false and
		// log no URL, share, market, FB or sign-in line.
		var presses = new Action[] { handler.OnAllShare, handler.MoreGames, handler.RateUs, handler.Noads, handler.FacebookAppRequest, handler.FacebookAppShare, handler.GoogleLogin };
		foreach (var press in presses) press();
		Host.Frames(1);
		Assert.Equal(presses.Length, Count("Toast: Check Your Internet Connection!"));
		Assert.False(handler.b_isMoreGamesOn);
		Assert.Equal(0, Count("OpenURL") + Count("Share:") + Count("Market:") + Count("Facebook") + Count("Social sign-in"));
	}
}

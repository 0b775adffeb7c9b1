using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using Soomla.Store.Example;

/// <summary>
/// One game of the more-games list or of the promo (yo-yo) list.
/// </summary>
public class PromoGame
{
	public string game_no;
	public string game_name;
	public string game_link;
	public Texture image;
}

/// <summary>
/// One player's row on the Facebook leaderboard.
/// </summary>
public class FbUser
{
	public string userName;
	public string userScore;
	public Texture userPic;
}

/// <summary>
/// Persistent hub that every scene reaches through ThirdParties.i: ads, sign-in with achievements
/// and leaderboard, Facebook, analytics, device messages and the promo lists.
/// </summary>
public class ThirdParties : MonoBehaviour {

	public static ThirdParties i;
	public static BannerView bannerView;
	public static List<FbUser> localFbUsers = new List<FbUser>();

	public GoogleAnalyticsV3 googleAnalytics;
	public int isBannerActiveIngame;
	public int isBannerActiveOutgame;
	public int interstitialFrequency = GameManager.INTERSTITIAL_FREQUENCY;
	public int YoYoActive;
	public string ingame_promo_campaign;
	public int showYoyoCounter;
	public int totalYoyoGames;
	public bool b_isUpdatePupup;
	public Vector3 screenSize;
	public List<PromoGame> moreGamesList = new List<PromoGame>();
	public List<PromoGame> yoyoGamesList = new List<PromoGame>();

	private const string BANNER_ID = "YOUR_BANNER_AD_UNIT_ID";
	private const string INTERSTITIAL_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	private InterstitialAd interstitial;

	void Awake()
	{
		// A later copy, such as one in a reloaded first scene, destroys itself.
		if(i != null)
		{
			Destroy(gameObject);
			return;
		}
		i = this;
		DontDestroyOnLoad(this);
		totalYoyoGames = yoyoGamesList.Count;
		// GameManager reports the best score as soon as the start screen opens.
		AuthenticatePlayer();
	}

	// Ads: nothing is requested or shown once the no-ads item is bought.

	public void RequestBanner()
	{
		if(PlayerPrefs.GetInt("NO_ADS") == 1)
			return;
		bannerView = new BannerView(BANNER_ID, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public void DestroyBanner()
	{
		if(bannerView != null)
		{
			bannerView.Destroy();
			bannerView = null;
		}
	}

	public void RequestInterstitial()
	{
		if(PlayerPrefs.GetInt("NO_ADS") == 1)
			return;
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowInterstitial()
	{
		if(PlayerPrefs.GetInt("NO_ADS") == 0 && interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
		}
	}

	public void DestroyInterstitial()
	{
		if(interstitial != null)
		{
			interstitial.Destroy();
			interstitial = null;
		}
	}

	// Sign-in, achievements and leaderboard.

	public void AuthenticatePlayer()
	{
		Social.localUser.Authenticate((bool success) => {});
	}

	public void ReportScoreFunc(int score)
	{
		Social.ReportScore(score, LEADERBOARD_ID, (bool success) => {});
	}

	/// <summary>
	/// The key is set only once the service has the achievement, so a report that fails, such as
	/// one made while signed out, is made again at the next milestone check.
	/// </summary>
	public void ReportAchievements(string id, string name, int points)
	{
		Debug.Log("Achievement " + name + " (" + points + ")");
		Social.ReportProgress(id, 100.0, (bool success) => {
			if(success)
			{
				PlayerPrefs.SetInt(id, 1);
				SoundController._obj.PlayAchievement(true);
			}
		});
	}

	public void LoadAchievements()
	{
		Social.ShowAchievementsUI();
	}

	public void LoadLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	// Facebook: each call logs in first, which does nothing more once logged in.

	void WithFacebook(System.Action action)
	{
		FB.LogIn((bool loggedIn) => {
			if(loggedIn)
				action();
		});
	}

	/// <summary>
	/// Fills localFbUsers from the app's scores, then each player's picture; TestScene's rows take
	/// the pictures once the last one arrives.
	/// </summary>
	public void FBLogin()
	{
		WithFacebook(() => FB.GetScores((List<KeyValuePair<string, int>> scores) => {
			localFbUsers.Clear();
			foreach(KeyValuePair<string, int> score in scores)
			{
				localFbUsers.Add(new FbUser { userName = score.Key, userScore = score.Value.ToString() });
			}
			// An open TestScene drops its rows and builds one per player again, as on opening.
			if(Application.loadedLevelName == "TestScene")
			{
				Transform grid = GameObject.Find("Grid").transform;
				for(int n = 0; n < grid.childCount; n++)
					Destroy(grid.GetChild(n).gameObject);
				TestShutter._obj.SendMessage("Awake");
				TestShutter._obj.SetLeaderBoardData();
			}
			int waiting = localFbUsers.Count;
			foreach(FbUser user in localFbUsers)
			{
				FB.GetPicture(user.userName, (Texture2D pic) => {
					user.userPic = pic;
					if(--waiting == 0 && TestShutter._obj != null)
						TestShutter._obj.SetProfilePic();
				});
			}
		}));
	}

	public void FBShare(int score)
	{
		WithFacebook(() => {
			FB.PostScore(score);
			FB.FeedShare("I ate " + score + " flies!");
		});
	}

	public void FriendAppRequest()
	{
		WithFacebook(() => FB.AppRequest("Come and catch flies with me!"));
	}

	public void SharePhoto()
	{
		StartCoroutine(UploadScreenshot());
	}

	IEnumerator UploadScreenshot()
	{
		// ReadPixels needs the finished frame.
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
		byte[] png = tex.EncodeToPNG();
		Destroy(tex);
		WithFacebook(() => FB.UploadPhoto(png, "My score: " + GameManager.GAME_SCORE));
	}

	// Analytics.

	public void GA_LogScreen(string screen)
	{
		googleAnalytics.LogScreen(screen);
	}

	public void GA_NoAdsPurchase(string itemId)
	{
		googleAnalytics.LogEvent("Purchase", "No Ads", itemId, 1);
	}

	public void FlurryEvents(string eventName)
	{
		FlurryAgent.Instance.logEvent(eventName);
	}

	// Device.

	public bool IsInternetAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void ShowToastMessage(string message)
	{
		EtceteraAndroid.showToast(message, true);
	}

	public void PurchaseNoAds()
	{
		BuyTool.purchaseNoAds();
	}
}

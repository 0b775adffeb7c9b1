/*
 * Runs the game-over screen: it shows the run's score and the high score, logs the run under a
 * score-range label and may show an interstitial. Start refreshes the banner when ads are on,
 * picks the label, fills the labels and sends both analytics calls before it decides on the ad.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

	public UILabel _scoreLabel;
	public UILabel _bestScoreLabel;
	private string scoreString = "0";

	void Awake()
	{
		SoundController._obj.PlayBgMusic(false, SoundController._obj.musicNumber);
	}

	void Start () 
	{
		if(PlayerPrefs.GetInt("NO_ADS")==0 && ThirdParties.i.isBannerActiveOutgame==1)
		{
			ThirdParties.i.DestroyBanner();
			ThirdParties.i.RequestBanner();
		}

		// A score of 0 matches no range and keeps the label "0"; for example, a score of 37 gives
		// "26-50".
		if (GameManager.GAME_SCORE > 0 && GameManager.GAME_SCORE <= 10) 
		{
			scoreString = "1-10";
		}
		else if (GameManager.GAME_SCORE > 10 && GameManager.GAME_SCORE <= 25) 
		{
			scoreString = "11-25";
		}
		else if (GameManager.GAME_SCORE > 25 && GameManager.GAME_SCORE <= 50) 
		{
			scoreString = "26-50";
		}
		else if (GameManager.GAME_SCORE > 50 && GameManager.GAME_SCORE <= 100) 
		{
			scoreString = "51-100";
		}
		else if (GameManager.GAME_SCORE > 100 && GameManager.GAME_SCORE <= 500) 
		{
			scoreString = "101-500";
		}
		else if (GameManager.GAME_SCORE > 500 && GameManager.GAME_SCORE <= 2000) 
		{
			scoreString = "501-2000";
		}
		else if (GameManager.GAME_SCORE > 2000 && GameManager.GAME_SCORE <= 5000) 
		{
			scoreString = "2001-5000";
		}
		else if (GameManager.GAME_SCORE > 5000 && GameManager.GAME_SCORE <= 10000) 
		{
			scoreString = "5001-10000";
		}
		else if (GameManager.GAME_SCORE > 10000) 
		{
			scoreString = "You Are Greedy!";
		}

		ShowScore();

		ThirdParties.i.GA_LogScreen("Game Over");
		ThirdParties.i.GA_LogScreen(scoreString);
		ThirdParties.i.FlurryEvents("Game Over");
		ThirdParties.i.FlurryEvents(scoreString);
		
		// Shows the ad when SESSION_COUNT is a multiple of interstitialFrequency. With frequency 3
		// it fires at sessions 3, 6 and 9, and with frequency 1 it fires every session. A
		// frequency of 0 or a session count of 0 never fires.
		if(GameManager.SESSION_COUNT>0 && ThirdParties.i.interstitialFrequency>0)
		{
			if(ThirdParties.i.interstitialFrequency!=1)
			{
				if(GameManager.SESSION_COUNT % ThirdParties.i.interstitialFrequency == 0)
				{
					StartCoroutine(ShowInterstitialAd());
				}
			}
			else
			{
				StartCoroutine(ShowInterstitialAd());
			}
		}
	}

	void ShowScore()
	{
		_scoreLabel.text = GameManager.GAME_SCORE.ToString();
		_bestScoreLabel.text = GameManager.HIGH_SCORE.ToString();
	}

	IEnumerator ShowInterstitialAd()
	{
		yield return new WaitForSeconds(.3f);
		ThirdParties.i.ShowInterstitial();
	}
}

/*
 * Handles UI button events across the start, help, game and game-over scenes and sets up each
 * scene's layout in Awake. Social, store, ad and leaderboard actions go to the shared
 * ThirdParties.i object, mostly after an internet check that shows a toast when there is no
 * connection. It also toggles pause and changes scenes, deciding before each change whether to
 * refresh banner or interstitial ads. The static _obj lets other scripts, such as YoYoController,
 * read b_isMoreGamesOn.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using Soomla.Store.Example;
public class ButtonHandler : MonoBehaviour {

    private string img_path;
	public static ButtonHandler _obj;
	public GameObject soundHandler;
	public GameObject pauseBtnHandler;
	public GameObject NoadsContainer;
	public GameObject moreGames;
	public GameObject patch;
    public GameObject _parentTween;
    public GameObject _scrollView;
    public GameObject updatePopup;
	public bool b_isMoreGamesOn;
	void Awake()
	{
		_obj = this;
		// Resetting the time scale means a scene loaded after a pause starts with time running
		// again.
		Time.timeScale = 1.0f;

		if(Application.loadedLevelName=="StartScene")
		{
			GameObject highObj =  GameObject.Find("count");
			highObj.GetComponent<UILabel>().text = GameManager.HIGH_SCORE.ToString();
			// The popup shows only while the shared flag is set, and YesHandler and NoHandler
			// clear it, so it does not reappear on later visits to this scene.
			updatePopup.SetActive(ThirdParties.i.b_isUpdatePupup);
			StartCoroutine(ShutterAnimation());
		
		}
		else if(Application.loadedLevelName == "GameOverScene")
		{   
			StartCoroutine(ShutterAnimation());
		}

		else if(Application.loadedLevelName == "HelpScene")
		{   
			StartCoroutine(ShutterAnimation());
		}
		
		if(pauseBtnHandler!=null)
		{

			// Positions come from ThirdParties' screen size, inset by a small margin and divided
			// by five, so these controls follow the screen edges. The no-ads container negates x
			// to sit on the opposite side.
			pauseBtnHandler.transform.position = new Vector3((ThirdParties.i.screenSize.x - 0.4f )/5.0f,(ThirdParties.i.screenSize.y - 0.4f)/5.0f ,0) ;
		}
		
		
		if(soundHandler !=null)
		{
			soundHandler.transform.position = new Vector3((ThirdParties.i.screenSize.x-0.6f)/5.0f,(ThirdParties.i.screenSize.y - 0.6f)/5.0f,0);

		}
		
		if(NoadsContainer!=null)
		{
			NoadsContainer.transform.position = new Vector3((-ThirdParties.i.screenSize.x+0.6f)/5.0f,(ThirdParties.i.screenSize.y-0.45f)/5.0f,0);
			// When the stored no-ads flag is 1, the object named "Gplus" is moved to the origin.
			if(PlayerPrefs.GetInt("NO_ADS") == 1)
			{
				GameObject gPlus = GameObject.Find("Gplus");
				if(gPlus)
				{
					gPlus.transform.position = new Vector3(0,0,0);
				}
			}
		}
	}
	
	IEnumerator ShutterAnimation()
	{
		// After a very short wait, the shutter opens by enabling the position tweens on both door
		// halves.
		yield return new WaitForSeconds (0.01f);
		GameObject r_door = GameObject.Find("RightBg");
		GameObject l_door = GameObject.Find("LeftBg");
		Time.timeScale = 1.0f;
		r_door.GetComponent<TweenPosition>().enabled = true;
		l_door.GetComponent<TweenPosition>().enabled = true;
	}

    public void OnAllShare()
    {
        if(ThirdParties.i.IsInternetAvailable())
        {
            // The coroutine is started by its name as a string, so renaming saveScreenshotToSDCard
            // breaks this call without a compile error. The callback receives the saved file path
            // and hands it to the native share intent.
            StartCoroutine("saveScreenshotToSDCard", new Action<string>((path) =>{
                    EtceteraAndroid.shareWithNativeShareIntent("https://play.google.com/store/apps/details?id=com.telretix.greedymonster","Greedy Monster" , "Sharing a screenshot and text...", path);    
				})
			);
        }else{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
    }

    IEnumerator saveScreenshotToSDCard(Action<string> completionHandler)
    {
		// ReadPixels must run after the frame has rendered, so the capture waits for end of frame.
		yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        byte[] bytes = tex.EncodeToPNG();
        Destroy(tex);
		
       
        // The file name is fixed, so each share overwrites the previous screenshot.
        img_path = Path.Combine(Application.persistentDataPath,"myImage.png");
		File.WriteAllBytes(img_path, bytes);
		completionHandler(img_path);
	}
	
	void Start()
	{
		if(soundHandler!=null)
		{
			// The scene's sound button is handed to SoundController before toggleSoundButton, so
			// that call works on this scene's button.
			SoundController._obj.soundHandler = soundHandler;
			SoundController._obj.toggleSoundButton();
		}
			
	}



    //Function to bring the scence of play game after main screen

    public void PlayButton() {
		
		
		Time.timeScale = 1.0f;
		if(PlayerPrefs.GetInt("NO_ADS")==0)
		{
			if(ThirdParties.i.isBannerActiveIngame == 0)
				ThirdParties.i.DestroyBanner();
		}
		
		// Only a stored FirstPlay of 1 goes straight to the game. Any other value goes through the
		// help scene with TUTORIAL reset to 0, and only a value of 0 is changed to 1.
		if(PlayerPrefs.GetInt("FirstPlay") == 1)
		{

			Application.LoadLevel ("GameScene");  

        }
		else{

			if(PlayerPrefs.GetInt("FirstPlay") == 0)
			{
                PlayerPrefs.SetInt("FirstPlay", 1);
            }
			PlayerPrefs.SetInt("TUTORIAL", 0);
			if(PlayerPrefs.GetInt("NO_ADS")==0)
			{
				// The banner is refreshed only for players without no-ads and only when the
				// out-of-game banner setting is 1.
				if(ThirdParties.i.isBannerActiveOutgame == 1)
				{
					ThirdParties.i.DestroyBanner();
					ThirdParties.i.RequestBanner();
				}
			}
			Application.LoadLevel ("HelpScene");
		}
	}

	public void YesHandler()
	{
		ThirdParties.i.b_isUpdatePupup = false;
		updatePopup.gameObject.SetActive(false);
		RateUs();
	}
	public void NoHandler()
	{
		ThirdParties.i.b_isUpdatePupup = false;
		updatePopup.gameObject.SetActive(false);
	}
	public void LoadIntro()
	{
		Application.LoadLevel("MenuScene");
	}
	
	public void StartGame()
	{
		
	}
	public void LeaderBoard()
	{
		ThirdParties.i.FBShare(100);
	}

	public void MoreGames()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			if(moreGames!=null)
			{
				// While b_isMoreGamesOn is set, YoYoController ignores taps. HideScrollView clears
				// the flag and plays the same tween in reverse.
				b_isMoreGamesOn = true;
				patch.gameObject.SetActive(true);
                _parentTween.GetComponent<TweenPosition>().enabled = true;
                _parentTween.GetComponent<TweenPosition>().PlayForward();
			}
		}else{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}


	public void MoreGamesButtonClick()
	{
		// The clicked button's name is a one-based index into moreGamesList, so a button named "3"
		// opens entry 2. A name that is not a number makes int.Parse throw.
		int i = int.Parse( UIButton.current.name );
		var url = ThirdParties.i.moreGamesList[i-1].game_link;

		Application.OpenURL(url);
	}
	public void HideScrollView()
	{
		if(moreGames!=null)
		{
			b_isMoreGamesOn = false;
			patch.gameObject.SetActive(false);
            _parentTween.GetComponent<TweenPosition>().enabled = true;
            _parentTween.GetComponent<TweenPosition>().PlayReverse();
		}
	}

	public void Help()
	{
		PlayerPrefs.SetInt("TUTORIAL",0);
		Application.LoadLevel("HelpScene");
	}

	public void RateUs()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			Application.OpenURL ("market://details?id=com.telretix.greedymonster");
		}else{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}



	public void Noads()
	{
		if(ThirdParties.i.IsInternetAvailable()){
						BuyTool.purchaseNoAds();
		}else{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}

	public void ShowAchievements()
	{
		ThirdParties.i.LoadAchievements();
	}



	public void Controls()
	{
		ThirdParties.i.FBLogin();
		
	}

	//Function to call the Facebook leaderBoard scene
	public void FBLeaderBoard()
	{
		Application.LoadLevel("TestScene");
	}

	//Function to call for the Facebook AppRequest
	public void FacebookAppRequest()
	{
		
		if ( ThirdParties.i.IsInternetAvailable())
			ThirdParties.i.FriendAppRequest();
		else{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
		
		
	}

	//Function to call for the Facebook Share
	public void FacebookAppShare()
	{
		
		
		if ( ThirdParties.i.IsInternetAvailable())
			ThirdParties.i.FBShare(GameManager.GAME_SCORE);
		else{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}


    

	//Function to call the show leadboard
	public void ShowLeaderBoard()
	{
		ThirdParties.i.LoadLeaderBoard();
		

	}

	//Function to call the Game Scene
	public void Replay()
	{
		
		// Ads are skipped for no-ads players and when no session has been counted yet.
		if(PlayerPrefs.GetInt("NO_ADS") == 0 && GameManager.SESSION_COUNT > 0)
		{
			

					if(ThirdParties.i.interstitialFrequency > 0)
					{
						if(ThirdParties.i.interstitialFrequency!=1)
						{
							// With frequency 3, the interstitial is refreshed when SESSION_COUNT
							// is 2, 5, 8 and so on. A frequency of 1 refreshes every time, and
							// zero or less never does.
							if(GameManager.SESSION_COUNT%ThirdParties.i.interstitialFrequency == ThirdParties.i.interstitialFrequency-1)
							{
								ThirdParties.i.DestroyInterstitial();
								ThirdParties.i.RequestInterstitial();

							}
						}
						else
						{
							ThirdParties.i.DestroyInterstitial();
							ThirdParties.i.RequestInterstitial();

						}
					}
				if(ThirdParties.i.isBannerActiveIngame == 0)
				{
						ThirdParties.i.DestroyBanner();
				}
			
		}

		Application.LoadLevel ("GameScene");

	}

	//Function to call the Main Scene
	public void MainMenu()
	{
		 
		if(PlayerPrefs.GetInt("NO_ADS")==0 && GameManager.SESSION_COUNT > 0)
		{
			
			if(ThirdParties.i.interstitialFrequency>0)
			{
				if(ThirdParties.i.interstitialFrequency!=1)
				{
					// This uses the same interstitial rule as Replay, but leaves the banner alone
					// before returning to the start scene.
					if(GameManager.SESSION_COUNT%ThirdParties.i.interstitialFrequency == ThirdParties.i.interstitialFrequency-1)
					{
						ThirdParties.i.DestroyInterstitial();
						ThirdParties.i.RequestInterstitial();
					}
				}
				else
				{
					ThirdParties.i.DestroyInterstitial();
					ThirdParties.i.RequestInterstitial();
				}
			}			
		}

		Application.LoadLevel("StartScene");
			

	}


	public void soundButtonHandler()
	{
		SoundController._obj.soundOnOff();
	}

	public void ResumeGame()
	{
		PlayerController.instance.ResumeGame();
	}
	public void GoogleLogin()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.AuthenticatePlayer();
		}else{
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	public void PauseHandler()
	{
		// Because the two conditions are joined by OR, pausing is allowed whenever the game is
		// resumed or the player is alive.
		if((PlayerController.instance.resumeGameBoolean == true || PlayerController.instance.b_isPlayerDied == false))
		{
			PlayerController.instance.PauseGame();
		}
	}
	public void PauseGame()
	{
		// Each call clears b_playerOnPlatform. One call pauses by setting time scale to zero; the
		// next resumes, sets IS_PAUSE_BUTTON and calls setGravityScale.
		PlayerController.instance.b_playerOnPlatform = false;
		if(PlayerController.instance.b_isGamePause == false)
		{
			PlayerController.instance.b_isGamePause = true;
			Time.timeScale = 0.0f;
		}else{
			GameManager.IS_PAUSE_BUTTON = true;
			PlayerController.instance.b_isGamePause = false;
			Time.timeScale = 1.0f;
			PlayerController.instance.setGravityScale();
		}
	}
}

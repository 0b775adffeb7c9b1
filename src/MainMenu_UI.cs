/*
 * Starts text-to-speech and, unless ads were removed, recreates the banner when the out-of-game
 * banner flag is 1.
 */
using UnityEngine;

public class MainMenu_UI : MonoBehaviour
{
	void Start ()
	{
		EtceteraAndroid.initTTS();

		if(PlayerPrefs.GetInt("NO_ADS") == 0)
		{
			if(ThirdParties.i.isBannerActiveOutgame == 1)
			{
				ThirdParties.i.DestroyBanner();
				ThirdParties.i.RequestBanner();
			}
		}
	}
}

/*
 * Forwards UI events straight to ThirdParties.i or its static bannerView, without the internet
 * checks that ButtonHandler performs.
 */
using UnityEngine;
using Soomla.Store.Example;
public class ButtonHandlers : MonoBehaviour {

	public void RequestBanner()
	{
		ThirdParties.i.RequestBanner();
	}

	public void ShowBanner()
	{
		// Showing or hiding does nothing until a banner view exists.
		if(ThirdParties.bannerView != null)
			ThirdParties.bannerView.Show();
	}

	public void HideBanner()
	{
		if(ThirdParties.bannerView != null)
			ThirdParties.bannerView.Hide();
	}

	public void RequestInterstitial()
	{
		ThirdParties.i.RequestInterstitial();
	}
	
	public void ShowInterstitial()
	{
		ThirdParties.i.ShowInterstitial();
	}

	public void DestroyInterstitial()
	{
		ThirdParties.i.DestroyInterstitial();
	}

	public void FBLogin()
	{
		ThirdParties.i.FBLogin();
	}

	public void AppRequest()
	{
		ThirdParties.i.FriendAppRequest();
	}

	public void AppShare()
	{
		// Shares the current GAME_SCORE rather than a fixed value.
		ThirdParties.i.FBShare(GameManager.GAME_SCORE);
	}

	public void GoogleLogin()
	{
		ThirdParties.i.AuthenticatePlayer();
	}

	public void ShowLeaderBoard()
	{
		ThirdParties.i.LoadLeaderBoard();
	
	}


	public void FlurryEvents()
	{
		ThirdParties.i.FlurryEvents("Test Scene");
	}

    public void SharePhoto()
    {
		ThirdParties.i.SharePhoto();
    }


	public void PurchaseNoAds(){

		ThirdParties.i.PurchaseNoAds();
	}
}

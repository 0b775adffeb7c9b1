// Stand-in for the Etcetera Android plug-in, not a phone: it prints what the phone would show.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void initTTS() { Debug.Log("TTS ready"); }
	public static void showToast(string text, bool useShortDuration) { Debug.Log("Toast: " + text); }

	public static void shareWithNativeShareIntent(string body, string subject, string chooserTitle, string fullPathToImage)
	{
		Debug.Log("Share: " + subject + " | " + body + " | " + fullPathToImage);
	}
}

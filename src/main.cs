using UnityEngine;

public class main : MonoBehaviour {

	/*Flurry instance id*/
	private string FLURRY_API="YOUR_FLURRY_API_KEY";


	// Use this for initialization
	void Start () {
		FlurryAgent.Instance.onStartSession(FLURRY_API);
	}
	
	// Update is called once per frame
	void Update () {

		// Logs the test event every 300 frames, about every five seconds at 60 fps.
		if (Time.frameCount % 300 == 0) {
			FlurryAgent.Instance.logEvent("test update");
		}
	}
	
	/// <summary>
	/// Closes the session opened in Start.
	/// </summary>
	void OnDestroy(){
		FlurryAgent.Instance.onEndSession();
	}
	
}

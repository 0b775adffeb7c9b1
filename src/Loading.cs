/*
 * Logs the loading screen, stores the screen's top-right corner in world coordinates on the shared
 * ThirdParties object, then loads StartScene three seconds later.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
	void Start () 
	{
		ThirdParties.i.GA_LogScreen("Loading");

		ThirdParties.i.screenSize = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		
		StartCoroutine(LoadStartScene());
	}
	
	private IEnumerator LoadStartScene()
	{
		yield return new WaitForSeconds(3);
		Application.LoadLevel("StartScene");
	}
}

using UnityEngine;

public class G_Over_UI : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI()
	{
		// Centered button sized by screen height: on 1920x1080 it is 216x108 at (852, 486).
		if (GUI.Button(new Rect(Screen.width / 2- Screen.height*.1f,Screen.height/2-Screen.height*.05f,Screen.height*.2f,Screen.height*.1f),"Re-Play")) 
		{
			// Counters are reset before the scene loads so the new game starts from zero.
			GameManager.ResetGameVariables();
			Application.LoadLevel("GameScene");
		}
	}
}

/*
 * After a half-second delay, marks the game as started in GameManager and turns on the player, the
 * score and best-score texts and the pause button.
 */
using UnityEngine;
using System.Collections;

public class EnablePlayer : MonoBehaviour {

	public GameObject Player;
	public GameObject scoreText;
	public GameObject bestScoreText;
	public GameObject pauseButton;

	void Start () 
	{
		StartCoroutine( Enable_Player());
	}

	IEnumerator Enable_Player()
	{
		yield return new WaitForSeconds(.5f);
		GameManager.IS_GAME_STARTED = true;
		Player.transform.gameObject.SetActive(true);
		scoreText.transform.gameObject.SetActive(true);
		bestScoreText.transform.gameObject.SetActive(true);
		pauseButton.transform.gameObject.SetActive(true);
	}
}

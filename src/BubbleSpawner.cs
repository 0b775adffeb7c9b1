/*
 * Spawns bubble prefabs in a coroutine that restarts itself, registering each new bubble in the
 * player's BubblesList. The wait between spawns is drawn from a range that shrinks as the score
 * rises. GenerateBubble_FUNC starts the loop, and each extra call starts another loop running in
 * parallel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BubbleSpawner : MonoBehaviour {

	//static variables
	public static BubbleSpawner _obj;
	
	//public variables
	public List<GameObject> BubbleList;
	public List<GameObject> BubbleStartPosition;

	//local variables


	private float BubbleGenerationTime;


	float upperLimit;
	float lowerLimit;


	


	// Use this for initialization
	void Start () {

		lowerLimit = 3.0f;
		upperLimit = 4.0f;
	}
	void Awake()
	{
		// Awake runs before Start, so the first spawn waits four seconds.
		BubbleGenerationTime = 4.0f;
		_obj = this;
	}
	
	public void GenerateBubble_FUNC()
	{
		StartCoroutine(GenerateBubble());
	}

	IEnumerator GenerateBubble()
	{
		yield return new WaitForSeconds(BubbleGenerationTime);
		if(GameManager.IS_GAME_STARTED == true && PlayerController.instance.resumeGameBoolean == true)
		{
			if(PlayerController.instance.b_isGamePause == false  && PlayerController.instance.b_isFreezed == false)
			{
				// Integer Random.Range excludes its upper bound and gives 0 to 2, so the prefab
				// list and the start-position list each need at least three entries.
				int randomBubble = Random.Range(0,3);
				int randomPosition = Random.Range(0,3);
				Vector3 instantiatePosition = BubbleStartPosition[randomPosition].transform.position;
				int finalCount = PlayerController.instance.BubblesList.Count;
				if(finalCount>0)
				{
					// If the newest bubble is at or below two units above the spawn point, the new
					// one goes three units beneath it so that bubbles keep a gap.
					if(PlayerController.instance.BubblesList[finalCount-1].transform.position.y <= instantiatePosition.y + 2)
					  instantiatePosition.y = PlayerController.instance.BubblesList[finalCount-1].transform.position.y-3.0f;
				}


				GameObject lastgameobject = Instantiate(BubbleList[randomBubble].gameObject,instantiatePosition,Quaternion.identity) as GameObject;
				
				PlayerController.instance.BubblesList.Add(lastgameobject);
				
				// The wait is drawn before the limits are updated below, so a score band takes
				// effect one spawn later. A score of 60 sets 0.5 to 1.5 seconds for that later
				// wait.
				BubbleGenerationTime = Random.Range(lowerLimit,upperLimit);
				
				int score = GameManager.GAME_SCORE;
				
				if(score<10)
				{
					lowerLimit = 2.0f;
					upperLimit = 4.0f;
				}
				else if(score>=10 && score<25)
				{
					lowerLimit = 1.5f;
					upperLimit = 2.5f;
				}
				else if(score>=25 && score<50)
				{
					lowerLimit = 1.0f;
					upperLimit = 2.0f;
				}
				else if(score>=50 && score<75)
				{
					lowerLimit = 0.5f;
					upperLimit = 1.5f;
				}
				else if(score>=75 && score<100)
				{
					lowerLimit = 0.5f;
					upperLimit=1.0f;
				}
				else if(score>=100 && score<150)
				
				{
					
					upperLimit=1.0f;
					lowerLimit=0.3f;
					
				}
				
				else
				{
					
					upperLimit = 0.5f;
					lowerLimit=0.1f;
				}
			}
		}
		// The loop restarts even when nothing spawned, so it keeps polling while the game is
		// paused or not yet started.
		StartCoroutine(GenerateBubble());
	}
}

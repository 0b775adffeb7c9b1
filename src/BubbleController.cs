/*
 * Moves a bubble vertically by a per-frame step chosen once from score bands, and removes it from
 * the player's shared BubblesList before destroying it. Normal bubbles rise and are cleared by
 * touching the object named "BubbleRemover". Bubbles tagged "Freeze" get a negated step, so they
 * move down, and only "FreezeBubbleRemover" clears them. RemoveBubble does the same cleanup after
 * a short delay, with the collider already off.
 */
using UnityEngine;
using System.Collections;

public class BubbleController : MonoBehaviour {
	private float speed;
	private float upperLimit;
	private float lowerLimit;
	
	// Use this for initialization
	void Start () {
		// The score is read once here, so a bubble keeps its speed even if the score climbs while
		// it is on screen. For example, a score of 30 gives a step between 0.040 and 0.045 units
		// per frame.
		int score = GameManager.GAME_SCORE;

		if(score<10)
		{
			upperLimit = 0.030f;
			lowerLimit = 0.025f;
		}
		else if(score>=10 && score<25)
		{
			upperLimit = 0.035f;
			lowerLimit=0.030f;
		}
		else if(score>=25 && score<50)
		{
			upperLimit=0.045f;
			lowerLimit=0.040f;
		}
		else if(score>=50 && score<100) {
				upperLimit=0.055f;
				lowerLimit=0.045f;
		}
		else if(score>=100 && score<200) {
				upperLimit = 0.07f;
				lowerLimit = 0.055f;
		}
		else if(score>=200 && score<500)
		{
			upperLimit=0.08f;
			lowerLimit=0.07f;
		}
		else
		{
			upperLimit = 0.1f;
			lowerLimit=0.09f;
		}
		speed = Random.Range(lowerLimit,upperLimit);
		if(transform.tag=="Freeze")
		{

			speed = speed*(-1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Movement halts while the player is dead, paused or frozen, or while resumeGameBoolean is
		// false.
		if(PlayerController.instance.b_isPlayerDied == true || PlayerController.instance.b_isGamePause == true || PlayerController.instance.b_isFreezed == true || PlayerController.instance.resumeGameBoolean == false)
			return;
		transform.position = new Vector3(transform.position.x,transform.position.y+speed,transform.position.z);
		
		
	}
	void OnTriggerEnter2D(Collider2D col)
	{

		if(col.transform.name == "BubbleRemover" && transform.tag!="Freeze")
		{

			// The list entry is removed before Destroy so the shared list does not keep this
			// bubble, and break stops after the first match.
			for(var j=0;j<PlayerController.instance.BubblesList.Count;j++)
			{
				if(PlayerController.instance.BubblesList[j].gameObject == gameObject)
				{
					PlayerController.instance.BubblesList.RemoveAt(j);
					break;
				}
			}
			Destroy(gameObject);
			
		}
		if(col.transform.name == "FreezeBubbleRemover" && transform.tag=="Freeze")
		{
			for(var j=0;j<PlayerController.instance.BubblesList.Count;j++)
			{
				if(PlayerController.instance.BubblesList[j].gameObject == gameObject)
				{
					PlayerController.instance.BubblesList.RemoveAt(j);
					break;
				}
			}
			Destroy(gameObject);
		}
	}

	public void RemoveBubble()
	{
		// Disabling the collider first stops the remover triggers from running the cleanup a
		// second time during the delay.
		transform.GetComponent<Collider2D>().enabled = false;
		StartCoroutine(I_RemoveBubble());
	
	}

	IEnumerator I_RemoveBubble()
	{
		yield return new WaitForSeconds(0.16f);
		for(int j=0;j<PlayerController.instance.BubblesList.Count;j++)
		{
			if(PlayerController.instance.BubblesList[j].gameObject == gameObject)
			{
				PlayerController.instance.BubblesList.RemoveAt(j);
				break;
			}
		}
		Destroy(gameObject);
	}
}

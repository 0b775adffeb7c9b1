using UnityEngine;

public class ButtonWiggle : MonoBehaviour {
	private float counter;
	private float scaleX;
	private float scaleY;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		counter += 0.01f;
		// Each axis wobbles between 1.0 and 1.1. The counter resets at 10π, a whole number of
		// cycles.
		scaleX = (Mathf.Sin (counter *10.0f) + 1.0f) / 2.0f * 0.1f + 1.0f;
		scaleY = (Mathf.Cos (counter *10.0f ) + 1.0f) / 2.0f * 0.1f + 1.0f;
		transform.localScale = new Vector3 (scaleX, scaleY, 1.0f);
		if (counter > 31.415928f) 
		{
			counter = 0.0f;
		}
	}
}

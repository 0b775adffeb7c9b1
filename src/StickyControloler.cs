using UnityEngine;

public class StickyControloler : MonoBehaviour {

	
    public bool b_isVisible;
    public float alpha;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (b_isVisible)
        {
            transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);

            // Alpha drops 0.008 per frame, so a fade from 1 takes 125 frames, and its duration
            // depends on frame rate.
            alpha -= 0.008f;
            if (alpha <= 0)
            {
                alpha = 0;
                b_isVisible = false;
            }
        }
	}
}

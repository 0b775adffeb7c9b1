using UnityEngine;

/// <summary>
/// BubbleController matches this object by its name "BubbleRemover", not by this component.
/// </summary>
public class BubbleRemover : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}

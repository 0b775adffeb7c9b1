using UnityEngine;

public class BurstController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The burst effect removes itself 0.1 s after it appears.
		Destroy(gameObject , 0.1f);
	}

}

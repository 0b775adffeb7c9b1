// Stand-in for the NGUI widgets that the scripts use: a plain replacement with no drawing, holding
// the members they call.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour { }

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	// The button being clicked; the host sets it around the click.
	public static UIButton current;
}

// Lays its active children out in a column, cellHeight apart, when it starts.
public class UIGrid : MonoBehaviour
{
	const float cellHeight = 1f;

	void Start()
	{
		int row = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			var child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			child.position = new Vector3(transform.position.x, transform.position.y - cellHeight * row++, 0f);
		}
	}
}

// Moves its object from "from" to "to" over duration seconds while enabled, and stops at either end.
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	float factor;
	int direction = 1;

	public void PlayForward() { direction = 1; enabled = true; }
	public void PlayReverse() { direction = -1; enabled = true; }

	void Update()
	{
		factor = Math.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
		transform.position = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
		if (factor == 0f || factor == 1f) enabled = false;
	}
}

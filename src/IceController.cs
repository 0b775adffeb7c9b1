using UnityEngine;

/// <summary>
/// The ice on a bubble during a freeze. It shows for the same 3 s as PlayerController's
/// FreezeDoors, then hides; a pause cancels its timer and the resume starts it again with the time
/// that was left.
/// </summary>
public class IceController : MonoBehaviour {

	public void SetIceActive()
	{
		GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		Invoke("HideIce", 3f);
	}

	/// <summary>
	/// Hides MonoBehaviour.CancelInvoke(), as PlayerController's does. PlayerController keeps the
	/// time left and hands it back to resumeInvoke.
	/// </summary>
	public new void CancelInvoke()
	{
		CancelInvoke("HideIce");
	}

	public void resumeInvoke(float time)
	{
		Invoke("HideIce", time);
	}

	void HideIce()
	{
		GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
	}
}

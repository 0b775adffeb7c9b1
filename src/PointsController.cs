/*
 * Shows a points pickup that bobs up and down in place. Pickups tagged GreedyPoints or Golden also
 * live for 4 s of play time and blink from the 3 s mark. CancelInvokeOnPause and ResumeInvoke
 * carry those timers across a pause. RemovePoints stops the motion and timers and destroys the
 * pickup 0.8 s later. A Golden pickup clears PlayerController.instance.GoldenFly whichever way it
 * goes.
 */
using UnityEngine;
using System.Collections;

public class PointsController : MonoBehaviour {

    private float posY;

    private SpriteRenderer _renderer;

    private float PointStartTime;
    private float ResumeStartTime;
    private float ResumeBlinkTime;
    private float BlinkStartTime;

    private bool b_pinpong = true;

    void Start()
    {
        // The spawn height is kept as the fixed base, so the bob in Update is always an offset
        // from it and never builds up.
        posY = transform.position.y;
        if (transform.tag == "GreedyPoints" || transform.tag == "Golden")
        {
            _renderer = transform.GetComponent<SpriteRenderer>();
            Invoke("DestroyPoints", 4f);
            InvokeRepeating("BlinkFlies", 3f, 0.05f);
            BlinkStartTime = Time.time;
            PointStartTime = Time.time;
        }
    }

    void BlinkFlies()
    {
        // The alpha flips between 0 and 1 on each 0.05 s repeat. Exact colour equality works
        // because only these two colours are ever assigned.
        if (_renderer.color == new Color(1f, 1f, 1f, 0f))
        {
            _renderer.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            _renderer.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    void DestroyPoints()
    {
        if (transform.tag == "Golden")
        {
            // The count resets only when a Golden pickup runs out on the timer; removal through
            // I_remove clears GoldenFly but leaves the count.
            GameManager.EAT_GOLDEN_FLIES_COUNT = 0;
            PlayerController.instance.GoldenFly = null;
        }
        Destroy(gameObject);
    }
	
	void Update()
    {
        if (b_pinpong)
        {
            // PingPong moves the offset between 0 and 0.2 and back. At speed 0.75, one rise takes
            // 0.2 / 0.75 ≈ 0.27 s.
            transform.position = new Vector3(transform.position.x, posY + Mathf.PingPong(Time.time * 0.75f,  0.2f), transform.position.z);
        }
    }

    public void RemovePoints()
    {
        // Cancelling both timers keeps DestroyPoints from firing during the 0.8 s delay and
        // destroying the pickup or resetting the count first.
        b_pinpong = false;
        if (IsInvoking("DestroyPoints"))
        {
            CancelInvoke("DestroyPoints");
        }

        if (IsInvoking("BlinkFlies"))
        {
            CancelInvoke("BlinkFlies");
        }

        StartCoroutine(I_remove());
    }

    public void CancelInvokeOnPause()
    {
        if (IsInvoking("DestroyPoints"))
        {
            // This is the remaining lifetime. For example, pausing 1.5 s after spawn leaves 4 -
            // 1.5 = 2.5 s. ResumeInvoke moves PointStartTime on by the pause, so a later pause
            // counts only the time played.
            ResumeStartTime = 4f - (Time.time - PointStartTime);
            CancelInvoke("DestroyPoints");
        }

        if (IsInvoking("BlinkFlies"))
        {
            // Measured against the same 4 s lifetime, so the value is the remaining life, not the
            // time left until blinking starts.
            ResumeBlinkTime = 4f - (Time.time - BlinkStartTime);
            CancelInvoke("BlinkFlies");
        }
    }

    public void ResumeInvoke()
    {
        if (ResumeStartTime > 0f)
        {
            Invoke("DestroyPoints", ResumeStartTime);
            // Rewinding the start time by the time already played lets a later pause compute the
            // remaining time correctly.
            PointStartTime = Time.time - (4f - ResumeStartTime);
            // Blinking starts 1 s before the end of life. For example, with 2.5 s left, blinking
            // resumes after 1.5 s, at the 3 s mark of play.
            InvokeRepeating("BlinkFlies", ResumeBlinkTime - 1f, 0.05f);
        }

        if (ResumeBlinkTime > 0f)
        {
            BlinkStartTime = Time.time - (4f - ResumeBlinkTime);
        }

       
    }
    IEnumerator I_remove()
    {
        yield return new WaitForSeconds(0.8f);
        if (transform.tag == "Golden")
        {
            PlayerController.instance.GoldenFly = null;
        }
        Destroy(gameObject);
    }
}

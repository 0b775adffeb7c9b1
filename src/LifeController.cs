/*
 * Drifts the object sideways by a fixed step each frame, reversing when it touches an object named
 * Left or Right, and freezing while the player's game is paused; RemoveLife plays a burst
 * animation and destroys the object 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class LifeController : MonoBehaviour
{
    public bool b_collided;
    private int direction = 1;

    void Start()
    {
        // The integer Range excludes its upper bound, so x is 0 or 1, giving an even chance of
        // starting rightward or leftward.
        int x = UnityEngine.Random.Range(0, 2);
        if (x == 0)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }

    }
    void Update()
    {
        if (PlayerController.instance.b_isGamePause)
        {
            return;
        }

        // The step is per frame, so at 60 fps the object moves 0.6 units per second.
        transform.position = new Vector2(transform.position.x + direction * 0.01f, transform.position.y);
    }
    public void RemoveLife()
    {
        b_collided = true;
        this.transform.GetComponent<Animator>().SetBool("Burst", true);
        StartCoroutine(I_RemoveLife());

    }
    IEnumerator I_RemoveLife()
    {
        // Gives the Burst animation 0.2 seconds to play before removal.
        yield return new WaitForSeconds(0.2f);
        Destroy(this.gameObject);
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.name == "Left" || col.transform.name == "Right")
        {
            direction *= -1;
        }
    }
}

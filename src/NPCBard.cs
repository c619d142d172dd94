/*
 * Varies the animator's playback speed at random, to a value from 0.2 to 1.5 every 2 to 5 seconds.
 * It also fires the Blink trigger every 10 seconds. Both coroutines loop for as long as the object
 * runs them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NPCBard : MonoBehaviour
{
    Animator animator;

    float time_int_change;
    int time_blink;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        time_blink = 10;
        StartCoroutine(ChangeSpeed());
        StartCoroutine(ChangeBlink());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator ChangeSpeed()
    {
        while (true)
        {
            // A new random interval is drawn before each change, so the gaps differ.
            time_int_change = Random.Range(2f, 5f);
            yield return new WaitForSeconds(time_int_change);

            animator.speed = Random.Range(0.2f, 1.5f);
        }
    }

    IEnumerator ChangeBlink()
    {
        while (true)
        {
            yield return new WaitForSeconds(time_blink);

            animator.SetTrigger("Blink");
        }
    }

    void Move()
    {
        transform.Translate(transform.forward * 1f * Time.deltaTime);
        // Turns 2 degrees per second about the Y axis.
        transform.Rotate(0, 2f * Time.deltaTime, 0);
    }
}

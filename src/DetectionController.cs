/*
 * Keeps a detection meter, drawn as the x scale of detec_line. It fills faster for each active
 * detection source (AddDetect/DelDetect) and drains when there are none. When it reaches 1, Detect
 * starts the RatHunterAI hunt, makes every NPCAI stop chasing, switches the soundtrack and shows
 * the hunter icon. While detected, the meter is frozen and a 60-second timer runs; DelayDetection
 * clears the detected state once that timer hits zero. The meter can then drain, and draining
 * below zero while the hunter is following ends the hunt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using calvolor.services;

public class DetectionController : MonoBehaviour
{
    [SerializeField]
    private Image detec_line;
    [SerializeField]
    private Text detec_text;

    [SerializeField]
    public float detec_increment,
        detec_decrement;

    [SerializeField]
    private Image img_rathunter;

    RatHunterAI hunter;
    NPCAI[] npcs;

    public bool is_detected,
        on_detection;
    int detect_count;
    float delay_timer;
    Coroutine delay_detection;

    /// <summary>
    /// Seconds a detection lasts before the meter can move again.
    /// </summary>
    float time_delay = 60;

    void Start()
    {
        detec_line.transform.localScale = new Vector3(0, 1, 1);
        detect_count = 0;

        hunter = FindObjectOfType<RatHunterAI>();
        npcs = FindObjectsOfType<NPCAI>();
        if (img_rathunter == null)
        {
            // With no icon assigned, the icon is taken from the third child of the meter's parent.
            img_rathunter = detec_line.transform.parent.GetChild(2).GetComponent<Image>();
        }

        delay_timer = time_delay;
    }

    void Update()
    {
        detec_text.text = string.Empty + detect_count;
        var scale = detec_line.transform.localScale.x;
        if (!is_detected)
        {
            if (detect_count > 0)
            {
                // Adds the increment once per source. For example, 2 sources at 0.5 per second
                // fill an empty meter in 1 s.
                for (int i = 0; i < detect_count; i++)
                {
                    scale += detec_increment * Time.deltaTime;
                }
            }
            else if (scale > 0f)
            {
                scale -= detec_decrement * Time.deltaTime;
            }

            // Because Detect sets is_detected, this branch is skipped afterwards, so Detect runs
            // once per detection.
            if (scale > 1f)
            {
                scale = 1;
                Detect();
            }
            // Only an overshoot while draining gets here; a meter resting at exactly 0 does not
            // stop the hunt again.
            if (scale < 0f)
            {
                scale = 0;
                if (hunter.following)
                {
                    hunter.StopHunt();
                    img_rathunter.gameObject.SetActive(false);
                    ServiceManager.GetInstance().GetService<AudioService>().PlaySoundtrack(1);
                }
            }
            detec_line.transform.localScale = new Vector3(scale, 1, 1);
        }
        else
        {
            // While detected, only the timer that DelayDetection waits on moves.
            delay_timer -= Time.deltaTime;
        }

    }

    public void AddDetect()
    {
        detect_count++;
    }
    public void DelDetect()
    {
        detect_count--;
    }

    void Detect()
    {
        is_detected = true;
        // Each new detection gets the full 60 seconds.
        ResetDelayTimer();
        hunter.StartHunt();
        foreach (var item in npcs)
        {
            item.StopChase();
        }
        ServiceManager.GetInstance().GetService<AudioService>().PlaySoundtrack(4);
        img_rathunter.gameObject.SetActive(true);
        detec_line.GetComponentInParent<ElementScaler>().StartScale();
        delay_detection = StartCoroutine(DelayDetection());
        
    }

    IEnumerator DelayDetection()
    {
        yield return new WaitUntil(() => delay_timer <= 0f);
        print("detect false");
        is_detected = false;

    }
    void ResetDelayTimer()
    {
        delay_timer = time_delay;
    }

    public void OnEnterDetection(Vector3 _target)
    {
        detec_line.GetComponentInParent<ElementScaler>().StartScale();
        // A source entering during a detection, when it is the only one, restarts the 60-second
        // timer and so extends the hunt.
        if (is_detected && detect_count == 1)
        {
            ResetDelayTimer();
        }
    }
    public void OnStayDetection(Vector3 _target)
    {
        if (hunter != null)
        {
            // Positions are forwarded to the hunter only when one was found in Start.
            hunter.OnStayDetection(_target);
        }
    }
    public void OnExitDetection(Vector3 _target)
    {
        hunter.OnExitDetection(_target);
    }
}

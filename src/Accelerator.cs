/*
 * Runs a stamina bar for the Rat's speed boost, kept as the x scale of accel_line, from 0 (empty)
 * to 1 (full). StartAccelerate and StopAccelerate switch the rat's speed multiplier and the
 * is_acceled flag. Each frame Update drains the bar while accelerating and refills it otherwise.
 * When the bar reaches zero, DoCooldown restores normal speed and blocks acceleration for time_cd
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using calvolor.services;

[RequireComponent(typeof(Rat))]
public class Accelerator : MonoBehaviour
{
    Rat rat;
    float init_speed_mult;
    public bool can_accel;
    float time_cd;

    public bool is_acceled;

    public Image accel_line;
    public Button accel_button;

    // Start is called before the first frame update
    void Start()
    {
        rat = GetComponent<Rat>();
        init_speed_mult = 1f;
        time_cd = 2f;
    }

    // Update is called once per frame
    void Update()
    {
        if (rat._ratSave != null && accel_button != null)
        {
            // Boosting is unavailable while the rat's save data reports it is carrying something.
            accel_button.interactable = !rat._ratSave.IsCarrying;
        }

        // Number of frames that fit in stamina_time at the current frame rate. For example, 3 s at
        // 0.02 s per frame gives 150 frames.
        float tick_time = rat.stats.stamina_time / Time.deltaTime;
        var vec = accel_line.transform.localScale;
        // Per-frame step: 0 while blocked, -1 while boosting, +0.5 while resting. With 150 frames,
        // a full bar empties in 3 s and refills in 6 s.
        var val = (!can_accel ? 0 : (is_acceled ? -1 : 0.5f));
        vec += val / tick_time * Vector3.right;
        if (vec.x <= 0)
        {
            // The check runs before clamping, so a bar that overshoots below zero still triggers
            // the cooldown.
            StartCoroutine(DoCooldown());
        }
        vec.x = Mathf.Clamp01(vec.x);
        accel_line.transform.localScale = vec;
    }

    public void StartAccelerate()
    {
        rat.SetMoveSpeedMult(rat.stats.accel_speed_mult);
        is_acceled = true;
    }

    public void StopAccelerate()
    {
        is_acceled = false;
        rat.SetMoveSpeedMult(init_speed_mult);
    }

    IEnumerator DoAccelerate()
    {
        can_accel = false;
        rat.SetMoveSpeedMult(rat.stats.accel_speed_mult);
        is_acceled = true;

        StartCoroutine(DoDecrementScale());
        // The wait ends only when the bar is empty and the boost is still marked on.
        yield return new WaitUntil(()=>accel_line.transform.localScale.x <= 0 && is_acceled);
        rat.SetMoveSpeedMult(init_speed_mult);
        is_acceled = false;
        StartCoroutine(DoCooldown());
    }

    IEnumerator DoDecrementScale()
    {
        float tick = 0.015f;
        // Step count for a full drain at one step per tick. For example, 3 / 0.015 = 200 steps of
        // 0.005 each.
        float dec = rat.stats.stamina_time / tick;
        while (accel_line.transform.localScale.x >= 0)
        {
            yield return new WaitForSeconds(tick);
            accel_line.transform.localScale -= 1f / dec * Vector3.right;
        }
        accel_line.transform.localScale = Vector3.zero;
    }

    IEnumerator DoCooldown()
    {
        // Stops the boost first, so the multiplier goes back to init_speed_mult (1) before the
        // wait.
        StopAccelerate();
        can_accel = false;
        yield return new WaitForSeconds(time_cd);
        can_accel = true;
    }
}

using UnityEngine;

/// <summary>
/// The rat's upgradable stats: the starting values, and the values bought in the Stats screen
/// (StatsControl saves them under "Stamina", "Accel_Mult" and "Jump").
/// </summary>
[System.Serializable]
public class RatStats
{
    public const float init_stamina_time = 3f;
    public const float init_accel_speed_mult = 1.5f;
    public const float init_jump_speed = 10f;

    /// <summary>
    /// Seconds a full sprint bar lasts.
    /// </summary>
    public float stamina_time = PlayerPrefs.GetFloat("Stamina", init_stamina_time);
    /// <summary>
    /// How many times its normal speed the rat runs while sprinting.
    /// </summary>
    public float accel_speed_mult = PlayerPrefs.GetFloat("Accel_Mult", init_accel_speed_mult);
    /// <summary>
    /// The rat's upward speed when it jumps.
    /// </summary>
    public float jump_speed = PlayerPrefs.GetFloat("Jump", init_jump_speed);
}

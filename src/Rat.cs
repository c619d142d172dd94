using System.Collections;
using UnityEngine;

/// <summary>
/// The rat, on its root beside PlayerControlTPS and Accelerator: its stats and state for the
/// level's scripts.
/// </summary>
public class Rat : MonoBehaviour
{
    public RatStats stats;
    public Accelerator accel;
    /// <summary>
    /// The carrying component of the saving level; null in the other levels.
    /// </summary>
    public RatSave _ratSave;

    /// <summary>
    /// Stops the rat's movement; set by the tutorial and the level's end.
    /// </summary>
    public bool is_disabled;
    public bool is_dead;
    public bool is_eating;

    [SerializeField]
    private float _eatingTime = 1f;

    private PlayerControlTPS _control;
    private float _init_speed;

    private void Awake()
    {
        stats = new RatStats();
        accel = GetComponent<Accelerator>();
        _ratSave = GetComponent<RatSave>();
        _control = GetComponent<PlayerControlTPS>();
        _init_speed = _control.Speed;
        _control.JumpForce = stats.jump_speed;
    }

    private void Update()
    {
        _control.End = is_disabled;
    }

    public void SetMoveSpeedMult(float mult)
    {
        _control.Speed = _init_speed * mult;
    }

    public void Eat()
    {
        StartCoroutine(DoEat());
    }

    private IEnumerator DoEat()
    {
        is_eating = true;
        yield return new WaitForSeconds(_eatingTime);
        is_eating = false;
    }
}

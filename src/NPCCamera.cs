/*
 * Aims an NPC's camera at a world point with LookAt. Reset restores the local rotation captured in
 * Start.
 */
using UnityEngine;

public class NPCCamera : MonoBehaviour
{
    public enum State
    {
        Normal,
        Approx
    }

    public Vector3 init_cam_angle;
    public float approx_cam_angle;

    State state;
    // Use this for initialization
    void Start()
    {
        state = State.Normal;
        // Captured in Start, so any value set in the inspector is overwritten by the scene
        // rotation.
        init_cam_angle = transform.localRotation.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetTarget(Vector3 target)
    {
        transform.LookAt(target);
    }
    public void Reset()
    {
        transform.localRotation = Quaternion.Euler(init_cam_angle);
    }
    public void Rotate(State _state)
    {

    }
}

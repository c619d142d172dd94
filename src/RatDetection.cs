using UnityEngine;

/// <summary>
/// A guard's view: while the rat is in its trigger the guard chases it and the level's
/// DetectionController counts it.
/// </summary>
public class RatDetection : MonoBehaviour
{
    public bool was_in_view;

    private NPCAI _npc;
    private DetectionController _controller;

    private void Start()
    {
        _npc = GetComponent<NPCAI>();
        _controller = FindObjectOfType<DetectionController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        was_in_view = true;
        _controller.AddDetect();
        _controller.OnEnterDetection(other.transform.position);
    }

    private void OnTriggerStay(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        _npc.SetRatTarget(other.transform.position);
        _controller.OnStayDetection(other.transform.position);
    }

    private void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("Player"))
            return;
        was_in_view = false;
        _controller.DelDetect();
        _controller.OnExitDetection(other.transform.position);
    }
}

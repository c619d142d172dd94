/*
 * Sends a navigation agent after the rat when a hunt starts and back to where it stood at Start
 * when the hunt stops. While it hunts, the sighting positions passed to OnStayDetection and
 * OnExitDetection redirect it. Touching the Player-tagged object during a hunt makes the LevelUI
 * report the loss.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The hunter that a full detection bar sends after the rat; the guards' sightings lead it.
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class RatHunterAI : MonoBehaviour
{
    public bool following;

    private NavMeshAgent _agent;
    private Vector3 _init_position;
    private Rat _rat;

    private void Start()
    {
        _agent = GetComponent<NavMeshAgent>();
        _init_position = transform.position;
        _rat = FindObjectOfType<Rat>();
    }

    public void StartHunt()
    {
        following = true;
        // This aims at the rat's position at this moment; after that, the agent follows the rat
        // only through the sighting calls.
        _agent.SetDestination(_rat.transform.position);
    }

    public void StopHunt()
    {
        following = false;
        _agent.SetDestination(_init_position);
    }

    public void OnStayDetection(Vector3 target)
    {
        if (following)
            _agent.SetDestination(target);
    }

    public void OnExitDetection(Vector3 target)
    {
        if (following)
            _agent.SetDestination(target);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (following && other.CompareTag("Player"))
            FindObjectOfType<LevelUI>().SetLose("caught by the rat hunter");
    }
}

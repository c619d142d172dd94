/*
 * Drives a guard NPC with three states on a NavMeshAgent. While moving around, it walks to random
 * targets and waits at least 2 s between picks. SetNoiseTarget sends it to a noise, where it plays
 * a search animation for 2 s and then resumes its walk. SetRatTarget makes it chase the rat, aim
 * its NPCCamera at it, and play a scare pause on the first sighting. The chase ends when
 * RatDetection stops reporting the rat in view, or when StopChase is called.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class NPCAI : MonoBehaviour
{

    enum State
    {
        MovingAround,
        NoiseResponse,
        ChasingRat,
    }

    State state;

    NavMeshAgent agent;
    [SerializeField]
    Transform[] targets;
    Vector3 noise_target,
        rat_target;
    [SerializeField]
    float speed;

    public float dist_to_approx;

    RatDetection detection;
    NPCCamera cam;

    int ind_point;
    bool first_seen;
    bool locked;

    Animator animator;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        ind_point = 0;
        agent.speed = speed;
        state = State.MovingAround;
        // Starts at a random target. NextInd then avoids ind_point, which is still 0 here, not the
        // point it warped to.
        agent.Warp(targets[Random.Range(0, targets.Length)].position);
        NextInd();
        agent.SetDestination(targets[ind_point].position);

        detection = GetComponent<RatDetection>();

        cam = GetComponentInChildren<NPCCamera>();
        cam.enabled = true;

        animator = GetComponent<Animator>();
        // Animation speed is the move speed divided by 2.75. For example, speed 5.5 plays at 2.
        animator.SetFloat("Speed", speed / 2.75f);
    }

    void Update()
    {
        switch (state)
        {
            default:
            case State.MovingAround:
                UpdateMovingAround();
                break;
            case State.NoiseResponse:
                UpdateNoiseResponse();
                break;
            case State.ChasingRat:
                UpdateChasingRat();
                break;
        }
    }
    void UpdateMovingAround()
    {
        if (Arrived() && !locked)
        {
            NextInd();
            locked = true;
            agent.SetDestination(targets[ind_point].position);
            StartCoroutine(SetNextLocation());
        }
    }

    void NextInd()
    {
        // With a single target, the loop below could never find a different index and would not
        // end.
        if (targets.Length < 2)
        {
            return;
        }

        int new_ind;
        do
        {
            new_ind = Random.Range(0, targets.Length);
        } while (new_ind == ind_point);

        ind_point = new_ind;
    }
    IEnumerator SetNextLocation()
    {
        yield return new WaitForSeconds(2f);
        locked = false;
    }
    public void SetNoiseTarget(Vector3 _target)
    {
        noise_target = _target;
        // A stopping distance of 0 makes arrival mean standing on the noise point.
        agent.stoppingDistance = 0f;
        state = State.NoiseResponse;
    }
    public void SetRatTarget(Vector3 _target)
    {
        // first_seen is not reset in this class, so the scare pause happens once per NPC.
        if (!first_seen)
        {
            agent.Stop();
            animator.SetTrigger("Scary");
            first_seen = true;
            StartCoroutine(WaitAfterScaring());
        }

        rat_target = _target;
        cam.SetTarget(rat_target);
        // The chase stops 3 units short of the rat, and Arrived uses this distance until another
        // state changes it.
        agent.stoppingDistance = 3f;
        state = State.ChasingRat;
    }
    IEnumerator WaitAfterScaring()
    {
        yield return new WaitForSeconds(1.2f);
        agent.Resume();
    }
    void UpdateNoiseResponse()
    {
        agent.SetDestination(noise_target);
        // Arrival stays true for every frame at the noise; the lock lets only the first of those
        // frames start the search and StayOnNoise.
        if (Arrived() && !locked)
        {
            locked = true;
            print("arrived noise");
            animator.SetTrigger("Search");
            StartCoroutine(StayOnNoise());
        }
    }

    public void StopChase()
    {
        // The agent keeps its current path and stopping distance; UpdateMovingAround picks a new
        // target once Arrived is true.
        state = State.MovingAround;
        cam.Reset();
    }
    IEnumerator StayOnNoise()
    {
        yield return new WaitForSeconds(2f);
        // Resumes toward the same patrol target that was current before the noise.
        agent.SetDestination(targets[ind_point].position);
        locked = false;
        state = State.MovingAround;
    }
    void UpdateChasingRat()
    {
        agent.SetDestination(rat_target);

        // The chase lasts only while RatDetection.was_in_view stays true.
        if (!detection.was_in_view)
        {
            StopChase();
        }
    }

    bool Arrived()
    {
        var dist = agent.remainingDistance;
        // Infinity means the agent has no usable path, so it never counts as arrival.
        return (dist != Mathf.Infinity && dist <= agent.stoppingDistance);
    }
}

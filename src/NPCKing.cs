/*
 * Moves a king NPC between randomly chosen locations. Each location's targets are walked from
 * index 1 upward and wrap to index 0, which is the spot where the king sits. Arriving there
 * switches to Sitting: the king turns toward init_target's rotation, sits, stands up after 3 s,
 * then picks a new location 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class NPCKing : MonoBehaviour
{
    enum State
    {
        MovingAround,
        Sitting
    }

    State state;

    NavMeshAgent agent;
    Animator animator;

    int ind_point, 
        ind_loc;
    [SerializeField]
    private List <Location> locations;
    [SerializeField]
    Transform init_target;
    
    float angle_sit;
    float rot_speed;
    float speed = 2.0f;

    // Start is called before the first frame update
    void Start()
    {
        angle_sit = 45;
        SetLoc();
        rot_speed = 200;
        // Placed on the throne spot, and warped there again once the agent exists.
        transform.position = init_target.position; // for when it spawns (in the throne)
        state = State.MovingAround;
        agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(locations[ind_loc].targets[ind_point].position);
        animator = GetComponent<Animator>();
        agent.speed = speed;
        animator.SetFloat("Speed", speed / 2.75f);
        agent.Warp(init_target.position);
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            default:
            case State.MovingAround:
                UpdateMovingAround();
                break;
            case State.Sitting:
                UpdateSitting();
                break;
        }
    }

    void UpdateMovingAround()
    {
        if (Arrived())
        {
            // Index 0 is the sitting spot.
            if (ind_point == 0)
            {
                SetSitting();
            }
            else
            {
                // For example, with 4 targets the walk goes 1, 2, 3, then wraps to 0 and sits.
                ind_point++;
                if (ind_point >= locations[ind_loc].targets.Length)
                {
                    print("passed");
                    ind_point = 0;
                }
                agent.SetDestination(locations[ind_loc].targets[ind_point].position);
            }
        }
    }

    void UpdateSitting()
    {
        // Moves each Euler angle toward the throne rotation at up to 200 degrees per second.
        var eulers = Vector3.MoveTowards(transform.localRotation.eulerAngles, init_target.rotation.eulerAngles, rot_speed * Time.deltaTime);
        transform.localRotation = Quaternion.Euler(eulers);
    }
    void SetSitting()
    {
        state = State.Sitting;
        StartCoroutine(DoStandup());
        animator.SetTrigger("SitDown");
    }

    IEnumerator DoStandup()
    {
        yield return new WaitForSeconds(3f);
        animator.SetTrigger("StandUp");
        yield return new WaitForSeconds(0.5f);
        // The new location is chosen only after the stand-up animation has had 0.5 s.
        SetLoc();
        state = State.MovingAround;
        agent.SetDestination(locations[ind_loc].targets[ind_point].position);
    }

    bool Arrived()
    {
        var dist = agent.remainingDistance;
        // Requires an exact remaining distance of 0 on a complete path, which is stricter than
        // NPCAI's use of the stopping distance; a pending path still reads the old distance.
        return (!agent.pathPending && dist != Mathf.Infinity && agent.pathStatus == UnityEngine.AI.NavMeshPathStatus.PathComplete && agent.remainingDistance == 0);
    }

    void SetLoc()
    {
        ind_loc = Random.Range(0, locations.Count);
        // Starting at 1 keeps the first arrival from counting as the sitting spot.
        ind_point = 1;
    }
}

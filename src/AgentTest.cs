/*
 * Walks a NavMeshAgent through the points array in order and loops back to the first point. After
 * each new destination is set, arrival is ignored for 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AgentTest : MonoBehaviour
{
    NavMeshAgent agent;
    [SerializeField]
    Transform[] points;
    int ind;
    bool locked;
    
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        ind = 0;
        locked = false;
        agent.SetDestination(points[ind].position);
    }

    // Update is called once per frame
    void Update()
    {
        // The lock gives the agent 2 s to compute the new path, so a remaining distance of 0 read
        // before then does not skip points.
        if (!locked && agent.remainingDistance <= 0)
        {
            ind++;
            // Wraps to the first point after the last one.
            if (ind >= points.Length)
            {
                ind = 0;
            }
            locked = true;
            agent.SetDestination(points[ind].position);
            StartCoroutine(SetNextLocation());
        }
    }
    IEnumerator SetNextLocation()
    {
        yield return new WaitForSeconds(2f);
        locked = false;
    }
}

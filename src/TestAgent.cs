using UnityEngine;
using UnityEngine.AI;

public class TestAgent : MonoBehaviour
{
    public Transform target;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // SetDestination runs every frame with the target's current position, so the path follows
        // a moving target.
        GetComponent<NavMeshAgent>().SetDestination(target.position);
    }
}

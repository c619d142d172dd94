using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Launches a projectile toward a target after a delay.
/// </summary>
public class Bottle : MonoBehaviour
{
    public float angle;
    public Transform proj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DropPoison(float time, Vector3 target)
    {
        StartCoroutine(DoDrop(time, target));
    }
    public IEnumerator DoDrop(float time, Vector3 target)
    {
        yield return new WaitForSeconds(time);
        Transform p = Instantiate(proj, transform.position, Quaternion.identity);
        Vector3 dist = target - transform.position;
        // Force grows with distance: a target 5 units away gets a force of 50, so farther throws
        // are stronger rather than aimed by angle.
        p.GetComponent<Rigidbody>().AddForce(dist * 10f);
    }
}

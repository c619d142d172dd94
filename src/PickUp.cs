/*
 * Hides any object tagged "Pick Ups" that enters this object's trigger.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {
    void Start () {

    }
    void Update () {

    }
    private void OnTriggerEnter (Collider other) {
        if(other.gameObject.CompareTag("Pick Ups")) {
            other.gameObject.SetActive (false);
        }
    }
}

/*
 * Deactivates its own GameObject in Awake, so the object starts hidden at runtime.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }
}

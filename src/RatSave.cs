using UnityEngine;

/// <summary>
/// The rat's carrying in the saving level: picks up the downed rat and carries it to the save zone.
/// </summary>
public class RatSave : MonoBehaviour
{
    [SerializeField]
    private Transform _ratDead;
    [SerializeField]
    private Transform _saveZone;

    private SavingController _controller;

    public bool IsCarrying { get; private set; }

    private void Start()
    {
        _controller = FindObjectOfType<SavingController>();
        _controller.SetTargets(_ratDead);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!IsCarrying && other.transform == _ratDead)
        {
            // The downed rat goes along with the rat from now on.
            IsCarrying = true;
            _ratDead.SetParent(transform);
            _controller.PickedUp();
        }
        else if (IsCarrying && other.transform == _saveZone)
        {
            _controller.RatIsSaved();
        }
    }
}

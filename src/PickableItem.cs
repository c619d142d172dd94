/*
 * A food item of one ItemType. When a Player-tagged collider enters its trigger, it reports the
 * type to EatingController (looked up in the scene if not assigned), destroys itself and makes the
 * parent Rat eat.
 */
using UnityEngine;

public class PickableItem : MonoBehaviour 
{
    public enum ItemType {
        Meat,
        Bread,
        Cheese,
        Carrot,
    }
    public ItemType type;

    private Generator _generator;
    private Rat _rat;

    [SerializeField]
    private EatingController _controller;

    private void Start()
    {
        _generator = FindObjectOfType<Generator>();
        _rat = FindObjectOfType<Rat>();
        if (_controller == null) {
            _controller = FindObjectOfType<EatingController>();
        }
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player")
        {
            _controller.Eaten(type);
            DestroyObject(gameObject);
            other.GetComponentInParent<Rat>().Eat();
        }
    }
}

using UnityEngine;

public class ArrowUI : MonoBehaviour
{
    enum Direction { Horizontal, Vertical }
    [SerializeField] Direction dir;
    private float init_pos;
    [SerializeField] private float speed = 10f;
    [SerializeField] private float range = 100f;
    // Start is called before the first frame update
    void Start()
    {
        init_pos = dir == Direction.Horizontal? transform.position.x : transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 axis = dir == Direction.Horizontal? Vector3.right : Vector3.up;
        // Translate moves in local space by default, but the bounds check reads world position, so
        // a rotated arrow can drift past its range.
        transform.Translate(axis * speed * Time.deltaTime);
        float item = dir == Direction.Horizontal ? transform.position.x : transform.position.y;
        // Reversing only after passing a bound lets it overshoot by one frame's step; the sign
        // points back inside, so a shorter next step can't flip it outward again.
        if (item > init_pos + range)
        {
            speed = -Mathf.Abs(speed);
        }
        else if (item < init_pos - range)
        {
            speed = Mathf.Abs(speed);
        }
    }
}

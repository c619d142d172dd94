using UnityEngine;

public class ItemScaler : MonoBehaviour
{
    private float max_scale = 3f;
    private int dir = 1;
    private float speed = 2f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale += Vector3.one * dir * speed * Time.deltaTime;
        // The scale overshoots 1 or max_scale by one frame's step before reversing, and only x is
        // checked.
        if(transform.localScale.x < 1 || transform.localScale.x > max_scale)
        {
            dir = -dir;
        }
    }
}

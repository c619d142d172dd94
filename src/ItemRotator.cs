/*
 * Turns the object every frame around one axis picked in the inspector, at speed degrees per
 * second.
 */
using UnityEngine;

/// <summary>
/// 아이템을 회전시키는 방향을 결정하고
/// 속도를 부여해 회전시킨다
/// </summary>
public class ItemRotator : MonoBehaviour
{
    enum Direction { X, Y, Z }

    [SerializeField]
    Direction direction;
    [SerializeField]
    float speed = 120f;

    private Vector3 vec = Vector3.one;

    void Start()
    {
        switch (direction)
        {
            case Direction.X:
                vec = Vector3.right;
                break;
            case Direction.Y:
                vec = Vector3.up;
                break;
            case Direction.Z:
                vec = Vector3.forward;
                break;
        }
    }

    void Update()
    {
        // Scaling by deltaTime keeps the turn rate independent of frame rate: at 120 and 60 fps,
        // each frame turns 2 degrees.
        transform.Rotate(vec * Time.deltaTime * speed);
    }
}

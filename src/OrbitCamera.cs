/*
 * Moves a camera parented under the Rat between three local poses on each LateUpdate: an
 * acceleration pose, an eating pose facing back at -180 yaw, and the default pose. Position and
 * pitch step toward the target pose at speed per second. The eating pose moves at four times that
 * speed (eight while accelerating) and always turns at eight times.
 */
using UnityEngine;

public class OrbitCamera : MonoBehaviour
{
    private Rat target;
    private float _rotY;
    private Vector3 _offset;

    public float speed;
    [SerializeField]
    private float _init_angle;
    private Vector3 _init_offset;
    [SerializeField]
    private float _accel_angle;
    [SerializeField]
    private Vector3 _accel_offset;
    [SerializeField]
    private float _eat_angle;
    [SerializeField]
    private Vector3 _eat_offset;

    void Start()
    {
        print("start orbit cam");
        target = GetComponentInParent<Rat>();
        // The default offset is fixed here rather than set in the Inspector.
        _init_offset = new Vector3(0, 1.86f, -4);
    }

    void LateUpdate()
    {
        if (target.accel.is_acceled) {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, _accel_offset, speed * Time.deltaTime);
            // MoveTowards acts on the whole Euler vector, but only its x value, the pitch, is
            // kept.
            float angle = Vector3.MoveTowards(transform.localRotation.eulerAngles, Quaternion.Euler(_accel_angle, 0f, 0f).eulerAngles, speed * Time.deltaTime).x;
            transform.localRotation = Quaternion.Euler(angle, 0f, 0f);
        }
        // When the Rat is accelerating and eating at once, both blocks run, and this one runs
        // second, so its pose wins.
        if (target.is_eating) {
            float eat_speed = target.accel.is_acceled ? 8f * speed : 4f * speed;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, _eat_offset, eat_speed * Time.deltaTime);
            float angle = Vector3.MoveTowards(transform.localRotation.eulerAngles, Quaternion.Euler(_eat_angle, -180f, 0f).eulerAngles, 8f * speed * Time.deltaTime).x;
            transform.localRotation = Quaternion.Euler(angle, -180f, 0f);
        }
        if (!target.accel.is_acceled && !target.is_eating) {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, _init_offset, speed * Time.deltaTime);
            float angle = Vector3.MoveTowards(transform.localRotation.eulerAngles, Quaternion.Euler(_init_angle, 0f, 0f).eulerAngles, speed * Time.deltaTime).x;
            transform.localRotation = Quaternion.Euler(angle, 0f, 0f);
        }
    }
}

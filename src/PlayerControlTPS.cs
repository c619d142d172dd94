/*
 * Moves a Rigidbody character from joystick input taken relative to the main camera, turns a
 * separate _rotate transform toward the movement, and feeds Run and Jump flags to the Animator.
 * Update applies force and caps speed, and FixedUpdate runs the jump cooldown. The public Jump
 * launches only when the character is grounded and the cooldown has passed.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class PlayerControlTPS : MonoBehaviour{
    [SerializeField]
    private bool _end = false;
    [SerializeField]
    private float _speed = 1.5f;
    [SerializeField]
    private float _acceleration = 100.0f;
    [SerializeField]
    private float _jumpForce = 10.0f;
    [SerializeField]
    private float _jumpDistance =1.2f;
    [SerializeField]
    private Transform _rotate;
    private Vector3 _direction;
    private float _h;
    private float _v;
    private int _layerMask;
    private Rigidbody _body;
    private float _rotationY;
    private float _rotationX;
    private float _currTime;
    private float _maxTime = 2f;
    private Animator _animator;
    private bool _run;
    private bool _jump;
    private bool _time = true;

    private void Start() {
        _end = false;
        _animator = GetComponent<Animator>();
        _body = GetComponent<Rigidbody>();
        _body.freezeRotation = true;
        this.gameObject.tag = "Player";
        // Builds a mask of every layer except this object's own and layer 2 (bit value 4), so the
        // ground raycast does not hit the player.
        _layerMask = 1 << this.gameObject.layer;
        _layerMask = _layerMask | 4;
        _layerMask = ~_layerMask;
    }

    private void FixedUpdate()
    {
        _animator.SetBool("Run", _run);
        _animator.SetBool("Jump", _jump);
        
        // Before any jump, _time is true and _currTime stays at _maxTime, so the first jump is
        // ready at once. After a jump, _time stays false, _jump is cleared once the Animator has
        // seen it for one step, and _currTime counts up from 0 until the 2 s cooldown passes.
        if (!_time)
        {
            _jump = false;
            _currTime += Time.deltaTime;
        }
        else
        {
            _currTime = _maxTime;
        }

    }

    //Для прыжка (пробел)
    private bool GetJump(){
        // The character counts as grounded when a ray pointing straight down hits something within
        // _jumpDistance.
        RaycastHit hitInfo;
        Ray ray = new Ray(transform.position, Vector3.down);
        return Physics.Raycast(ray, out hitInfo, _jumpDistance, _layerMask);
    }
	
	private void Update () {
        if (!_end)
        {
            // The force uses _direction from the previous frame, because input is read further
            // below.
            _body.AddForce(_direction.normalized * _acceleration * _body.mass * _speed);
            // The x and z speeds are capped separately, so with _speed 1.5 each is held to 1.5 and
            // diagonal speed can reach about 2.12.
            if (Mathf.Abs(_body.velocity.x) > _speed)
            {
                _body.velocity = new Vector3(Mathf.Sign(_body.velocity.x) * _speed, _body.velocity.y, _body.velocity.z);
            }
            if (Mathf.Abs(_body.velocity.z) > _speed)
            {
                _body.velocity = new Vector3(_body.velocity.x, _body.velocity.y, Mathf.Sign(_body.velocity.z) * _speed);
            }
        }

        _h = CnControls.CnInputManager.GetAxis("Horizontal");
        _v = CnControls.CnInputManager.GetAxis("Vertical");
        _direction = new Vector3(_h, 0, _v);

        _direction = Camera.main.transform.TransformDirection(_direction);
        _direction = new Vector3(_direction.x, 0, _direction.z);
        if (Mathf.Abs(_v) > 0.0f || Mathf.Abs(_h) > 0.0f)
        {
            if (!_jump)
                _run = true;
            _rotate.rotation = Quaternion.Lerp(_rotate.rotation, Quaternion.LookRotation(_direction), 10.0f * Time.deltaTime);
        }
        else
        {
            _run = false;
        }
        Debug.DrawRay(transform.position, Vector3.down * _jumpDistance, Color.red);
    }

    /// <summary>
    /// Для прыжка
    /// </summary>
    public void Jump()
    {
        if (_currTime >= _maxTime && GetJump())
        {
            _jump = true;
            // The Vector2 becomes a Vector3 with z = 0, so the jump also clears horizontal
            // velocity.
            _body.velocity = new Vector2(0f, _jumpForce);
            _currTime = 0f;
            _time = false;
        }
    }

    public void UP()
    {
        if (_animator.enabled == false)
            return;
    }
    public bool End
    {
        get { return _end; }
        set { this._end = value; }
    }
    public float Speed
    {
        get { return _speed; }
        set { this._speed = value; }
    }
    public float JumpForce
    {
        get { return _jumpForce; }
        set { this._jumpForce = value; }
    }
}

using UnityEngine;

/// <summary>
/// Pops a UI element: its scale grows and shrinks back over a short time.
/// </summary>
public class ElementScaler : MonoBehaviour
{
    [SerializeField]
    private float _scale = 1.3f;
    [SerializeField]
    private float _time = 0.3f;

    private Vector3 _init_scale;
    private float _timer;

    private void Awake()
    {
        _init_scale = transform.localScale;
    }

    private void Update()
    {
        if (_timer <= 0)
            return;
        _timer = Mathf.Max(_timer - Time.deltaTime, 0);
        transform.localScale = _init_scale * Mathf.Lerp(1, _scale, Mathf.Sin(Mathf.PI * _timer / _time));
    }

    public void StartScale()
    {
        _timer = _time;
    }
}

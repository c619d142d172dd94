using UnityEngine;

public class Lights : MonoBehaviour {
    private Light _ligth;

    private float _endTime;
    private float _timerOne;
    private float _timerTwo;
    private float _timerThree;

    /// <summary>
    /// With integer arguments Random.Range excludes the maximum, so Range(1, 2) always gives 1.
    /// </summary>
    private void Start () {
        _ligth = GetComponent<Light> ();
        _endTime = Random.Range (1, 2);
    }

    private void Update () {
        _timerOne += Time.deltaTime;

        // The second and third timers grow by only one frame's delta each time the first timer is
        // past the limit, so red and yellow come after roughly that many more frames, not seconds.
        if (_timerOne >= _endTime) {
            _ligth.color = Color.green;
            _endTime = Random.Range (1, 2);
            _timerTwo += Time.deltaTime;
            if (_timerTwo >= _endTime) {
                _ligth.color = Color.red;
                _endTime = Random.Range (1, 2);
                _timerThree += Time.deltaTime;
                if (_timerThree >= _endTime) {
                    _ligth.color = Color.yellow;
                    _timerOne = 0;
                    _timerTwo = 0;
                    _timerThree = 0;
                }
            }
        }
    }
}

/*
 * Cycles a Light's color through green, red and yellow using random durations between 1 and 2
 * seconds, then resets its three timers to start over.
 */
using UnityEngine;

public class Lights : MonoBehaviour {
    private Light _light;

    private float _endTime;
    private float _timerOne;
    private float _timerTwo;
    private float _timerThree;

    /// <summary>
    /// With float arguments Random.Range gives a duration anywhere from 1 to 2.
    /// </summary>
    private void Start () {
        _light = GetComponent<Light> ();
        _endTime = Random.Range (1f, 2f);
    }

    private void Update () {
        _timerOne += Time.deltaTime;

        // Once _timerOne passes _endTime, each frame re-rolls _endTime and advances _timerTwo, and
        // _timerThree works the same way after red. Each later stage is therefore compared with a
        // fresh random value.
        if (_timerOne >= _endTime) {
            _light.color = Color.green;
            _endTime = Random.Range (1f, 2f);
            _timerTwo += Time.deltaTime;
            if (_timerTwo >= _endTime) {
                _light.color = Color.red;
                _endTime = Random.Range (1f, 2f);
                _timerThree += Time.deltaTime;
                if (_timerThree >= _endTime) {
                    _light.color = Color.yellow;
                    _timerOne = 0;
                    _timerTwo = 0;
                    _timerThree = 0;
                }
            }
        }
    }
}

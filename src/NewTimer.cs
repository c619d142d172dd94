/*
 * In Timed mode, counts down 180 seconds while ready is true and shows the whole seconds left. At
 * zero, if WLSystem is not yet over, it sets WLSystem.Dead, hides the timer and reports a "time
 * out" loss to LevelUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewTimer : MonoBehaviour
{
    public enum Mode 
    { 
        Timed, 
        NonTimed 
    };

    public Mode mode;
    public Text _timer;
    WLSystem _WLSystem;
    public bool ready = true;
    private float targetTime = 180f;

    void Start()
    {
        print("start new timer");
        _WLSystem = FindObjectOfType<WLSystem>();
    	if (mode == Mode.Timed) {
            _timer.gameObject.SetActive(true);
    	}
    }

    void Update()
    {
        if (mode == Mode.Timed && ready) {
            targetTime -= Time.deltaTime;
            _timer.text = "Time left: " + (int)targetTime;
            if (targetTime <= 0 && !_WLSystem.Gameover) {
                _WLSystem.Dead = true;
                _timer.gameObject.SetActive(false);
                FindObjectOfType<LevelUI>().SetLose("time out");
            }
        }
    }
}

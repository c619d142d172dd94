/*
 * Counts targetTime down by Time.deltaTime every frame and writes the remaining seconds to the
 * Text. From the first frame the time reaches zero or below, timerEnded runs on every later frame.
 */
using UnityEngine;
using UnityEngine.UI;



public class SimpleTimer : MonoBehaviour
{
    public Text _timer;
    public WLSystem _WLSystem;
    

    public float targetTime = 60.0f;
    private void Start()
    {
        print("start timer");
        SetCountTimer();
        _WLSystem = FindObjectOfType<WLSystem>();
    }
    void Update()
    { 
        targetTime -= Time.deltaTime; 
        _timer.text = "Time left" + targetTime.ToString();

        if (targetTime <= 0)
        {
            timerEnded();
        }
    }
    void SetCountTimer()
    {
        _timer.text = "Time left" + targetTime.ToString();
        // With the default of 60, the label reads You Win! only until the first Update overwrites
        // it.
        if(targetTime >= 10)
        {
            _timer.text = "You Win!";
        }
    }
    void timerEnded()
    {
    }
}

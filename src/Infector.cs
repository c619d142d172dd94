/*
 * Turns standing still inside a tagged zone into an infection. Entering a trigger tagged _zoneTag
 * shows the progress panel and starts a timer. Each Update advances the timer only while there is
 * no stick input, no jump and the Rat is not disabled; any input resets it to zero, and leaving
 * the zone stops it. When the timer reaches _infectingTime the zone object is destroyed. The first
 * completed zone calls InfectionIsCatched, and every later one calls ZoneInfected on
 * LevelControllerInfecting.
 */
using UnityEngine;

public class Infector : MonoBehaviour 
{
	[SerializeField]
    private string _zoneTag = "ZoneCore";
    [SerializeField]
    private LevelControllerInfecting _lvlController;
    [SerializeField]
    private float _infectingTime = 5f;

    private bool _infected = false;

    private bool _insideInfectingZone = false;
    private bool _insideGoalZone = false;

    private bool _count = false;
    private float _timer = 0f;

    private GameObject _currentZone;

    private void Start() {
    }

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag(_zoneTag)) {
        	_currentZone = other.transform.gameObject;
            StartCounting();
            if (_lvlController != null) {
                _lvlController.OnEnterZone();
            }
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.CompareTag(_zoneTag)) {
            _count = false;
            ResetCounting();
            _lvlController.OnExitZone();
        }
    }

    private void Update() {
        Counting();
    }

    private void StartCounting() {
        _count = true;
    }

    private void Counting() {
        if (_count) {
            bool is_disabled = GetComponent<Rat>().is_disabled;
            if (CnControls.CnInputManager.GetAxis("Horizontal") == 0 && CnControls.CnInputManager.GetAxis("Vertical") == 0 && !CnControls.CnInputManager.GetButton("Jump") && !is_disabled) {
                if (_timer < _infectingTime) {
                    _timer += Time.deltaTime;
                    // Progress is a fraction from 0 to 1, so with _infectingTime 5, standing still
                    // for 2 s shows 0.4.
                    _lvlController.DisplayInfectingProgress(_timer / _infectingTime);
                }
                else {
                    _count = false;
                    ResetCounting();
                    DestroyZone();
                }
            }
            else
                ResetCounting();
        }
    }

    private void ResetCounting() {
        _timer = 0;
        _lvlController.DisplayInfectingProgress(0);
    }

    private void DestroyZone() {
        if (!_infected){
            _infected = true;
            _lvlController.InfectionIsCatched();
        }
        else {
            _lvlController.ZoneInfected();
        }
        Destroy(_currentZone);
    }
}

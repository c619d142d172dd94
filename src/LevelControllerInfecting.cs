/*
 * Drives an infect-the-zones level together with Infector. Start places one goal zone at a random
 * point. When Infector completes that first zone, InfectionIsCatched spawns zones at every other
 * point and switches the task text. Each later completed zone goes to ZoneInfected, which counts
 * it and declares victory once all of them (the point count minus one) are done. Infector also
 * drives the progress bar and the panel's visibility.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelControllerInfecting : MonoBehaviour 
{
	[SerializeField]
	private GameObject infect_panel;
	private RectTransform _infectProgressBar;
	[SerializeField]
	private Text _textStatus;
	[SerializeField]
	private Text _textTask;
	[SerializeField]
	private Text[] _textsStatus;
	[SerializeField]
	private GameObject[] _checksStatus;
	[SerializeField]
	private float _timeShowingTask = 1f;
	[SerializeField]
	private string _task1;
	[SerializeField]
	private string _task2;

    [SerializeField]
    private Transform[] _goalZones_points;
    [SerializeField]
    private GameObject _goalZone;

    private int ind_start;
    private bool _infected = false;
    private int _infectedZonesNo = 0;

    private void Start() {
    	// The bar is the panel's first child, and scaling its x from 0 to 1 fills it.
    	_infectProgressBar = infect_panel.transform.GetChild(0).GetComponent<RectTransform>();
    	_infectProgressBar.localScale = new Vector3(0, 1f, 1f);
    	_textStatus.text = "Infected zones: 0 / " + (_goalZones_points.Length - 1);
    	_textTask.gameObject.SetActive(true);
		_textTask.text = _task1;
		_textsStatus[1].text = ("Infect zones: " + _infectedZonesNo + " / " + (_goalZones_points.Length - 1));
        ind_start = Random.Range(0, _goalZones_points.Length);
        Instantiate(_goalZone, _goalZones_points[ind_start].position, Quaternion.identity);
        StartCoroutine(ShowTask());
    }

    private IEnumerator ShowTask() {
		yield return new WaitForSeconds(_timeShowingTask);
		_textTask.text = string.Empty;
	}

    public void OnEnterZone() {
    	infect_panel.SetActive(true);
    }

    public void OnExitZone() {
    	infect_panel.SetActive(false);
    }

    public void DisplayInfectingProgress(float value) {
    	// Sets the x scale to value without touching y or z: from 0.3 with value 0.5, it adds 0.2.
    	_infectProgressBar.localScale += Vector3.right * (value - _infectProgressBar.localScale.x);
    }

    public void InfectionIsCatched() {
    	_checksStatus[0].SetActive(true);
        if (_goalZones_points != null) {
            for (int i = 0; i < _goalZones_points.Length; i++) {
                if (i == ind_start)
                    continue;
                Instantiate(_goalZone, _goalZones_points[i].position, Quaternion.identity);
            }
		    _textTask.text = _task2;
            OnExitZone();
		    // Stopping the earlier ShowTask keeps it from blanking the new task text before its
		    // own delay has run.
		    StopAllCoroutines();
		    StartCoroutine(ShowTask());
        }
    }

    public void ZoneInfected() {
    	_infectedZonesNo++;
    	_textsStatus[1].text = ("Infected zones: " + _infectedZonesNo + " / " + (_goalZones_points.Length - 1));
    	_textsStatus[1].GetComponent<ElementScaler>().StartScale();
    	OnExitZone();
        // With 5 points, victory comes on the fourth infected zone, because the start zone is not
        // counted.
        if (_infectedZonesNo >= (_goalZones_points.Length - 1)) {
    		_checksStatus[1].SetActive(true);
            FindObjectOfType<LevelUI>().SetVictory();
    	}
    }
}

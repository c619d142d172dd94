/*
 * Runs a rescue level and shows the first task briefly while listing both tasks. SetTargets moves
 * a given rat to a random one of rat_targets and the save zone to its target point. PickedUp marks
 * the first task done, only once, and shows the second. RatIsSaved ticks the second task and asks
 * LevelUI for victory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SavingController : MonoBehaviour {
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
    private Transform[] rat_targets;
    [SerializeField]
    private Transform save_zone_target;
    [SerializeField]
    private Transform save_zone;
    private bool saved = false;
    
    private void Start() {
        _textTask.gameObject.SetActive(true);
        _textTask.text = _task1;
        _textsStatus[0].text = _task1;
        _textsStatus[1].text = _task2;
        StartCoroutine(ShowTask());
    }

    public void SetTargets(Transform _rat_dead) {
        int pos = Random.Range(0, rat_targets.Length);
        _rat_dead.position = rat_targets[pos].position;
        save_zone.position = save_zone_target.position;
    }

    public void PickedUp() {
        if (saved) {
            return;
        }
        _textTask.text = _task2;
        _checksStatus[0].SetActive(true);
        saved = true;
        // Stopping the earlier ShowTask keeps it from clearing the second task text early.
        StopAllCoroutines();
        StartCoroutine(ShowTask());
    }

    public void RatIsSaved() {
        _checksStatus[1].SetActive(true);
        FindObjectOfType<LevelUI>().SetVictory();
    }

    private IEnumerator ShowTask() {
        yield return new WaitForSeconds(_timeShowingTask);
        _textTask.text = string.Empty;
    }
}

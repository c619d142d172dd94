/*
 * Runs a food-collecting level. At start it shows the task text briefly, fills four "picked /
 * target" counters, and scatters food prefabs over spawn points in random order. PickableItem
 * reports each eaten item to Eaten, which raises the matching counter, pulses its label and ticks
 * its check once the target is met. When all four targets are met it asks LevelUI for victory.
 * Start must create spawn_objects before Reshuffle fills it, and Reshuffle must run before
 * SpawnItems reads the shuffled points and the shuffled prefab list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using calvolor.services;

public class EatingController : MonoBehaviour {
    private AudioService audio_service;
    [SerializeField]
    private Text[] _textsStatus;
    [SerializeField]
    private GameObject[] _checksStatus;
    [SerializeField]
    private float _timeShowingTask = 1f;
    [SerializeField]
    private Text _textTask;
    [SerializeField]
    private string _task1;

    /// <summary>
    /// SpawnItems reads the first max_points_int points of each of num_int blocks of points_int, so
    /// this needs at least 14 entries with the current values.
    /// </summary>
    [SerializeField]
    private Transform[] spawn_points;
    /// <summary>
    /// Reshuffle fills this with 4 * max_points_int prefabs, the eight that SpawnItems takes in
    /// order.
    /// </summary>
    public List<Transform> spawn_objects;
    private int num_int = 4;
    private int points_int = 4;
    private int max_points_int = 2;
    private int sound_count = 2;

    [Header("Item 1")]
    [SerializeField]
    private Transform item1;
    [SerializeField]
    private int num_spawn_items1;
    [SerializeField]
    private int num_topick_items1;
    private int num_picked_items1 = 0;

    [Header("Item 2")]
    [SerializeField]
    private Transform item2;
    [SerializeField]
    private int num_spawn_items2;
    [SerializeField]
    private int num_topick_items2;
    private int num_picked_items2 = 0;

    [Header("Item 3")]
    [SerializeField]
    private Transform item3;
    [SerializeField]
    private int num_spawn_items3;
    [SerializeField]
    private int num_topick_items3;
    private int num_picked_items3 = 0;

    [Header("Item 4")]
    [SerializeField]
    private Transform item4;
    [SerializeField]
    private int num_spawn_items4;
    [SerializeField]
    private int num_topick_items4;
    private int num_picked_items4 = 0;

    private int sound_offs;

    private int _eatThingsCount = 0;

    private void Start() {
		_textTask.gameObject.SetActive(true);
		_textTask.text = _task1;
		// Slots 0 to 3 match item1 to item4. Eaten uses the same mapping, with Bread as slot 0,
		// Cheese as 1, Meat as 2 and Carrot as 3.
		_textsStatus[0].text = (num_picked_items1 + " / " + num_topick_items1);
        _textsStatus[1].text = (num_picked_items2 + " / " + num_topick_items2);
        _textsStatus[2].text = (num_picked_items3 + " / " + num_topick_items3);
        _textsStatus[3].text = (num_picked_items4 + " / " + num_topick_items4);
        StartCoroutine(ShowTask());

		audio_service = ServiceManager.GetInstance().GetService<AudioService>();
        spawn_objects = new List<Transform>();
        Reshuffle();
        SpawnItems();
    }

	/// <summary>
	/// Blanks the task banner after _timeShowingTask seconds of scaled time.
	/// </summary>
	private IEnumerator ShowTask() {
		yield return new WaitForSeconds(_timeShowingTask);
		_textTask.text = string.Empty;
	}

	public void Eaten(PickableItem.ItemType type) {
        switch (type) {
            case PickableItem.ItemType.Bread:
                num_picked_items1++;
                _textsStatus[0].text = (num_picked_items1 + " / " + num_topick_items1);
		        _textsStatus[0].GetComponent<ElementScaler>().StartScale();
                // Counts can go past the target, and the check is only ever turned on.
                if (num_picked_items1 >= num_topick_items1) {
	            	_checksStatus[0].SetActive(true);
	        	}
                break;
            case PickableItem.ItemType.Cheese:
                num_picked_items2++;
                _textsStatus[1].text = (num_picked_items2 + " / " + num_topick_items2);
		        _textsStatus[1].GetComponent<ElementScaler>().StartScale();
                if (num_picked_items2 >= num_topick_items2) {
	            	_checksStatus[1].SetActive(true);
	        	}
                break;
            case PickableItem.ItemType.Meat:
                num_picked_items3++;
                _textsStatus[2].text = (num_picked_items3 + " / " + num_topick_items3);
		        _textsStatus[2].GetComponent<ElementScaler>().StartScale();
                if (num_picked_items3 >= num_topick_items3) {
	            	_checksStatus[2].SetActive(true);
	        	}
                break;
            case PickableItem.ItemType.Carrot:
                num_picked_items4++;
                _textsStatus[3].text = (num_picked_items4 + " / " + num_topick_items4);
		        _textsStatus[3].GetComponent<ElementScaler>().StartScale();
                if (num_picked_items4 >= num_topick_items4) {
	            	_checksStatus[3].SetActive(true);
	        	}
                break;
        }
        // This runs after every item, so later items call SetVictory again, and LevelUI ignores
        // those calls once the game is over.
        if (CheckWin()) {
            FindObjectOfType<LevelUI>().SetVictory();
        }
    }

    private bool CheckWin() {
        return num_picked_items1 >= num_topick_items1 && num_picked_items2 >= num_topick_items2 && num_picked_items3 >= num_topick_items3 && num_picked_items4 >= num_topick_items4;
    }

    /// <summary>
    /// Swaps points only inside blocks of points_int, the blocks SpawnItems places from, so a point
    /// never leaves its block. With points_int = 4, that is two random swaps per block, which may
    /// swap a point with itself.
    /// </summary>
    private void Reshuffle() {
        for (int j = 0; j < spawn_points.Length / points_int; j++)
            for (int i = 0; i < points_int / 2; i++) {
                int pos1 = UnityEngine.Random.Range(points_int * j, points_int * (j+1));
                int pos2 = UnityEngine.Random.Range(points_int * j, points_int * (j+1));
                Transform tmp = spawn_points[pos1];
                spawn_points[pos1] = spawn_points[pos2];
                spawn_points[pos2] = tmp;
            }
        // Builds the prefab list as max_points_int rounds of item1 to item4, so with
        // max_points_int = 2 it holds eight entries, two of each kind.
        for (int i = 0; i < max_points_int; i++) {
            spawn_objects.Add(item1);
            spawn_objects.Add(item2);
            spawn_objects.Add(item3);
            spawn_objects.Add(item4);
        }
        // Makes eight random swaps across the whole list. A swap may pick the same index twice and
        // leave the list as it was.
        for (int i = 0; i < 4 * max_points_int; i++) {
            int pos1 = UnityEngine.Random.Range(0, 4 * max_points_int);
            int pos2 = UnityEngine.Random.Range(0, 4 * max_points_int);
            Transform tmp = spawn_objects[pos1];
            spawn_objects[pos1] = spawn_objects[pos2];
            spawn_objects[pos2] = tmp;
        }
    }
    private void SpawnItems() {
        int parent = 0;
        int[] shuffled_points = new int[num_int];
        for (int i = 0; i < num_int; i++) {
            shuffled_points[i] = i;
        }
        for (int i = 0; i < num_int; i++) {
            int pos1 = UnityEngine.Random.Range(0, num_int);
            int pos2 = UnityEngine.Random.Range(0, num_int);
            int tmp = shuffled_points[pos1];
            shuffled_points[pos1] = shuffled_points[pos2];
            shuffled_points[pos2] = tmp;
        }
        int iter = 0;
        // Walks num_int blocks and takes the first max_points_int points of each. For example, i =
        // 2 and j = 1 uses spawn_points[9] and the sixth prefab (iter = 5). Reshuffle only mixes
        // points inside a block, so each block always gets two items, at two of its four points
        // chosen at random.
        for (int i = 0; i < num_int; i++) {
            for (int j = 0; j < max_points_int; j++) {
                // Each copy keeps its prefab's own rotation, and only the position comes from the
                // spawn point.
                Quaternion rotation = spawn_objects[iter].rotation;
                Instantiate(spawn_objects[iter++], spawn_points[i * points_int + j].position, rotation);
            }
        }
    }
}

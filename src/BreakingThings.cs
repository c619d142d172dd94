/*
 * Tracks a level goal of breaking three kinds of brittle objects, with a "broken / required"
 * counter and a check mark for each kind. Start shows the task text, and the ShowTask coroutine
 * clears it after _timeShowingTask seconds. Each BrittleThing that breaks calls ThingIsBroken,
 * which plays a random shatter sound, may alert the NPC, then updates the matching counter and
 * reports victory to LevelUI once every count meets its target. audio_service is fetched in Start,
 * so breaks are expected to arrive only after Start has run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BreakingThings : MonoBehaviour
{
	private calvolor.services.AudioService audio_service;
	[SerializeField]
	private Text _textStatus;
	[SerializeField]
	private Text _textTask;
	[SerializeField]
	private Text[] _textsStatus;
	[SerializeField]
	private GameObject[] _checksStatus;
	[SerializeField]
	private float _timeShowingTask = 1;
	[SerializeField]
	private string _task1;

	[SerializeField]
	private int _brakeThingsNo;

	[SerializeField, Header("Thing 1")]
	private int num_tobreak_items1;

	private int num_broken_items1;
	[SerializeField, Header("Thing 2")]
	private int num_tobreak_items2;

	private int num_broken_items2;
	[SerializeField, Header("Thing 3")]
	private int num_tobreak_items3;
	private int num_broken_items3;
	/// <summary>
	/// Together with sound_offs, this picks a clip from audio_service._clips: a roll of
	/// 1..sound_count maps to index sound_offs + roll - 1, so 2 and 0 give index 0 or 1.
	/// </summary>
	int sound_count = 2;
	int sound_offs = 0;
	/// <summary>
	/// This is the hearing radius in world units; MakeNoise compares it squared.
	/// </summary>
	float dist_to_noise = 20;
	int _brokenThingsNo;

	// Use this for initialization
	void Start()
	{
		_textTask.transform.gameObject.SetActive(true);
		_textTask.text = _task1;
		_textsStatus[0].text = num_broken_items1 + " / " + num_tobreak_items1;
		_textsStatus[1].text = num_broken_items2 + " / " + num_tobreak_items2;
		_textsStatus[2].text = num_broken_items1 + " / " + num_tobreak_items3;
		StartCoroutine(ShowTask());
		audio_service = calvolor.services.ServiceManager.GetInstance().GetService<calvolor.services.AudioService>();
	}

	private IEnumerator ShowTask()
	{
		yield return new WaitForSeconds(_timeShowingTask);
		_textTask.text = string.Empty;
	}

	public void ThingIsBroken(Vector3 point, BrittleThing.ThingType type)
	{

		MakeNoise(point);
		print("thing broken");
		switch (type)
		{
			case BrittleThing.ThingType.Bottle:
				num_broken_items1++;
				_textsStatus[0].text = num_broken_items1 + " / " + num_tobreak_items1;
				_textsStatus[0].GetComponent<ElementScaler>().StartScale();
				// Using >= keeps the check mark on if more items break than the target requires.
				if (num_broken_items1 >= num_tobreak_items1)
				{
					_checksStatus[0].SetActive(true);
				}
				break;
			case BrittleThing.ThingType.Cup:
				num_broken_items2++;
				_textsStatus[1].text = num_broken_items2 + " / " + num_tobreak_items2;
				_textsStatus[1].GetComponent<ElementScaler>().StartScale();
				if (num_broken_items2 >= num_tobreak_items2)
				{
					_checksStatus[1].SetActive(true);
				}
				break;
			case BrittleThing.ThingType.Plate:
				num_broken_items3++;
				_textsStatus[2].text = num_broken_items3 + " / " + num_tobreak_items3;
				_textsStatus[2].GetComponent<ElementScaler>().StartScale();
				if (num_broken_items3 >= num_tobreak_items3)
				{
					_checksStatus[2].SetActive(true);
				}
				break;
		}



		print("brpken: " + num_broken_items1 + " " + num_broken_items2 + " " + num_broken_items3);
		if (CheckWin())
		{
			FindObjectOfType<LevelUI>().SetVictory();
		}
	}

	/// <summary>
	/// Returns true only when every broken count has reached its target, so a target of zero counts
	/// as already met.
	/// </summary>
	bool CheckWin()
	{
		return (!(num_broken_items1 < num_tobreak_items1)
			&& !(num_broken_items2 < num_tobreak_items2)
			&& !(num_broken_items3 < num_tobreak_items3)
			);
	}

	void MakeNoise(Vector3 point)
	{
		// The integer Random.Range excludes its upper bound, so with sound_count 2 this rolls 1 or
		// 2.
		int random = Random.Range(1, sound_count + 1);

		print(audio_service == null);
		audio_service.PlaySound(true, "Бой стекла " + random, false, audio_service._clips[sound_offs + random - 1]);

		// Only the first NPCAI found is alerted, and at least one must exist in the scene.
		NPCAI npc = FindObjectOfType<NPCAI>();
		// Squared lengths avoid a square root: a radius of 20 means a squared distance below 400.
		if ((point - npc.transform.position).sqrMagnitude < dist_to_noise * dist_to_noise)
		{
			npc.SetNoiseTarget(point);
		}
	}
}

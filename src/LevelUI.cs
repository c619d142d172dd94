/*
 * Owns the level's pause and end-of-game UI. SetLose and SetVictory share is_gameover, so only the
 * first outcome takes effect. Both set the Rat's is_disabled, switch the soundtrack and show an
 * ad; victory also opens the win panel after a delay and saves progress. Pause sets Time.timeScale
 * to 0, and the continue, restart, next-level and menu buttons set it back to 1, because the value
 * is global and carries over into the next scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using calvolor.services;

public class LevelUI : MonoBehaviour {
    [SerializeField]
    private GameObject _panelPause;
    [SerializeField]
    private GameObject _panelLose;
    [SerializeField]
    private GameObject _panelWin;
    [SerializeField]
    private Text text_win;
    [SerializeField]
    private Text text_lose;
    [SerializeField]
    private GameObject _panel_quest;
    [SerializeField]
    private GameObject _panel_pause_quest;

    [SerializeField]
    private GameObject _panelSettings;
    [SerializeField]
    private Slider _musicSlider;
    [SerializeField]
    private Slider _soundSlider;

    [SerializeField]
    private float _timeFinish = 1.5f;

    /// <summary>
    /// Assumes the first gameplay level sits at build index level_offset, so that index gives
    /// level 1.
    /// </summary>
    private int level_offset = 5;
    private bool is_gameover = false;

    public void Start() {
        text_win.text = "Level complited!";
        text_lose.text = "Level failed: ";
        _panel_quest.SetActive(true);
        _panel_pause_quest.SetActive(true);
    }

    public void ShowPausePanel() {
        Time.timeScale = 0;
        _panelPause.SetActive(true);
    }

    public void SetLose(string msg) {
        if (is_gameover) {
            return;
        }
        print("text: " + text_lose.text);
        is_gameover = true;
        AudioService.GetInstance().PlaySoundtrackSpec(2);
        FindObjectOfType<Rat>().is_disabled = true;
        // The message is appended once to the "Level failed: " text set in Start, because the
        // is_gameover guard stops any second call.
        text_lose.text += msg;
        Adsetus.ShowAd();
        Debug.Log("ads");
        _panelLose.SetActive(true);
    }

    public void SetVictory() {
        if (is_gameover) {
            return;
        }
        is_gameover = true;
        FindObjectOfType<Rat>().is_disabled = true;
        AudioService.GetInstance().PlaySoundtrackSpec(1);
        Adsetus.ShowAd();
        Debug.Log("ads");
        // TimeOut waits in scaled time, so the win panel appears _timeFinish seconds later unless
        // time is paused.
        StartCoroutine(TimeOut());
	int lvl_progress = PlayerPrefs.GetInt("LevelProgress", 0);
	// With level_offset 5, build index 7 gives level 3. A point is awarded and progress saved only
	// the first time a level beyond the saved one is won, so replays earn nothing.
	int cur_lvl = SceneManager.GetActiveScene().buildIndex + 1 - level_offset;
	if (cur_lvl > lvl_progress) {
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points", 0) + 1);
            PlayerPrefs.SetInt("LevelProgress", cur_lvl);
        }
    }

    public void OnButtonFinalScene() {
    	SceneManager.LoadScene("FinalScene");
    }

    public void OnButtonContinue() {
        _panelPause.SetActive(false);
        Time.timeScale = 1;
    }

    public void OnButtonRestart() {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnButtonNextLevel() {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void OnButtonToMenu() {
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    private IEnumerator TimeOut() {
        yield return new WaitForSeconds(_timeFinish);
        _panelWin.SetActive(true);
    }
}

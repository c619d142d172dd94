/*
 * Runs the main menu. It finds Model and View by tag and switches the View's panels: 0 is the main
 * panel, 1 is settings, and 2 is the quit prompt. It loads and saves music, sound and sensitivity
 * values in PlayerPrefs. While the settings panel is open, it pushes the slider values to
 * ConfigurationService every frame and updates the two audio icons. The music and sound buttons
 * act as mute toggles that remember the last audible value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using calvolor.services;

public class Controller_Menu : MonoBehaviour
{

    [SerializeField] private string _modelTag;
    private Model _model;

    [SerializeField] private string _viewTag;
    private View _view;

    [Header("Music and Sound Slider")]
    [SerializeField] private Slider _musicSlider;
    [SerializeField] private Slider _soundSlider;
    [SerializeField] private Slider _sensSlider;
    /// <summary>
    /// Value restored by the next unmute press. It starts at 0.5 in Start.
    /// </summary>
    private float _tempMusic;
    private float _tempSound;

    [SerializeField] private Sprite _OffAudio;
    [SerializeField] private Sprite _OnAudio;

    private bool _settings;

    // Use this for initialization
    private void Start()
    {
        //getting components
        _model = GameObject.FindGameObjectWithTag(_modelTag).GetComponent<Model>();
        _view = GameObject.FindGameObjectWithTag(_viewTag).GetComponent<View>();

        _view.PanelActiveAll(true);
        _view.PanelActiveOne(0);

        //setting service
        _tempMusic = 0.5f;
        _tempSound = 0.5f;

        // These reads pass no default, so a key that was never saved gives 0 here.
        // OnButtonSettings reads the same keys with a default of 1.
        _musicSlider.value = PlayerPrefs.GetFloat("Music_Value");
        _soundSlider.value = PlayerPrefs.GetFloat("Sound_Value");
        _sensSlider.value = PlayerPrefs.GetFloat("Sens_Value", 1f);

        ServiceManager.GetInstance().GetService<AudioService>().PlaySoundtrackSpec(3);
    }


    // Update is called once per frame
    void Update()
    {
        // changes according to the slider when on settings
        if (_settings)
        {


            // The service follows the sliders only while settings are open. PlayerPrefs are
            // written only when OnButtonSettingsBack is pressed.
            ServiceManager.GetInstance().GetService<ConfigurationService>().MusicVolume = _musicSlider.value;
            ServiceManager.GetInstance().GetService<ConfigurationService>().SoundsVolume = _soundSlider.value;

            // At 0.01 or above the icon shows _OffAudio, and at exactly 0 it shows _OnAudio.
            // Values between the two leave the icon as it was.
            if (_musicSlider.value >= 0.01f)
            {
                _view.ImageChange(0, _OffAudio);
            }
            else if (_musicSlider.value <= 0.0f)
            {
                _view.ImageChange(0, _OnAudio);
            }

            if (_soundSlider.value >= 0.01f)
            {
                _view.ImageChange(1, _OffAudio);
            }
            else if (_soundSlider.value <= 0.0f)
            {
                _view.ImageChange(1, _OnAudio);
            }

        }
    }

    public void OnButtonPlay()
    {
        // Calls Adsetus.ShowAd before the scene switch.
        Adsetus.ShowAd();
        SceneManager.LoadScene("ChoseLevel");
    }

    public void OnButtonCustomization()
    {
        // The customization button opens the scene named "Stats".
        SceneManager.LoadScene("Stats");
    }

    // on settings panel
    public void OnButtonSettings()
    {
        // Keys that were never saved read as 1, which is full volume and full sensitivity.
        _musicSlider.value = PlayerPrefs.GetFloat("Music_Value", 1f);
        _soundSlider.value = PlayerPrefs.GetFloat("Sound_Value", 1f);
        _sensSlider.value = PlayerPrefs.GetFloat("Sens_Value", 1f);

        _view.PanelActiveOne(1);
        _settings = true;
    }

    // on settings panel
    public void OnButtonSettingsBack()
    {
        // This is the only place the three settings are persisted.
        PlayerPrefs.SetFloat("Music_Value", _musicSlider.value);
        PlayerPrefs.SetFloat("Sound_Value", _soundSlider.value);
        PlayerPrefs.SetFloat("Sens_Value", _sensSlider.value);

        _view.PanelActiveOne(0);
        _settings = false;
    }

    // on main
    public void OnButtonTryQuit()
    {
        // Uses PanelActive rather than PanelActiveOne, so the quit prompt opens over the main
        // panel instead of replacing it.
        _view.PanelActive(2, true);
    }

    // on trying to quit
    public void OnButtonConfirmQuit()
    {
        Application.Quit();
    }

    // on trying to quit
    public void OnButtonDeclineQuit()
    {
        _view.PanelActive(2, false);
    }

    // music
    public void OnButtonMusic()
    {
        // For example, a slider at 0.8 is stored and set to 0, and the next press restores 0.8. If
        // the slider was dragged to 0 by hand, the restore uses the last stored value, or 0.5 if
        // none was stored.
        if (_musicSlider.value >= 0.01f)
        {
            _view.ImageChange(0, _OnAudio);

            _tempMusic = _musicSlider.value;
            _musicSlider.value = 0.0f;
        }
        else
        {
            _view.ImageChange(0, _OffAudio);
            _musicSlider.value = _tempMusic;
        }
    }

    // sound
    public void OnButtonSound()
    {
        if (_soundSlider.value >= 0.01f)
        {
            _view.ImageChange(1, _OnAudio);

            _tempSound = _soundSlider.value;
            _soundSlider.value = 0.0f;
        }
        else
        {
            _view.ImageChange(1, _OffAudio);
            _soundSlider.value = _tempSound;
        }
    }

    // reset tutorial progress
    public void OnButtonResetTutorial()
    {
        // Sets both tutorial flags back to 0.
        PlayerPrefs.SetInt("tut_1", 0);
        PlayerPrefs.SetInt("tut_2", 0);
    }

    // reset levels progress
    public void OnButtonResetLevels()
    {
        PlayerPrefs.SetInt("LevelProgress", 0);
    }

    public void OnButtonOpenLevels()
    {
        // Stores a level progress of 23, where OnButtonResetLevels stores 0.
        PlayerPrefs.SetInt("LevelProgress", 23);
    }
}

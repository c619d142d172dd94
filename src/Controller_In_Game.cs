using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using calvolor.services;

/// <summary>
/// Pause-menu controller. Panel 0 is the in-game view, 1 the pause panel, 2 the settings panel;
/// image 0 is the music icon and image 1 the sound icon.
/// </summary>
public class Controller_In_Game : MonoBehaviour
{

    [SerializeField] private string _modelTag;
    private Model _model;

    [SerializeField] private string _viewTag;
    private View _view;

    [Header("Music and Sound Slider")]
    [SerializeField] private Slider _musicSlider;
    [SerializeField] private Slider _soundSlider;
    float _tempMusic = 0.5f;
    float _tempSound = 0.5f;

    [SerializeField] private Sprite _OffAudio;
    [SerializeField] private Sprite _OnAudio;

    private bool _settings;

    // Use this for initialization
    void Start()
    {
        //getting components
        _model = GameObject.FindGameObjectWithTag(_modelTag).GetComponent<Model>();
        _view = GameObject.FindGameObjectWithTag(_viewTag).GetComponent<View>();

        _view.PanelActiveAll(true);
        _view.PanelActiveOne(0);

    }


    // Update is called once per frame
    void Update()
    {
        // Volumes are pushed to the configuration service every frame while settings are open, so
        // dragging a slider is heard at once.
        if (_settings)
        {

            ServiceManager.GetInstance().GetService<ConfigurationService>().MusicVolume = _musicSlider.value;
            ServiceManager.GetInstance().GetService<ConfigurationService>().SoundsVolume = _soundSlider.value;

            // Values between 0 and 0.01 match neither branch and leave the icon as it was.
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

    // while paused
    public void OnButtonPause()
    {
        _view.PanelActiveOne(1);
        // Time scale 0 stops physics, time-based movement and WaitForSeconds coroutines until
        // Continue sets it back to 1.
        Time.timeScale = 0;
    }

    // while paused
    public void OnButtonContinue()
    {
        _view.PanelActiveOne(0);
        Time.timeScale = 1;
    }

    // while paused
    public void OnButtonQuit()
    {
        Application.Quit();
    }

    // while paused
    public void OnButtonMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    // while paused
    public void OnButtonSettings()
    {
        // Prefs that were never saved read as full volume, as the configuration service starts.
        _musicSlider.value = PlayerPrefs.GetFloat("Music_Value", 1f);
        _soundSlider.value = PlayerPrefs.GetFloat("Sound_Value", 1f);

        _view.PanelActiveOne(2);
        _settings = true;
    }

    // while paused
    public void OnButtonSettingsBack()
    {
        // Volumes are written to prefs only when leaving settings; quitting from the settings
        // panel drops the changes.
        PlayerPrefs.SetFloat("Music_Value", _musicSlider.value);
        PlayerPrefs.SetFloat("Sound_Value", _soundSlider.value);

        _view.PanelActiveOne(1);
        _settings = false;
    }

    // while paused --> settings
    public void OnButtonMusic()
    {
        // Mute toggle: the current value is kept in _tempMusic and restored on the next press.
        // Before any mute _tempMusic is 0.5, as in the menu.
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

    // while paused --> settings
    public void OnButtonSound()
    {
        // Same toggle for sound; _tempSound starts at 0.5 too.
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
}

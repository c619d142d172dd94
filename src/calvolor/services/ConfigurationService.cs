using UnityEngine;

namespace calvolor.services
{
    /// <summary>
    /// Audio settings that the menus set while their settings panel is open; each change reaches
    /// every IOnAudioPreferenceChanged among the services at once.
    /// </summary>
    public class ConfigurationService : Service
    {
        private float _musicVolume = 1f;
        private float _soundsVolume = 1f;

        public float MusicVolume
        {
            get { return _musicVolume; }
            set
            {
                _musicVolume = value;
                foreach (IOnAudioPreferenceChanged listener in Listeners())
                    listener.OnMusicVolumeChanged(value);
            }
        }

        public float SoundsVolume
        {
            get { return _soundsVolume; }
            set
            {
                _soundsVolume = value;
                foreach (IOnAudioPreferenceChanged listener in Listeners())
                    listener.OnSoundVolumeChanged(value);
            }
        }

        private IOnAudioPreferenceChanged[] Listeners()
        {
            return ServiceManager.GetInstance().GetComponentsInChildren<IOnAudioPreferenceChanged>();
        }
    }
}

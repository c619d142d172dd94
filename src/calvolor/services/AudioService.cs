using System.Collections.Generic;
using UnityEngine;

namespace calvolor.services
{
    /// <summary>
    /// The game's music and sounds, on AudioSources of its own: one looping music source, and one
    /// source per named sound.
    /// </summary>
    public class AudioService : Service, IOnAudioPreferenceChanged
    {
        /// <summary>
        /// Level tracks by index: 1 calm, 4 alert.
        /// </summary>
        [SerializeField] private List<AudioClip> _soundtracks;
        /// <summary>
        /// Special tracks by index: 1 victory, 2 defeat, 3 menu.
        /// </summary>
        [SerializeField] private List<AudioClip> _soundtracksSpec;
        /// <summary>
        /// Sound clips that the levels pick from by index.
        /// </summary>
        public List<AudioClip> _clips;

        private AudioSource _music;
        private readonly Dictionary<string, AudioSource> _sounds = new Dictionary<string, AudioSource>();
        private float _soundsVolume = 1f;
        private bool _soundsOn = true;

        private void Awake()
        {
            _music = gameObject.AddComponent<AudioSource>();
            _music.loop = true;
        }

        /// <summary>
        /// The ServiceManager's AudioService.
        /// </summary>
        public static AudioService GetInstance()
        {
            return ServiceManager.GetInstance().GetService<AudioService>();
        }

        public void PlaySoundtrack(int index)
        {
            PlayMusic(_soundtracks[index]);
        }

        public void PlaySoundtrackSpec(int index)
        {
            PlayMusic(_soundtracksSpec[index]);
        }

        private void PlayMusic(AudioClip clip)
        {
            _music.clip = clip;
            _music.Play();
        }

        /// <summary>
        /// Starts the named sound, or stops it when play is false; a sound already playing is left
        /// alone, so a call each frame doesn't restart it.
        /// </summary>
        public void PlaySound(bool play, string name, bool loop, AudioClip clip)
        {
            AudioSource source;
            if (!_sounds.TryGetValue(name, out source))
            {
                if (!play)
                    return;
                source = gameObject.AddComponent<AudioSource>();
                source.volume = _soundsVolume;
                source.mute = !_soundsOn;
                _sounds.Add(name, source);
            }
            if (!play)
            {
                source.Stop();
            }
            else if (!source.isPlaying)
            {
                source.clip = clip;
                source.loop = loop;
                source.Play();
            }
        }

        public void OnSoundStatusChanged(bool state)
        {
            _soundsOn = state;
            foreach (AudioSource source in _sounds.Values)
                source.mute = !state;
        }

        public void OnMusicStatusChanged(bool state)
        {
            _music.mute = !state;
        }

        public void OnSoundVolumeChanged(float value)
        {
            _soundsVolume = value;
            foreach (AudioSource source in _sounds.Values)
                source.volume = value;
        }

        public void OnMusicVolumeChanged(float value)
        {
            _music.volume = value;
        }
    }
}

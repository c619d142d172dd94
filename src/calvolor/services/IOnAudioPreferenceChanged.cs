using UnityEngine;

namespace calvolor.services{

/// <summary>
/// Implemented by components that react to audio settings changes; volumes range from 0 to 1.
/// </summary>
public interface IOnAudioPreferenceChanged
{
    /// <summary>
    /// Устанавливает состояние включенности звуков
    /// </summary>
    void OnSoundStatusChanged(bool state);

    /// <summary>
    /// Устанавливает состояние включенности музыки
    /// </summary>
    void OnMusicStatusChanged(bool state);

    /// <summary>
    /// Устанавливает громкость звука
    /// </summary>
    /// <param name="value">значение громкости звука от 0f до 1</param>
    void OnSoundVolumeChanged(float value);

    /// <summary>
    /// Устанавливает громкость музыки
    /// </summary>
    /// <param name="value">значение громкости музыки от 0f до 1</param>
    void OnMusicVolumeChanged(float value);
}


}

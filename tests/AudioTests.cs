/*
 * Drive the audio service through the menu, the levels and direct PlaySound calls. They check
 * which clip the music source holds, the volume and mute each source takes from the settings, and
 * that one named sound keeps one source that a repeated call does not restart.
 */
using System.Linq;
using calvolor.services;
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
    [Fact]
    public void Music_follows_the_menu_settings_and_the_level_outcome()
    {
        Controller_Menu menu = StartGame();
        AudioService audio = AudioService.GetInstance();
        Assert.Equal("Special track 3", Music.clip.name);
        audio.PlaySound(true, "Bell", true, audio._clips[0]);
        // Music reads the first AudioSource on the service, so the bell is taken as the second.
        AudioSource bell = audio.GetComponents<AudioSource>()[1];

        menu.OnButtonSettings();
        Slider("Music").value = 0.4f;
        Slider("Sound").value = 0.7f;
        Host.Frame();
        Assert.Equal((0.4f, 0.7f), (Music.volume, bell.volume));
        menu.OnButtonMusic();
        Host.Frame();
        // Turning the music off shows as volume 0 on its source once a frame has passed.
        Assert.Equal(0f, Music.volume);

        Level();
        Find<LevelUI>().SetVictory();
        Assert.Equal("Special track 1", Music.clip.name);
        Find<LevelUI>().OnButtonRestart();
        Host.Frame();
        Host.Frame();
        Find<LevelUI>().SetLose("caught");
        Assert.Equal("Special track 2", Music.clip.name);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void A_named_sound_plays_once_at_a_time_and_stops_on_request()
    {
        StartGame();
        AudioService audio = AudioService.GetInstance();
        audio.OnSoundVolumeChanged(0.25f);
        audio.OnSoundStatusChanged(false);
        audio.PlaySound(true, "Step", false, audio._clips[0]);
        AudioSource step = audio.GetComponents<AudioSource>().Last();
        Assert.Equal((0.25f, true), (step.volume, step.mute));
        Host.Run(1f);
        // A second call for the same name while it plays leaves the first clip running, so the
        // source keeps Sound 0 and a time past 0.9 s.
        audio.PlaySound(true, "Step", false, audio._clips[1]);
        Assert.Equal("Sound 0", step.clip.name);
        Assert.True(step.time > 0.9f);

        // Stopping by name and then playing again restarts the source from time 0 with the new
        // clip.
        audio.PlaySound(false, "Step", false, null);
        Assert.False(step.isPlaying);
        audio.PlaySound(true, "Step", false, audio._clips[1]);
        Assert.Equal(("Sound 1", 0f), (step.clip.name, step.time));
        Host.Run(60.1f, 0.5f);
        Assert.False(step.isPlaying);
    }
}

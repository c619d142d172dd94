/*
 * Tests drive the game's menus in-process through the GameTest host, and in one case as a separate
 * console run of the built program fed through standard input. The in-process tests seed
 * PlayerPrefs before StartGame or Level so that the controllers read those values on start. They
 * then call button handlers directly and check panel flags, slider values, icon sprite names and
 * saved prefs. Scene changes are checked through Active only after a Host.Frame, because a
 * handler's load is only seen a frame later.
 */
using System;
using System.Diagnostics;
using System.Linq;
using calvolor.services;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void The_start_shows_the_menu_after_loading_and_keeps_the_services()
    {
        SceneManager.LoadScene(0);
        Host.Frame(0);
        ServiceManager manager = ServiceManager.GetInstance();
        // Together with the next run this brackets the loading screen: it is still Loading at 1.9
        // s and shows Menu by 2.1 s.
        Host.Run(1.9f);
        Assert.Equal("Loading", Active);

        Host.Run(0.2f);
        Assert.Equal("Menu", Active);
        Assert.Null(Find<Loading>());
        Assert.True(manager);
        Assert.NotNull(manager.GetService<AudioService>());
        Assert.NotNull(manager.GetService<ConfigurationService>());
        Assert.Equal("Special track 3", Music.clip.name);
        Assert.True(Music.isPlaying && Music.loop);
    }

    /// <summary>The README's walk, typed into the start; one screen is printed a line.</summary>
    [Fact]
    public void The_start_reaches_every_screen_its_menus_open()
    {
        var start = Process.Start(new ProcessStartInfo("dotnet", "Example.dll")
            { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true });
        start.StandardInput.Write("OnButtonPlay\nOnButtonLevelStart 7\nOnButtonLevelStart 5\nOnButtonPause\nOnButtonContinue\n" +
            "SetVictory\nOnButtonNextLevel\nSetVictory\nOnButtonToMenu\nOnButtonCustomization\nUpdateStamina\nBack\n" +
            "OnButtonPlay\nOnButtonLevelStart 7\nSetLose caught by the cook\nOnButtonFinalScene\nOnButtonMenu\n");
        start.StandardInput.Close();
        // Each screen begins after "scene: ", and Skip(1) drops any output before the first one.
        // That leaves 18 screens: the opening Menu plus one for each of the 17 commands.
        string[] screens = start.StandardOutput.ReadToEnd().Split("scene: ").Skip(1).ToArray();
        start.WaitForExit();
        // Traced by command: the first "OnButtonLevelStart 7" leaves ChoseLevel unchanged, but
        // after two SetVictory commands it opens Level 3. The second victory, at index 8, shows
        // the Win panel on Level 2.
        Assert.Equal(new[] { "Menu", "ChoseLevel", "ChoseLevel", "Level 1", "Level 1", "Level 1", "Level 1", "Level 2", "Level 2",
            "Menu", "Stats", "Stats", "Menu", "ChoseLevel", "Level 3", "Level 3", "FinalScene", "Menu" }, screens.Select(s => s.Split('\n')[0]));
        Assert.Contains("panels: Pause, Quest panel", screens[4]);
        Assert.Contains("panels: Game, Quest panel", screens[5]);
        Assert.Contains("panels: Game, Win panel", screens[8]);
        // After two victories the stats screen shows 2 points; one UpdateStamina spends both and
        // raises stamina from 3 to 3.5.
        Assert.Contains("texts: Stamina '3', Accel '1.5', Jump '10', Points '2'", screens[10]);
        Assert.Contains("texts: Stamina '3.5', Accel '1.5', Jump '10', Points '0'", screens[11]);
        Assert.Contains("Lose text 'Level failed: caught by the cook'", screens[15]);
    }

    [Fact]
    public void The_main_menu_sets_sound_navigates_and_resets_progress()
    {
        PlayerPrefs.SetFloat("Music_Value", 0.8f);
        PlayerPrefs.SetFloat("Sound_Value", 0.6f);
        Controller_Menu menu = StartGame();
        View view = Find<View>();
        Slider music = Slider("Music"), sound = Slider("Sound");
        Image musicIcon = view.Images[0].GetComponent<Image>(), soundIcon = view.Images[1].GetComponent<Image>();
        // The panels are the main panel, settings and quit confirmation, in that order, as the
        // later steps show.
        Assert.Equal(new[] { true, false, false }, view.Panels.Select(p => p.activeSelf));
        Assert.Equal(0.8f, music.value);
        Assert.Equal(1f, Slider("Sensitivity").value);

        menu.OnButtonSettings();
        Host.Frame();
        Assert.Equal(new[] { false, true, false }, view.Panels.Select(p => p.activeSelf));
        // OffAudio is the icon shown while sound is audible. The first press of each button mutes
        // to 0 and shows OnAudio; the second press restores the values seeded above.
        Assert.Equal("OffAudio", musicIcon.sprite.name);
        menu.OnButtonMusic();
        menu.OnButtonSound();
        Assert.Equal((0f, 0f), (music.value, sound.value));
        Assert.Equal(("OnAudio", "OnAudio"), (musicIcon.sprite.name, soundIcon.sprite.name));
        menu.OnButtonMusic();
        menu.OnButtonSound();
        Assert.Equal((0.8f, 0.6f), (music.value, sound.value));
        Assert.Equal(("OffAudio", "OffAudio"), (musicIcon.sprite.name, soundIcon.sprite.name));
        music.value = 0.3f;
        menu.OnButtonSettingsBack();
        // Values reach PlayerPrefs when settings are left. Sens_Value was never seeded, so it is
        // saved at the slider's 1.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music_Value"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Sens_Value"));
        Assert.True(view.Panels[0].activeSelf);

        menu.OnButtonTryQuit();
        Assert.True(view.Panels[0].activeSelf && view.Panels[2].activeSelf);
        menu.OnButtonDeclineQuit();
        Assert.False(view.Panels[2].activeSelf);

        PlayerPrefs.SetInt("tut_1", 1);
        PlayerPrefs.SetInt("tut_2", 1);
        menu.OnButtonOpenLevels();
        // OpenLevels stores 23 as progress. The reads below pass 1 as the default, so a 0 shows
        // each key was written as 0 rather than deleted.
        Assert.Equal(23, PlayerPrefs.GetInt("LevelProgress"));
        menu.OnButtonResetTutorial();
        menu.OnButtonResetLevels();
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("tut_1", 1), PlayerPrefs.GetInt("tut_2", 1), PlayerPrefs.GetInt("LevelProgress", 1)));

        menu.OnButtonCustomization();
        Host.Frame();
        Assert.Equal("Stats", Active);
        Load("Menu");
        Find<Controller_Menu>().OnButtonPlay();
        // Pressing Play writes a log line with this prefix at once, while the scene change is only
        // seen after the next frame.
        Assert.Contains(Log, m => m.StartsWith("Adsetus"));
        Host.Frame();
        Assert.Equal("ChoseLevel", Active);
    }

    [Fact]
    public void Settings_open_at_full_volume_and_unmuting_music_never_muted_restores_half_volume()
    {
        Controller_Menu menu = StartGame();
        menu.OnButtonSettings();
        // With no Music_Value seeded, settings open at 1. Unmuting from a slider dragged to 0
        // gives 0.5, in the menu and in the game alike.
        Assert.Equal(1f, Slider("Music").value);
        Slider("Music").value = 0;
        menu.OnButtonMusic();
        Assert.Equal(0.5f, Slider("Music").value);
        Level();
        var game = Find<Controller_In_Game>();
        game.OnButtonSettings();
        Slider("Music").value = 0;
        game.OnButtonMusic();
        Assert.Equal(0.5f, Slider("Music").value);
    }
}

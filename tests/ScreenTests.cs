/*
 * Tests load the level select, stats, customization and in-game screens, call their button
 * handlers, and read private UI fields through Field by name. Swipe feeds a press and a release
 * one frame apart. Area and Labels read which district button is active and the previous|next
 * captions. Values written on one screen are read by the next, as when upgrades saved on the stats
 * screen set the jump in a later level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
    private static void Swipe(float fromX, float fromY, float toX, float toY)
    {
        // Presses at the start point for one frame, then releases at the end point on the next
        // frame.
        Host.SetMouse(new Vector3(fromX, fromY, 0), true);
        Host.Frame();
        Host.SetMouse(new Vector3(toX, toY, 0), false);
        Host.Frame();
    }

    /// <summary>
    /// Throws unless exactly one area button is active.
    /// </summary>
    private static string Area => Field<System.Collections.Generic.List<GameObject>>(Find<Controller_ChoseLevel>(), "_areaButton").Single(a => a.activeSelf).name;
    private static string Labels => Field<Text>(Find<Controller_ChoseLevel>(), "_backText").text + "|" + Field<Text>(Find<Controller_ChoseLevel>(), "_nextText").text;

    [Fact]
    public void Level_select_shows_progress_starts_open_levels_and_swipes_between_districts()
    {
        PlayerPrefs.SetInt("LevelProgress", 2);
        Load("ChoseLevel");
        View view = Find<View>();
        Image background = GameObject.FindWithTag("Background").GetComponent<Image>();
        // With progress 2, the first two level images show completed, the third shows open and the
        // rest show closed.
        Assert.Equal(new[] { "_completedImage", "_completedImage", "_openImage", "_closedImage", "_closedImage" },
            view.Images.Take(5).Select(i => i.GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { true, false, false, false, false }, view.Panels.Select(p => p.activeSelf));
        Assert.Equal(("Tavern area", "_bg_img_tavern1"), (Area, background.sprite.name));

        // A mostly horizontal swipe to the left moves forward, from Tavern to Barracks to Castle.
        // The labels name the districts on either side, wrapping round, and the background changes
        // with the district.
        Swipe(500, 300, 100, 350);
        Assert.Equal(("Barracks area", "Tavern|Castle", "_bg_img_barracks1"), (Area, Labels, background.sprite.name));
        Transform spinning = GameObject.FindWithTag("BarracksButton").transform;
        // The newly shown Barracks button spins, then rests at identity rotation after 1.8 s.
        Host.Run(0.8f);
        Assert.NotEqual(0f, spinning.eulerAngles.y);
        Host.Run(1f);
        Assert.Equal(Quaternion.identity.eulerAngles, spinning.eulerAngles);
        Swipe(500, 300, 100, 300);
        Assert.Equal(("Castle area", "Barracks|Tavern"), (Area, Labels));
        // A mostly vertical swipe leaves the district unchanged.
        Swipe(100, 100, 150, 500);
        Assert.Equal("Castle area", Area);
        // A swipe to the right goes back one district.
        Swipe(100, 300, 500, 300);
        Assert.Equal(("Barracks area", "Tavern|Castle", "_backgroundCastle"), (Area, Labels, Field<Image>(Find<Controller_ChoseLevel>(), "_nextImg").sprite.name));
        Swipe(100, 300, 500, 300);
        Assert.Equal(("Tavern area", "Castle|Barracks"), (Area, Labels));

        Controller_ChoseLevel chose = Find<Controller_ChoseLevel>();
        chose.OnButtonCastle();
        Assert.Equal(new[] { false, false, false, true, false }, view.Panels.Select(p => p.activeSelf));
        chose.OnButtonMainPanel();
        // With progress 2, level 8 does not start and the main panel stays. Level 7 shows panel 4
        // and loads Level 3 a frame later.
        chose.OnButtonLevelStart(8);
        Host.Frame();
        Assert.Equal("ChoseLevel", Active);
        Assert.True(view.Panels[0].activeSelf);
        chose.OnButtonLevelStart(7);
        Assert.True(view.Panels[4].activeSelf);
        Host.Frame();
        Assert.Equal("Level 3", Active);

        Load("ChoseLevel");
        Find<Controller_ChoseLevel>().OnButtonStats();
        Host.Frame();
        Assert.Equal("Stats", Active);
        Load("ChoseLevel");
        Find<Controller_ChoseLevel>().OnButtonMenu();
        Host.Frame();
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void Stats_upgrades_cost_two_points_stop_at_four_levels_and_are_saved()
    {
        PlayerPrefs.SetInt("Points", 15);
        Load("Stats");
        StatsControl stats = Find<StatsControl>();
        // Texts joins stamina, speed multiplier, jump and points. Filled counts a bar as filled
        // when its colour has green at 1 and red at 0.
        string Texts() => string.Join(" ", new[] { "text_stamina", "text_accel_mult", "text_jump", "text_points" }.Select(f => Field<Text>(Find<StatsControl>(), f).text));
        bool[] Filled(string bars) => Field<Image[]>(Find<StatsControl>(), bars).Select(b => b.color.g == 1 && b.color.r == 0).ToArray();
        Assert.Equal("3 1.5 10 15", Texts());

        stats.UpdateStamina();
        stats.UpdateStamina();
        for (int i = 0; i < 4; i++) stats.UpdateJump();
        // Each upgrade costs 2 points. Two stamina upgrades (+0.5 each, 3 to 4) and four jump
        // upgrades (+2 each, 10 to 18) spend 12 of 15 points, leaving 3. Four jump levels disable
        // that button.
        Assert.Equal("4 1.5 18 3", Texts());
        Assert.Equal(new[] { true, true, false, false }, Filled("stamina_bars"));
        Assert.False(Field<Button>(stats, "up_jump_btn").interactable);
        Assert.True(Field<Button>(stats, "up_stamina_btn").interactable);
        // This speed upgrade takes 1.5 to 2 and leaves 1 point, which disables stamina. The second
        // call is refused, so the texts still read 4 2 18 1.
        stats.UpdateAccelMult();
        Assert.False(Field<Button>(stats, "up_stamina_btn").interactable);
        stats.UpdateAccelMult();
        Assert.Equal("4 2 18 1", Texts());
        Level();
        Find<PlayerControlTPS>().Jump();
        // The upgraded jump of 18 is used in the level.
        Assert.Equal(18f, Find<Rigidbody>().velocity.y);

        Load("Stats");
        stats = Find<StatsControl>();
        Assert.Equal("4 2 18 1", Texts());
        Assert.Equal(new[] { true, true, true, true }, Filled("jump_bars"));
        // Next swaps to the skins panel and shows objs; Back returns to the stats panel.
        stats.Next();
        Assert.Equal((false, true, true), (Field<GameObject>(stats, "panel_stats").activeSelf,
            Field<GameObject>(stats, "panel_skins").activeSelf, Field<GameObject>(stats, "objs").activeSelf));
        stats.Back();
        Assert.True(Field<GameObject>(stats, "panel_stats").activeSelf);
        // Reset restores 3, 1.5 and 10, clears the points and empties the bars; SetDefaults then
        // leaves 1 point.
        stats.Reset();
        Assert.Equal("3 1.5 10 0", Texts());
        Assert.Equal(new[] { false, false, false, false }, Filled("jump_bars"));
        Assert.Equal((10f, 0), (PlayerPrefs.GetFloat("Jump"), PlayerPrefs.GetInt("Points")));
        stats.SetDefaults();
        Assert.Equal(1, PlayerPrefs.GetInt("Points"));
        stats.Back();
        Host.Frame();
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void Customization_shows_its_first_panel_and_goes_back_to_the_menu()
    {
        Load("Stats", () =>
        {
            new GameObject("Model") { tag = "Model" }.AddComponent<Model>();
            Scenes.ModelView(Scenes.Objects("Skins", "Colors"), Scenes.Objects());
            Host.Set(new GameObject("Controller_Customization").AddComponent<Controller_Customization>(), "_modelTag", "Model", "_viewTag", "View");
        });
        Assert.Equal(new[] { true, false }, Find<View>().Panels.Select(p => p.activeSelf));
        Find<Controller_Customization>().OnButtonBackToMenu();
        Host.Frame();
        Assert.Equal("Menu", Active);
    }

    [Fact]
    public void In_game_pause_stops_time_and_its_settings_set_and_mute_the_sound()
    {
        PlayerPrefs.SetFloat("Music_Value", 0.7f);
        Level();
        var game = Find<Controller_In_Game>();
        View view = Find<View>();
        string Icons() => string.Join(" ", view.Images.Select(i => i.GetComponent<Image>().sprite.name));
        game.OnButtonPause();
        float time = Time.time;
        Host.Run(1f);
        // While paused, timeScale is 0 and Time.time does not advance over the run.
        Assert.Equal((0f, time, true), (Time.timeScale, Time.time, view.Panels[1].activeSelf));
        game.OnButtonContinue();
        Assert.Equal((1f, true), (Time.timeScale, view.Panels[0].activeSelf));

        game.OnButtonSettings();
        Host.Frame();
        Assert.True(view.Panels[2].activeSelf);
        // Music volume starts at the seeded 0.7 and Sound at 1; the OffAudio icon marks channels
        // that are audible.
        Assert.Equal((0.7f, 1f), (Music.volume, Slider("Sound").value));
        Assert.Equal("OffAudio OffAudio", Icons());
        game.OnButtonMusic();
        Host.Frame();
        // Muting music drops its volume to 0 after a frame and flips only its icon; the second
        // press restores 0.7.
        Assert.Equal((0f, "OnAudio OffAudio"), (Music.volume, Icons()));
        game.OnButtonMusic();
        game.OnButtonSound();
        Assert.Equal((0.7f, 0f), (Slider("Music").value, Slider("Sound").value));
        Slider("Music").value = 0.2f;
        game.OnButtonSettingsBack();
        // Leaving settings saves the slider value and returns to the pause panel.
        Assert.Equal((0.2f, true), (PlayerPrefs.GetFloat("Music_Value"), view.Panels[1].activeSelf));
        game.OnButtonPause();
        game.OnButtonMenu();
        Host.Frame();
        // Going to the menu from pause restores timeScale to 1.
        Assert.Equal(("Menu", 1f), (Active, Time.timeScale));
    }
}

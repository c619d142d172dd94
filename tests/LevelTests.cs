/*
 * Play levels built by the start, alone or with a tutorial, timers or breakable things. The tests
 * check the lose and win panels, stored points and progress, pausing, the buttons to other scenes
 * and the way back through Loading, the tutorial's hold on rat and timer, and breaking things
 * toward the level's targets. UiPanel reads a LevelUI panel field, and Restart presses Restart and
 * runs two frames for the reload.
 */
using System.Linq;
using calvolor.services;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    private static GameObject UiPanel(string field) => Field<GameObject>(Find<LevelUI>(), field);

    private static void Restart()
    {
        Find<LevelUI>().OnButtonRestart();
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void A_loss_shows_its_message_once_and_only_a_first_victory_gives_a_point_and_progress()
    {
        Level();
        Assert.True(UiPanel("_panel_quest").activeSelf && UiPanel("_panel_pause_quest").activeSelf);
        Find<LevelUI>().SetLose("time out");
        // Only the first outcome counts: the second loss keeps the first message, and a victory
        // after a loss shows no win panel and gives no point.
        Find<LevelUI>().SetLose("again");
        Find<LevelUI>().SetVictory();
        Host.Run(2f);
        Assert.Equal("Level failed: time out", Field<Text>(Find<LevelUI>(), "text_lose").text);
        Assert.True(UiPanel("_panelLose").activeSelf && Find<Rat>().is_disabled);
        Assert.False(UiPanel("_panelWin").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Points"));
        // The loss also logs a line beginning with Adsetus, which the log handler of GameTest
        // records.
        Assert.Contains(Log, m => m.StartsWith("Adsetus"));

        Restart();
        Find<LevelUI>().SetVictory();
        // The win panel appears between 1.4 and 1.6 s after the victory.
        Host.Run(1.4f);
        Assert.False(UiPanel("_panelWin").activeSelf);
        Host.Run(0.2f);
        Assert.Equal("Level complited!", Field<Text>(Find<LevelUI>(), "text_win").text);
        Assert.True(UiPanel("_panelWin").activeSelf);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Points"), PlayerPrefs.GetInt("LevelProgress")));
        Restart();
        // A second victory on the same level adds neither a point nor progress.
        Find<LevelUI>().SetVictory();
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Points"), PlayerPrefs.GetInt("LevelProgress")));
    }

    [Fact]
    public void Level_buttons_lead_on_and_the_final_scene_returns_through_loading()
    {
        Level();
        Find<LevelUI>().ShowPausePanel();
        Assert.True(UiPanel("_panelPause").activeSelf && Time.timeScale == 0);
        Find<LevelUI>().OnButtonContinue();
        Assert.False(UiPanel("_panelPause").activeSelf || Time.timeScale == 0);
        Find<LevelUI>().ShowPausePanel();
        // Next level, pressed while paused, loads Level 2 (build index 6) and restores time scale
        // 1.
        Find<LevelUI>().OnButtonNextLevel();
        Host.Frame();
        Assert.Equal(("Level 2", 6, 1f), (Active, SceneManager.GetActiveScene().buildIndex, Time.timeScale));

        ServiceManager services = ServiceManager.GetInstance();
        // Each button is pressed in a freshly loaded Level 1; the last one, FinalScene, leaves
        // that scene active.
        foreach (System.Action<LevelUI> button in new System.Action<LevelUI>[] { ui => ui.OnButtonToMenu(), ui => ui.OnButtonFinalScene() })
        {
            Load("Level 1");
            button(Find<LevelUI>());
            Host.Frame();
        }
        Assert.Equal("FinalScene", Active);
        Find<FinalScene>().OnButtonMenu();
        Host.Frame();
        Assert.Equal("Loading", Active);
        Host.Run(2.1f);
        Assert.Equal("Menu", Active);
        // Returning through Loading keeps the same ServiceManager and leaves a single
        // AudioService.
        Assert.Same(services, ServiceManager.GetInstance());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioService>());
    }

    [Fact]
    public void The_tutorial_holds_rat_and_timer_until_its_last_step_then_time_runs_out()
    {
        GameObject[] steps = null;
        Text timer = null, simple = null;
        Level(() =>
        {
            new GameObject("WLSystem").AddComponent<WLSystem>().rat = Find<Rat>();
            timer = Text("Timer");
            timer.gameObject.SetActive(false);
            Host.Set(new GameObject("NewTimer").AddComponent<NewTimer>(), "mode", NewTimer.Mode.Timed, "_timer", timer);
            steps = Checks(2);
            Host.Set(new GameObject("Tutorial").AddComponent<Tutorial>(), "tuts", steps, "ind_level", 1);
            simple = Text("Simple timer");
            Host.Set(new GameObject("SimpleTimer").AddComponent<SimpleTimer>(), "_timer", simple, "targetTime", 5f);
        });
        Rat rat = Find<Rat>();
        Host.Run(2f);
        Assert.True(rat.is_disabled && steps[0].activeSelf && timer.gameObject.activeSelf);
        Assert.Equal("", timer.text);
        // The simple timer counts down from 5 even while the tutorial holds, so it reads just
        // under 3 after the load's frames and the 2 s run.
        Assert.StartsWith("Time left2.9", simple.text);
        Find<Tutorial>().NextTutorial();
        Assert.Equal(new[] { false, true }, steps.Select(s => s.activeSelf));
        Find<Tutorial>().NextTutorial();
        Host.Frame();
        // The second step ends the tutorial: after a frame the rat is free and tut_1 is stored as
        // 1.
        Assert.False(rat.is_disabled || steps.Any(s => s.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("tut_1"));
        Host.Run(1f);
        Assert.Equal("Time left: 178", timer.text);

        // The timed countdown then runs out within 179 s, shown by both WLSystem flags and the
        // time-out message.
        Host.Run(179f, 0.1f);
        Assert.True(Find<WLSystem>().Dead && Find<WLSystem>().Gameover);
        Assert.False(timer.gameObject.activeSelf);
        Assert.Equal("Level failed: time out", Field<Text>(Find<LevelUI>(), "text_lose").text);
        Restart();
        // The rebuilt level runs the tutorial setup again, yet with tut_1 stored the rat starts
        // free and no step object is found.
        Assert.False(Find<Rat>().is_disabled || UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name.StartsWith("Check")));
    }

    [Fact]
    public void A_hard_hit_breaks_a_thing_once_into_fragments_and_meeting_every_target_wins()
    {
        BreakingThings breaking = null;
        Collider bottle = null, cup = null;
        Level(() =>
        {
            Guard("Guard", new Vector3(50, 0, 0));
            breaking = Breaking(1, 1, 0);
            bottle = Brittle(BrittleThing.ThingType.Bottle, new Vector3(0, 1, 0), breaking);
            cup = Brittle(BrittleThing.ThingType.Cup, new Vector3(2, 1, 0), breaking);
        });
        Text[] statuses = Field<Text[]>(breaking, "_textsStatus");
        // A hit at 9 upward leaves the bottle whole. One at 12 downward breaks it, and the same
        // hit again adds nothing.
        Host.Collide(bottle, RatCollider, new Vector3(0, 9, 0));
        Assert.Equal("0 / 1", statuses[0].text);
        Host.Collide(bottle, RatCollider, new Vector3(0, -12, 0));
        Host.Collide(bottle, RatCollider, new Vector3(0, -12, 0));
        Assert.Equal("1 / 1", statuses[0].text);
        Assert.True(Field<GameObject[]>(breaking, "_checksStatus")[0].activeSelf);
        Assert.Contains(AudioService.GetInstance().GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name.StartsWith("Sound"));
        Host.Frame();
        Host.Frame();
        // Two frames later the bottle is gone, and the two triangles of its mesh remain as two
        // fragments.
        Assert.False(bottle);
        Assert.Equal(2, Fragments());
        Assert.False(Find<Rat>().is_disabled);

        // With the cup target met and no plates needed, every target is met and the rat is
        // disabled. 5 s later the fragments are gone and the win panel shows.
        Host.Collide(cup, RatCollider, new Vector3(15, 0, 0));
        Assert.Equal("1 / 1", statuses[1].text);
        Assert.True(Find<Rat>().is_disabled);
        Host.Run(5f);
        Assert.Equal(0, Fragments());
        Assert.True(UiPanel("_panelWin").activeSelf);
    }

    private static int Fragments() => UnityEngine.Object.FindObjectsOfType<Rigidbody>().Count(b => b.name.StartsWith("Triangle"));
}

/*
 * Tests place scenery and NPC components into a loaded level, run frames, then read transforms,
 * animator flags, light colours and audio. Components are created through Add, which attaches the
 * listed types before the tested one. One test also checks the win counter on a shared
 * WLSystem/EventSystem object and which clips the audio service plays.
 */
using System.Collections.Generic;
using System.Linq;
using calvolor.services;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class SceneryTests : GameTest
{
    /// <summary>
    /// Unity runs Awake inside AddComponent, so the companions in with are added first and are
    /// already present when T's Awake looks for them.
    /// </summary>
    private static T Add<T>(string name, params System.Type[] with) where T : Component
    {
        var go = new GameObject(name);
        foreach (System.Type type in with) go.AddComponent(type);
        return go.AddComponent<T>();
    }

    [Fact]
    public void Ambient_npcs_walk_their_rounds_the_king_sits_on_his_throne_and_the_bard_plays()
    {
        Transform[] round = null, points = null;
        Level(() =>
        {
            round = Points(3, 4, 10);
            // The third round point is moved off the line of the first two.
            round[2].position = new Vector3(4, 0, 14);
            Host.Set(Add<NPCKing>("King", typeof(NavMeshAgent), typeof(Animator)),
                "locations", new List<Location> { new Location { targets = round } }, "init_target", round[0]);
            Add<NPCBard>("Bard", typeof(Animator));
            points = Points(2, 4, -10);
            Host.Set(Add<AgentTest>("Walker", typeof(NavMeshAgent)), "points", points);
            Add<TestAgent>("Follower", typeof(NavMeshAgent)).target = Find<Rat>().transform;
        });
        Transform king = Find<NPCKing>().transform, walker = Find<AgentTest>().transform;
        Animator kingAnimator = king.GetComponent<Animator>(), bard = Find<NPCBard>().GetComponent<Animator>();
        var visits = new List<int>();
        // Over 360 frames, each point the walker stands on exactly is recorded once per arrival,
        // so visits lists the walk order, expected to start 0, 1, 0.
        for (int i = 0; i < 360; i++)
        {
            Host.Frame();
            int at = System.Array.FindIndex(points, p => p.position == walker.position);
            if (at >= 0 && (visits.Count == 0 || visits.Last() != at)) visits.Add(at);
        }
        Assert.Equal(new[] { 0, 1, 0 }, visits.Take(3));
        // The king reaches round[0] and sits. StandUp is still false here, is set 3.6 s later, and
        // he leaves the seat within 0.5 s more.
        Assert.True(kingAnimator.GetBool("SitDown"));
        Assert.Equal(round[0].position, king.position);
        Assert.False(kingAnimator.GetBool("StandUp"));
        Host.Run(3.6f);
        Assert.True(kingAnimator.GetBool("StandUp"));
        Host.Run(0.5f);
        Assert.NotEqual(round[0].position, king.position);
        // The bard's animator runs at a speed other than 1 and has Blink set.
        Assert.NotEqual(1f, bard.speed);
        Assert.True(bard.GetBool("Blink"));

        Find<Rat>().transform.position = new Vector3(5, 0, 5);
        Host.Frame();
        // The follower's destination tracks the rat after one frame.
        Assert.Equal(new Vector3(5, 0, 5), Find<TestAgent>().GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void First_person_hp_shows_and_marks_dead_at_zero_and_a_dead_enemy_counts_a_win_and_goes()
    {
        HPPlayer hp = null;
        HPEnemy enemy = null;
        Load("Level 1", () =>
        {
            GameObject root = new GameObject("WLSystem");
            root.AddComponent<EventSystem>();
            root.AddComponent<WLSystem>();
            new GameObject("Player") { tag = "Player" }.AddComponent<FirstPersonController>();
            // The HP component gets one step clip and one jump clip; their names end in 0 and are
            // what Sounds reports.
            hp = Host.Set(Add<HPPlayer>("HP"), "_hpBar", new GameObject("HP bar").AddComponent<Image>(), "_hpText", Text("HP text"),
                "_stepSounds", Scenes.Clips("Step", 1)[0], "_jumpSounds", Scenes.Clips("Jump", 1)[0]);
            hp.transform.SetParent(root.transform);
            enemy = Add<HPEnemy>("Enemy", typeof(NavMeshAgent));
            enemy.transform.SetParent(root.transform);
            Add<Animator>("Enemy model").transform.SetParent(enemy.transform);
            enemy.gameObject.AddComponent<AI>().DamageIMG = new GameObject("Damage").AddComponent<Image>();
            Host.Set(enemy, "_enemy", true, "_enemySphere", new GameObject("Search sphere"));
        });
        WLSystem system = Find<WLSystem>();
        Assert.Equal("HP: 100/100", Field<Text>(hp, "_hpText").text);
        // Skips the first AudioSource on the audio service and returns the clip names of the rest.
        string[] Sounds() => AudioService.GetInstance().GetComponents<AudioSource>().Skip(1).Select(s => s.clip.name).ToArray();
        Assert.Empty(Sounds());
        Host.SetAxis("Vertical", 1);
        Host.Frame();
        Host.SetButton("Jump", true);
        Host.Frame();
        // One frame of forward input plays a step, and one frame with Jump held plays a jump.
        Assert.Equal(new[] { "Step 0", "Jump 0" }, Sounds());
        hp.HP = 40;
        Host.Frame();
        // At 40 HP the text reads 40/100 and the bar fill is 0.4, with no game over. At 0 HP both
        // Dead and Gameover are set.
        Assert.Equal(("HP: 40/100", 0.4f, false), (Field<Text>(hp, "_hpText").text, Field<Image>(hp, "_hpBar").fillAmount, system.Gameover));
        hp.HP = 0;
        Host.Frame();
        Assert.True(system.Dead && system.Gameover);

        enemy.HP = 0;
        Host.Frame();
        // A dead enemy counts one win at once and disables its AI, its damage image, its agent and
        // its model's animator.
        Assert.Equal(1, system.GetComponent<EventSystem>().CurrCountWin);
        AI ai = enemy.GetComponent<AI>();
        Assert.False(ai.enabled || ai.DamageIMG.enabled || enemy.GetComponent<NavMeshAgent>().enabled || enemy.GetComponentInChildren<Animator>().enabled);
        Host.Run(1f);
        Assert.False(enemy);
        // The enemy is destroyed within a second and the win count stays at 1, so it is counted
        // only once.
        Assert.Equal(1, system.GetComponent<EventSystem>().CurrCountWin);
    }

    [Fact]
    public void Decor_turns_pulses_slides_spins_and_changes_its_light()
    {
        Load("Level 1", () =>
        {
            Add<ItemRotator>("Rotator");
            Add<ItemScaler>("Scaler");
            Add<ArrowUI>("Arrow");
            Add<ImageLoadRotator>("Loading image");
            Add<Lights>("Lamp", typeof(Light));
        });
        Transform rotator = Find<ItemRotator>().transform, scaler = Find<ItemScaler>().transform, arrow = Find<ArrowUI>().transform;
        Light lamp = Find<Lights>().GetComponent<Light>();
        var colors = new List<Color> { lamp.color };
        void Run(float seconds)
        {
            // Runs in steps of 0.02 s; subtracting 1e-4 keeps float drift from adding a frame, so
            // 0.48 gives 24 frames. Each change of lamp colour is recorded.
            for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
            {
                Host.Frame();
                if (!colors.Last().Equals(lamp.color)) colors.Add(lamp.color);
            }
        }
        Run(0.48f);
        // After 0.48 s the rotator has turned 60 degrees about x and the scaler has reached 2; by
        // 1.58 s the scaler is back below 2.5.
        Assert.Equal(60f, rotator.eulerAngles.x, 0);
        Assert.Equal(2f, scaler.localScale.x, 1);
        // The loading image's rotation leaves the up vector unchanged.
        Assert.Equal(Vector3.up, Find<ImageLoadRotator>().transform.rotation * Vector3.up);
        Run(1.1f);
        Assert.True(scaler.localScale.x < 2.5f);

        float farthest = 0;
        // Over 600 steps (12 s) the arrow's x peaks between 100 and 100.3 and ends below 100, so
        // it moves back and forth.
        for (int i = 0; i < 600; i++)
        {
            Run(0.02f);
            farthest = Mathf.Max(farthest, arrow.position.x);
        }
        Assert.InRange(farthest, 100f, 100.3f);
        Assert.True(arrow.position.x < 100f);
        // These are the first four distinct lamp colours, in order.
        Assert.Equal(new[] { Color.white, Color.green, Color.red, Color.yellow }, colors.Distinct().Take(4));
    }

    [Fact]
    public void Decor_hides_itself_picks_up_throws_and_switches_panels()
    {
        Collider picker = null, coin = null, stone = null;
        GameObject[] panels = null;
        Load("Level 1", () =>
        {
            Add<DisableObject>("Hidden");
            picker = Collider("Picker", Vector3.zero);
            picker.gameObject.AddComponent<PickUp>();
            coin = Collider("Coin", Vector3.zero, "Pick Ups");
            stone = Collider("Stone", Vector3.zero);
            GameObject poison = Host.Prefab(Add<Rigidbody>("Poison").gameObject);
            Add<Bottle>("Bottle").proj = poison.transform;
            panels = Checks(2);
            Host.Set(Add<PanelScript>("Panels"), "_panels", panels.ToList());
        });
        // FindObjectsOfType returns only active objects, so Hidden is absent once DisableObject
        // has turned it off.
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Hidden");
        Host.Trigger("OnTriggerEnter", picker, coin);
        Host.Trigger("OnTriggerEnter", picker, stone);
        // PickUp deactivates only objects tagged "Pick Ups"; the untagged stone stays active.
        Assert.Equal((false, true), (coin.gameObject.activeSelf, stone.gameObject.activeSelf));

        // No poison exists at 0.9 s; by 2 s one has spawned and moved past x = 0.5 toward the
        // target.
        Find<Bottle>().DropPoison(1f, new Vector3(5, 0, 0));
        Host.Run(0.9f);
        Assert.Null(Find<Rigidbody>());
        Host.Run(1.1f);
        Assert.True(Find<Rigidbody>().transform.position.x > 0.5f);

        // Panel(1, true) returns true and leaves only panel 1 active.
        Assert.True(Find<PanelScript>().Panel(1, true));
        Assert.Equal(new[] { false, true }, panels.Select(p => p.activeSelf));
    }
}

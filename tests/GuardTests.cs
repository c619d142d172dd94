/*
 * Build a level with two guards, a detection bar and a rat hunter, then drive trigger calls and
 * frames. The tests check that guards seeing the rat fill the bar, that a full bar starts the
 * hunter and the hunt music, and that the hunt ends later. They also check that the hunter's touch
 * loses the level only during a hunt, and that a guard patrols and answers the noise of broken
 * crockery. GuardedLevel keeps the built objects in fields so each test can reach them.
 */
using calvolor.services;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GuardTests : GameTest
{
    private Collider _view1, _view2, _hunter;
    private Image _line, _icon;

    private void GuardedLevel() => Level(() =>
    {
        _view1 = Guard("Guard 1", new Vector3(10, 0, 0));
        _view2 = Guard("Guard 2", new Vector3(-10, 0, 0));
        var detection = new GameObject("Detection");
        detection.AddComponent<ElementScaler>();
        _line = new GameObject("Detection bar").AddComponent<Image>();
        _line.transform.SetParent(detection.transform);
        _icon = Panel("Hunter icon").AddComponent<Image>();
        // The bar grows 0.5 per second for each guard that sees the rat: 0.4 s in one view gives
        // 0.2, and 0.4 s in both adds 0.4 more, making 0.6.
        Host.Set(new GameObject("DetectionController").AddComponent<DetectionController>(), "detec_line", _line,
            "detec_text", Text("Detections"), "img_rathunter", _icon, "detec_increment", 0.5f, "detec_decrement", 0.5f);
        _hunter = Collider("Rat hunter", new Vector3(30, 0, 0));
        _hunter.gameObject.AddComponent<RatHunterAI>();
    });

    [Fact]
    public void Guards_seeing_the_rat_fill_the_bar_and_a_full_bar_hunts_until_it_drains()
    {
        GuardedLevel();
        AudioService.GetInstance().PlaySoundtrack(1);
        RatHunterAI hunter = _hunter.GetComponent<RatHunterAI>();
        NavMeshAgent guard = _view1.GetComponent<NavMeshAgent>(), hunterAgent = _hunter.GetComponent<NavMeshAgent>();
        Transform camera = _view1.GetComponentInChildren<NPCCamera>().transform;
        Host.Trigger("OnTriggerEnter", RatCollider, _view1);
        Assert.True(_view1.GetComponent<RatDetection>().was_in_view);
        Stay(0.4f, (RatCollider, _view1));
        Assert.Equal(0.2f, _line.transform.localScale.x, 2);
        Assert.Equal(Vector3.zero, guard.destination);
        Assert.True(_view1.GetComponent<Animator>().GetBool("Scary"));
        // While the rat is in view, the guard's camera turns toward it, facing -x from x 10.
        // Leaving the view turns it back to forward.
        Assert.Equal(-1f, camera.forward.x, 2);

        Host.Trigger("OnTriggerEnter", RatCollider, _view2);
        Stay(0.4f, (RatCollider, _view1), (RatCollider, _view2));
        Assert.Equal(0.6f, _line.transform.localScale.x, 2);
        Host.Trigger("OnTriggerExit", RatCollider, _view1);
        Host.Frame();
        Assert.False(_view1.GetComponent<RatDetection>().was_in_view);
        Assert.Equal(Vector3.forward, camera.forward);

        // 0.6 plus 0.9 s at 0.5 per second passes 1, so the bar is full and the hunt begins.
        Stay(0.9f, (RatCollider, _view2));
        Assert.True(hunter.following && _icon.gameObject.activeSelf);
        Assert.Equal("Level track 4", Music.clip.name);
        Assert.Equal(Vector3.zero, hunterAgent.destination);
        Host.Trigger("OnTriggerExit", RatCollider, _view2);
        // With no guard seeing the rat, the bar stays full through 59 s of hunting. Only within
        // the next 3.2 s does the hunt end, the music return and the hunter head back to x 30.
        Host.Run(59f, 0.1f);
        Assert.True(hunter.following);
        Assert.Equal(1f, _line.transform.localScale.x);
        Host.Run(3.2f);
        Assert.False(hunter.following || _icon.gameObject.activeSelf);
        Assert.Equal("Level track 1", Music.clip.name);
        Assert.Equal(new Vector3(30, 0, 0), hunterAgent.destination);
    }

    [Fact]
    public void The_hunter_catching_the_rat_loses_the_level()
    {
        GuardedLevel();
        // Before any hunt, the hunter's touch leaves the rat free.
        Host.Trigger("OnTriggerEnter", RatCollider, _hunter);
        Assert.False(Find<Rat>().is_disabled);
        Host.Trigger("OnTriggerEnter", RatCollider, _view1);
        // 2.1 s in one view at 0.5 per second fills the bar, and 9 s brings the hunter from x 30
        // to within 0.5 of the origin.
        Stay(2.1f, (RatCollider, _view1));
        Host.Run(9f);
        Assert.True(_hunter.transform.position.magnitude < 0.5f);
        Host.Trigger("OnTriggerEnter", RatCollider, _hunter);
        Assert.True(Field<GameObject>(Find<LevelUI>(), "_panelLose").activeSelf);
        Assert.Equal("Level failed: caught by the rat hunter", Field<Text>(Find<LevelUI>(), "text_lose").text);
    }

    [Fact]
    public void A_guard_patrols_its_points_and_goes_to_the_noise_of_broken_crockery()
    {
        Collider guard = null, cup = null;
        Level(() =>
        {
            guard = Guard("Guard", new Vector3(0, 0, 20));
            cup = Brittle(BrittleThing.ThingType.Cup, new Vector3(2, 0, 30), Breaking(1, 1, 1));
        });
        bool[] visited = new bool[2];
        for (int i = 0; i < 500; i++)
        {
            Host.Frame();
            for (int p = 0; p < 2; p++)
                visited[p] |= guard.transform.position == new Vector3(4 * p, 0, 20);
        }
        Assert.Equal(new[] { true, true }, visited);

        // A hit at 15 downward breaks the cup, and its noise brings the guard to the cup's spot
        // with Search set.
        Host.Collide(cup, RatCollider, new Vector3(0, -15, 0));
        Host.Run(6f);
        Assert.Equal(new Vector3(2, 0, 30), guard.transform.position);
        Assert.True(guard.GetComponent<Animator>().GetBool("Search"));
    }
}

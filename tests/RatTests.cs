/*
 * Tests build a level with Level(), optionally adding objects first in a setup callback, then
 * advance time with Host.Run or Host.Frame and read the rat, its Accelerator and the level UI.
 * Setup wires private fields with Host.Set name/value pairs and builds spawnable objects with
 * Host.Prefab. The food and infection tests send trigger events from RatCollider to the objects.
 * They then check status texts, check marks and the win panel that appears after a delay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PickableItem.ItemType;

public class RatTests : GameTest
{
    [Fact]
    public void The_stick_moves_the_rat_unless_disabled_and_a_jump_waits_out_its_cooldown_and_needs_ground()
    {
        Level();
        Rat rat = Find<Rat>();
        Rigidbody body = rat.GetComponent<Rigidbody>();
        Assert.Equal("Player", rat.tag);
        // While the rat is disabled, a full Horizontal axis held for a second leaves it at the
        // origin.
        rat.is_disabled = true;
        Host.SetAxis("Horizontal", 1);
        Host.Run(1f);
        Assert.Equal(Vector3.zero, rat.transform.position);

        rat.is_disabled = false;
        Host.Run(1f);
        Assert.True(rat.transform.position.x > 1f);
        // Running speed is 1.5 units per second, so one second moves the rat past x = 1.
        Assert.Equal(1.5f, body.velocity.x, 3);
        Assert.True(rat.GetComponent<Animator>().GetBool("Run"));

        var control = rat.GetComponent<PlayerControlTPS>();
        // Jump sets vertical speed to 10. Zeroing the velocity after a jump lets the next asserts
        // tell a refused jump (0) from an accepted one (10).
        control.Jump();
        Assert.Equal(10f, body.velocity.y);
        body.velocity = Vector3.zero;
        Host.Run(1.5f);
        // The jump is refused 1.5 s after the first one but accepted at 2.1 s, so the cooldown
        // lies between those two times.
        control.Jump();
        Assert.Equal(0f, body.velocity.y);
        Host.Run(0.6f);
        control.Jump();
        Assert.Equal(10f, body.velocity.y);
        Host.Run(2.1f);
        body.velocity = Vector3.zero;
        // This attempt comes another 2.1 s later and is still refused; the test name ties this
        // refusal to the ground requirement.
        control.Jump();
        Assert.Equal(0f, body.velocity.y);
    }

    [Fact]
    public void Sprinting_runs_faster_drains_the_bar_and_a_stamina_upgrade_lasts_longer()
    {
        Level();
        Accelerator accel = Find<Rat>().accel;
        Rigidbody body = accel.GetComponent<Rigidbody>();
        Host.Run(1.9f);
        // Sprint is not yet available 1.9 s into the level; by 8.4 s the bar is full at scale 1.
        Assert.False(accel.can_accel);
        Host.SetAxis("Vertical", 1);
        Host.Run(6.5f);
        Assert.Equal(1f, accel.accel_line.transform.localScale.x);
        Assert.Equal(1.5f, body.velocity.z, 3);

        accel.StartAccelerate();
        Host.Run(1f);
        // Sprinting multiplies the 1.5 speed by RatStats.init_accel_speed_mult. The bar loses a
        // third per second, so a default sprint lasts 3 s and ends with the bar at 0 and sprint
        // unavailable.
        Assert.Equal(1.5f * RatStats.init_accel_speed_mult, body.velocity.z, 3);
        Assert.Equal(2 / 3f, accel.accel_line.transform.localScale.x, 2);
        // While sprinting, the camera sits at (0, 2, -6).
        Assert.Equal(new Vector3(0, 2, -6), Find<OrbitCamera>().transform.localPosition);
        Host.Run(2.1f);
        Assert.False(accel.is_acceled || accel.can_accel);
        Assert.Equal(1.5f, body.velocity.z, 3);
        Assert.Equal(0f, accel.accel_line.transform.localScale.x);
        // Sprint becomes available again within 2 s of ending, and the bar then starts to refill.
        Host.Run(2f);
        Assert.True(accel.can_accel);
        Host.Run(1f);
        Assert.True(accel.accel_line.transform.localScale.x > 0.1f);

        // Two points buy one stamina upgrade on the stats screen, and the next level reads it
        // back: the sprint now outlasts 3.2 s but ends by 3.6 s.
        PlayerPrefs.SetInt("Points", 2);
        Load("Stats");
        Find<StatsControl>().UpdateStamina();
        Level();
        accel = Find<Rat>().accel;
        Host.Run(9.2f);
        Assert.Equal(1f, accel.accel_line.transform.localScale.x);
        accel.StartAccelerate();
        Host.Run(3.2f);
        Assert.True(accel.is_acceled);
        Host.Run(0.4f);
        Assert.False(accel.is_acceled);
    }

    [Fact]
    public void Touching_food_counts_it_the_rat_eats_and_every_target_wins()
    {
        Text[] statuses = null;
        GameObject[] checks = null;
        Transform[] points = null;
        Level(() =>
        {
            // The Generator is created before the controller, so it exists when the controller
            // spawns food.
            new GameObject("Generator").AddComponent<Generator>();
            statuses = Statuses(4);
            checks = Checks(4);
            points = Points(14, 2, 5);
            Host.Set(new GameObject("EatingController").AddComponent<EatingController>(),
                "_textsStatus", statuses, "_checksStatus", checks, "_textTask", Text("Task"), "_task1", "Eat",
                "spawn_points", points.ToArray(), "item1", Food(Bread), "item2", Food(Cheese), "item3", Food(Meat), "item4", Food(Carrot),
                "num_topick_items1", 1, "num_topick_items2", 1, "num_topick_items3", 1, "num_topick_items4", 1);
        });
        PickableItem[] food = UnityEngine.Object.FindObjectsOfType<PickableItem>();
        // Two of each food type are spawned, although each target is only 1.
        Assert.All(new[] { Bread, Cheese, Meat, Carrot }, t => Assert.Equal(2, food.Count(f => f.type == t)));
        int[] at = food.Select(f => System.Array.FindIndex(points, p => p.position == f.transform.position)).ToArray();
        // Spawn indices are bucketed four at a time. Four buckets each hold exactly two of the
        // eight items, so the food is spread across the spawn list rather than packed at its
        // start.
        Assert.Equal(new[] { 2, 2, 2, 2 }, at.GroupBy(i => i / 4).OrderBy(g => g.Key).Select(g => g.Count()));
        Assert.Equal("0 / 1", statuses[0].text);

        Rat rat = Find<Rat>();
        PickableItem bread = food.First(f => f.type == Bread);
        // Touching the bread completes the first target at once and starts eating.
        Host.Trigger("OnTriggerEnter", RatCollider, bread.GetComponent<Collider>());
        Assert.Equal("1 / 1", statuses[0].text);
        Assert.True(checks[0].activeSelf && rat.is_eating);
        Host.Run(0.1f);
        // The status text briefly grows past 1.1 scale. The bread is destroyed by 0.5 s, the
        // camera moves in to (0, 1, 2), and eating ends by 1.1 s.
        Assert.True(statuses[0].transform.localScale.x > 1.1f);
        Host.Run(0.4f);
        Assert.False(bread);
        Assert.Equal(new Vector3(0, 1, 2), Find<OrbitCamera>().transform.localPosition);
        Host.Run(0.6f);
        Assert.False(rat.is_eating);

        foreach (PickableItem item in new[] { Cheese, Meat, Carrot }.Select(t => food.First(f => f.type == t)))
            Host.Trigger("OnTriggerEnter", RatCollider, item.GetComponent<Collider>());
        // Completing the last target disables the rat, and the win panel follows within 1.6 s.
        Assert.True(rat.is_disabled);
        Host.Run(1.6f);
        Assert.True(Field<GameObject>(Find<LevelUI>(), "_panelWin").activeSelf);
    }

    private static Transform Food(PickableItem.ItemType type)
    {
        // Builds a collider at the origin carrying a PickableItem of the given type and turns it
        // into a prefab; the controller's item fields take its transform.
        Collider food = Collider(type.ToString(), Vector3.zero);
        food.gameObject.AddComponent<PickableItem>().type = type;
        return Host.Prefab(food.gameObject).transform;
    }

    [Fact]
    public void Standing_still_in_a_zone_catches_the_infection_and_infecting_every_zone_wins()
    {
        GameObject panel = null;
        Text[] statuses = null;
        GameObject[] checks = null;
        Level(() =>
        {
            panel = Panel("Infect panel");
            // The bar is the panel's first child, read below as bar.
            new GameObject("Infect bar", typeof(RectTransform)).transform.SetParent(panel.transform);
            statuses = Statuses(2);
            checks = Checks(2);
            var controller = Host.Set(new GameObject("LevelControllerInfecting").AddComponent<LevelControllerInfecting>(),
                "infect_panel", panel, "_textStatus", Text("Status"), "_textTask", Text("Task"), "_textsStatus", statuses,
                "_checksStatus", checks, "_task1", "Catch", "_task2", "Spread", "_goalZones_points", Points(3, 10),
                "_goalZone", Host.Prefab(Collider("Zone", Vector3.zero, "ZoneCore").gameObject));
            Host.Set(Find<Rat>().gameObject.AddComponent<Infector>(), "_lvlController", controller);
        });
        Transform bar = panel.transform.GetChild(0);
        Assert.Single(Zones());
        // Entering the only zone opens the infect panel. The bar fills at about 0.2 per second, so
        // it reads 0.4 after 2 s.
        Host.Trigger("OnTriggerEnter", RatCollider, Zones()[0]);
        Assert.True(panel.activeSelf);
        Host.Run(2f);
        Assert.Equal(0.4f, bar.localScale.x, 1);
        Host.SetAxis("Horizontal", 1);
        Host.Frame();
        // Any movement resets the progress to 0 within a single frame.
        Assert.Equal(0f, bar.localScale.x);
        Host.SetAxis("Horizontal", 0);
        // Standing still for 5.1 s catches the infection: the first check is shown, the panel is
        // hidden and a second zone appears.
        Host.Run(5.1f);
        Assert.True(checks[0].activeSelf);
        Assert.False(panel.activeSelf);
        Assert.Equal(2, Zones().Length);

        // Each zone needs its own 5.1 s stay before it counts.
        foreach (Collider zone in Zones())
        {
            Host.Trigger("OnTriggerEnter", RatCollider, zone);
            Host.Run(5.1f);
        }
        Assert.Equal("Infected zones: 2 / 2", statuses[1].text);
        Assert.True(checks[1].activeSelf);
        Host.Run(1.5f);
        Assert.True(Field<GameObject>(Find<LevelUI>(), "_panelWin").activeSelf);
    }

    /// <summary>
    /// Zones are found by the ZoneCore tag set on the prefab's collider.
    /// </summary>
    private static Collider[] Zones() => UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.CompareTag("ZoneCore")).ToArray();
}

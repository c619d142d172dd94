/*
 * One test builds a level with a downed rat, a save zone, and a SavingController and RatSave wired
 * by field name, then drives it with trigger events. The controller places the downed rat on one
 * of rat_targets and the zone at save_zone_target. Carrying starts when the rat touches the downed
 * rat, and only a zone entry made while carrying completes the level.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SavingTests : GameTest
{
    [Fact]
    public void Carrying_the_downed_rat_into_the_save_zone_wins_and_the_zone_alone_does_nothing()
    {
        Transform[] targets = null;
        Collider downed = null, zone = null;
        GameObject[] checks = null;
        Text task = null;
        Level(() =>
        {
            targets = Points(2, 10, 10);
            downed = Collider("Downed rat", Vector3.zero);
            zone = Collider("Save zone", Vector3.zero);
            checks = Checks(2);
            task = Text("Task");
            Host.Set(new GameObject("SavingController").AddComponent<SavingController>(),
                "_textTask", task, "_textsStatus", Statuses(2), "_checksStatus", checks, "_task1", "Find", "_task2", "Carry",
                "rat_targets", targets, "save_zone_target", Points(1, 0, -10)[0], "save_zone", zone.transform);
            Host.Set(Find<Rat>().gameObject.AddComponent<RatSave>(), "_ratDead", downed.transform, "_saveZone", zone.transform);
        });
        Rat rat = Find<Rat>();
        Assert.Contains(targets, t => t.position == downed.transform.position);
        // The zone has been moved from the origin to the save_zone_target point.
        Assert.Equal(new Vector3(0, 0, -10), zone.transform.position);
        Host.Trigger("OnTriggerEnter", RatCollider, zone);
        // Without carrying, entering the zone neither completes the second target nor disables the
        // rat.
        Assert.False(checks[1].activeSelf || rat.is_disabled);

        Host.Trigger("OnTriggerEnter", RatCollider, downed);
        Host.Frame();
        // Pickup completes the first target, switches the task text to _task2 and disables the
        // sprint button.
        Assert.True(rat._ratSave.IsCarrying && checks[0].activeSelf);
        Assert.Equal("Carry", task.text);
        Assert.False(rat.accel.accel_button.interactable);
        Host.Run(1f);
        Host.Trigger("OnTriggerEnter", RatCollider, downed);
        // Touching the downed rat again a second later clears the task text.
        Assert.Equal("", task.text);

        // The downed rat follows the rat at a fixed offset, shown by the gap surviving a teleport.
        Vector3 gap = downed.transform.position - rat.transform.position;
        rat.transform.position = zone.transform.position;
        Assert.Equal(gap, downed.transform.position - rat.transform.position);
        Host.Trigger("OnTriggerEnter", RatCollider, zone);
        Assert.True(checks[1].activeSelf && rat.is_disabled);
        Host.Run(1.6f);
        Assert.True(Field<GameObject>(Find<LevelUI>(), "_panelWin").activeSelf);
    }
}

/*
 * Drives the sanity pieces directly: a SanityManager switching animator triggers by sanity range,
 * the AnimatorTrigger itself, RandomEnablerTrigger bursts that show inactive targets, and a
 * TransformationTrigger moving a transform along a curve. Each test builds bare game objects and
 * advances time through Engine.Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SanityTests : SceneTest
{
    private static GameObject[] Targets(int count)
    {
        // Targets start inactive, so Shown counts only what the trigger has switched on.
        var targets = Enumerable.Range(0, count).Select(i => new GameObject("Target " + i)).ToArray();
        foreach (var target in targets)
        {
            target.SetActive(false);
        }
        return targets;
    }

    private static int Shown(GameObject[] targets) => targets.Count(t => t.activeSelf);

    [Fact]
    public void AnUpdateSwitchesOnTheRangesThatHoldItAndTheEndOfDaySwitchesAllOff()
    {
        var game = Engine.Add<GameManager>(new GameObject("GameManager"));
        var lights = Enumerable.Range(0, 3).Select(i => new GameObject("Light " + i, typeof(Animator)).GetComponent<Animator>()).ToArray();
        var triggers = lights.Select(l => Engine.Add<AnimatorTrigger>(l.gameObject, "parameterToToggle", "On")).ToArray();
        // The ranges are listed out of order, so the light that comes on depends on its range and
        // not on its place in the array.
        var manager = Engine.Add<SanityManager>(new GameObject("SanityManager"), "sanitySets", new[]
        {
            GameScene.SanityRange(21, 30, triggers[2]), GameScene.SanityRange(0, 10, triggers[0]), GameScene.SanityRange(11, 20, triggers[1])
        });
        bool[] On() => lights.Select(l => l.GetBool("On")).ToArray();

        // The asserted lights fit a sanity of 15, 5, -5, 35 and then 25 after each step; -5 and 35
        // lie outside every range, so all lights are off there.
        game.IncrementSanity(15, true);
        Assert.Equal(new[] { false, true, false }, On());
        game.IncrementSanity(-10, true);
        Assert.Equal(new[] { true, false, false }, On());
        game.IncrementSanity(-10, true);
        Assert.Equal(new[] { false, false, false }, On());
        game.IncrementSanity(40, true);
        Assert.Equal(new[] { false, false, false }, On());
        game.IncrementSanity(-10, true);
        Assert.Equal(new[] { false, false, true }, On());

        game.EndDay();
        Assert.Equal(new[] { false, false, false }, On());

        // With its object inactive the manager no longer answers sanity changes, so the update
        // below switches nothing on.
        manager.gameObject.SetActive(false);
        game.IncrementSanity(0, true);
        Assert.Equal(new[] { false, false, false }, On());
    }

    [Fact]
    public void AnAnimatorTriggerSetsItsAssignedAnimatorsBoolOnActivation()
    {
        var animator = new GameObject("Lights", typeof(Animator)).GetComponent<Animator>();
        animator.SetBool("Dark", true);
        // The trigger drives the animator it is given rather than the one on its own object, which
        // stays false throughout.
        var trigger = Engine.Add<AnimatorTrigger>(new GameObject("Trigger", typeof(Animator)), "animator", animator, "parameterToToggle", "Dark", "valueOnActivate", false);

        trigger.Activate();
        Assert.False(animator.GetBool("Dark"));
        trigger.Deactivate();
        Assert.True(animator.GetBool("Dark"));
        Assert.False(trigger.GetComponent<Animator>().GetBool("Dark"));
    }

    [Fact]
    public void AOneShotPlaysOneBurstUntilDeactivated()
    {
        var targets = Targets(3);
        var trigger = Engine.Add<RandomEnablerTrigger>(new GameObject("Ghosts"), "targets", targets);
        trigger.Activate();
        Engine.Run(1);
        Assert.Equal(1, Shown(targets));

        // Deactivating hides the burst at once, and a new activation shows one again within a
        // tenth of a second.
        trigger.Deactivate();
        Assert.Equal(0, Shown(targets));
        trigger.Activate();
        Engine.Run(0.1f);
        Assert.Equal(1, Shown(targets));
    }

    [Fact]
    public void TimedBurstsStartEveryRatioWhileFewerRunThanThereAreTargets()
    {
        var targets = Targets(2);
        var trigger = Engine.Add<RandomEnablerTrigger>(new GameObject("Ghosts"), "oneShot", false, "ratio", 0.5f, "targets", targets);
        trigger.Activate();
        // With a ratio of 0.5 the first burst comes by 0.52 s and the second by 1.02 s; after that
        // both targets are shown, and the count stays at 2.
        Engine.Run(0.52f);
        Assert.Equal(1, Shown(targets));
        Engine.Run(0.5f);
        Assert.Equal(2, Shown(targets));
        Engine.Run(1);
        Assert.Equal(2, Shown(targets));
    }

    [Fact]
    public void ANonPersistentBurstHidesItsTargetsAfterTheirLifetime()
    {
        var targets = Targets(3);
        var trigger = Engine.Add<RandomEnablerTrigger>(new GameObject("Ghosts"), "persistent", false, "itemLifetime", 0.1f, "imagesPerBurst", 1, "targets", targets);
        trigger.Activate();
        Engine.Run(0.06f);
        Assert.Equal(1, Shown(targets));
        // At 0.16 s one target is still shown; by 0.36 s, well past the 0.1 s lifetime, it is
        // hidden and nothing replaces it.
        Engine.Run(0.1f);
        Assert.Equal(1, Shown(targets));
        Engine.Run(0.2f);
        Assert.Equal(0, Shown(targets));
    }

    [Fact]
    public void ATransformationMovesScalesAndTurnsAlongItsCurveOnceOrInALoop()
    {
        var start = new GameObject("Start").transform;
        var end = new GameObject("End").transform;
        end.position = new Vector3(10, 0, 0);
        end.localScale = new Vector3(3, 3, 3);
        end.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.8f), new Keyframe(1, 1));
        var clock = new GameObject("Clock").transform;
        var bell = new GameObject("Bell").transform;
        var single = Engine.Add<TransformationTrigger>(new GameObject("Single"), "start", start, "end", end, "duration", 1f, "curve", curve, "target", clock);
        var loop = Engine.Add<TransformationTrigger>(new GameObject("Loop"), "start", start, "end", end, "duration", 1f, "curve", curve, "animationMode", 1, "target", bell);
        bool told = false;
        single.onDeactivated += () => told = true;
        single.Activate();
        loop.Activate();

        // The stub curve runs straight between keys, so at 0.5 s it gives 0.8: x = 10 × 0.8 = 8,
        // and scale y = 1 + (3 − 1) × 0.8 = 2.6.
        Engine.Run(0.5f);
        Assert.Equal(8, clock.position.x, 3);
        Assert.Equal(2.6f, clock.localScale.y, 3);
        Engine.Run(0.6f);
        Assert.True(told);
        Assert.Equal(10, clock.position.x, 3);
        Assert.Equal(90, clock.localEulerAngles.y, 2);
        // The looping bell restarted at 1 s, so at 1.1 s it is 0.1 into a pass: the curve gives
        // 0.16 and x is 1.6.
        Assert.InRange(bell.position.x, 0.1f, 2);

        Engine.Run(0.5f);
        Assert.Equal(10, clock.position.x, 3);
        // The single run stays at its end, while the bell is 0.6 into its pass: 0.8 + 0.2 × 0.2 =
        // 0.84, so x is 8.4.
        Assert.InRange(bell.position.x, 7, 9);
    }
}

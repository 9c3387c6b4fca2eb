/*
 * Exercises the tween components, each built by a helper as a one-second linear tween that plays
 * only when told. They cover transform paths through several destinations, relative start points,
 * colour and canvas-group alpha fades, play modes, stop callbacks and removal, anchored tweens and
 * a TweenGroup playing by id. Time is advanced with Engine.Run, and positions are compared within
 * a small tolerance.
 */
using System.Linq;
using AFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TweenTests : SceneTest
{
    /// <summary>
    /// A one-second linear tween that plays when called; later values override these.
    /// </summary>
    private static T Tween<T>(GameObject gameObject, params object[] values) where T : TweenBase
    {
        var defaults = new object[] { "duration", 1f, "curve", AnimationCurve.Linear(0, 0, 1, 1), "playOnStart", false, "playOnEvent", false };
        return Engine.Add<T>(gameObject, defaults.Concat(values).ToArray());
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        var difference = expected - actual;
        // The squared distance must stay under 1e-4, so each point may lie up to 0.01 units away.
        Assert.True(difference.x * difference.x + difference.y * difference.y + difference.z * difference.z < 1e-4, $"expected {expected}, got {actual}");
    }

    private static CanvasGroup Group(string name) => new GameObject(name, typeof(CanvasGroup)).GetComponent<CanvasGroup>();

    [Fact]
    public void ALinearTransformTweenStepsThroughItsDestinations()
    {
        var tween = Tween<TweenTransform>(new GameObject("Box"), "isRelative", false, "destinations", new[] { new Vector3(10, 0, 0), new Vector3(10, 10, 0) });
        tween.PlayTween();
        // The two legs share the second, half each, from the origin: at 0.2 s the first leg is 0.4
        // done, giving x = 4, and at 0.8 s the second is 0.6 done, giving y = 6.
        Engine.Run(0.2f);
        AssertNear(new Vector3(4, 0, 0), tween.transform.position);
        Engine.Run(0.6f);
        AssertNear(new Vector3(10, 6, 0), tween.transform.position);
        Engine.Run(0.4f);
        AssertNear(new Vector3(10, 10, 0), tween.transform.position);

        var backwards = Tween<TweenTransform>(new GameObject("Back"), "isRelative", false, "destinations", new[] { new Vector3(10, 0, 0), new Vector3(10, 10, 0) });
        backwards.SetDirection(false);
        backwards.PlayTween(false, 1);
        Engine.Run(0.2f);
        // Played backwards, 0.2 s in, it stands where the forward tween stood at 0.8 s.
        AssertNear(new Vector3(10, 6, 0), backwards.transform.position);
    }

    [Fact]
    public void ABezierTransformTweenBlendsItsDestinations()
    {
        var tween = Tween<TweenTransform>(new GameObject("Box"), "isRelative", false, "tweenMode", TweenBase.TweenMode.Bezier,
            "destinations", new[] { new Vector3(10, 10, 0), new Vector3(20, 0, 0) });
        tween.PlayTween();
        Engine.Run(0.5f);
        // The origin and the two destinations are weighted 0.25, 0.5 and 0.25 at t = 0.5: x = 0.5
        // × 10 + 0.25 × 20 = 10, and y = 0.5 × 10 = 5.
        AssertNear(new Vector3(10, 5, 0), tween.transform.position);
    }

    [Fact]
    public void RelativeTransformTweensStartFromWhereTheObjectStands()
    {
        var world = new GameObject("World");
        world.transform.position = new Vector3(5, 0, 0);
        var anchored = new GameObject("Anchored", typeof(RectTransform));
        ((RectTransform)anchored.transform).anchoredPosition = new Vector2(1, 1);
        var turned = new GameObject("Turned");
        turned.transform.localEulerAngles = new Vector3(0, 0, 30);
        var scaled = new GameObject("Scaled");
        var tweens = new[]
        {
            Tween<TweenTransform>(world, "destinations", new[] { new Vector3(1, 0, 0) }),
            Tween<TweenTransform>(anchored, "destinations", new[] { new Vector3(10, 0, 0) }),
            Tween<TweenTransform>(turned, "propertyToAnimate", 1, "destinations", new[] { new Vector3(0, 90, 0) }),
            Tween<TweenTransform>(scaled, "propertyToAnimate", 2, "destinations", new[] { new Vector3(1, 1, 1) }),
        };
        foreach (var tween in tweens)
        {
            tween.PlayTween();
        }
        // Running 1.1 s goes past the one-second end, so every tween has settled.
        Engine.Run(1.1f);

        // Each destination is added to the starting value: x 5 + 1, the anchored position (1, 1) +
        // (10, 0) with the world position untouched, rotation (0, 0, 30) + (0, 90, 0), and scale 1
        // + 1.
        AssertNear(new Vector3(6, 0, 0), world.transform.position);
        AssertNear(new Vector3(11, 1, 0), ((RectTransform)anchored.transform).anchoredPosition);
        AssertNear(Vector3.zero, anchored.transform.position);
        AssertNear(new Vector3(0, 90, 30), turned.transform.localEulerAngles);
        AssertNear(new Vector3(2, 2, 2), scaled.transform.localScale);
    }

    [Fact]
    public void ColourTweensSetAnImageOrOnlyATextsAlpha()
    {
        var image = new GameObject("Light", typeof(Image)).GetComponent<Image>();
        var text = new GameObject("Label", typeof(Text)).GetComponent<Text>();
        text.color = Color.green;
        Tween<TweenColor>(image.gameObject, "from", new Color(1, 1, 1), "destinations", new[] { Color.red }).PlayTween();
        // With alphaOnly, only the destination's alpha reaches the text: it ends green with alpha
        // 0.25.
        Tween<TweenColor>(text.gameObject, "propertyToAnimate", 1, "alphaOnly", true, "from", Color.black, "destinations", new[] { new Color(0, 0, 0, 0.25f) }).PlayTween();
        Engine.Run(0.5f);
        // Red from white drops green from 1 to 0, so halfway it is 0.5.
        Assert.Equal(0.5f, image.color.g, 3);
        Engine.Run(0.6f);

        Assert.Equal(Color.red, image.color);
        Assert.Equal(new Color(0, 1, 0, 0.25f), text.color);
    }

    [Fact]
    public void AValueTweenFadesACanvasGroupAndLeavesItInteractableOnlyAtFullAlpha()
    {
        var shown = Group("Shown");
        var faded = Group("Faded");
        Tween<TweenValue>(shown.gameObject, "destinations", new[] { 1f }).PlayTween();
        Tween<TweenValue>(faded.gameObject, "from", 1f, "destinations", new[] { 0.5f }).PlayTween();
        Engine.Run(0.5f);
        // Reaching 0.5 halfway to 1 means the alpha started at 0 when no from value was given.
        Assert.Equal(0.5f, shown.alpha, 3);
        Engine.Run(0.6f);

        Assert.Equal(new[] { 1f, 0.5f }, new[] { shown.alpha, faded.alpha });
        Assert.Equal(new[] { true, false }, new[] { shown.interactable, faded.interactable });
    }

    [Fact]
    public void PlayModesStopLoopOrTurnBackAtTheEnd()
    {
        var groups = new[] { Group("Once"), Group("Loop"), Group("PingPong") };
        for (int i = 0; i < groups.Length; i++)
        {
            // The casts give modes 1, 2 and 3, matching the group names Once, Loop and PingPong.
            Tween<TweenValue>(groups[i].gameObject, "playOnStart", true, "playMode", (TweenBase.PlayMode)(i + 1), "destinations", new[] { 1f });
        }
        Engine.Run(1.2f);

        // At 1.2 s the once tween holds 1, the loop is 0.2 into its second pass at about 0.2, and
        // the ping-pong is 0.2 into its way back at about 0.8.
        Assert.Equal(1, groups[0].alpha, 3);
        Assert.InRange(groups[1].alpha, 0.15f, 0.25f);
        Assert.InRange(groups[2].alpha, 0.75f, 0.85f);
    }

    [Fact]
    public void StoppingTellsItsDirectionAndKillAtStopRemovesTheTween()
    {
        var forwards = Tween<TweenValue>(Group("Forwards").gameObject, "destinations", new[] { 1f }, "killAtStop", true);
        var backwards = Tween<TweenValue>(Group("Backwards").gameObject, "destinations", new[] { 1f });
        bool? forwardsStopped = null, backwardsStopped = null;
        forwards.onStopEvent += direction => forwardsStopped = direction;
        backwards.onStopEvent += direction => backwardsStopped = direction;
        forwards.PlayTween();
        backwards.SetDirection(false);
        backwards.PlayTween(false, 1);
        Engine.Run(1.1f);

        // The callback gets true for the tween that ran forwards and false for the one that ran
        // backwards, which ends at alpha 0.
        Assert.Equal(true, forwardsStopped);
        Assert.Equal(false, backwardsStopped);
        Assert.Equal(0, backwards.GetComponent<CanvasGroup>().alpha, 3);
        Assert.Null(forwards.gameObject.GetComponent<TweenValue>());
        Assert.NotNull(backwards.gameObject.GetComponent<TweenValue>());
    }

    [Fact]
    public void AnchoredTweensPlayAndStopWithTheirAnchor()
    {
        var anchored = Group("Anchored");
        var follower = Tween<TweenValue>(anchored.gameObject, "destinations", new[] { 1f });
        var anchor = Tween<TweenValue>(Group("Anchor").gameObject, "destinations", new[] { 1f }, "anchoredTweens", new TweenBase[] { follower });
        anchor.PlayTween();
        Engine.Run(0.5f);
        // Stopping the anchor at 0.5 s stops its follower too, so the follower's alpha stays at
        // 0.5.
        anchor.StopTween();
        Engine.Run(0.5f);

        Assert.Equal(0.5f, anchored.alpha, 3);
    }

    [Fact]
    public void ATweenGroupPlaysAndStopsTheTweensOfOneId()
    {
        var box = new GameObject("Box", typeof(CanvasGroup));
        Tween<TweenValue>(box, "tweenId", 1, "destinations", new[] { 1f });
        Tween<TweenTransform>(box, "tweenId", 2, "propertyToAnimate", 2, "destinations", new[] { new Vector3(1, 1, 1) });
        var group = Engine.Add<TweenGroup>(box);
        // No tween has id 99, so this call changes nothing.
        group.Play(99);
        group.Play(1);
        Engine.Run(0.5f);
        group.Stop(1);
        Engine.Run(0.5f);

        Assert.Equal(0.5f, box.GetComponent<CanvasGroup>().alpha, 3);
        // The id 2 scale tween was never played, so the scale keeps its 1, while the id 1 tween
        // froze at 0.5 when stopped.
        AssertNear(new Vector3(1, 1, 1), box.transform.localScale);
    }
}

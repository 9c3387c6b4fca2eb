/*
 * Checks small framework pieces against a fresh scene: the factorial and Bezier weight helpers,
 * the screen controller's resolution rule, the link opener and the static ShowVar registry.
 */
using AFramework;
using UnityEngine;
using Xunit;

public class FrameworkTests : SceneTest
{
    [Fact]
    public void FactorialAndBezierWeights()
    {
        Assert.Equal(new[] { 1, 1, 120 }, new[] { M_Math.Factorial(0), M_Math.Factorial(1), M_Math.Factorial(5) });
        // At t = 0.5 the expected weights are the binomial terms C(n-1, i)·0.5^(n-1): for three
        // points 1/4, 2/4, 1/4, and for four 1/8, 3/8, 3/8, 1/8.
        Assert.Equal(new[] { 0.25f, 0.5f, 0.25f }, M_Math.GetBezier(3, 0.5f));
        Assert.Equal(new[] { 0.125f, 0.375f, 0.375f, 0.125f }, M_Math.GetBezier(4, 0.5f));
    }

    [Fact]
    public void AFixedResolutionIsSetFullScreenAndZeroLeavesTheResolutionAlone()
    {
        Engine.Add<ScreenController>(new GameObject("Fixed"), "fixedResolution", new Vector2Int(800, 600));
        Engine.Run(Time.deltaTime);
        Assert.Equal((800, 600, true), (Screen.width, Screen.height, Screen.fullScreen));

        // The windowed 640x480 is set by hand, so an unchanged result shows that the second
        // controller, which has no fixed resolution, did nothing.
        Screen.SetResolution(640, 480, false);
        Engine.Add<ScreenController>(new GameObject("Free"));
        Engine.Run(Time.deltaTime);
        Assert.Equal((640, 480, false), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void AClickOpensTheLinksAddress()
    {
        Engine.Add<OpenURL>(new GameObject("Link"), "URL", "https://example.com/found").OnMouseDown();
        Assert.Equal("https://example.com/found", Application.openedURL);
    }

    [Fact]
    public void ShowVarRegistersByIdAndASecondWithTheSameIdReplacesIt()
    {
        var shown = new ShowVar(4101);
        Assert.Same(shown, ShowVar.showVarDictionary[4101]);
        var again = new ShowVar(4101);
        Assert.Same(again, ShowVar.showVarDictionary[4101]);
    }
}

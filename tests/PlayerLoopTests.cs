/*
 * Plays whole visitor rounds in a GameScene: the visitor is walked in until the question ends with
 * a question mark, and the player then picks or denies through the request list. The tests then
 * read cash, sanity, the answer light and the visitor's reply. The asserted scores start from 100
 * cash and 30 sanity. A right confirm adds 10 cash and 5 sanity, a right denial adds 5 sanity
 * alone, and any wrong answer takes 10 of each.
 */
using System.Linq;
using AFramework;
using UnityEngine;
using Xunit;

public class PlayerLoopTests : SceneTest
{
    private readonly GameScene scene;

    public PlayerLoopTests()
    {
        scene = new GameScene(4, 4);
    }

    /// <summary>
    /// Plays the walk-in animation's event and runs frames until the visitor has asked.
    /// </summary>
    private RequestModel Ask()
    {
        scene.Requester.TriggerTextByAnim();
        // The 3000-frame cap ends the wait if no question ever appears, so a broken walk-in fails
        // on the asserts instead of hanging.
        for (int frame = 0; frame < 3000 && !scene.Words.Text.EndsWith("?"); frame++)
        {
            Engine.Run(Time.deltaTime);
        }
        return scene.Requests.CurrentSelectedRequester;
    }

    /// <summary>
    /// Runs frames while the visitor replies, and returns the reply as it was shown in full.
    /// </summary>
    private string Reply()
    {
        string shown = "";
        for (int frame = 0; frame < 3000; frame++)
        {
            Engine.Run(Time.deltaTime);
            // Runs all frames rather than stopping at the first text, keeping the last non-empty
            // text so a reply that is cleared afterwards is still returned whole.
            shown = scene.Words.Text == "" ? shown : scene.Words.Text;
        }
        return shown;
    }

    private void Select(RequestModel request) => scene.List.SelectRequest(scene.Requests.InGameRequestModels.IndexOf(request));

    /// <summary>
    /// For ID 3 with allowed true this sets OddProhibited to (false == true), which is false, so
    /// odd IDs pass; for ID 4 it sets true, barring odd IDs so the even one passes.
    /// </summary>
    private void AllowParity(RequestModel request, bool allowed) => scene.Game.OddProhibited = (request.ID % 2 == 0) == allowed;

    [Fact]
    public void ConfirmingTheVisitorsOwnListedRequestIsRewarded()
    {
        var asked = Ask();
        AllowParity(asked, true);
        Select(asked);
        scene.List.Confirm();

        Assert.Equal(new[] { 110, 35 }, new[] { scene.Game.Cash, scene.Game.Sanity });
        Assert.DoesNotContain(asked, scene.Requests.RequestModels);
        Assert.DoesNotContain(asked, scene.Requests.InGameRequestModels);
        Assert.Equal(3, scene.Rows.Count(r => r.Image.gameObject.activeSelf));
        Assert.Equal("Thanks, you are \nthe best", Reply());
        Assert.Equal(Color.green, scene.AnswerLight.color);
    }

    [Fact]
    public void ConfirmingAWrongPickOrAForbiddenParityIsScoredWrong()
    {
        var asked = Ask();
        AllowParity(asked, true);
        // Any listed request other than the visitor's own is a wrong pick, even with its parity
        // allowed.
        Select(scene.Requests.InGameRequestModels.First(r => r != asked));
        scene.List.Confirm();
        Assert.Equal("I am sure you have \nmade a mistake", Reply());
        Assert.Equal(new[] { 90, 20 }, new[] { scene.Game.Cash, scene.Game.Sanity });

        asked = Ask();
        AllowParity(asked, false);
        Select(asked);
        scene.List.Confirm();
        Assert.Equal("I am sure you have \nmade a mistake", Reply());
        Assert.Equal(new[] { 80, 10 }, new[] { scene.Game.Cash, scene.Game.Sanity });
        Assert.Equal(Color.red, scene.AnswerLight.color);
    }

    [Fact]
    public void DenyingIsWrongOnlyForAListedRequestOfAnAllowedParity()
    {
        var asked = Ask();
        AllowParity(asked, true);
        scene.List.Deny();
        Assert.Equal("I am sure you have \nmade a mistake", Reply());
        Assert.Equal(new[] { 90, 20 }, new[] { scene.Game.Cash, scene.Game.Sanity });

        asked = Ask();
        AllowParity(asked, false);
        scene.List.Deny();
        Assert.Equal("Ah crap \nI tried", Reply());
        Assert.Equal(new[] { 90, 25 }, new[] { scene.Game.Cash, scene.Game.Sanity });
    }

    [Fact]
    public void AClickBeforeTheVisitorHasAskedChangesNothing()
    {
        scene.Requester.TriggerTextByAnim();
        // A tenth of a second is too short for the visitor to finish asking, so the confirm and
        // deny below come before the question.
        Engine.Run(0.1f);
        scene.List.SelectRequest(0);
        scene.List.Confirm();
        scene.List.Deny();

        Assert.Equal(new[] { 100, 30 }, new[] { scene.Game.Cash, scene.Game.Sanity });
        Assert.Equal(4, scene.Requests.InGameRequestModels.Count);
        Assert.Equal(4, scene.Requests.RequestModels.Count);
    }

    [Fact]
    public void TheMoneyTextShowsEachChangeInItsColourThenHidesAtItsStart()
    {
        var start = scene.MoneyText.transform.position;
        scene.Game.ChangeCashValue(5);
        Engine.Run(1);
        Assert.Equal(Color.green, scene.MoneyText.color);
        // After 1 s the text shows the gain in green and has risen 10 units; 3 s later it is
        // transparent and back at its starting height.
        Assert.Equal(start.y + 10, scene.MoneyText.transform.position.y, 3);
        Engine.Run(3);
        Assert.Equal(new Color(0, 1, 0, 0), scene.MoneyText.color);
        Assert.Equal(start.y, scene.MoneyText.transform.position.y);

        scene.Game.ChangeCashValue(-5);
        Engine.Run(1);
        Assert.Equal(Color.red, scene.MoneyText.color);
    }

    [Fact]
    public void ATweenPlaysOnItsEventOnlyWithPlayOnEventOn()
    {
        var silent = Engine.Add<TweenColor>(new GameObject("Silent", typeof(UnityEngine.UI.Image)), "destinations", new[] { Color.red }, "duration", 0.1f,
            "curve", AnimationCurve.Linear(0, 0, 1, 1), "playOnStart", false, "playOnEvent", false, "playEvent", T4EventsID.GAMEWIN);
        // This one leaves playOnEvent at its default, which the asserts show plays on the event.
        var played = Engine.Add<TweenColor>(new GameObject("Played", typeof(UnityEngine.UI.Image)), "destinations", new[] { Color.red }, "duration", 0.1f,
            "curve", AnimationCurve.Linear(0, 0, 1, 1), "playOnStart", false, "playEvent", T4EventsID.GAMEWIN);
        T4EventManager.TriggerEvent(T4EventsID.GAMEWIN);
        Engine.Run(0.5f);

        // The silent tween never ran, so its image keeps the white it was made with.
        Assert.Equal(new Color(1, 1, 1), silent.GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(Color.red, played.GetComponent<UnityEngine.UI.Image>().color);
    }
}

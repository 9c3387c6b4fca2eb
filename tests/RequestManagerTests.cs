/*
 * Checks that the request manager fills a day's requests when it is added and again on each
 * end-of-day event, and that the odd-number ban changes between days.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RequestManagerTests : SceneTest
{
    [Fact]
    public void ActivationFillsTheDayAndTheEndOfDayFillsItAgain()
    {
        Engine.Add<GameManager>(new GameObject("game"));
        var requests = Engine.Add<RequestManager>(new GameObject("requests"), "RequestCount", 6, "InGameRequestCount", 4, "Images", new List<Sprite> { new Sprite(), new Sprite() });
        AssertDayFilled(requests);

        T4EventManager.TriggerEvent(T4EventsID.TRIGGERENDDAY);
        AssertDayFilled(requests);

        // A fixed seed makes the 20 days repeatable, so the test can rely on both values of
        // OddProhibited turning up.
        Random.InitState(7);
        var oddProhibited = new HashSet<bool>();
        for (int day = 0; day < 20; day++)
        {
            T4EventManager.TriggerEvent(T4EventsID.TRIGGERENDDAY);
            oddProhibited.Add(GameManager.Instance.OddProhibited);
        }
        Assert.Equal(2, oddProhibited.Count);
    }

    private static void AssertDayFilled(RequestManager requests)
    {
        // The six requests must be numbered 1 to 6 in order; the four in play must be distinct and
        // drawn from them.
        Assert.Equal(Enumerable.Range(1, 6), requests.RequestModels.Select(m => m.ID));
        Assert.Equal(4, requests.InGameRequestModels.Distinct().Count());
        Assert.All(requests.InGameRequestModels, m => Assert.Contains(m, requests.RequestModels));
    }
}

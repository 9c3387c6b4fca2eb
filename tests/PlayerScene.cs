using System.Collections.Generic;
using AFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's loop as the scene joins it: managers, the visitor, today's list and the money text.
/// </summary>
public class PlayerScene
{
    public GameManager Game;
    public RequestManager Requests;
    public Requester Requester;
    public SimpleHelvetica Words;
    public RequestList List;
    public RequestList.Row[] Rows;
    public Text MoneyText;
    public Image AnswerLight;

    public PlayerScene(int requestCount, int inGameRequestCount)
    {
        Game = Engine.Add<GameManager>(new GameObject("GameManager"), "chash", 100, "sanity", 50,
            "WinningChash", 10, "LoosingChash", -10, "WinningSanity", 5, "LoosingSanity", -10);
        Engine.Add<AudioManager>(new GameObject("AudioManager"));

        AnswerLight = new GameObject("AnswerLight", typeof(Image)).GetComponent<Image>();
        var movement = Engine.Add<TweenTransform>(new GameObject("Desk"), Tween(new Vector3[] { new Vector3(0, 1, 0), Vector3.zero }));
        Requests = Engine.Add<RequestManager>(new GameObject("RequestManager"), "RequestCount", requestCount, "InGameRequestCount", inGameRequestCount,
            "Images", new List<Sprite> { new Sprite { name = "umbrella" }, new Sprite { name = "glove" } }, "movementTween", movement,
            "rightColorTween", Engine.Add<TweenColor>(AnswerLight.gameObject, Tween(new[] { Color.green })),
            "wrongColorTween", Engine.Add<TweenColor>(AnswerLight.gameObject, Tween(new[] { Color.red })),
            "correctSfx", Sound("correct"), "wrongSfx", Sound("wrong"));

        var visitor = new GameObject("Visitor", typeof(Animator));
        Words = Engine.Add<SimpleHelvetica>(new GameObject("Words"));
        Words.transform.SetParent(visitor.transform);
        Requester = Engine.Add<Requester>(visitor, "simpleHelvetica", Words, "animator", visitor.GetComponent<Animator>(),
            "simpleHelveticaMaterialDefault", new Material { name = "default" }, "simpleHelveticaMaterialObject", new Material { name = "object" },
            "footStepSx", Sound("step left"), "footStepDx", Sound("step right"), "clientChatting", Sound("chat"));

        Rows = new RequestList.Row[inGameRequestCount];
        for (int i = 0; i < Rows.Length; i++)
        {
            Rows[i] = new RequestList.Row { Image = new GameObject("Row " + i, typeof(Image)).GetComponent<Image>(),
                Name = new GameObject("Name", typeof(Text)).GetComponent<Text>(), ID = new GameObject("ID", typeof(Text)).GetComponent<Text>() };
        }
        List = Engine.Add<RequestList>(new GameObject("RequestList"), "rows", Rows);

        MoneyText = new GameObject("MoneyText", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        Engine.Add<TweenMoneyText>(MoneyText.gameObject);
    }

    /// <summary>
    /// A half-second tween that only its caller plays.
    /// </summary>
    private static object[] Tween<T>(T[] destinations)
    {
        return new object[] { "destinations", destinations, "duration", 0.5f, "curve", AnimationCurve.Linear(0, 0, 1, 1), "playOnStart", false, "playOnEvent", false };
    }

    private static SourceSettings Sound(string clip)
    {
        return new SourceSettings { Clip = new AudioClip { name = clip } };
    }
}

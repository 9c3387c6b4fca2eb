/*
 * Builds the whole game scene in code for the console host, with GameManager and AudioManager
 * added first and then the desk, visitor, request list, money text, sanity effects, end-of-day
 * curtain, screen controller and link. Each scripted component goes through Engine.Add, so its
 * fields are set while its object is inactive, and its Awake and OnEnable run only when the object
 * is activated with those values in place. The public fields keep the pieces that Program drives
 * and prints. Tween, Sound and SanityRange build field values in the name-and-value pairs that
 * Engine.Set expects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code with blank placeholder art, as the engine would load it: each
/// object gets its inspector values while inactive, then is activated, GameManager first.
/// </summary>
public class GameScene
{
    public GameManager Game;
    public RequestManager Requests;
    public Requester Requester;
    public Animator VisitorAnimator;
    public SimpleHelvetica Words;
    public RequestList List;
    public RequestList.Row[] Rows;
    public Text MoneyText;
    public Image AnswerLight;
    public SanityManager Sanity;
    public Animator Lights;
    public GameObject[] Ghosts;
    public Transform Clock;
    public CanvasGroup Curtain;
    public OpenURL Link;

    public GameScene(int requestCount, int inGameRequestCount)
    {
        // Field names here must match the declared spellings exactly, since Engine.Set looks each
        // one up with First and throws when none matches.
        Game = Engine.Add<GameManager>(new GameObject("GameManager"), "cash", 100, "sanity", 30,
            "WinningChash", 10, "LoosingChash", -10, "WinningSanity", 5, "LoosingSanity", -10);
        Engine.Add<AudioManager>(new GameObject("AudioManager"));

        AnswerLight = new GameObject("AnswerLight", typeof(Image)).GetComponent<Image>();
        // The desk tween is handed to RequestManager as movementTween, and moves from (0,1,0) to
        // the origin.
        var movement = Engine.Add<TweenTransform>(new GameObject("Desk"), Tween(new Vector3[] { new Vector3(0, 1, 0), Vector3.zero }));
        // Program passes 12 and 6; inGameRequestCount also sizes Rows, so the list has one row for
        // each request shown in play.
        Requests = Engine.Add<RequestManager>(new GameObject("RequestManager"), "RequestCount", requestCount, "InGameRequestCount", inGameRequestCount,
            "Images", new List<Sprite> { new Sprite { name = "umbrella" }, new Sprite { name = "glove" } }, "movementTween", movement,
            "rightColorTween", Engine.Add<TweenColor>(AnswerLight.gameObject, Tween(new[] { Color.green })),
            "wrongColorTween", Engine.Add<TweenColor>(AnswerLight.gameObject, Tween(new[] { Color.red })),
            "correctSfx", Sound("correct"), "wrongSfx", Sound("wrong"));

        // The Animator comes from the constructor, so the Requester added to the same object below
        // can be given that Animator as a field.
        var visitor = new GameObject("Visitor", typeof(Animator));
        VisitorAnimator = visitor.GetComponent<Animator>();
        Words = Engine.Add<SimpleHelvetica>(new GameObject("Words"));
        Words.transform.SetParent(visitor.transform);
        Requester = Engine.Add<Requester>(visitor, "simpleHelvetica", Words, "animator", VisitorAnimator,
            "simpleHelveticaMaterialDefault", new Material { name = "default" }, "simpleHelveticaMaterialObject", new Material { name = "object" },
            "footStepSx", Sound("step left"), "footStepDx", Sound("step right"), "clientChatting", Sound("chat"));

        // Rows are plain objects rather than scripts; RefreshRows toggles each row's Image object,
        // and PrintScreen reads that object's activeSelf.
        Rows = new RequestList.Row[inGameRequestCount];
        for (int i = 0; i < Rows.Length; i++)
        {
            Rows[i] = new RequestList.Row { Image = new GameObject("Row " + i, typeof(Image)).GetComponent<Image>(),
                Name = new GameObject("Name", typeof(Text)).GetComponent<Text>(), ID = new GameObject("ID", typeof(Text)).GetComponent<Text>() };
        }
        // The array already has the field's element type, so Engine.Set stores this same array,
        // and scene.Rows shows what the list shows.
        List = Engine.Add<RequestList>(new GameObject("RequestList"), "rows", Rows);

        MoneyText = new GameObject("MoneyText", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        // No fields are given, so TweenMoneyText keeps the defaults filled in when it is added.
        Engine.Add<TweenMoneyText>(MoneyText.gameObject);

        Lights = new GameObject("Lights", typeof(Animator)).GetComponent<Animator>();
        var flicker = Engine.Add<AnimatorTrigger>(Lights.gameObject, "parameterToToggle", "Flicker");
        Clock = new GameObject("Clock").transform;
        var clockEnd = new GameObject("ClockEnd").transform;
        clockEnd.position = new Vector3(0, 2, 0);
        // ClockStart stays at the origin, so the clock swings from (0,0,0) to (0,2,0) over 2
        // seconds.
        var swing = Engine.Add<TransformationTrigger>(Clock.gameObject, "start", new GameObject("ClockStart").transform, "end", clockEnd,
            "duration", 2f, "curve", AnimationCurve.Linear(0, 0, 1, 1), "animationMode", 1, "target", Clock);
        Ghosts = new GameObject[3];
        for (int i = 0; i < Ghosts.Length; i++)
        {
            Ghosts[i] = new GameObject("Ghost " + i);
            // Ghosts start hidden; PrintScreen counts how many the enabler has turned on.
            Ghosts[i].SetActive(false);
        }
        var ghosts = Engine.Add<RandomEnablerTrigger>(new GameObject("Ghosts"), "oneShot", false, "ratio", 1f, "targets", Ghosts);
        // The ranges overlap: a sanity of 10 lies inside all three. The array is object[], and
        // Engine.Set copies it into the field's SanitySet array.
        Sanity = Engine.Add<SanityManager>(new GameObject("SanityManager"), "sanitySets",
            new[] { SanityRange(0, 40, flicker), SanityRange(0, 30, swing), SanityRange(-100, 20, ghosts) });

        Curtain = new GameObject("Curtain", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        // The curtain starts transparent and tweens to 1 and then back to 0 when TRIGGERENDDAY
        // fires.
        Curtain.alpha = 0;
        Engine.Add<TweenValue>(Curtain.gameObject, "destinations", new[] { 1f, 0f }, "duration", 2f, "curve", AnimationCurve.Linear(0, 0, 1, 1),
            "playOnStart", false, "playEvent", T4EventsID.TRIGGERENDDAY);
        Engine.Add<TweenGroup>(Curtain.gameObject);

        Engine.Add<ScreenController>(new GameObject("ScreenController"), "fixedResolution", new Vector2Int(1280, 720));
        Link = Engine.Add<OpenURL>(new GameObject("Link"), "URL", "https://example.com/lost-and-found");
    }

    /// <summary>
    /// A half-second tween that only its caller plays.
    /// </summary>
    private static object[] Tween<T>(T[] destinations)
    {
        // Generic so that the same pairs serve both Vector3 and Color destinations.
        return new object[] { "destinations", destinations, "duration", 0.5f, "curve", AnimationCurve.Linear(0, 0, 1, 1), "playOnStart", false, "playOnEvent", false };
    }

    private static SourceSettings Sound(string clip)
    {
        return new SourceSettings { Clip = new AudioClip { name = clip } };
    }

    public static object SanityRange(int min, int max, SanityTrigger trigger)
    {
        // SanitySet is a private nested type, so it is made through reflection with its non-public
        // constructor allowed.
        var set = Activator.CreateInstance(typeof(SanityManager).GetNestedType("SanitySet", BindingFlags.NonPublic), true);
        return Engine.Set(set, "sanityThresholdMin", min, "sanityThresholdMax", max, "sanityTrigger", trigger);
    }
}

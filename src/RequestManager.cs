/*
 * Generates and judges the day's lost-object requests. GenerateModels builds RequestCount models
 * with random syllable names, IDs from 1 and random sprites, copies InGameRequestCount distinct
 * ones into InGameRequestModels, and rolls which ID parity is prohibited. ConfirmRequest and
 * DenyRequest score the player's choice against CurrentSelectedRequester, which Requester sets,
 * adjust cash and sanity through GameManager, raise REFRESH and a reply text, and play tweens and
 * sounds. TRIGGERENDDAY rebuilds everything for the next day.
 */
using System.Collections.Generic;
using UnityEngine;

public class RequestManager : MonoBehaviour
{
    public bool CanSendRequest;

    private static RequestManager instance;
    [SerializeField]
    private int RequestCount = 100;
    [SerializeField]
    private int InGameRequestCount = 10;
    [SerializeField]
    private int MaxNameLenght = 10;
    [SerializeField]
    private int MinNameLenght = 5;
    [SerializeField]
    private List<Sprite> Images = new List<Sprite>();
    [SerializeField] private AFramework.TweenBase movementTween;
    [SerializeField] private AFramework.TweenBase rightColorTween;
    [SerializeField] private AFramework.TweenBase wrongColorTween;

    [SerializeField] private SourceSettings correctSfx;
    [SerializeField] private SourceSettings wrongSfx;

    /// <summary>
    /// Syllable pools; "l" appears twice among the consonants, so it is drawn twice as often as the
    /// others.
    /// </summary>
    private string[] Consonants = new string[] { "b", "c", "d", "f", "g", "h", "j", "k", "l", "m", "l", "n", "p", "q", "r", "s", "sh", "zh", "t", "v", "w", "x" };
    private string[] Vowels = new string[] { "a", "e", "i", "o", "u", "ae", "y" };

    public static RequestManager Instance { get => instance;  }

    [HideInInspector]
    public RequestModel CurrentSelectedRequest;

    public List<RequestModel> RequestModels = new List<RequestModel>();
    public List<RequestModel> InGameRequestModels = new List<RequestModel>();

    public RequestModel CurrentSelectedRequester;

    private int random;

    private void Awake()
    {
        // A second instance destroys its GameObject, leaving the first one as Instance.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        GenerateModels();
    }
    private void OnEnable()
    {
        T4EventManager.StartListening(T4EventsID.TRIGGERENDDAY, EndDay);
    }
    private void OnDisable()
    {
        T4EventManager.StopListening(T4EventsID.TRIGGERENDDAY, EndDay);
    }

    private void GenerateModels()
    {
        int nameLength = 0;
        string name = "";
        for (int i = 0; i < RequestCount; i++)
        {
            // Int Range excludes the max: with 5 and 10 a name has 5 to 9 consonant-vowel pairs,
            // so at least 10 letters.
            nameLength = Random.Range(MinNameLenght, MaxNameLenght);
            for (int j = 0; j < nameLength; j++)
            {
                name += Consonants[Random.Range(0, Consonants.Length)];
                name += Vowels[Random.Range(0, Vowels.Length)];
            }
            // IDs run from 1 to RequestCount; the name is reset after each model.
            RequestModels.Add(new RequestModel(name, i+1, Images[Random.Range(0, Images.Count)]));
            name = "";
        }
        CreateInGameRequests();

        // Yields 0 to 3, and only 3 prohibits odd IDs, a one-in-four chance; EndDay overrides this
        // with an even chance.
        random = Random.Range(0, 4);
        Debug.LogError("random " + random);

        if (random > 2)
        {
            GameManager.Instance.OddProhibited = true;
        }
        else
        {
            GameManager.Instance.OddProhibited = false;
        }

    }

    public void ConfirmRequest()
    {
        // Correct only when the selected object is the requester's own model and its ID parity is
        // allowed; any other choice is scored as wrong.
        if(CurrentSelectedRequest == CurrentSelectedRequester && !BlockProhibitedOrder())
        {
            // Removing the model from both lists means Requester can't draw it again this day.
            InGameRequestModels.Remove(CurrentSelectedRequest);
            RequestModels.Remove(CurrentSelectedRequest);
            T4EventManager.TriggerEvent(T4EventsID.REFRESH);
            T4EventManager.TriggerEvent<string>(T4EventsID.TRIGGERENDTEXT, "Thanks, you are \nthe best");
            GameManager.Instance.ChangeCashValue(GameManager.Instance.WinningChash);
            GameManager.Instance.IncrementSanity(GameManager.Instance.WinningSanity, true);

            movementTween.PlayTween(true);
            rightColorTween.PlayTween(true);

            AudioManager.Instance.SoundEffect(transform.position, correctSfx);

            Debug.LogError("Confirm - correct");

        }
        else
        {
            InGameRequestModels.Remove(CurrentSelectedRequest);
            RequestModels.Remove(CurrentSelectedRequest);
            T4EventManager.TriggerEvent(T4EventsID.REFRESH);
            T4EventManager.TriggerEvent<string>(T4EventsID.TRIGGERENDTEXT, "I am sure you have \nmade a mistake");
            GameManager.Instance.ChangeCashValue(GameManager.Instance.LoosingChash);
            GameManager.Instance.IncrementSanity(GameManager.Instance.LoosingSanity, true);

            movementTween.PlayTween(true);
            wrongColorTween.PlayTween(true);

            AudioManager.Instance.SoundEffect(transform.position, wrongSfx);

            Debug.LogError("Confirm - wrong");

        }

    }
    public void DenyRequest()
    {
        // Denying is wrong only when the requested object is in the game and its parity is
        // allowed; otherwise denial counts as correct and costs no cash.
        if (InGameRequestModels.Contains(CurrentSelectedRequester) && !BlockProhibitedOrder())
        {

            // Only RequestModels is trimmed here, so the model stays in InGameRequestModels.
            RequestModels.Remove(CurrentSelectedRequest);
            T4EventManager.TriggerEvent(T4EventsID.REFRESH);
            T4EventManager.TriggerEvent<string>(T4EventsID.TRIGGERENDTEXT, "I am sure you have \nmade a mistake");
            GameManager.Instance.ChangeCashValue(GameManager.Instance.LoosingChash);
            T4EventManager.TriggerEvent(T4EventsID.TWEENMONEYCHANGED);
            GameManager.Instance.IncrementSanity(GameManager.Instance.LoosingSanity, true);

            movementTween.PlayTween(true);
            wrongColorTween.PlayTween(true);

            AudioManager.Instance.SoundEffect(transform.position, wrongSfx);

            Debug.LogError("Deny - wrong");
        }
        else
        {
            RequestModels.Remove(CurrentSelectedRequest);
            T4EventManager.TriggerEvent(T4EventsID.REFRESH);
            T4EventManager.TriggerEvent<string>(T4EventsID.TRIGGERENDTEXT, "Ah crap \nI tried");
            GameManager.Instance.IncrementSanity(GameManager.Instance.WinningSanity, true);

            AudioManager.Instance.SoundEffect(transform.position, correctSfx);


            Debug.Log("Deny - correct");
        }
    }

    private void CreateInGameRequests()
    {
        for(int i = 0; i < InGameRequestCount; i++)
        {
            var randomModel = RequestModels[Random.Range(0, RequestModels.Count)];
            // Retries until a model not yet chosen appears, so InGameRequestCount must not exceed
            // RequestModels.Count, or this loop never ends.
            while (InGameRequestModels.Contains(randomModel))
            {
                randomModel = RequestModels[Random.Range(0, RequestModels.Count)];
            }
            InGameRequestModels.Add(randomModel);
        }
    }

    private void EndDay()
    {
        RequestModels.Clear();
        InGameRequestModels.Clear();
        GenerateModels();

        // Overrides the roll made in GenerateModels: 0 or 1, so odd IDs are prohibited half the
        // time after the first day.
        random = Random.Range(0, 2);
        if (random == 0)
            GameManager.Instance.OddProhibited = true;
        else
            GameManager.Instance.OddProhibited = false;

    }

    /// <summary>
    /// Returns true when the requester's ID has the prohibited parity. Example: with OddProhibited
    /// set, ID 7 is blocked and ID 8 is not.
    /// </summary>
    private bool BlockProhibitedOrder()
    {
        if (GameManager.Instance.OddProhibited)
        {
            return !IsIDEven();
        }
        else
        {
            return IsIDEven();
        }

    }
    public bool IsIDEven()
    {
        if (CurrentSelectedRequester.ID % 2 == 0)
        {
            return true;
        }
        return false;
    }
}

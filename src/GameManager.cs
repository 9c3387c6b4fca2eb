using UnityEngine;

/// <summary>
/// Singleton that holds cash and sanity, tells the money text and the sanity effects when they
/// change, and starts and ends the day for the day buttons.
/// </summary>
public class GameManager : MonoBehaviour
{
    public bool OddProhibited;
    public int WinningChash;
    public int LoosingChash;
    public int WinningSanity;
    public int LoosingSanity;

    private static GameManager instance;
    [SerializeField]
    private int cash;
    [SerializeField]
    private int sanity;

    public static GameManager Instance { get => instance; }
    public int Cash { get => cash; }
    public int Sanity { get => sanity; }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
    }

    /// <summary>
    /// Tells the money text whether this was a gain.
    /// </summary>
    public void ChangeCashValue(int value)
    {
        cash += value;
        T4EventManager.TriggerEvent(T4EventsID.TWEENMONEYCHANGED, value > 0);
    }

    public void IncrementSanity(int value, bool notify)
    {
        sanity += value;
        if (notify)
        {
            T4EventManager.TriggerEvent(T4EventsID.ONSANITYUPDATE, sanity);
        }
    }

    public void StartDay()
    {
        T4EventManager.TriggerEvent(T4EventsID.TRIGGERSTARTDAY);
    }

    public void EndDay()
    {
        T4EventManager.TriggerEvent(T4EventsID.TRIGGERENDDAY);
    }
}

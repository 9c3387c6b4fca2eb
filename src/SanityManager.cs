/*
 * Turns sanity-driven triggers on and off as sanity changes. Each SanitySet pairs a trigger with
 * an inclusive min-to-max sanity band. The sets are sorted by max in Awake so OnSanityUpdate can
 * walk them from the highest max downward. The end of the day switches every set off.
 */
using System;
using UnityEngine;

public class SanityManager : MonoBehaviour
{
    [Serializable]
    private class SanitySet : IComparable<SanitySet>
    {
        [SerializeField]
        private int sanityThresholdMax;

        [SerializeField]
        private int sanityThresholdMin;

        [SerializeField]
        private SanityTrigger sanityTrigger;

        /// <summary>
        /// Guard so that repeated updates within the same band don't re-run Activate or
        /// DeactivateInternal; deactivation here bypasses onDeactivated.
        /// </summary>
        private bool isTriggered;

        public int SanityThresholdMax { get { return sanityThresholdMax; } }
        public int SanityThresholdMin { get { return sanityThresholdMin; } }
        public SanityTrigger Trigger { get { return sanityTrigger; } }

        public void ActivateSanityTrigger()
        {
            if (!isTriggered)
            {
                isTriggered = true;
                Trigger.Activate();
            }
        }
        public void DeactivateSanityTrigger()
        {
            if (isTriggered)
            {
                isTriggered = false;
                Trigger.DeactivateInternal();
            }
        }

        public int CompareTo(SanitySet other)
        {
            return sanityThresholdMax.CompareTo(other.sanityThresholdMax);
        }
    }

    [SerializeField]
    private SanitySet[] sanitySets = new SanitySet[] { };

    private int currentSanity;

    private void OnEnable()
    {
        T4EventManager.StartListening <int>(T4EventsID.ONSANITYUPDATE, OnSanityUpdate);
        T4EventManager.StartListening(T4EventsID.TRIGGERENDDAY, OnEndDay);
    }

    private void OnDisable()
    {
        T4EventManager.StopListening<int>(T4EventsID.ONSANITYUPDATE, OnSanityUpdate);
        T4EventManager.StopListening(T4EventsID.TRIGGERENDDAY, OnEndDay);
    }

    private void Awake()
    {
        // Sort order matters: the early stop in OnSanityUpdate assumes ascending maxima.
        Array.Sort(sanitySets);
    }

    private void Update()
    {
    }

    private void OnEndDay()
    {
        foreach (var sanitySet in sanitySets)
        {
            sanitySet.DeactivateSanityTrigger();
        }
    }

    private void OnSanityUpdate(int newSanity)
    {
        Debug.Log("CIAO CAZZO");
        currentSanity = newSanity;

        int i = sanitySets.Length - 1;
        Debug.Log("threshold - " + sanitySets[i].SanityThresholdMax + ", sanity - " + currentSanity);
        // Example: with bands 0-20, 30-50 and 60-100 and sanity 40, the 60-100 set is turned off
        // and 30-50 on, then the loop stops at max 20 and the second loop turns 0-20 off.
        for (; i >= 0 && currentSanity <= sanitySets[i].SanityThresholdMax; --i)
        {
            if (currentSanity >= sanitySets[i].SanityThresholdMin)
            {
                sanitySets[i].ActivateSanityTrigger();
            }
            else
            {
                sanitySets[i].DeactivateSanityTrigger();
            }
        }

        for (; i >= 0; --i)
        {
            sanitySets[i].DeactivateSanityTrigger();
        }
    }
}

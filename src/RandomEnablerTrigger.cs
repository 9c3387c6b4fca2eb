/*
 * While activated, switches on random inactive GameObjects from targets and later switches them
 * off again. In one-shot mode a single item is spawned on the first frame after activation;
 * otherwise one spawns every ratio seconds while there are fewer items than targets. Each ItemData
 * shows one target at a time, and when not persistent its lifetime ticks and it moves through
 * further random targets before being dropped. Deactivation hides each item's current target and
 * resets the timer, the items and the one-shot flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomEnablerTrigger : SanityTrigger
{
    [SerializeField]
    private bool oneShot = true;
    [SerializeField]
    private bool persistent = true;

    [SerializeField, Range(0.01f, 10f)]
    private float ratio = 0.2f;

    [SerializeField, Range (0.01f, 1f)]
    private float itemLifetime = 0.1f;

    [SerializeField]
    private int imagesPerBurst;

    [SerializeField]
    private GameObject[] targets;

    private List<ItemData> itemsList = new List<ItemData>();

    private float timer;
    private bool activated;
    private bool oneShotPlayed;

    private void Update()
    {
        if (activated)
        {
            if (oneShot)
            {
                if (!oneShotPlayed)
                {
                    oneShotPlayed = true;
                    Spawn();
                }
            }
            else
            {
                Timer();
            }
            // Persistent items never tick their lifetime, so their targets stay on until
            // deactivation.
            if(!persistent)
                CheckLifetime();
        }
    }

    void Timer()
    {
        timer += Time.deltaTime;
        // With ratio 0.2 this fires about five times a second; spawning stops once the item count
        // equals targets.Length.
        if(timer >= ratio)
        {
            Debug.Log("CIAO");
            timer = 0;
            if(itemsList.Count < targets.Length)
                Spawn();
        }
    }
    void Spawn()
    {
        itemsList.Add(new ItemData(itemLifetime, imagesPerBurst, targets));
    }

    void CheckLifetime()
    {
        for(var i = 0; i < itemsList.Count; i++)
        {
            if (!itemsList[i].CheckLifetime())
            {
                itemsList.RemoveAt(i);
                // Step back so the element that RemoveAt shifted into slot i is not skipped.
                i--;
            }
        }
    }

    private class ItemData
    {
        public int imagesPerBurst;

        public int itemIndex;
        public float lifeTime, currentLifeTime;

        private GameObject[] targets;

        private int burstIndex;

        public ItemData(float _lifeTime, int _imagesPerBurst, GameObject[] _targets)
        {
            lifeTime = _lifeTime;
            currentLifeTime = lifeTime;
            imagesPerBurst = _imagesPerBurst;
            targets = _targets;
            StartBurstStep();
        }

        /// <summary>
        /// Draws random indices until one is inactive, recording each active index it sees; if
        /// every target turns out to be active, nothing is shown and false is returned. Example:
        /// with 3 targets all active, activeIndexes fills to 3 and the loop ends.
        /// </summary>
        public bool StartBurstStep()
        {
            int randomIndex = Random.Range(0, targets.Length);
            var activeIndexes = new List<int>();
            while (targets[randomIndex].activeSelf && activeIndexes.Count < targets.Length)
            {
                if (!activeIndexes.Contains(randomIndex))
                {
                    activeIndexes.Add(randomIndex);
                }
                randomIndex = Random.Range(0, targets.Length);
            }
            if (activeIndexes.Count < targets.Length)
            {
                itemIndex = randomIndex;
                targets[itemIndex].SetActive(true);
                return true;
            }
            return false;
        }

        public bool CheckLifetime()
        {
            currentLifeTime -= Time.deltaTime;
            if(currentLifeTime <= 0)
            {
                currentLifeTime = lifeTime;
                targets[itemIndex].SetActive(false);
                // Example: imagesPerBurst 2 shows the first target plus two more, three in all,
                // before the item reports false and is removed.
                if(burstIndex >= imagesPerBurst)
                    return false;

                burstIndex++;
                if (!StartBurstStep())
                {
                    return false;
                }
            }
            return true;
        }
    }

    public override void Activate()
    {
        activated = true;
    }

    public override void DeactivateInternal()
    {
        activated = false;
        timer = 0;
        for (var i = 0; i < itemsList.Count; i++)
        {
            targets[itemsList[i].itemIndex].SetActive(false);
        }
        itemsList.Clear();
        oneShotPlayed = false;
    }
}

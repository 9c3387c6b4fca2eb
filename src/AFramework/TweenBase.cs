using UnityEngine;
using System;

namespace AFramework
{
    /// <summary>
    /// Drives a 0..1 time across duration seconds, feeds it through the curve, and delegates to the
    /// Linear or Bezier update.
    /// </summary>
    public abstract class TweenBase : MonoBehaviour
    {
        //Id for grouping
        [SerializeField]
        private int tweenId = default;

        //Curves
        // Here we decide whether to have a curve animation (which will smooth the given value)
        // or a bezier animation (which will try to recalibrate itself from destination to destination
        // which will have no speed changes)
        /// <summary>
        /// Enum that states the kind of tweening this object will have
        /// </summary>
        public enum TweenMode
        {
            Linear = 1,
            Bezier = 2
        }
        [SerializeField]
        private TweenMode tweenMode = TweenMode.Linear;
        /// <summary>
        /// Expose property so that the user can get the curve being used (bezier or linear)
        /// </summary>
        public TweenMode P_TweenMode { get => tweenMode; }

        //Playing
        protected bool playing = false; //Whether it's playing or not
        protected bool playForwards = true; //is going forward or backwards
        protected bool ended = false; //whether reached its end time
        protected float currentTime;
        /// <summary>
        /// Ways to play the actual 'Tween' once, loop or pingpong, yoyo-like
        /// </summary>
        public enum PlayMode
        {
            Once = 1,
            Loop = 2,
            PingPong = 3
        }
        [SerializeField]
        private PlayMode playMode = PlayMode.Once;
        [SerializeField]
        private bool killAtStop = false;

        //Start variable
        [Space(10)]
        [SerializeField]
        protected float duration;

        [SerializeField]
        protected AnimationCurve curve;


        [SerializeField]
        bool playOnStart = true;
        [SerializeField]
        bool playOnEvent = true;
        [SerializeField]
        [ShowIfBool("playOnEvent", true)]
        T4EventsID playEvent;

        [Header("Anchors")]
        [SerializeField]
        TweenBase[] anchoredTweens;

        protected float curveTime;
        private float timeStep;

        protected abstract void LinearUpdate();
        protected abstract void BezierUpdate();

        public int TweenId { get => tweenId; }

        private void OnEnable()
        {
            // The listener is added on enable and removed on disable, so a disabled tween, or one
            // with playOnEvent off, ignores playEvent.
            if (playOnEvent)
            {
                T4EventManager.StartListening(playEvent, PlayTweenWrap);
            }
        }

        private void OnDisable()
        {
            if (playOnEvent)
            {
                T4EventManager.StopListening(playEvent, PlayTweenWrap);
            }
        }

        private void Start()
        {
            if (playOnStart)
            {
                PlayTween();
            }
        }

        private void Update()
        {
            if(playing)
            {
                UpdateTween();
            }
        }

        private void UpdateTween()
        {
            // duration of zero gives an infinite step, which ends the tween on its first frame.
            timeStep = Time.deltaTime / duration;

            GetTime();

            if(tweenMode == TweenMode.Linear)
            {
                LinearUpdate();
            }
            else
            {
                BezierUpdate();
            }

            if(ended)
            {
                EndTween();
            }
        }

        /// <summary>
        /// currentTime is kept in 0..1 and flips ended at either bound depending on direction.
        /// </summary>
        private void GetTime()
        {
            if (playForwards)
            {
                currentTime += timeStep;
                if (currentTime >= 1)
                {
                    currentTime = Mathf.Clamp01(currentTime);
                    ended = true;
                }
            }
            else
            {
                currentTime -= timeStep;
                if (currentTime <= 0)
                {
                    currentTime = Mathf.Clamp01(currentTime);
                    ended = true;
                }
            }

            // The curve maps linear progress to eased progress; values outside 0..1 are passed on
            // unchanged to the update.
            curveTime = curve.Evaluate(currentTime);
        }

        /// <summary>
        /// Once stops; Loop restarts at 0 still playing; PingPong reverses and continues from the
        /// clamped end without resetting time.
        /// </summary>
        private void EndTween()
        {
            switch (playMode)
            {
                case PlayMode.Once:
                    StopTween();
                    break;
                case PlayMode.Loop:
                    // overwritePlay true skips OnStart, so loop restarts do not recapture relative
                    // start values.
                    PlayTween(true, 0f);
                    break;
                case PlayMode.PingPong:
                    SetDirection(!playForwards);
                    PlayTween(true);
                    break;
            }
        }

        private void PlayTweenWrap()
        {
            Debug.LogError("NJOJONJNJNKJKNNJK");
            PlayTween();
        }

        /// <summary>
        /// OnStart runs only when not already playing; startingTime -1 means keep the current time.
        /// </summary>
        public void PlayTween(bool overwritePlay = false, float startingTime = -1)
        {
            if(!playing || overwritePlay)
            {
                if (!playing)
                {
                    OnStart();
                }
                playing = true;
                ended = false;

                if (startingTime != -1)
                {
                    currentTime = startingTime;
                }
            }

            // Anchored tweens are started on every call, even when this tween was already playing.
            for (int i = 0; i < anchoredTweens.Length; i++)
            {
                anchoredTweens[i].PlayTween();
            }
        }

        public void StopTween()
        {
            // Anchors are stopped before the playing check, so they stop even if this tween was
            // idle.
            for (int i = 0; i < anchoredTweens.Length; i++)
            {
                anchoredTweens[i].StopTween();
            }
            if (playing)
            {
                playing = false;
                if (onStopEvent != null)
                {
                    // Passes the direction it stopped in, letting listeners tell a forward finish
                    // from a reverse one.
                    onStopEvent(playForwards);
                }
                OnStop();
                if(killAtStop)
                {
                    // Destroys only this component, not the GameObject.
                    Destroy(this);
                }
            }
        }

        public void SetDirection(bool forwards)
        {
            if (playForwards != forwards)
            {
                playForwards = forwards;
            }
        }

        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public Action<bool> onStopEvent;
    }
}

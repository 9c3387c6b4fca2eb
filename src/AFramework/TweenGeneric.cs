using UnityEngine;
using UnityEngine.UI;

//Abstract class, can't be attached to any gameObject, each child
//will override ApplyTween(float t) which will ease/scale/whatever the value A to B

namespace AFramework
{
    /// <summary>
    /// Splits 0..1 time evenly across destinations in Linear mode; Bezier mode blends all points at
    /// once.
    /// </summary>
    public abstract class TweenGeneric<T> : TweenBase
    {
        [Header("Flow")]
        [SerializeField]
        public T from = default; //starting point/or start of the increment

        [SerializeField]
        public T[] destinations = default; //end point/or end of the increment
        
        private int currentStep = -1;
        private float calculatedTime;
        
        protected T linearCalculatedFrom;
        protected T calculatedTo;

        protected override void LinearUpdate()
        {
            // The step must be updated before the local time, since it sets the endpoints that the
            // time is applied to.
            UpdateStep(curveTime);
            CalculateTime(curveTime);
            ApplyTween(calculatedTime);
        }

        protected override void BezierUpdate()
        {
            ApplyTween(curveTime);
        }

        protected abstract void ApplyTween(float t);

        protected abstract T CalculateBezier(T _from, T[] _destinations, float t);

        //Updates the current step, if different from previous one
        private void UpdateStep(float t)
        {
            bool stepFound = false;

            int n = 0;
            // With three destinations, t 0.5 lands in step 1 since 0.5 is below 2/3; t at or above
            // 1 stays on the last step.
            while (!stepFound && n <= destinations.Length - 1)
            {
                if (t < 1f / destinations.Length * (n + 1))
                {
                    stepFound = true;
                }
                else
                {
                    if(n == destinations.Length - 1)
                    {
                        break;
                    }
                    n++;
                }
            }

            if(n != currentStep)
            {
                currentStep = n;
                OnStepChange(currentStep);
            }
        }

        //Step Calculations
        private void CalculateFromAndTo(int step)
        {
            // Each step starts at the preceding destination, so steps chain in either direction.
            linearCalculatedFrom = step == 0 ? from :  destinations[step - 1];
            calculatedTo = destinations[step];
        }

        private void CalculateTime(float t)
        {
            // Without this, t of 1 would wrap to 0 by the modulo and snap back to the step's
            // start.
            if (t == 1)
            {
                calculatedTime = t;
                return;
            }
            // E.g. three destinations and t 0.5 give 1.5 % 1 = 0.5, halfway through step 1.
            calculatedTime = ((t * destinations.Length) % 1);
        }

        private float timeStep;
        
        /// <summary>
        /// Bezier mode never changes step, so the endpoints are set once here.
        /// </summary>
        protected override void OnStart()
        {
            if (P_TweenMode == TweenMode.Bezier)
            {
                linearCalculatedFrom = from;
                calculatedTo = destinations[destinations.Length-1];
            }
        }

        //Bezier Calculations
        public T Do_nBezier(float t)
        {
            return CalculateBezier(from, destinations, t);
        }

        protected virtual void OnStepChange(int currentStep)
        {
            if(P_TweenMode == TweenMode.Linear)
            {
                CalculateFromAndTo(currentStep);
            }
        }
    }
}

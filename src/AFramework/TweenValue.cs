/*
 * Tweens a float into a CanvasGroup's alpha, which is the only value option. Awake caches the
 * CanvasGroup. ApplyTween writes either the blended step value or the Bezier value each frame.
 * TweenBase calls OnStop when a playing tween stops, and OnStop can then switch the group's
 * interactivity to match the final alpha.
 */
using UnityEngine;

namespace AFramework
{
    public class TweenValue : TweenGeneric<float>
    {
        //The value that this tween will modify
        [SerializeField]
        ValueProperty valueProperty;
        enum ValueProperty
        {
            CanvasGroupAlpha
        }
        //If the final number is 1 make the object interactable, if not cancel the interactivity

        // CanvasGroup
        CanvasGroup canvasGroup;
        /// <summary>
        /// The 0 given to ShowIfEnum matches CanvasGroupAlpha, the enum's first and only member.
        /// </summary>
        [SerializeField]
        [ShowIfEnum("valueProperty", 0)]
        bool toggleInteractableOnStop = true;

        private void Awake()
        {
            switch(valueProperty)
            {
                case ValueProperty.CanvasGroupAlpha:
                    canvasGroup = GetComponent<CanvasGroup>();
                break;
            }
        }

        protected override void ApplyTween(float t)
        {
            switch (valueProperty)
            {
                case ValueProperty.CanvasGroupAlpha:
                    if (P_TweenMode == TweenMode.Linear)
                    {
                        // This blends the current step's endpoints; for example, from 0 to 1 at t
                        // = 0.3 gives alpha 0.3.
                        canvasGroup.alpha = (1 - t) * linearCalculatedFrom + t * calculatedTo;
                    }
                    else
                    {
                        canvasGroup.alpha = Do_nBezier(t);
                    }
                break;
            }
        }

        protected override void OnStop()
        {
            if (valueProperty == ValueProperty.CanvasGroupAlpha && toggleInteractableOnStop)
            {
                // The comparison is exact, so an alpha that ends at 1 enables interaction, while
                // 0.99 or 0 disables it.
                if (canvasGroup.alpha == 1)
                {
                    canvasGroup.interactable = true;
                }
                else
                {
                    canvasGroup.interactable = false;
                }
            }
        }

        /// <summary>
        /// The weights come from GetBezier; with from 0 and destinations [1], the result equals t.
        /// </summary>
        protected override float CalculateBezier(float _from, float[] _destinations, float t)
        {
            float[] arr = M_Math.GetBezier(_destinations.Length + 1, t);
            float a = _from * arr[0];

            for(int i = 0; i < _destinations.Length; i++)
            {
                a += (_destinations[i] * arr[i + 1]);
            }

            return a;
        }
    }
}

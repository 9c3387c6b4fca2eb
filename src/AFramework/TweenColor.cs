/*
 * Tweens the color of an Image or a Text on the same GameObject. Awake fetches only the component
 * that propertyToAnimate selects, so the other target stays null. TweenGeneric calls ApplyTween
 * each frame, with step-local time in linear mode or curve time in Bezier mode. ApplyTween then
 * either blends the current step's endpoints or runs a Bezier through from and every destination.
 * When alphaOnly is set, it keeps the target's present RGB.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AFramework
{
    public class TweenColor : TweenGeneric<Color>
    {
        [SerializeField]
        private ColorProperty propertyToAnimate;
        enum ColorProperty // Enum which is a list of the possible properties that this script can handle
        {
            Image,
            Text
        }

        [SerializeField]
        private bool alphaOnly = false; // Does the color tween only affect the alpha of the color it's gonna change?

        private Image targetImage;
        private Text targetText;
        private Vector4 lerpedColor = Color.black;

        private void Awake()
        {
            switch (propertyToAnimate)
            {
                case ColorProperty.Image:
                    targetImage = GetComponent<Image>();
                    break;

                case ColorProperty.Text:
                    targetText = GetComponent<Text>();
                    break;
            }
        }

        protected override void ApplyTween(float t)
        {
            switch (propertyToAnimate)
            {
                case ColorProperty.Image:
                    if (P_TweenMode == TweenMode.Linear)
                    {
                        // The endpoints are set by TweenGeneric when the step changes; for
                        // example, t = 0.25 from opaque black to opaque white gives (0.25, 0.25,
                        // 0.25, 1).
                        lerpedColor = (1 - t) * linearCalculatedFrom + t * calculatedTo;
                    }
                    else
                    {
                        lerpedColor = Do_nBezier(t);
                    }
                    // Set overwrites RGB with the component's current color and keeps only the
                    // tweened alpha.
                    if (alphaOnly)
                    { lerpedColor.Set(targetImage.color.r, targetImage.color.g, targetImage.color.b, lerpedColor.w); }
                    targetImage.color = lerpedColor;
                break;

                case ColorProperty.Text:
                    if (P_TweenMode == TweenMode.Linear)
                    {
                        lerpedColor = (1 - t) * linearCalculatedFrom + t * calculatedTo;
                    }
                    else
                    {
                        lerpedColor = Do_nBezier(t);
                    }
                    if (alphaOnly)
                    { lerpedColor.Set(targetText.color.r, targetText.color.g, targetText.color.b, lerpedColor.w); }
                    targetText.color = lerpedColor;
                break;
            }
        }

        protected override Color CalculateBezier(Color _from, Color[] _destinations, float t)
        {
            // GetBezier returns the Bernstein weights, and its factorial table has eight entries,
            // so seven destinations at most; one destination gives weights [1-t, t], a straight
            // blend.
            float[] arr = M_Math.GetBezier(_destinations.Length + 1, t);
            Color a = _from * arr[0];

            for(int i = 0; i < _destinations.Length; i++)
            {
                a += (_destinations[i] * arr[i + 1]);
            }

            return a;
        }
    }
}

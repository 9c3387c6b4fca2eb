using UnityEngine;

namespace AFramework
{
    public class TweenTransform : TweenGeneric<Vector3>
    {
        [SerializeField]
        TransformProperty propertyToAnimate;
        enum TransformProperty //Enums which is a list of the possible properties that this script can handle
        {
            Position,
            Rotation,
            Scale
        }

        [SerializeField]
        private bool isRelative = true;
        //Relativity (var Vec3) once we are in play mode, from will be the current position, rotation or scale, not
        //any manually made position. For rotation and scale is the same.
        private Vector3 relativeFrom = Vector3.zero;

        //WE only attach a RectTransform being if the object's parent is another rectTransform
        //We have this so we don't need to attach and detatch the component if switching from world
        //to local space.
        private RectTransform myRect;

        private void Awake()
        {
            // Null when there is no RectTransform, which sends position through world space
            // instead.
            myRect = GetComponent<RectTransform>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            Debug.Log("UCCIDETEMI " + ((transform is RectTransform).ToString()));
            // Relative start is captured only when playing forwards, so a reverse start keeps the
            // previous base.
            if (isRelative && playForwards) //For the Relative Tween to work, we need to have forward direction
            {
                switch (propertyToAnimate)
                {
                    case TransformProperty.Position:
                        if (myRect != null)
                        {
                            // Vector2 converts to Vector3 with z 0.
                            relativeFrom = myRect.anchoredPosition;
                        }
                        else
                        {
                            // World position is captured while rotation and scale are local.
                            relativeFrom = transform.position;
                        }
                    break;

                    case TransformProperty.Rotation:
                        relativeFrom = transform.localEulerAngles;
                        Debug.Log(relativeFrom);
                    break;

                    case TransformProperty.Scale:
                        relativeFrom = transform.localScale;
                    break;
                }
            }
        }

        [Header("Editor")]
        public bool showHandles = true;
        public bool showCurve = true;
        protected override void OnStepChange(int currentStep)
        {
            base.OnStepChange(currentStep);
        }

        protected override void ApplyTween(float t)
        {
            switch (propertyToAnimate)
            {
                case TransformProperty.Position:
                    if (myRect != null)
                    {
                        if (P_TweenMode == TweenMode.Linear)
                        {
                            // Values are offsets added to relativeFrom; anchoredPosition drops z.
                            myRect.anchoredPosition = relativeFrom + ((1 - t) * linearCalculatedFrom + t * calculatedTo);
                        }
                        else
                        {
                            myRect.anchoredPosition = relativeFrom + Do_nBezier(t);
                        }
                    }
                    else
                    {
                        if (P_TweenMode == TweenMode.Linear)
                        {
                            transform.position = relativeFrom + ((1 - t) * linearCalculatedFrom + t * calculatedTo);
                        }
                        else
                        {
                            transform.position = relativeFrom + Do_nBezier(t);
                        }
                    }
                break;

                case TransformProperty.Rotation:
                    if (P_TweenMode == TweenMode.Linear)
                    {
                        // Euler angles are lerped before conversion, so a large angle difference
                        // rotates the long way without wrapping.
                        transform.localRotation = Quaternion.Euler(relativeFrom + ((1 - t) * linearCalculatedFrom + t * calculatedTo));
                    }
                    else
                    {
                        transform.localRotation = Quaternion.Euler(relativeFrom + Do_nBezier(t));
                    }
                break;

                case TransformProperty.Scale:
                    if (P_TweenMode == TweenMode.Linear)
                    {
                        // With relative on, a destination of zero keeps the starting scale rather
                        // than collapsing it.
                        transform.localScale = relativeFrom + ((1 - t) * linearCalculatedFrom + t * calculatedTo);
                    }
                    else
                    {
                        transform.localScale = relativeFrom + Do_nBezier(t);
                    }
                        
                break;
            }
        }

        /// <summary>
        /// With from and one destination this reduces to a straight lerp.
        /// </summary>
        protected override Vector3 CalculateBezier(Vector3 _from, Vector3[] _destinations, float t)
        {
            float[] arr = M_Math.GetBezier(_destinations.Length + 1, t);
            Vector3 a = _from * arr[0];

            for(int i = 0; i < _destinations.Length; i++)
            {
                a += (_destinations[i] * arr[i + 1]);
            }

            return a;
        }
    }
}

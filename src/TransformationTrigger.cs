/*
 * While activated, moves, scales and rotates target from start toward end over duration seconds,
 * shaped by curve. In Single mode one pass ends with Deactivate, which also fires onDeactivated;
 * in Loop mode progress resets to the start and repeats until deactivated.
 */
using UnityEngine;

public class TransformationTrigger : SanityTrigger
{
    enum AnimationMode { Single, Loop }

    [SerializeField]
    private Transform start, end;
    [SerializeField]
    private float duration;
    [SerializeField]
    private AnimationCurve curve;

    [SerializeField]
    private AnimationMode animationMode;

    [SerializeField]
    private Transform target;

    private bool playing;
    private float t;

    private void Update()
    {
        if (playing)
        {
            if (t < 1f)
            {
                // Example: duration 2 adds half of deltaTime each frame, so t reaches 1 after
                // about two seconds; DeactivateInternal keeps t, so reactivation resumes mid-pass.
                t += Time.deltaTime / duration;
                UpdateTransformation(t);
            }
            else
            {
                t = 0f;

                if (animationMode == AnimationMode.Single)
                {
                    Deactivate();
                }
            }
        }
    }

    void UpdateTransformation(float _t)
    {
        float value = curve.Evaluate(_t);
        float invValue = 1f - value;

        target.position = start.position * invValue + end.position * value;
        target.localScale = start.localScale * invValue + end.localScale * value;
        target.rotation = Quaternion.Lerp(start.rotation, end.rotation, value);
    }

    public override void Activate()
    {
        playing = true;
    }

    public override void DeactivateInternal()
    {
        playing = false;
    }
}

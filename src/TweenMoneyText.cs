/*
 * Flashes a Text upward in green or red when a bool TWEENMONEYCHANGED event arrives. Awake hides
 * the text and records its position. Each tween fades the text in while raising it, holds it for
 * the rest of three seconds, then hides it and puts it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TweenMoneyText : MonoBehaviour
{

    private float lerpDuration = 3;
    private float endValue = 10;

    private float startValue = 0;
    private float valueToLerp;

    Text text;
    Color alpha;

    Vector2 startingPos;

    void Awake()
    {
        text = GetComponent<Text>();

        alpha = text.color;
        alpha.a = 0;
        text.color = alpha;
        startingPos = transform.position;
    }

    private void OnEnable()
    {
        T4EventManager.StartListening<bool>(T4EventsID.TWEENMONEYCHANGED, StartTween);
    }

    private void OnDisable()
    {
        T4EventManager.StopListening<bool>(T4EventsID.TWEENMONEYCHANGED, StartTween);
    }

    private void StartTween(bool positive)
    {
        StartCoroutine(TweenText(positive));
    }

    IEnumerator TweenText(bool positive)
    {
        // True shows green and false shows red; the new colour's alpha is then driven up from zero
        // each frame.
        if (positive)
        {
            text.color = Color.green;
        }
        else
        {
            text.color = Color.red;
        }

        alpha = text.color;
        float timeElapsed = 0;
        while (timeElapsed < lerpDuration)
        {
            // valueToLerp runs from 0 to 10 over 3 s, so the Lerps below reach full alpha and
            // 10 units above the start after about 0.3 s.
            valueToLerp = Mathf.Lerp(startValue, endValue, timeElapsed / lerpDuration);
            timeElapsed += Time.deltaTime;
            alpha.a = Mathf.Lerp(0, 1, valueToLerp);
            // Assigning a Vector2 to transform.position sets z to 0.
            transform.position = Vector2.Lerp(startingPos, new Vector2(startingPos.x, startingPos.y + 10), valueToLerp);
            text.color = alpha;

            yield return null;
        }
        // Restores the hidden resting state so the next event starts from the same place.
        alpha.a = 0;
        text.color = alpha;
        transform.position = startingPos;
        valueToLerp = endValue;

    }

}

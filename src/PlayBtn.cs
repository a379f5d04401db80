/*
 * Animates the play button while it is enabled: two spots flash in turn and the background pulses
 * in scale. Each animation is a coroutine that schedules its tweens, waits for their total length,
 * and then starts itself again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayBtn : MonoBehaviour
{
    public Image spot1;
    public Image spot2;
    public Image backs;
    float backsWidth;
    private float timeAnim = .5f;
    private float timeAnimBacks = .7f;
    void OnEnable()
    {
        // Resets the base scale so that each pulse goes from 1 to 1.1 and back.
        backsWidth = 1;
        StartCoroutine(AnimateBtn());
        StartCoroutine(AnimateBacks());
    }

    IEnumerator AnimateBtn()
    {
        // One 2 second cycle: spot1 fades up to 0.8 alpha from 0 to 0.5 s and back down from 0.5
        // to 1 s, then spot2 does the same from 1 to 2 s.
        LeanTween.value(spot1.gameObject, AlphaSpot1, 0, 0.8f, timeAnim).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(spot1.gameObject, AlphaSpot1, 0.8f, 0, timeAnim).setDelay(timeAnim).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(spot2.gameObject, AlphaSpot2, 0, 0.8f, timeAnim).setDelay(timeAnim*2).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(spot2.gameObject, AlphaSpot2, 0.8f, 0, timeAnim).setDelay(timeAnim * 3).setEase(LeanTweenType.easeInOutSine);
        yield return new WaitForSeconds(timeAnim * 4);
        StartCoroutine(AnimateBtn());
    }

    IEnumerator AnimateBacks()
    {
        LeanTween.value(backs.gameObject, backsWidthCallback, backsWidth, backsWidth + 0.1f, timeAnimBacks).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(backs.gameObject, backsWidthCallback, backsWidth + 0.1f, backsWidth, timeAnimBacks).setEase(LeanTweenType.easeInOutSine).setDelay(timeAnimBacks);
        // One 1.4 second pulse: 0.7 s growing to 1.1, then 0.7 s shrinking back.
        yield return new WaitForSeconds(timeAnimBacks * 2);
        StartCoroutine(AnimateBacks());
    }
    void AlphaSpot1(float _val)
    {
        spot1.color = new Color(1, 1, 1, _val);
    }
    void AlphaSpot2(float _val)
    {
        spot2.color = new Color(1, 1, 1, _val);
    }
    void backsWidthCallback(float _val)
    {
        // The Vector2 converts to a Vector3 with z = 0, so only x and y follow the tween value.
        backs.rectTransform.localScale = new Vector2(_val, _val);
    }
}

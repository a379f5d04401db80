/*
 * Makes the shine image pulse forever. Each cycle fades its alpha from 0 to 1 over half a second,
 * fades it back to 0 over the next half second, and then starts the next cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AnimationShopBtn : MonoBehaviour
{
   
    public GameObject shine;
    private float timeAnim = .5f;

    void Start()
    {
        StartCoroutine(Shining());        
    }
    IEnumerator Shining()
    {
        LeanTween.value(shine, ShineAlpha, 0, 1, timeAnim).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(shine, ShineAlpha, 1, 0, timeAnim).setEase(LeanTweenType.easeInOutSine).setDelay(timeAnim);
        // Waiting twice timeAnim (1 second) covers the fade-in and the delayed fade-out, so each
        // new cycle begins as the last one ends.
        yield return new WaitForSeconds(timeAnim * 2);
        StartCoroutine(Shining());
    }
    void ShineAlpha(float _val)
    {
        shine.GetComponent<Image>().color = new Color(1, 1, 1, _val);
    }
}

/*
 * Runs the popup that offers the remove-ads purchase. Start sets the fonts and localized texts,
 * builds the offer line around the bonus money amount, and starts a looping fade on the image. The
 * popup opens only when the ads script exists, a banner is allowed, and an interstitial is loaded.
 * Closing through CloseNoAdsWindow then shows that interstitial, while CloseNoAdsWindowNoBanner
 * only closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NoAdsWindow : PopupBase
{
    //Translate
    public Text mainLabel;
    public Text noadsLabel;
    public Text noadsOfferText;
    public Text disc1Label;
    public Text disc2Label;
    public Text disc3Label;
    public Text cancelLabel;
    public GameObject image;
    private float timeAnimation = 1f;

    void Start()
    {
        mainLabel.font = FontSelector.GetFont();
        noadsLabel.font = FontSelector.GetFont();
        disc1Label.font = FontSelector.GetFont();
        disc2Label.font = FontSelector.GetFont();
        disc3Label.font = FontSelector.GetFont();
        noadsOfferText.font = FontSelector.GetFont();

        mainLabel.text = Words.GetWords("noads");
        noadsLabel.text = Words.GetWords("noads");
        disc1Label.text = Words.GetWords("newcars");
        disc2Label.text = Words.GetWords("newtracks");
        disc3Label.text = Words.GetWords("allWeapon");
        // The bonus amount is placed between two localized fragments by string concatenation.
        noadsOfferText.text = Words.GetWords("noadsOfferStart") + Characteristics.bonusMoneyOnRemoveAds + Words.GetWords("noadsOfferEnd");
        StartCoroutine(AnimationColor());
    }

    public void ClickBuy()
    {
        print("click buy");
        // Starts the purchase of product index 4 through the purchase controller.
        InappController.Instance.Buy(4);
    }

    public void FailInapp()
    {
        InappController.Instance.FailInapp();
    }

    public bool CanShowAds()
    {
        // With no ads script instance this returns false, so the popup stays closed.
        if(GoogleMobileAdsDemoScript.Instance == null)
        {
            return false;
        }
        else
        {
            print("canShowBanner = " + GoogleMobileAdsDemoScript.Instance.canShowBanner);
            print("IsLoaded = " + GoogleMobileAdsDemoScript.Instance.interstitial.IsLoaded());
            // Both the banner flag and a loaded interstitial are required; the two prints log each
            // value.
            if (GoogleMobileAdsDemoScript.Instance.canShowBanner && GoogleMobileAdsDemoScript.Instance.interstitial.IsLoaded())
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    public void OpenNoAdsWindow()
    {
        if (CanShowAds())
        {
            print("open popup");
            OpenPopup();
        }
    }

    public void CloseNoAdsWindow()
    {
        ClosePopup();
        // Relies on the ads script instance being present; OpenNoAdsWindow opens the popup only
        // when it is.
        GoogleMobileAdsDemoScript.Instance.ShowInterstitial();
    }

    public void CloseNoAdsWindowNoBanner()
    {
        ClosePopup();
    }

    IEnumerator AnimationColor()
    {
        LeanTween.value(image, ChangeColor, 0, 1, timeAnimation).setEase(LeanTweenType.easeInOutSine);
        LeanTween.value(image, ChangeColor, 1, 0, timeAnimation).setEase(LeanTweenType.easeInOutSine).setDelay(timeAnimation);
        // One cycle lasts 2 seconds: a 1 second fade in, a 1 second fade out, then a restart.
        yield return new WaitForSeconds(timeAnimation * 2);
        StartCoroutine(AnimationColor());
    }

    void ChangeColor(float _val)
    {
        image.GetComponent<Image>().color = new Color(1, 1, 1, _val);
    }

}

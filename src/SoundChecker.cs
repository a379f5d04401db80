/*
 * Plays a UI sound chosen by the type field when the object is pressed, pointer-downed or clicked.
 * Each handler calls Checker only when an audio controller instance exists. Checker maps each enum
 * value to one controller method.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SoundChecker : MonoBehaviour,IPointerDownHandler
{
    //sounds type
    public enum soundsType
    {
        tap,
        daily,
        changeWeapon,
        shopSuccess,
    }

    public soundsType type;

    void OnPress(bool isPress)
    {
        if(isPress)
        {
            if(AudioController.Instance != null)
            {
                Checker();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if(AudioController.Instance != null)
        {
            Checker();
        }
    }

    //on buttom click
    void OnClick()
    {
        if(AudioController.Instance != null)
        {
            Checker();
        }
    }

    //Check sound type
    void Checker()
    {
        // Values other than the four enum members play nothing.
        switch(type)
        {
            case soundsType.tap:
                AudioController.Instance.Tap();
                break;
            case soundsType.daily:
                AudioController.Instance.DailySuccess();
                break;
            case soundsType.changeWeapon:
                AudioController.Instance.ChangeWeapon();
                break;
            case soundsType.shopSuccess:
                AudioController.Instance.ShopSuccess();
                break;
        }
    }

}

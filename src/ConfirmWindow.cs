/*
 * A popup that stores an id and a type when opened; confirming with type 2 asks MainMenu to buy a
 * car, any other type only closes, and confirm and cancel both close through PopupBase.
 */
using UnityEngine;

public class ConfirmWindow : PopupBase
{
    public delegate void ConfirmWeapon(int _id);
    public static event ConfirmWeapon succesBuyWeapon;

    private int currentId;
    private int currentType;

    public void OpenConfirmWindow(int _id, int _type)
    {
        currentId = _id;
        currentType = _type;
        OpenPopup();
    }

    public void ConfirmBuy()
    {
        switch (currentType)
        {
            case 2:
                MainMenu.Instance.BuyCar();
                break;
        }
        ClosePopup();
    }

    public void CloseConfirmWindow()
    {
        ClosePopup();
    }
}

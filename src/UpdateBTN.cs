/*
 * Handles a click on one of four upgrade buttons chosen by _id: 0 for speed, 1 for armor, 2 for
 * handing and 3 for damage. For the current menu car it compares that stat's price with the
 * player's money. It then either opens NoMoneyWindow or asks UpgradeController to apply the
 * upgrade, and passes the outcome to AudioController. An _id outside 0 to 3 matches no case and
 * only prints.
 */
using UnityEngine;

public class UpdateBTN : MonoBehaviour {

    public int _id;
    private int currentPrice;

    public void OnClick()
    {
        print(_id);
        // A locked car stops here with no window and no sound; UpgradeController repeats its own
        // lock check through Prefs.
        if (MainMenu.Instance.cars[MainMenu.currentCar].GetComponent<CarInMenu>().isLock) return; // если тачка закрыта
        switch (_id)
        { 
            case 0:
                currentPrice = Characteristics.GetPriceSpeed(MainMenu.currentCar);
                // Only a strictly greater price fails, so a price of 100 with exactly 100 money
                // goes on to the upgrade.
                if (currentPrice > Characteristics.GetMoney()) {
                    NoMoneyWindow.Instance.OpenWindow(0);
                    UpdateState(false);
                } else {
                    UpgradeController.Instance.UpdateSpeed();
                    // True is sent after any affordable click; the level cap is tested only inside
                    // UpdateSpeed, which can leave the level unchanged.
                    UpdateState(true);

                }
                break;
            case 1:
                currentPrice = Characteristics.GetPriceArmor(MainMenu.currentCar);
                if (currentPrice > Characteristics.GetMoney())
                {
                    NoMoneyWindow.Instance.OpenWindow(0);
                    UpdateState(false);
                }
                else
                {
                    UpgradeController.Instance.UpdateArmor();
                    UpdateState(true);

                }
                break;

            case 2:
                currentPrice = Characteristics.GetPriceHanding(MainMenu.currentCar);
                if (currentPrice > Characteristics.GetMoney())
                {
                    NoMoneyWindow.Instance.OpenWindow(0);
                    UpdateState(false);
                }
                else
                {
                    UpdateState(true);
                    UpgradeController.Instance.UpdateHanding();
                }
                break;

            case 3:
                currentPrice = Characteristics.GetPriceDamage(MainMenu.currentCar);
                if (currentPrice > Characteristics.GetMoney())
                {
                    NoMoneyWindow.Instance.OpenWindow(0);
                    UpdateState(false);
                }
                else
                {
                    UpgradeController.Instance.UpdateDamage();
                    UpdateState(true);

                }
                break;
        }
    }

    private void UpdateState(bool _state)
    {
        // Without an AudioController in the scene, clicks still work but no sound state is sent.
        if (AudioController.Instance==null)  return;
        AudioController.Instance.UpdateSound(_state);
    }

}

/*
 * Represents one weapon slot in the menu, numbered by _numberWeapon. It shows the slot's icon,
 * lock state and price, and selects or buys the weapon when clicked. Lock state lives in Prefs
 * under lockWeapon plus the number, with 0 meaning unlocked. WeaponPanel calls InitState to
 * restyle every slot. While the item is enabled, static events from ConfirmWindow and
 * InappController can unlock one slot or all of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponItem : MonoBehaviour {

    public int _numberWeapon;

    public bool isLock;
    public GameObject lockIcon;
    public Text priceLabel;
    public GameObject lockItem;
    public GameObject icon;
    public Text lockedLabel;
    private Image weaponImage;

    void Start()
    {
        // Requires a direct child named weaponImage that carries an Image, and an entry in
        // weaponImagesList at this slot's number.
        weaponImage = transform.Find("weaponImage").GetComponent<Image>();
        weaponImage.sprite = WeaponPanel.Instance.weaponImagesList[_numberWeapon];
        lockedLabel.text = Words.GetWords("lock");
        // A stored 1 under allWeapon unlocks everything at start, just as the in-app event does
        // later.
        if (Prefs.GetIntPrefs(Prefs.allWeapon) == 1)
        {
            UnlockAll();
        }
    }

    public void InitState()
    {
        // An unset key reads as 0, so a weapon is unlocked until a nonzero value is stored; any
        // nonzero value locks it and shows its price.
        if (Prefs.GetIntPrefs(Prefs.lockWeapon + _numberWeapon.ToString()) == 0)
        {
            isLock = false;
            lockItem.SetActive(false);
            GetComponent<Image>().sprite = WeaponPanel.Instance.defaultSprite;
            GetComponent<Button>().image.sprite = WeaponPanel.Instance.defaultSprite;
        }
        else
        {
            priceLabel.text = Characteristics.priceWeapon[_numberWeapon].ToString();
            isLock = true;
            lockItem.SetActive(true);
            GetComponent<Button>().image.sprite = WeaponPanel.Instance.lockSprite;
            GetComponent<Image>().sprite = WeaponPanel.Instance.lockSprite;
        }
    }


    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so the static events never call
        // disabled or destroyed slots.
        ConfirmWindow.succesBuyWeapon += UnlockItem;
        InappController.allweaponInappEvent += UnlockAll;
    }

    void OnDisable()
    {
        ConfirmWindow.succesBuyWeapon -= UnlockItem;
        InappController.allweaponInappEvent -= UnlockAll;
    }

    void UnlockItem(int _id)
    {
        // Every enabled slot receives the event, but only the one whose number matches reacts.
        if (_id == _numberWeapon)
        {
            GetComponent<Button>().image.sprite = WeaponPanel.Instance.defaultSprite;
            isLock = false;
            lockItem.SetActive(false);
        }
    }

    void UnlockAll()
    {
        // Writes 0 to the lock keys for numbers 0 through 9. UnlockItem changes this slot only
        // when a equals its number, so other slots update through their own handlers or InitState.
        for (int a = 0; a < 10; a++)
        {
            Prefs.SetIntPrefs(Prefs.lockWeapon + a.ToString(), 0);
            UnlockItem(a);
            if (NoMoneyWindow.Instance!=null)
            {
                NoMoneyWindow.Instance.CloseWindow();

            }
        }
    }

    public void Click()
    {

        if (isLock==false)
        {
            WeaponPanel.Instance.ChangeWeapon(_numberWeapon);
            if (AudioController.Instance!=null)
            {
                AudioController.Instance.ChangeWeapon();
            }

        }
        else
        {
            // Money equal to the price is enough to buy; when money is short, the weapon stays
            // locked and nothing is debited.
            if (Characteristics.priceWeapon[_numberWeapon] <= Characteristics.GetMoney())
            {
                if (AudioController.Instance != null)
                {
                    AudioController.Instance.ShopSuccess();
                }
                isLock = false;
                lockItem.SetActive(false);
                Characteristics.DebetMoney(Characteristics.priceWeapon[_numberWeapon]);
                MainMenu.Instance.UpdateMoneyLabel();
                // The lock key must be written before ChangeWeapon, because that call runs
                // InitState on every slot, and InitState reads this key to choose the sprite.
                Prefs.SetIntPrefs(Prefs.lockWeapon + _numberWeapon.ToString(), 0);
                WeaponPanel.Instance.ChangeWeapon(_numberWeapon);
            }
            else
            {
                NoMoneyWindow.Instance.OpenWindow(1);
                if (AudioController.Instance != null)
                {
                    AudioController.Instance.Tap();
                }
            }
        }

    }

}

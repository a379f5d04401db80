/*
 * Owns the weapon sprites and two extra weapon objects, and applies a weapon choice across the
 * menu. ChangeWeapon saves the chosen number under activeWeapon, passes it to MainMenu, restyles
 * every slot under MainMenu's weapon grid, and toggles mineObject and rocketObject. WeaponItem
 * reads the sprites through Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeaponPanel : MonoBehaviour
{


    public static WeaponPanel Instance;

    public List<Sprite> weaponImagesList;

    public GameObject mineObject;
    public GameObject rocketObject;

    public Sprite activeSprite;
    public Sprite defaultSprite;
    public Sprite lockSprite;

    void Awake()
    {
        if (!Instance)
        {
            // Only the first instance is kept; WeaponItem.Start reads weaponImagesList through it,
            // so this Awake must run first.
            Instance = this;
        }
    }

    void Start()
    {
        // AudioController is optional; without it, Start does nothing.
        if (AudioController.Instance != null)
        {
           AudioController.Instance.ChangeWeapon();
        }
    }


    public void ChangeWeapon(int _id)
    {
        Prefs.SetIntPrefs(Prefs.activeWeapon, _id);
        MainMenu.Instance.ChangeWeaponOnCar(_id);
        // Child order must match weapon numbers. Each slot is reset to the default look and
        // InitState applies the lock look, then the chosen one gets the active sprite and 1.08 scale.
        for (int a = 0; a < MainMenu.Instance._weaponScrollGrid.transform.childCount; a++)
        {
            // Every slot's scale goes back to 1 first, so the previously chosen slot loses its
            // enlargement.
            MainMenu.Instance._weaponScrollGrid.transform.GetChild(a).GetComponent<Image>().rectTransform.localScale = new Vector2(1f, 1f);
            MainMenu.Instance._weaponScrollGrid.transform.GetChild(a).GetComponent<Image>().sprite = defaultSprite;
            MainMenu.Instance._weaponScrollGrid.transform.GetChild(a).GetComponent<Button>().image.sprite = defaultSprite;
            MainMenu.Instance._weaponScrollGrid.transform.GetChild(a).GetComponent<WeaponItem>().InitState();
            if (_id == a)
            {
                MainMenu.Instance._weaponScrollGrid.transform.GetChild(a).GetComponent<Image>().sprite = activeSprite;
                MainMenu.Instance._weaponScrollGrid.transform.GetChild(a).GetComponent<Button>().image.sprite = activeSprite;
                MainMenu.Instance._weaponScrollGrid.transform.GetChild(a).GetComponent<Image>().rectTransform.localScale = new Vector2(1.08f, 1.08f);
            }
        }


        // mineObject is shown only for weapon 6 and rocketObject only for weapon 9; any other
        // choice hides both.
        if (_id == 6)
        {
            mineObject.SetActive(true);
        }
        else
        {
            mineObject.SetActive(false);
        }
        if (_id == 9)
        {
            rocketObject.SetActive(true);
        }
        else
        {
            rocketObject.SetActive(false);
        }
    }
}

/*
 * Builds a snapping scroll list of the weapons whose lock pref is 0 and equips the weapon the
 * player scrolls to. Awake creates one WeaponSliderItem for each such index. Start equips the
 * saved weapon and then scrolls to its page, and ChangeWeapon() maps the current page back to a
 * weapon index. Page numbers follow child order under listRoot, and each item's _lineNumber holds
 * its weapon index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;
using System.Collections.Generic;

public class WeaponSlider : MonoBehaviour {

   public Transform listRoot;
   public ScrollSnap scrolSnap;
   public GameObject scrollGO;
   public WeaponSliderItem weaponSliderItemPrefab;
   public List<Sprite> weaponsSprites;
   private int oldWeapon;
   private int newWeapon;
   private int _numWeaponInLine = 0;
   private int countChildInScroll;
   private int oldPage;
   private bool isFirst = true;
   void Awake() {
      isFirst = true;
      _numWeaponInLine = 0;
      // Checks weapon indices 0 to 10, so weaponsSprites needs at least 11 entries.
      for (int i = 0;i < 11;i++) {
         if (Prefs.GetIntPrefs(Prefs.lockWeapon + i) == 0) {
            WeaponSliderItem weaponSliderItem = Instantiate(weaponSliderItemPrefab);
            weaponSliderItem.transform.SetParent(listRoot);
            weaponSliderItem.transform.localScale = Vector2.one;
            weaponSliderItem._lineNumber = i;
            weaponSliderItem.back.sprite = weaponsSprites[i];
         }
      }
      // Cached here and used as the loop bound in both Delay and ChangeWeapon().
      countChildInScroll = listRoot.transform.childCount;
   }

   void Start() {
      ChangeWeapon(Prefs.GetIntPrefs(Prefs.activeWeapon));
      // The weapon is equipped at once, but the scroll to its page waits 0.1 seconds.
      StartCoroutine(Delay());
   }
   IEnumerator Delay() {
      yield return new WaitForSeconds(0.1f);
      for (int i = 0;i < countChildInScroll;i++) {
         if (Prefs.GetIntPrefs(Prefs.activeWeapon) == listRoot.GetChild(i).GetComponent<WeaponSliderItem>()._lineNumber) {
            scrolSnap.ChangePage(i);
         }
      }
   }

   public void PlaySoundChangeWeapow(){
      if (AudioController.Instance != null) {
         AudioController.Instance.ChangeWeaponInGame();
      }
   }


   public void ChangeWeapon(int _id) {
      Main3D.Instance.playerCar.GetComponent<CarCharacteristics>().ChangeMainWeaponOnPlayer(_id);
   }
   public void ChangeWeapon() {
      // Acts only when the page has changed. For example, items for weapons 0, 2 and 5 make page 2
      // equip weapon 5. oldPage starts at 0, so a call made while still on the first page does
      // nothing.
      if (oldPage != scrolSnap.CurrentPage()) {
         oldPage = scrolSnap.CurrentPage();
         for (int i = 0;i < countChildInScroll;i++) {
            if (i == scrolSnap.CurrentPage()) {
               Main3D.Instance.playerCar.GetComponent<CarCharacteristics>().ChangeMainWeaponOnPlayer(listRoot.GetChild(i).GetComponent<WeaponSliderItem>()._lineNumber);
            }
         }
      } else {
      }
   }
   void Update() {
   }
}

/*
 * Data for one slider entry. WeaponSlider stores the weapon index in _lineNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSliderItem : MonoBehaviour {
   public int _id;
   public int _lineNumber;
   public bool isSpecial;
   public Image back;
   public Image currentImage;
   public void ChangeWeapon() {
      print(_id);
   }
}

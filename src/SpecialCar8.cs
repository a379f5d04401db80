/*
 * Gun variant that turns isNitro on for reloadTime seconds when the shot button is pressed while
 * ready, and then becomes ready again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialCar8 : Gun {

   private bool isready;
   public float reloadTime = 5f;

   void Start() {
      isready = true;
   }

   /// <summary>
   /// Deactivating the object stops the Reload coroutine, so the state is reset here to keep the
   /// weapon from staying locked.
   /// </summary>
   void OnDisable() {
      isready = true;
      isNitro = false;
   }

   public override void LateUpdate() {
      if (ShotBTN.isPress) {
         if (isready) {
            isready = false;
            StartCoroutine(Reload());
            SpecialShot();
            isNitro = true;
         }
      } else {
      }
   }

   private void SpecialShot() {
      print("shot special");
   }

   IEnumerator Reload() {
      yield return new WaitForSeconds(reloadTime);
      isNitro = false;
      isready = true;
   }
}

/*
 * Pools bullet objects. ShotGun reuses an object from BarObject when FreeBullet finds one whose
 * bullet component reports isReady as false, and otherwise instantiates _bulletPrefab and adds it
 * to the pool. Either way, the bullet is placed at the start point, given its owning car and
 * activated.
 */
using UnityEngine;
using System.Collections.Generic;

public class Weapon : MonoBehaviour {

   public static Weapon Instance;
   private GameObject Bar;
   public List<GameObject> BarObject = new List<GameObject>();
   public GameObject mainRoot;
   public Camera mainCam3D;
   public Camera mainCam2D;

   void Awake() {
      if (Instance == null) {
         Instance = this;
      }
   }

   public void ShotGun(GameObject bulletStartPosition, GameObject _bulletPrefab, GameObject _car) {
      if (FreeBullet()) {
         Bar = FreeBullet();
         Bar.transform.position = bulletStartPosition.transform.position;
         Bar.transform.rotation = bulletStartPosition.transform.rotation;
      } else {
         Bar = Instantiate(_bulletPrefab, bulletStartPosition.transform.position, bulletStartPosition.transform.rotation);
         Bar.transform.position = bulletStartPosition.transform.position;
         BarObject.Add(Bar);
      }
      // The owner is set on every shot because a reused bullet still holds the car from its
      // previous shot.
      Bar.GetComponent<BulletMain>().car = _car;
      Bar.SetActive(true);
   }
   GameObject FreeBullet() {
      for (int i = 0;i < BarObject.Count;i++) {
         // Objects without a bullet component stay in the pool but are never handed out.
         if (BarObject[i].GetComponent<bullet>()) {
            if (!BarObject[i].GetComponent<bullet>().isReady) {
               return BarObject[i];
            }
         }
      }
      return null;
   }
}

/*
 * Shotgun that fires 20 pellets per ShotGun call, ten from activeGun and ten from the second
 * muzzle, each with its own random spread. It also plays a random shot clip and shows both muzzle
 * flashes for half a second. Pellet stats are written onto the prefab before each spawn through
 * the shared Weapon singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Дробовик на 5 машинке
/// </summary>

public class SpecialCar5 : Gun {
    public Transform bulletStartSecondPosition;
    public Transform bulletEndSecondPosition;
    public GameObject currentFlashes2;

    public List<AudioClip> shotGunClips;
    public AudioSource shotGunSource;

    public override void ShotGun() {
        base.ShotGun();
        if (bulletPrefab) {
            shotGunSource.clip = shotGunClips[UnityEngine.Random.Range(0, shotGunClips.Count)];
            shotGunSource.Play();

            for (int i = 0; i < 10; i++) {
                bulletPrefab.GetComponent<bullet>().speed = speedBullet;
                bulletPrefab.GetComponent<bullet>().strenghtBullet = strenghtBullet;
                // Uses this gun's own damageBullet, whereas Minigun and the rocket scripts read
                // activeDamage from the car.
                bulletPrefab.GetComponent<bullet>().damageBullet = damageBullet;
                bulletPrefab.GetComponent<bullet>().car = _parent.gameObject;
                activeGun.localRotation = Quaternion.Euler(startRotation.x + UnityEngine.Random.Range(-dispersion, dispersion), startRotation.y + UnityEngine.Random.Range(-dispersion, dispersion), activeGun.localEulerAngles.z);
                Weapon.Instance.ShotGun(activeGun.gameObject, bulletPrefab, _parent.gameObject);
            }

            for (int i = 0; i < 10; i++) {
                bulletPrefab.GetComponent<bullet>().speed = speedBullet;
                bulletPrefab.GetComponent<bullet>().strenghtBullet = strenghtBullet;
                bulletPrefab.GetComponent<bullet>().damageBullet = damageBullet;
                bulletPrefab.GetComponent<bullet>().car = _parent.gameObject;
                // The second muzzle's transform is rotated directly for each pellet, keeping its Z
                // angle; spread runs from −dispersion to +dispersion degrees around startRotation.
                bulletStartSecondPosition.localRotation = Quaternion.Euler(startRotation.x + UnityEngine.Random.Range(-dispersion, dispersion), startRotation.y + UnityEngine.Random.Range(-dispersion, dispersion), bulletStartSecondPosition.localEulerAngles.z);
                Weapon.Instance.ShotGun(bulletStartSecondPosition.gameObject, bulletPrefab, _parent.gameObject);
            }
        }
        // Runs even when bulletPrefab is unset, so the flash timing still happens without pellets.
        CreateFlashes();
        
    }
    public override void CreateFlashes() {
        base.CreateFlashes();
        // Flashes are shown only if _ready is true at this moment; the delayed hide is scheduled
        // either way.
        if (_ready) {
            curentFlashes.SetActive(true);
            currentFlashes2.SetActive(true);
        }
        // Each call schedules its own hide 0.5 seconds later; with shots closer together than
        // that, the earlier timer hides both muzzles while the later one is still pending.
        StartCoroutine(DelayDestroyFlashes());
    }

    private IEnumerator DelayDestroyFlashes() {
        yield return new WaitForSeconds(0.5f);
        DestroyFlashes();
    }

    public override void DestroyFlashes() {
        base.DestroyFlashes();
        curentFlashes.SetActive(false);
        currentFlashes2.SetActive(false);
    }
}

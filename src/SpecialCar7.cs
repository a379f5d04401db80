/*
 * Twin-barrel minigun. Each ShotGun call spawns one bullet from activeGun and one from the second
 * muzzle through Weapon.Instance, each with its own random spread around startRotation.
 * CreateFlashes turns on both muzzle flashes and starts the sound if it is idle, and
 * DestroyFlashes hides them and stops it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///  Миниган 
/// </summary>

public class SpecialCar7 : Gun
{
    public Transform bulletStartSecondPosition;
    public Transform bulletEndSecondPosition;
    public GameObject currentFlashes2;

    public override void ShotGun()
    {
        base.ShotGun();
        if (bulletPrefab)
        {
            bulletPrefab.GetComponent<bullet>().speed = speedBullet;
            bulletPrefab.GetComponent<bullet>().strenghtBullet = strenghtBullet;
            // Damage comes from this gun's damageBullet, not the car's activeDamage.
            bulletPrefab.GetComponent<bullet>().damageBullet = damageBullet;
            bulletPrefab.GetComponent<bullet>().car = _parent.gameObject;
            // The spread is rolled separately for each barrel, so the two bullets of one call
            // usually fly in different directions.
            activeGun.localRotation = Quaternion.Euler(startRotation.x + UnityEngine.Random.Range(-dispersion, dispersion), startRotation.y + UnityEngine.Random.Range(-dispersion, dispersion), activeGun.localEulerAngles.z);
            Weapon.Instance.ShotGun(activeGun.gameObject, bulletPrefab, _parent.gameObject);

            bulletPrefab.GetComponent<bullet>().speed = speedBullet;
            bulletPrefab.GetComponent<bullet>().strenghtBullet = strenghtBullet;
            bulletPrefab.GetComponent<bullet>().damageBullet = damageBullet;
            bulletPrefab.GetComponent<bullet>().car = _parent.gameObject;
            // Rotates the second muzzle's own transform, keeping its Z angle, before spawning from
            // it.
            bulletStartSecondPosition.localRotation = Quaternion.Euler(startRotation.x + UnityEngine.Random.Range(-dispersion, dispersion), startRotation.y + UnityEngine.Random.Range(-dispersion, dispersion), bulletStartSecondPosition.localEulerAngles.z);
            Weapon.Instance.ShotGun(bulletStartSecondPosition.gameObject, bulletPrefab, _parent.gameObject);
        }

    }


    public override void CreateFlashes()
    {
        base.CreateFlashes();
        // The isPlaying check stops a repeated call from restarting the sound from the beginning.
        if (!soundEffect.isPlaying)
        {
            soundEffect.Play();
        }
        curentFlashes.SetActive(true);
        currentFlashes2.SetActive(true);
    }

    public override void DestroyFlashes()
    {
        base.DestroyFlashes();
        curentFlashes.SetActive(false);
        currentFlashes2.SetActive(false);
        soundEffect.Stop();
    }
}

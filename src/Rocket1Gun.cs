/*
 * Single-tube rocket launcher. Every ShotGun call plays a randomly chosen launch clip and spawns
 * one RocketBullet at activeGun's position and rotation, with no magazine count of its own. Bot
 * cars call Shot whenever a ray from the muzzle hits a car that is not destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Rocket1Gun : Gun {

    public List<AudioClip> rocketClips;
    public AudioSource rocketSource;
    private RaycastHit hit1;
    public override void ShotGun() {
        base.ShotGun();
        if (bulletPrefab) {
            // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count-1;
            // rocketClips needs at least one entry.
            rocketSource.clip = rocketClips[UnityEngine.Random.Range(0, rocketClips.Count)];
            rocketSource.Play();
            bulletPrefab.GetComponent<RocketBullet>().speed = speedBullet;
            bulletPrefab.GetComponent<RocketBullet>().strenghtBullet = strenghtBullet;
            // Damage comes from the car's activeDamage, and car marks the owner so the rocket
            // ignores its own car on contact.
            bulletPrefab.GetComponent<RocketBullet>().damageBullet = _parent.GetComponent<CarCharacteristics>().activeDamage;
            bulletPrefab.GetComponent<RocketBullet>().car = _parent.gameObject;
            GameObject bullet = Instantiate(bulletPrefab, activeGun.position, activeGun.rotation);
            bullet.GetComponent<BulletMain>().car = _parent.gameObject;
            bullet.transform.position = activeGun.position;
        }
    }

    public override void LateUpdate() {
        base.LateUpdate();
        if (SceneManager.GetActiveScene().name == "MainMenu") {
            return;
        }

        if (_parent.GetComponent<CarCharacteristics>().isBot) {
            // The ray goes from the first muzzle point toward the end point with no length limit;
            // a miss or a wrecked car leaves the weapon idle.
            Physics.Raycast(bulletStartFirstPosition.transform.position, bulletEndFirstPosition.transform.position - bulletStartFirstPosition.transform.position, out hit1);
            if (hit1.transform != null) {
                if (hit1.transform.GetComponent<CarCharacteristics>() != null) {
                    if (!hit1.transform.GetComponent<Health>().isDestroy) {
                        Shot();
                    }
                }
                else {
                }
            }
            else {
            }
        }
    }
}

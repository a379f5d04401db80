/*
 * Rocket launcher with a four-round magazine. Each ShotGun call plays a random launch clip, spawns
 * a rocket at activeGun and counts it. The fourth round starts a three-second reload that resets
 * the counter, and calls made while the counter is at 4 do nothing. Bot cars fire through the same
 * muzzle raycast as the other guns, without flash handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RPK : Gun {

    public List<AudioClip> rocketClips;
    public AudioSource rocketSource;
    private bool isReload;

    public Transform bulletStartSecondPosition;
    public Transform bulletStartThirdPosition;
    public Transform bulletStartFourPosition;
    /// <summary>
    /// Rounds fired from the current magazine, from 0 to 4; only FourRocketReload sets it back to
    /// 0.
    /// </summary>
    private int currentBullet;
    private RaycastHit hit1;
    public override void ShotGun() {
        base.ShotGun();
        if (currentBullet < 4) {
            if (bulletPrefab) {
                rocketSource.clip = rocketClips[UnityEngine.Random.Range(0, rocketClips.Count)];
                rocketSource.Play();
                // Stats are set on the prefab's RocketBullet before Instantiate so the copy starts
                // with them; car is then set again on the copy's BulletMain.
                bulletPrefab.GetComponent<RocketBullet>().speed = speedBullet;
                bulletPrefab.GetComponent<RocketBullet>().strenghtBullet = strenghtBullet;
                bulletPrefab.GetComponent<RocketBullet>().damageBullet = _parent.GetComponent<CarCharacteristics>().activeDamage;
                bulletPrefab.GetComponent<RocketBullet>().car = _parent.gameObject;
                GameObject bullet = Instantiate(bulletPrefab, activeGun.position, activeGun.rotation);
                bullet.GetComponent<BulletMain>().car = _parent.gameObject;
                bullet.transform.position = activeGun.position;
                currentBullet++;
                // Testing for equality starts the reload exactly once per magazine; later calls
                // fall into the empty else until the counter is zeroed.
                if (currentBullet == 4) {
                    StartCoroutine(FourRocketReload());
                }
            }
        }
        else {

        }
    }

    /// <summary>
    /// Waits 3 seconds, then refills all four rounds at once.
    /// </summary>
    IEnumerator FourRocketReload() {
        
        yield return new WaitForSeconds(3);
        currentBullet = 0;
    }

    public override void LateUpdate() {
        base.LateUpdate();
        if (SceneManager.GetActiveScene().name == "MainMenu") {
            return;
        }

        if (_parent.GetComponent<CarCharacteristics>().isBot) {
            // The bot fires only when the ray from the first muzzle toward the end point meets a
            // car that is not destroyed; otherwise nothing happens this frame.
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

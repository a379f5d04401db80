/*
 * Drops mines while the shot button is held, at most one per speedAttack seconds. LateUpdate calls
 * Shot, which plays the sound and starts AttackSpeed. That coroutine clears _ready, spawns the
 * mine through ShotGun and sets _ready again after the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mine : Gun {
    public AudioSource mineSound;
    public AudioClip mineSoundClip;

    public override void ShotGun() {
        if (bulletPrefab) {
            GameObject bullet = Instantiate(bulletPrefab, bulletStartFirstPosition.position, Quaternion.identity);
            bullet.GetComponent<MineObject>().car = _parent.gameObject;
            // Detached so the mine stays where it was dropped instead of following the car, then
            // tipped -90 degrees about X.
            bullet.transform.parent = null;
            bullet.transform.localRotation = Quaternion.Euler(-90f, 0, 0);
        }
    }

    public override void LateUpdate() {
        if (ShotBTN.isPress) {
            Shot();
        }
    }

    public override void Shot() {
        if (_ready) {
            mineSound.clip = mineSoundClip;
            mineSound.Play();
            StartCoroutine(AttackSpeed());
        }
    }

    public override IEnumerator AttackSpeed() {
        _ready = false;
        ShotGun();
        yield return new WaitForSeconds(speedAttack);
        _ready = true;
    }
}

/*
 * Lock-on rocket weapon for the player car. While no lock is held, each LateUpdate runs Guided to
 * pick an enemy inside a 40-degree cone closer than 70 units. ChangeTarget then adds frame time to
 * timer while the same target stays picked, and AnimatedAim captures it once timer passes 4
 * seconds, switching the AIMPosition sprite. With a lock, pressing shot launches a guided missile
 * at SingleTarget, clears the lock and blocks firing for 3 seconds through Reload. canShot, timer,
 * SingleTarget and oldTarget carry the state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Управляемое наведённое оружие 
/// </summary>
public class SelfGuidedWeapon : Gun {

    public List<AudioClip> rocketClips;
    public AudioSource rocketSource;
    private bool isReload;
    private bool targetOnAim;
    private bool canShot;

    /// <summary>
    /// Lock range in world units; an enemy at exactly 70 or farther is ignored.
    /// </summary>
    private float AbleToLockDistance = 70;
    /// <summary>
    /// Half-angle of the lock cone in degrees, inclusive, so an enemy exactly 40 degrees off the
    /// forward axis still qualifies.
    /// </summary>
    private float LockedObjectAngle = 40;
    public GameObject SingleTarget;

    private GameObject oldTarget;
    /// <summary>
    /// Seconds the current candidate has been tracked; reset on a target change, on an empty scan
    /// and after firing.
    /// </summary>
    public float timer;

    public override void ShotGun(GameObject _target) {
        base.ShotGun(_target);
        if (bulletPrefab) {
            rocketSource.clip = rocketClips[UnityEngine.Random.Range(0, rocketClips.Count)];
            rocketSource.Play();
            bulletPrefab.GetComponent<RocketBullet>().speed = speedBullet;
            bulletPrefab.GetComponent<RocketBullet>().strenghtBullet = strenghtBullet;
            bulletPrefab.GetComponent<RocketBullet>().damageBullet = _parent.GetComponent<CarCharacteristics>().activeDamage;
            GameObject bullet = Instantiate(bulletPrefab, activeGun.position, activeGun.rotation);
            bullet.GetComponent<BulletMain>().car = _parent.gameObject;
            bullet.transform.position = activeGun.position;
            // The spawned missile must carry csGuidedMissile, and _target must not be null because
            // its transform is read here.
            bullet.GetComponent<csGuidedMissile>().Target = _target.transform;
            ResetAIM();
            timer = 0f;
            // Clears the static press flag after launch, so every script reading ShotBTN.isPress
            // sees the button as released.
            ShotBTN.isPress = false;
        }

    }

    /// <summary>
    /// Returns degrees from 0 to 180 between _Transform's forward and the direction to Target; a
    /// target straight ahead gives 0, one directly behind gives 180.
    /// </summary>
    private float AngleValue(Transform Target, Transform _Transform) {
        Vector3 dir = (Target.transform.position - _Transform.position).normalized; // get direction from current obj to target
        return Vector3.Angle(dir, _Transform.forward); // get angle between camera and target object
    }

    /// <summary>
    /// Сколько можно взять врагов на прицел и какой выбрать
    /// </summary>
    void Guided() {
        SingleTarget = null;
        List<GameObject> enemyInSphere = new List<GameObject>();
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemie");
        for (int i = 0; i < enemies.Length; i++) {
            if (enemies[i]) {
                float angle = AngleValue(enemies[i].transform, transform);
                float distance = (enemies[i].transform.position - transform.position).magnitude;
                // Distance is compared strictly and angle inclusively; the cone is measured from
                // this weapon's transform, not from the car.
                if (angle <= LockedObjectAngle && distance < AbleToLockDistance) {
                    enemyInSphere.Add(enemies[i]);
                }
            }
        }

        // With no candidate the lock and timer are cleared, and the loop below does not run.
        if (enemyInSphere.Count == 0) {
            ResetAIM();
            timer = 0f;
        }

        for (int i = 0; i < enemyInSphere.Count; i++) {
            if (enemyInSphere[i]) {
                float angle = AngleValue(enemyInSphere[i].transform, transform);
                float distance = (enemyInSphere[i].transform.position - transform.position).magnitude;
                if (angle <= LockedObjectAngle && distance < AbleToLockDistance) {
                    // Every entry already passed the same test, so the first iteration normally
                    // succeeds and the candidate is the first match in FindGameObjectsWithTag
                    // order, not the nearest.
                    SingleTarget = enemyInSphere[0];
                    if (!canShot) {
                        ChangeTarget(SingleTarget);
                    }
                    break;
                }
            }
        }
    }

    private void ChangeTarget(GameObject _target) {
        AIMPosition.Instance.aim.GetComponent<Image>().sprite = AIMPosition.Instance.deafaultTarget;
        // Only a new target resets timer, so a lock needs the same enemy to be picked on
        // consecutive frames; at 60 fps it takes about 240 frames to pass 4 seconds.
        if (oldTarget == SingleTarget) {
        }
        else {
            oldTarget = _target;
            timer = 0f;
        }
        timer += Time.deltaTime;
        if (!canShot) {
            AnimatedAim(oldTarget);
        }
    }

    public void ResetAIM() {
        canShot = false;
        SingleTarget = null;
        if (AIMPosition.Instance != null) {
            AIMPosition.Instance.aim.GetComponent<Image>().sprite = AIMPosition.Instance.deafaultTarget;
        }
    }

    private void TargetCaptured(GameObject _target) {
        print("TargetCaptured");

        canShot = true;
        AIMPosition.Instance.aim.GetComponent<Image>().sprite = AIMPosition.Instance.capturedTarget;
    }
    private void AnimatedAim(GameObject _target) {
        // At 1 second or less the aim is reset each frame (sprite back to default, SingleTarget
        // null); between 1 and 4 seconds nothing changes; above 4 the target is captured.
        if (timer > 1) {
            if (timer > 4) {
                TargetCaptured(_target);
            }
        }
        else {
            ResetAIM();
        }
    }

    private IEnumerator Reload(GameObject _target) {
        yield return new WaitForSeconds(3);
        isReload = false;
    }
    /// <summary>
    /// Clears isReload after 3 seconds; until then LateUpdate ignores the button even if a new lock
    /// forms.
    /// </summary>
    private IEnumerator Reload() {
        yield return new WaitForSeconds(3);
        isReload = false;
    }

    public override void LateUpdate() {
        // Only a player-driven car runs targeting and firing here, and base.LateUpdate is not
        // called.
        if (!_parent.GetComponent<CarCharacteristics>().isBot) {
            if (!canShot) {
                // Scanning also requires the car's weapon type to be selfGuidedRocket.
                if (_parent.GetComponent<CarCharacteristics>()._type == Characteristics.weaponType.selfGuidedRocket)
                    Guided();
            }
            if (ShotBTN.isPress) {
                if (!isReload) {
                    // Pressing without a lock does nothing; with one, the flags are set and Reload
                    // started before ShotGun, and ResetAIM runs again after ShotGun's own reset.
                    if (canShot) {
                        canShot = false;
                        isReload = true;
                        StartCoroutine(Reload());
                        ShotGun(SingleTarget);
                        ResetAIM();
                    }
                    else {

                    }
                }
            }
        }
        
    }
}

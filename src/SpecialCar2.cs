/*
 * Area blast on the shot button. SpecialShot finds every collider within 25 units, pushes
 * rigidbodies and the owning cars of other cars' parts away with an explosion force, and stops
 * each such car's engine for two seconds. A flash effect is parented to the car and removed after
 * three seconds. isready limits the blast to one every five seconds through Reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Логика специальных машинок (мороз).
/// Специалные машинки распиханы по префабам 
/// Exoscop --> Gun -- > ArcadePackSpackLogic
/// </summary>

public class SpecialCar2 : Gun {
    private bool isready;

    public GameObject flashPrefab;
    private float radius = 25.0F;
    private float power = 200000.0F;

    /// <summary>
    /// Not an override and base.Start is not called; isready starts true so the first press fires
    /// at once.
    /// </summary>
    private void Start() {
        isready = true;
    }
    public override void LateUpdate() {
        if (ShotBTN.isPress) {
            print("boom");
            if (isready) {
                isready = false;
                StartCoroutine(Reload());
                SpecialShot();
            }
        }
        else {

        }

    }

    /// <summary>
    /// На самой машине скрипт Exoscop - Gun - SpecialCarPack # Logic  === > метод специального удара
    /// </summary>
    private void SpecialShot() {
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (Collider hit in colliders) {
            Rigidbody rb = hit.GetComponent<Rigidbody>();
            if (hit.GetComponent<FindParent>() != null) {
                print(hit.name);
                // Parts owned by the player car are skipped, but an enemy car with several parts
                // in the sphere gets the force and an engine stop once per part.
                if (hit.GetComponent<FindParent>()._parent != Main3D.Instance.playerCar) {
                    // An upwards modifier of 3 moves the apparent centre of the explosion down, so
                    // the push also lifts the car.
                    hit.GetComponent<FindParent>()._parent.GetComponent<Rigidbody>().AddExplosionForce(power, explosionPos, radius, 3.0F);
                    StartCoroutine(DelayStartEngine(hit.GetComponent<FindParent>()._parent.GetComponent<RCC_CarControllerV3>()));
                }
            }
            // Separate from the owner check: any collider with its own Rigidbody is pushed, the
            // player's parts included.
            if (rb != null)
                rb.AddExplosionForce(power, explosionPos, radius, 3.0F);
        }

        GameObject flash = Instantiate(flashPrefab, transform.position, Quaternion.identity);
        // Parented so the flash follows the car, with the scale set back to one after parenting.
        flash.transform.SetParent(_parent.transform);
        flash.transform.localScale = Vector3.one;
        Destroy(flash, 3);
    }

    /// <summary>
    /// Each blast starts its own coroutine, so overlapping blasts each restart the engine 2 seconds
    /// after their own stop.
    /// </summary>
    IEnumerator DelayStartEngine(RCC_CarControllerV3 _car) {
        _car.KillEngine();
        yield return new WaitForSeconds(2);
        _car.StartEngine();
    }

    private IEnumerator Reload() {
        yield return new WaitForSeconds(5);
        isready = true;
    }
}

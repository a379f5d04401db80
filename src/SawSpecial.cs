/*
 * Gives the hand saw the same contact damage as Drill: objects tagged "enemie" inside the trigger
 * take damage on every physics step and the spark emission turns on. Releasing the shot button or
 * a collider leaving turns the sparks off.
 */
using UnityEngine;

/// <summary>
/// Ручная пила на 48 машинке (сделано по скрипту Drill.cs)
/// </summary>

public class SawSpecial : MonoBehaviour {
    public GameObject _parent;
    public ParticleSystem sparks;

    private GameObject currentTarget;
    private float damage = 5f;

    private void OnEnable() {
            DisableGunEffect();
    }

    private void Start() {
    }

    private void Update() {
        if (!ShotBTN.isPress) {
            // Damage is refreshed from the parent car only while the button is up, so a change to
            // activeDamage during a held press takes effect after release; before the first Update
            // the field keeps its initial 5.
            damage = _parent.GetComponent<CarCharacteristics>().activeDamage;
            DisableGunEffect();
        }
    }

    private void OnTriggerStay(Collider collision) {
        if (collision.transform.tag == "enemie") {
            currentTarget = collision.gameObject;
            if (collision.transform.GetComponent<FindParent>() != null) {
                collision.transform.GetComponent<FindParent>()._parent.GetComponent<Health>().TakeDamage(damage, Main3D.Instance.playerCar);
                EnableGunEffect();
            }
        }
    }


    private void OnTriggerExit(Collider collision) {
        DisableGunEffect();
    }

    private void EnableGunEffect() {
        var emission = sparks.emission;
        emission.enabled = true;
    }

    public void DisableGunEffect() {
        var emission = sparks.emission;
        emission.enabled = false;

    }
}
